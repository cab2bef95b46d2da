// Replacement for XNA 4.0's Microsoft.Xna.Framework.Storage, which MonoGame lacks: a storage
// device that is always there and containers that are real folders of real files. A container is
// the folder named after its display name under one save folder, which the environment variable
// XNA_STORAGE_ROOT names (by default "XnaStorage" in the user's local application data).
// Only the members that the game calls.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
	public sealed class StorageDevice
	{
		public static string SaveRoot =>
			Environment.GetEnvironmentVariable("XNA_STORAGE_ROOT") is string ruta && ruta.Length > 0
				? ruta
				: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "XnaStorage");

		public bool IsConnected => true;

		/// <summary>There is no device to choose: the selector completes at once with the save folder.</summary>
		public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
		{
			return new StandInAsyncResult(callback, state).Complete(new StorageDevice(), true);
		}

		public static StorageDevice EndShowSelector(IAsyncResult result)
		{
			return (StorageDevice)((StandInAsyncResult)result).Value;
		}

		public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
		{
			return new StandInAsyncResult(callback, state).Complete(new StorageContainer(Path.Combine(SaveRoot, displayName)), true);
		}

		public StorageContainer EndOpenContainer(IAsyncResult result)
		{
			return (StorageContainer)((StandInAsyncResult)result).Value;
		}
	}

	public sealed class StorageContainer : IDisposable
	{
		private readonly string carpeta;

		internal StorageContainer(string carpeta)
		{
			this.carpeta = carpeta;
			Directory.CreateDirectory(carpeta);
		}

		public bool IsDisposed { get; private set; }

		private string Ruta(string file)
		{
			if (IsDisposed)
				throw new ObjectDisposedException(nameof(StorageContainer));
			return Path.Combine(carpeta, file);
		}

		public bool FileExists(string file) => File.Exists(Ruta(file));

		public Stream OpenFile(string file, FileMode mode) => File.Open(Ruta(file), mode);

		public Stream CreateFile(string file) => File.Create(Ruta(file));

		public void DeleteFile(string file) => File.Delete(Ruta(file));

		public void Dispose() => IsDisposed = true;
	}
}
