// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices, which MonoGame lacks. There is no
// sign-in service and no marketplace here: ShowSignIn signs in one local, non-guest gamer for
// every pad; the game is always a trial (IsTrialMode is true and only a
// test may set it otherwise) and ShowMarketplace buys nothing. The on-screen keyboard takes the
// text typed in the game window (GamerServicesComponent registers for it) until Enter; its title
// and text show in the window's title bar while it is open. Only the members that the game calls.
using System;
using System.Collections.Concurrent;
using System.Text;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
	public abstract class Gamer
	{
		public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
	}

	public sealed class SignedInGamer : Gamer
	{
		public bool IsGuest => false;
	}

	public sealed class SignedInGamerCollection
	{
		internal SignedInGamer local;

		public SignedInGamer this[PlayerIndex index] => local;
	}

	public static class Guide
	{
		private static StandInAsyncResult teclado;
		private static readonly StringBuilder texto = new StringBuilder();
		private static string titulo;
		internal static readonly ConcurrentQueue<char> tecleado = new ConcurrentQueue<char>();
		internal static GameWindow ventana;

		public static bool IsTrialMode { get; internal set; } = true;

		public static bool IsVisible => teclado != null;

		public static void ShowSignIn(int paneCount, bool showOnlineOnly)
		{
			Gamer.SignedInGamers.local ??= new SignedInGamer();
		}

		public static void ShowMarketplace(PlayerIndex player)
		{
		}

		public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
		{
			if (teclado != null)
				throw new InvalidOperationException("The keyboard input is already open.");
			while (tecleado.TryDequeue(out _)) { }
			texto.Clear().Append(defaultText);
			titulo = title;
			teclado = new StandInAsyncResult(callback, state);
			MostrarTitulo();
			return teclado;
		}

		public static string EndShowKeyboardInput(IAsyncResult result)
		{
			result.AsyncWaitHandle.WaitOne();
			return (string)((StandInAsyncResult)result).Value;
		}

		/// <summary>Hands the typed characters to the open keyboard input; Enter closes it.</summary>
		internal static void Despachar()
		{
			while (teclado != null && tecleado.TryDequeue(out char c))
			{
				if (c == '\r' || c == '\n')
				{
					StandInAsyncResult hecho = teclado;
					teclado = null;
					MostrarTitulo();
					hecho.Complete(texto.ToString(), false);
				}
				else if (c == '\b')
				{
					if (texto.Length > 0)
						texto.Length--;
				}
				else if (!char.IsControl(c))
					texto.Append(c);
			}
			if (teclado != null)
				MostrarTitulo();
		}

		private static void MostrarTitulo()
		{
			if (ventana != null)
				ventana.Title = teclado != null ? titulo + ": " + texto : "";
		}
	}

	public static class GamerServicesDispatcher
	{
		public static void Update()
		{
			Guide.Despachar();
		}
	}

	/// <summary>Registered by the start: passes the window's typed text to the keyboard input.</summary>
	public class GamerServicesComponent : GameComponent
	{
		public GamerServicesComponent(Game game) : base(game)
		{
			Guide.ventana = game.Window;
			game.Window.TextInput += (sender, e) => Guide.tecleado.Enqueue(e.Character);
		}

		public override void Update(GameTime gameTime)
		{
			GamerServicesDispatcher.Update();
		}
	}
}
