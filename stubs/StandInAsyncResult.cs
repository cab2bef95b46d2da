// Stand-in helper shared by the XNA GamerServices stand-in and Storage replacement of this folder:
// the IAsyncResult that their Begin... calls hand back. Not XNA code.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
	internal sealed class StandInAsyncResult : IAsyncResult
	{
		private readonly ManualResetEvent hecho = new ManualResetEvent(false);
		private readonly AsyncCallback callback;

		public StandInAsyncResult(AsyncCallback callback, object state)
		{
			this.callback = callback;
			AsyncState = state;
		}

		public object AsyncState { get; }
		public object Value { get; private set; }
		public WaitHandle AsyncWaitHandle => hecho;
		public bool CompletedSynchronously { get; private set; }
		public bool IsCompleted { get; private set; }

		public StandInAsyncResult Complete(object value, bool synchronously)
		{
			Value = value;
			CompletedSynchronously = synchronously;
			IsCompleted = true;
			hecho.Set();
			callback?.Invoke(this);
			return this;
		}
	}
}
