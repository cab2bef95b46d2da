/*
 * Drives the game's system screens end to end. Each test restarts through Arrancar, sends route
 * commands and key presses through the fixture, and advances frames. It then reads private fields
 * by reflection, or reads the files written under StorageDevice.SaveRoot. Achievement flags are
 * saved as text in which "|" separates achievements and "#" separates one achievement's
 * conditions, so "no|si#no" means the first achievement is unmet and the second has only its first
 * condition met. Tests that write a save or change shared state (trial mode, fixed time step, key
 * slot 4) undo it in finally, because every test in the "Juego" collection shares one fixture and
 * one running game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using AlneDor;
using JalsaVia;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Modos;
using Modos.logros;
using Modos.secundariosBizarros;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Achievements, buy screen and demo ending, key and audio settings, songs, quick state and
	/// countdown: each opened through WelrovoGame from a fresh start at the main menu, with the
	/// saves in the fixture's temporary folder.
	/// </summary>
	[Collection("Juego")]
	public class SistemaTests
	{
		/// <summary>
		/// Shared game fixture; whatever a test leaves on it carries over to the next test of the
		/// collection.
		/// </summary>
		private readonly JuegoFixture f;

		public SistemaTests(JuegoFixture f)
		{
			this.f = f;
		}

		/// <summary>A new start: pad One chosen, signed in, device picked, saves read, main menu.</summary>
		private WelrovoGame Arrancar()
		{
			f.NuevaPartida();
			WelrovoGame w = f.welrovo;
			f.Comando("000");
			f.Comando("amp/menuprincipal");
			f.Frames(6);
			return w;
		}

		/// <summary>
		/// Builds a save path as container folder under the save root, e.g. nombreDelJuego +
		/// "StorageDemo" for the achievements file.
		/// </summary>
		private string Guardado(string contenedor, string archivo)
		{
			return Path.Combine(StorageDevice.SaveRoot, contenedor, archivo);
		}

		private static void Esperar(Func<bool> hecho)
		{
			// Polls for up to five seconds and fails the test if the condition never becomes true.
			Assert.True(SpinWait.SpinUntil(hecho, 5000));
		}

		/// <summary>Waits for a save written on a thread-pool thread.</summary>
		private static void Contiene(string archivo, string texto)
		{
			Esperar(() =>
			{
				// A file that does not exist yet or is still being written throws an IOException
				// (FileNotFoundException is one), which counts as not written yet, so the poll
				// goes on.
				try { return File.ReadAllText(archivo).Contains(texto); }
				catch (IOException) { return false; }
			});
		}

		[Fact]
		public void UnLogroCumplidoSaleTresSegundosSeGuardaYSeLeeAlArrancar()
		{
			Arrancar();
			// The achievements file lives in a container of its own, the game name plus
			// StorageDemo.
			string slog = Guardado(f.data.datos.nombreDelJuego + "StorageDemo", "logros.slog");
			File.Delete(slog);
			// Starting again after the delete means the achievements read at start are all unset.
			WelrovoGame w = Arrancar();
			try
			{
				f.Comando("lgm/x");
				Assert.IsType<LogroManual>(f.secundario);
				f.Pulsar(Keys.Left);
				// The award is not immediate, so up to one hundred frames are run until the first
				// achievement is assigned.
				for (int i = 0; i < 100 && !f.data.Logros[0].asignado; i++)
					f.Frames(1);
				Assert.True(JuegoFixture.Campo<bool>(w, "vista"));
				Assert.Equal("Pionero", JuegoFixture.Campo<string>(w, "info"));
				Assert.True(w.modifiedLogros);
				// Saved text "si|no#no": the first achievement's single condition is met, and
				// neither of the second's two is.
				Contiene(slog, "<string>si|no#no</string>");
				// After enough frames the notice is hidden again.
				f.Frames(200);
				Assert.False(JuegoFixture.Campo<bool>(w, "vista"));

				// A fresh start reads the file back, so the first achievement is active without
				// being shown again.
				w = Arrancar();
				Assert.Equal(new[] { true, false }, w.activedAchievmnents);
				Assert.Equal(new[] { true, false }, f.data.LogrosRealizados());
				Assert.False(JuegoFixture.Campo<bool>(w, "vista"));
			}
			finally
			{
				File.Delete(slog);
			}
		}

		[Fact]
		public void UnLogroSoloSeTieneConTodasSusCondiciones()
		{
			// A DataBase of its own, kept apart from the fixture's data.
			DataBase data = new DataBase(f.juego.Content);
			Efecto.realizarEfectos("int/otra&si", data);
			Efecto.realizarEfectos("int/reloj&si", data);
			// The condition flag is not known to be set when realizarEfectos returns, so the test
			// polls for it.
			Esperar(() => data.Logros[1].cumplidas[0]);
			// One of two conditions met leaves the achievement not owned.
			Assert.False(data.Logros[1].poseido);
			Assert.Equal("no|si#no", data.parseabool(data.Logros));
			Efecto.realizarEfectos("int/findecuenta&no", data);
			Efecto.realizarEfectos("int/findecuenta&si", data);
			Esperar(() => data.Logros[1].poseido);
			Assert.False(data.Logros[0].poseido);
			// parsealogros reads the same text format back into one bool array per achievement.
			Assert.Equal(new[] { new[] { false }, new[] { true, true } }, data.parsealogros("no|si#si"));
			// Both conditions in one effect list reach the achievement.
			DataBase junta = new DataBase(f.juego.Content);
			// Effects separated by ";" run in one call, and together they complete the
			// achievement.
			Efecto.realizarEfectos("int/reloj&si;int/findecuenta&si", junta);
			Esperar(() => junta.Logros[1].poseido);
		}

		[Fact]
		public void LogroManualYLogrosBasicosMuestranLosLogros()
		{
			Arrancar();
			f.Comando("lgm/x");
			f.Frames(2);
			Assert.IsType<LogroManual>(f.secundario);
			f.Comando("lgb/x");
			f.Frames(2);
			LogrosBasicos lista = Assert.IsType<LogrosBasicos>(f.secundario);
			// Each title is followed by two spaces and a number in parentheses.
			Assert.Equal(new[] { "Pionero  (10)", "Contrarreloj  (20)" }, JuegoFixture.Campo<string[]>(lista, "titulos"));
			f.Pulsar(Keys.Down);
			f.Pulsar(Keys.Down);
			// With two titles, two Down presses leave primero at 1.
			Assert.Equal(1, JuegoFixture.Campo<int>(lista, "primero"));
			f.Pulsar(Keys.V);
			// V closes the overlay and leaves the main menu as the main mode.
			Assert.Null(f.secundario);
			Assert.IsType<MenuPrincipl>(f.principal);
			// The main menu under the overlays still draws its items.
			Assert.NotEqual(Color.Black, Pantalla(f.welrovo, new Rectangle(170, 70, 1, 1))[0]);
		}

		[Fact]
		public void LaCompraDeDemoLlamaAlMercadoYCorreElGuionQueElCodigoElige()
		{
			Arrancar();
			// Trial mode is on after start, so the demo/x command sets demosi and leaves no
			// overlay open.
			Assert.True(Guide.IsTrialMode);
			f.Comando("demo/x");
			f.Frames(3);
			Assert.True(f.data.datos.obtenerInterruptor("demosi"));
			Assert.Null(f.secundario);
			Assert.True(Guide.IsTrialMode);
			try
			{
				// Only a test may buy the game: the stand-in's setter is internal.
				Guide.IsTrialMode = false;
				f.Comando("demo/x");
				f.Frames(3);
				Assert.True(f.data.datos.obtenerInterruptor("demono"));
			}
			finally
			{
				// Restored even on failure, because trial mode is static and shared with the other
				// tests.
				Guide.IsTrialMode = true;
			}
		}

		[Fact]
		public void TrasElTiempoDeDemoSaleElFinalYSuPantallaDeCompraSeQueda()
		{
			WelrovoGame w = Arrancar();
			// A large value in pruebafinal makes the next frame replace the main mode with
			// finalDemo.
			JuegoFixture.Poner(w, "pruebafinal", 440001f);
			f.Frames(1);
			finalDemo final = Assert.IsType<finalDemo>(f.principal);
			// One update a frame, however slow the frame: the buy screen closes on its second.
			f.juego.IsFixedTimeStep = false;
			try
			{
				f.Frames(2);
				Assert.Same(final, f.principal);
				f.Pulsar(Keys.Enter);
				Assert.IsType<CompraDemo>(f.secundario);
				f.Frames(2);
			}
			finally
			{
				// Restored in finally because the game object is shared by every test in the
				// collection.
				f.juego.IsFixedTimeStep = true;
			}
			Assert.Null(f.secundario);
			Assert.Same(final, f.principal);
			// Closing the buy screen in trial mode sets demosi, as a direct demo/x command does.
			Assert.True(f.data.datos.obtenerInterruptor("demosi"));
		}

		[Fact]
		public void UnaTeclaCambiadaSeGuardaSeLeeAlArrancarYMueveLosMenus()
		{
			Arrancar();
			string sav = Guardado(f.data.datos.nombreDelJuego, "teclas.sav");
			// The test relies on there being no key file at the start; the finally deletes the one
			// it writes.
			Assert.False(File.Exists(sav));
			try
			{
				f.Comando("cfg/x");
				AsignarTeclas teclas = Assert.IsType<AsignarTeclas>(f.secundario);
				// With the pointer over a key box, one frame marks that box as señalizado.
				Mouse.SetPosition(350, 470);
				f.Frames(1);
				Assert.True(JuegoFixture.Campo<bool>(teclas, "señalizado"));
				// A click on the fifth box (slot 4, the A button) waits for a key.
				JuegoFixture.Poner(teclas, "asignado", 4);
				f.Pulsar(Keys.P);
				Assert.Equal(Keys.P, f.data.teclas[4]);
				teclas.guardarCambios(f.data);
				// The file is XML, so the "&" between key names is written escaped.
				Assert.Contains("Right&amp;P&amp;N", File.ReadAllText(sav));

				Arrancar();
				Assert.Equal(Keys.P, f.data.teclas[4]);
				// Six Up presses move the main menu to the item that P then opens; M no longer
				// acts as A, so it opens nothing.
				for (int i = 0; i < 6; i++)
					f.Pulsar(Keys.Up);
				f.Pulsar(Keys.M);
				Assert.Null(f.secundario);
				f.Pulsar(Keys.P);
				Assert.IsType<LogroManual>(f.secundario);
			}
			finally
			{
				File.Delete(sav);
				f.Frames(1);
				// The in-memory key is set back to M because the fixture's data outlives the test.
				f.data.teclas[4] = Keys.M;
			}
		}

		[Fact]
		public void LasTeclasAbiertasDesdeLaIntroVuelvenAlDialogoDeLaIntro()
		{
			f.NuevaPartida();
			f.Comando("idioma/esp");
			f.Comando("cfg/intro");
			Assert.IsType<AsignarTeclas>(f.secundario);
			// Holding B for one frame returns to the intro dialogue rather than to the main menu.
			f.Mantener(MandoVirtual.B, 1, 0);
			Assert.IsType<Modos.Interrogatorio.modoInterrogatorio>(f.secundario);
		}

		[Fact]
		public void UnArchivoDeTeclasConUnNombreDesconocidoDejaLasDeSiempre()
		{
			Arrancar();
			string sav = Guardado(f.data.datos.nombreDelJuego, "teclas.sav");
			try
			{
				// saveTeclas returns the text it was given; the unknown name Nada makes the next
				// start ignore the file and keep all twelve default keys.
				Assert.Equal("Up&Nada", f.data.saveTeclas("Up&Nada"));
				Arrancar();
				Assert.Equal(Keys.M, f.data.teclas[4]);
				Assert.Equal(12, f.data.teclas.Length);
			}
			finally
			{
				File.Delete(sav);
			}
		}

		[Fact]
		public void ElVolumenGuardadoSeLeeAlVolverAlMenuYBajaLaCancion()
		{
			WelrovoGame w = Arrancar();
			string sav = Guardado(f.data.datos.nombreDelJuego, "cfgaudio.sav");
			try
			{
				f.Comando("cfx/x");
				BGMMenu audio = Assert.IsType<BGMMenu>(f.secundario);
				Mouse.SetPosition(1100, 615);
				f.Frames(1);
				// While hovered, the OK button shows its selected texture.
				Assert.Same(JuegoFixture.Campo<Texture2D>(audio, "okselected"), JuegoFixture.Campo<Texture2D>(audio, "pok"));
				// What a click on OK does: save the options and go back to the main menu.
				f.data.datos.asignarVariable("bgmvolumen", 4);
				f.data.SaveOptions();
				f.Comando("amp/menuprincipal");
				// The command itself does not read the saved volume; the next frame does, and it
				// also sets bgmvolumenreg.
				Assert.Equal(1, f.data.datos.obtenerVariable("bgmvolumen"));
				f.Frames(1);
				Assert.Equal(4, f.data.datos.obtenerVariable("bgmvolumen"));
				Assert.Equal(4, f.data.datos.obtenerVariable("bgmvolumenreg"));
				Efecto.realizarEfectos("mus/tema1", f.data);
				f.Frames(2);
				// With bgmvolumen at 4, a song started afterwards plays at volume 0.25.
				Assert.Equal(0.25f, JuegoFixture.Campo<SoundEffectInstance>(w, "cancion").Volume);
			}
			finally
			{
				File.Delete(sav);
			}
		}

		[Fact]
		public void LasCancionesDeLaCarpetaSuenanYSeParan()
		{
			WelrovoGame w = Arrancar();
			// At start, songs are loaded into a dictionary keyed by name.
			Assert.True(JuegoFixture.Campo<Dictionary<string, SoundEffect>>(w, "canciones").ContainsKey("tema1"));
			Efecto.realizarEfectos("mus/tema1", f.data);
			f.Frames(1);
			SoundEffectInstance cancion = JuegoFixture.Campo<SoundEffectInstance>(w, "cancion");
			Assert.NotNull(cancion);
			Assert.Equal("tema1", JuegoFixture.Campo<string>(w, "Cancion"));
			Efecto.realizarEfectos("mus/stop", f.data);
			f.Frames(1);
			// mus/stop stops the same instance that mus/tema1 created and records "stop" as the
			// current song.
			Assert.Equal(SoundState.Stopped, cancion.State);
			Assert.Equal("stop", JuegoFixture.Campo<string>(w, "Cancion"));
		}

		[Fact]
		public void ElEstadoRapidoSeGuardaSeVeYContinuarLoRestaura()
		{
			Arrancar();
			string stat = Guardado(f.data.datos.nombreDelJuego, "partidastat.sav");
			string rapido = Guardado(f.data.datos.nombreDelJuego, "rapido.sav");
			try
			{
				// Before any save exists, the egp condition on the partida file fails.
				Assert.False(Condicion.cumpleTodas("egp/partida", f.data));
				f.data.datos.asignarInterruptor("logro1", true);
				f.data.datos.asignarInterruptor("reloj", false);
				// Only the switches that are on are written, with no separator after the last one.
				Efecto.realizarEfectos("gsr/partida", f.data);
				// The saved line ends with the destination route, lgm/x when none is given.
				Assert.Contains("|logro1|lgm/x", File.ReadAllText(stat));
				Efecto.realizarEfectos("gsr/partida&muelle", f.data);
				// A name after "&" replaces that destination.
				Assert.Contains("|logro1|muelle", File.ReadAllText(stat));
				f.data.datos.asignarInterruptor("reloj", true);
				Efecto.realizarEfectos("var/visitas = 3;gsr/partida;fsv/hola", f.data);
				// Variables come first as name=value, then the switches that are on joined by ";",
				// then the destination.
				Assert.Contains("visitas=3|logro1;reloj|lgm/x", File.ReadAllText(stat));
				Assert.Contains("<string>hola</string>", File.ReadAllText(rapido));
				Assert.True(Condicion.cumpleTodas("egp/partida", f.data));

				f.Comando("amp/menuprincipal");
				// Going to the main menu resets the variable, so only Continuar can bring back the
				// 3.
				Assert.Equal(0, f.data.datos.obtenerVariable("visitas"));
				f.Frames(1);
				// The main menu's "Continuar" item, two up from the first one.
				f.Pulsar(Keys.Up);
				f.Pulsar(Keys.Up);
				f.Pulsar(Keys.Enter);
				Assert.IsType<LogroManual>(f.secundario);
				// Continuar restores variables and switches, sets cargado and opens the saved
				// destination.
				Assert.Equal(3, f.data.datos.obtenerVariable("visitas"));
				Assert.True(Condicion.cumpleTodas("int/logro1.si;int/reloj.si;int/cargado.si", f.data));
			}
			finally
			{
				File.Delete(stat);
				File.Delete(rapido);
			}
		}

		/// <summary>What WelrovoGame draws, read back from a render target.</summary>
		private Color[] Pantalla(WelrovoGame w, Rectangle zona)
		{
			GraphicsDevice gd = f.juego.GraphicsDevice;
			using RenderTarget2D rt = new RenderTarget2D(gd, 1280, 720);
			using SpriteBatch sb = new SpriteBatch(gd);
			// Draws into an offscreen 1280x720 target cleared to black, so any pixel that is not
			// black came from dibujar.
			gd.SetRenderTarget(rt);
			gd.Clear(Color.Black);
			w.dibujar(sb);
			// Unbinds the target before reading it back; later drawing goes to the back buffer
			// again.
			gd.SetRenderTarget(null);
			Color[] px = new Color[zona.Width * zona.Height];
			rt.GetData(0, zona, px, 0, px.Length);
			return px;
		}

		/// <summary>Counts the countdown's red pixels drawn over the main menu.</summary>
		private int PixelesRojos(WelrovoGame w)
		{
			// A pixel counts as red when R is above 200 and G and B are below 80; the 200x60 area
			// at (75,75) is where the countdown is drawn.
			int rojos = 0;
			foreach (Color c in Pantalla(w, new Rectangle(75, 75, 200, 60)))
				if (c.R > 200 && c.G < 80 && c.B < 80)
					rojos++;
			return rojos;
		}

		[Fact]
		public void LaCuentaAtrasSeDibujaMientrasCorreYAlAcabarCorreElEfectoFinal()
		{
			WelrovoGame w = Arrancar();
			string slog = Guardado(f.data.datos.nombreDelJuego + "StorageDemo", "logros.slog");
			try
			{
				// After start, tiempoContador is 10000 and nothing red shows before the countdown
				// runs.
				Assert.Equal(10000f, JuegoFixture.Campo<float>(w, "tiempoContador"));
				Assert.Equal(0, PixelesRojos(w));
				f.Comando("lgm/x");
				// Right in LogroManual starts the countdown, closes the overlay, forbids pausing
				// and starts tema1.
				f.Pulsar(Keys.Right);
				Assert.Null(f.secundario);
				Assert.True(f.data.datos.obtenerContador("cuentaatras") > 0);
				Assert.False(f.data.datos.puedepausarse);
				Assert.Equal("tema1", JuegoFixture.Campo<string>(w, "Cancion"));
				Assert.True(PixelesRojos(w) > 0);
				// Under the last hundred units the display still counts: 00:45 is not drawn as 00:00.
				f.data.datos.asignarContador("cuentaatras", 9995);
				int ceros = PixelesRojos(w);
				f.data.datos.asignarContador("cuentaatras", 9550);
				// The two values draw different digits, so their red pixel counts differ.
				Assert.NotEqual(ceros, PixelesRojos(w));

				// With the counter at 9990 against 10000, two frames end the countdown: counter
				// -1, pausing allowed, findecuenta on and the song stopped.
				f.data.datos.asignarContador("cuentaatras", 9990);
				f.Frames(2);
				Assert.IsType<LogroManual>(f.secundario);
				Assert.Equal(-1, f.data.datos.obtenerContador("cuentaatras"));
				Assert.True(f.data.datos.puedepausarse);
				Assert.True(f.data.datos.obtenerInterruptor("findecuenta"));
				Assert.Equal("stop", JuegoFixture.Campo<string>(w, "Cancion"));
				Assert.Equal(0, PixelesRojos(w));
				// The save now shows the second achievement's second condition met.
				Contiene(slog, "<string>no|no#si</string>");
			}
			finally
			{
				File.Delete(slog);
			}
		}

		[Fact]
		public void ElControlDeContadoresDisparaSuEfectoUnaVezPasadoElUmbral()
		{
			Arrancar();
			string slog = Guardado(f.data.datos.nombreDelJuego + "StorageDemo", "logros.slog");
			try
			{
				// con/ sets a counter with a threshold of 2000; its switch stays off until the
				// count passes it.
				Efecto.realizarEfectos("con/reloj = 2000", f.data);
				f.Frames(2);
				Assert.False(f.data.datos.obtenerInterruptor("reloj"));
				// At 2990 the next frames pass the threshold: the switch turns on and the counter
				// becomes -1.
				f.data.datos.asignarContador("reloj", 2990);
				f.Frames(2);
				Assert.True(f.data.datos.obtenerInterruptor("reloj"));
				Assert.Equal(-1, f.data.datos.obtenerContador("reloj"));
				Contiene(slog, "<string>no|si#no</string>");
			}
			finally
			{
				File.Delete(slog);
			}
		}
	}
}
