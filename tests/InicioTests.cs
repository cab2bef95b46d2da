/*
 * Checks the start sequence and the main mode's graphics by driving the shared running program
 * with simulated key presses and commands sent through reflection. Both tests call NuevaPartida
 * first, because the "Juego" collection shares one program with the other test classes. Each
 * Pulsar holds a key for one frame and releases it for the next, so every press is seen once.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Modos;
using Modos.Interrogatorio;
using Xunit;

namespace Tests
{
	/// <summary>The start: the intro, the language, the sign-in, the intro dialogue and the main menu.</summary>
	[Collection("Juego")]
	public class InicioTests
	{
		private readonly JuegoFixture f;

		public InicioTests(JuegoFixture f)
		{
			this.f = f;
		}

		[Fact]
		public void DeLaIntroAlDialogoYAlMenuPrincipal()
		{
			f.NuevaPartida();
			Assert.IsType<FirstIntro>(f.principal);
			// Nine seconds on the language choice do not fade the first picture.
			JuegoFixture.Poner(f.principal, "Contador", 9000.0);
			f.Frames(1);
			f.Pulsar(Keys.Left);
			f.Pulsar(Keys.Enter);
			Assert.Equal((byte)255, JuegoFixture.Campo<byte>(f.principal, "omicron"));
			f.Frames(3);
			f.Pulsar(Keys.Escape);
			Assert.IsType<modoInterrogatorio>(f.principal);
			f.Pulsar(Keys.F1);
			// F1 toggles WelrovoGame's paused flag, so a second press must clear it again.
			Assert.True(JuegoFixture.Campo<bool>(f.welrovo, "paused"));
			f.Pulsar(Keys.F1);
			Assert.False(JuegoFixture.Campo<bool>(f.welrovo, "paused"));
			f.Pulsar(Keys.Enter);
			f.Pulsar(Keys.Enter);
			f.Frames(2);
			Assert.IsType<MenuPrincipl>(f.principal);
			Assert.False(f.data.datos.puedepausarse);
			// Up wraps to the last item, "exit/x": WelrovoGame's Update then answers true.
			f.Pulsar(Keys.Up);
			// Enter is held only around a direct call to Update, so the exit flag it returns can
			// be read; removing it afterwards leaves no key down for later tests.
			JuegoFixture.Teclado.Add(Keys.Enter);
			bool salir = f.welrovo.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(16)), f.juego.Content, true);
			JuegoFixture.Teclado.Remove(Keys.Enter);
			Assert.True(salir);
		}

		[Fact]
		public void UnaCapaEncimaDelModoPrincipalNoLeQuitaSusGraficos()
		{
			f.NuevaPartida();
			f.Comando("idioma/esp");
			IModo intro = f.principal;
			f.Comando("cred/x");
			f.Comando("salida/x");
			// The intro's texture must survive the credits layer being opened and closed on top of
			// it.
			Assert.False(JuegoFixture.Campo<Microsoft.Xna.Framework.Graphics.Texture2D>(intro, "pixelblanco").IsDisposed);
			f.Comando("horda/pelea");
			IModo pelea = f.principal;
			f.Comando("cred/x");
			Assert.False(JuegoFixture.Campo<Microsoft.Xna.Framework.Graphics.Texture2D>(pelea, "pixelblanco").IsDisposed);
			// Returns the shared program to the main menu.
			f.Comando("amp/menuprincipal");
		}
	}
}
