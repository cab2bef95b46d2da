/*
 * Tests that drive the game through the shared JuegoFixture of the "Juego" collection. Each test
 * opens a secondary mode with a command string such as "gyw/pantalla", feeds keys, held keys or
 * frames through the fixture, and then checks game variables, switches or the active modes.
 * JuegoFixture.Campo reads private fields by name through reflection, so renaming those fields
 * breaks these tests.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Modos;
using Modos.gamewatch;
using Modos.Interrogatorio;
using Modos.secundariosBizarros;
using Xunit;

namespace Tests
{
	/// <summary>The Game&amp;Watch screen, the credits, the manual and the report.</summary>
	[Collection("Juego")]
	public class VariosTests
	{
		private readonly JuegoFixture f;

		public VariosTests(JuegoFixture f)
		{
			this.f = f;
			// xUnit builds a new instance for each test, so NuevaPartida runs before every test
			// while the fixture itself stays shared across the collection.
			f.NuevaPartida();
		}

		private int Posicion(object follarin)
		{
			// Reads the private int "punteroMovimiento" of one element of the screen's
			// "follarines" list.
			return JuegoFixture.Campo<int>(follarin, "punteroMovimiento");
		}

		[Fact]
		public void GameWatchSeJuegaConElTecladoHastaLaMeta()
		{
			f.Comando("gyw/pantalla");
			GameWatchScreen gw = Assert.IsType<GameWatchScreen>(f.secundario);
			// The list is read as a non-generic IList because only its first element is passed on,
			// as an object.
			IList kekos = JuegoFixture.Campo<IList>(gw, "follarines");
			f.Pulsar(Keys.B);
			// Buying with B before earning money gives the "sindinero" message and leaves the
			// "magdalena" switch off.
			Assert.Equal("sindinero", gw.mensajeEnProceso);
			Assert.False(f.data.datos.obtenerInterruptor("magdalena"));
			f.Pulsar(Keys.Left);
			Assert.Equal(1, Posicion(kekos[0]));
			f.Pulsar(Keys.Right);
			Assert.Equal(2, Posicion(kekos[0]));
			// Two presses of M bring "dinero" to 10, which the purchase then spends down to 0
			// while turning "magdalena" on.
			f.Pulsar(Keys.M);
			f.Pulsar(Keys.M);
			Assert.Equal(10, f.data.datos.obtenerVariable("dinero"));
			f.Pulsar(Keys.B);
			Assert.Equal("compra", gw.mensajeEnProceso);
			Assert.True(f.data.datos.obtenerInterruptor("magdalena"));
			Assert.Equal(0, f.data.datos.obtenerVariable("dinero"));
			f.Pulsar(Keys.M);
			// One more M and two frames raise "experiencia" to 10 and hand control to Creditos.
			f.Frames(2);
			Assert.Equal(10, f.data.datos.obtenerVariable("experiencia"));
			Assert.IsType<Creditos>(f.secundario);
		}

		[Fact]
		public void GameWatchEscapePreguntaYEnterVuelveAlMenu()
		{
			f.Comando("gyw/pantalla");
			GameWatchScreen gw = Assert.IsType<GameWatchScreen>(f.secundario);
			// Each four-frame hold of Escape flips "paraexit": on, off, then on again, so that
			// Enter returns to the main menu.
			f.Mantener(Keys.Escape, 4);
			Assert.True(JuegoFixture.Campo<bool>(gw, "paraexit"));
			f.Mantener(Keys.Escape, 4);
			Assert.False(JuegoFixture.Campo<bool>(gw, "paraexit"));
			f.Mantener(Keys.Escape, 4);
			f.Pulsar(Keys.Enter);
			Assert.Null(f.secundario);
			Assert.IsType<MenuPrincipl>(f.principal);
		}

		[Fact]
		public void GameWatchSinVidaGastaLaMagdalenaYLuegoPierde()
		{
			f.Comando("gyw/pantalla");
			Assert.IsType<GameWatchScreen>(f.secundario);
			// With "magdalena" on, hp 0 is restored to 4 within one frame and the switch is spent;
			// a second hp 0 without it leads to modoInterrogatorio.
			f.data.datos.asignarInterruptor("magdalena", true);
			f.data.datos.asignarVariable("hp", 0);
			f.Frames(1);
			Assert.Equal(4, f.data.datos.obtenerVariable("hp"));
			Assert.False(f.data.datos.obtenerInterruptor("magdalena"));
			f.data.datos.asignarVariable("hp", 0);
			f.Frames(2);
			Assert.IsType<modoInterrogatorio>(f.secundario);
		}

		[Fact]
		public void GameWatchEnElNivelMasAltoGuardaElUmbralMasAlto()
		{
			// An "experiencia" of 5001 gives "nivel" 10 and a "maxp" of 5000.
			f.data.datos.asignarVariable("experiencia", 5001);
			f.Comando("gyw/pantalla");
			f.Frames(1);
			GameWatchScreen gw = Assert.IsType<GameWatchScreen>(f.secundario);
			Assert.Equal(10, JuegoFixture.Campo<int>(gw, "nivel"));
			Assert.Equal(5000, JuegoFixture.Campo<int>(gw, "maxp"));
		}

		[Fact]
		public void CreditosSeSaltanConUnBotonOAceleranYTerminanSolos()
		{
			f.Comando("cred/x");
			Assert.IsType<Creditos>(f.secundario);
			// V leaves the credits straight to the main menu.
			f.Pulsar(Keys.V);
			Assert.IsType<MenuPrincipl>(f.principal);
			f.Comando("cred/x");
			Creditos cred = Assert.IsType<Creditos>(f.secundario);
			f.Pulsar(Keys.Up);
			int antes = JuegoFixture.Campo<int>(cred, "positiony");
			// After Up is pressed, one direct update lowers "positiony" by 4.
			cred.update(new GameTime(), f.data, PlayerIndex.One);
			Assert.Equal(antes - 4, JuegoFixture.Campo<int>(cred, "positiony"));
			// Bounded at 300 frames, and stops as soon as the credits are no longer the secondary
			// mode.
			for (int i = 0; i < 300 && f.secundario == cred; i++)
				f.Frames(1);
			Assert.Null(f.secundario);
			Assert.IsType<MenuPrincipl>(f.principal);
		}

		[Fact]
		public void ManualPasaPaginasYVuelveAlMenu()
		{
			f.Comando("manual/manual");
			Manual manual = Assert.IsType<Manual>(f.secundario);
			// The manual holds two pages, and "marcador" is the current page index.
			Assert.Equal(2, JuegoFixture.Campo<List<Microsoft.Xna.Framework.Graphics.Texture2D>>(manual, "escenas").Count);
			f.Pulsar(Keys.Right);
			Assert.Equal(1, JuegoFixture.Campo<int>(manual, "marcador"));
			f.Pulsar(Keys.K);
			Assert.Equal(0, JuegoFixture.Campo<int>(manual, "marcador"));
			f.Pulsar(Keys.V);
			Assert.IsType<MenuPrincipl>(f.principal);
			Assert.Null(f.secundario);
		}

		[Fact]
		public void ManualSaleTrasLaUltimaPaginaYAntesDeLaPrimera()
		{
			// "manual-fin" opens on the last page, index 1, and L past it exits, as Left does
			// before page 0.
			f.Comando("manual/manual-fin");
			Manual manual = Assert.IsType<Manual>(f.secundario);
			Assert.Equal(1, JuegoFixture.Campo<int>(manual, "marcador"));
			f.Pulsar(Keys.L);
			Assert.IsType<MenuPrincipl>(f.principal);
			f.Comando("manual/manual");
			f.Pulsar(Keys.Left);
			Assert.Null(f.secundario);
		}

		[Fact]
		public void InformeMuestraSusLineasYElValorDeLaVariable()
		{
			f.data.datos.asignarVariable("puntuacion", 42);
			f.Comando("inf/informe");
			Informe informe = Assert.IsType<Informe>(f.secundario);
			f.Frames(2);
			// The report holds its title and the value of "puntuacion", placed 40 units apart
			// vertically.
			Assert.Equal(new List<string> { "Informe", "42" }, JuegoFixture.Campo<List<string>>(informe, "_lineas"));
			Assert.Equal(new List<Vector2> { new Vector2(100, 100), new Vector2(100, 140) }, JuegoFixture.Campo<List<Vector2>>(informe, "_posicionLineas"));
			Assert.Equal(Color.White, JuegoFixture.Campo<Color>(informe, "colorfuente"));
		}

		[Fact]
		public void ElInformeSeCierraConUnaPulsacionNuevaNoConElBotonQueYaSeSostenia()
		{
			using MandoVirtual mando = new MandoVirtual();
			// B is already held when the report opens, so three frames must not close it; only a
			// release followed by a new press does.
			mando.Boton(MandoVirtual.B, true);
			f.Comando("inf/informe");
			f.Frames(3);
			Assert.IsType<Informe>(f.secundario);
			mando.Boton(MandoVirtual.B, false);
			f.Frames(1);
			mando.Boton(MandoVirtual.B, true);
			f.Frames(1);
			mando.Boton(MandoVirtual.B, false);
			Assert.Null(f.secundario);
			Assert.IsType<MenuPrincipl>(f.principal);
		}
	}
}
