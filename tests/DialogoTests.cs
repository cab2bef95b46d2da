/*
 * Tests for the dialogue mode and the Messenger chat, run in two ways: some build the mode
 * directly and call its update with fixed time steps, others send commands through the shared
 * fixture, which runs the whole game. Keys go through the static JuegoFixture.Teclado set, which
 * every update reads. Private state is read and set by field name through JuegoFixture.Campo,
 * Poner and Llamar. Because the class is in the "Juego" collection, xUnit runs it one test at a
 * time with the other classes that share the fixture.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AlneDor;
using JalsaVia;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Modos;
using Modos.Interrogatorio;
using Modos.portopiaModesinPagar;
using Xunit;

namespace Tests
{
	/// <summary>The dialogue mode (sample "muestra") and the Messenger mode with its chat scripts.</summary>
	[Collection("Juego")]
	public class DialogoTests
	{
		private readonly JuegoFixture f;
		/// <summary>
		/// Separate from the fixture's f.data; directly built modes write their effects here. xUnit
		/// builds a new class instance for each test, so each test starts with a fresh DataBase.
		/// </summary>
		private readonly DataBase data;

		public DialogoTests(JuegoFixture f)
		{
			this.f = f;
			data = new DataBase(f.juego.Content);
		}

		/// <summary>
		/// Only the elapsed time is set; the total game time stays zero.
		/// </summary>
		private static GameTime Paso(double ms)
		{
			return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms));
		}

		/// <summary>Presses a key for one update of the mode and releases it for the next; returns the command.</summary>
		private string Pulsar(IModo modo, Keys tecla)
		{
			// The key is down for one update and released for the next. A command returned on
			// either update is passed back, the press update first: if the press returns "none"
			// and the release returns "amp/menuprincipal", the result is "amp/menuprincipal".
			JuegoFixture.Teclado.Add(tecla);
			string r = modo.update(Paso(16), data, PlayerIndex.One);
			JuegoFixture.Teclado.Remove(tecla);
			string r2 = modo.update(Paso(16), data, PlayerIndex.One);
			return r != "none" ? r : r2;
		}

		/// <summary>The sample dialogue, built directly and taken to its first choice (line 6).</summary>
		private modoInterrogatorio MuestraEnLaEleccion()
		{
			modoInterrogatorio m = new modoInterrogatorio(PlayerIndex.One, f.juego.Content, "muestra", "esp", "none", data);
			for (int i = 0; i < 4; i++)
				Pulsar(m, Keys.Enter);
			Assert.Equal(6, Puntero(m));
			return m;
		}

		private static int Puntero(IModo m)
		{
			return JuegoFixture.Campo<int>(m, "puntero");
		}

		[Fact]
		public void UnaPalabraMasLargaQueLaLineaQuedaEnteraSinColgarElJuego()
		{
			Microsoft.Xna.Framework.Graphics.SpriteFont fuente = f.juego.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("fuentes/modoInterrogatorio");
			// Runs on a worker thread and waits at most 3000 ms, so a wrapping loop that never
			// ends fails the assert instead of hanging the run.
			var partir = System.Threading.Tasks.Task.Run(() => MetodosEstaticos.WrapText(fuente, "Mira " + new string('a', 120), 200f));
			Assert.True(partir.Wait(3000));
			// The 120-letter word is wider than 200 px, yet it stays whole on its own line rather
			// than being split.
			Assert.Equal("Mira\n" + new string('a', 120), partir.Result);
		}

		[Fact]
		public void DelMenuPrincipalAlDialogoDeMuestraYDeVuelta()
		{
			f.NuevaPartida();
			f.Comando("amp/menuprincipal");
			f.Pulsar(Keys.Enter);
			Assert.IsType<modoInterrogatorio>(f.secundario);
			for (int i = 0; i < 4; i++)
				f.Pulsar(Keys.Enter);
			Assert.Equal(6, Puntero(f.secundario));
			f.Pulsar(Keys.M);
			Assert.Equal(26, Puntero(f.secundario));
			f.Pulsar(Keys.Enter);
			Assert.IsType<MenuPrincipl>(f.principal);
			Assert.Null(f.secundario);
		}

		[Fact]
		public void LasCondicionesSaltanLineasYLosEfectosCambianLosDatos()
		{
			modoInterrogatorio m = new modoInterrogatorio(PlayerIndex.One, f.juego.Content, "muestra", "esp", "none", data);
			// The second construction at the end reads the same data, whose flags the first
			// dialogue has set by then, and finds one more drawing: 4 instead of 3.
			Assert.Equal(3, JuegoFixture.Campo<List<stickStack>>(m, "dibujos").Count);
			Pulsar(m, Keys.Enter);
			Assert.True(data.datos.obtenerInterruptor("visto"));
			Assert.Equal(3, data.datos.obtenerVariable("puntos"));
			Assert.True(data.datos.obtenerContador("reloj") > -1);
			Pulsar(m, Keys.Enter);
			Assert.Equal(3, Puntero(m));
			Pulsar(m, Keys.Enter);
			Assert.Equal(5, Puntero(m));
			Assert.Equal(new[] { "Relación con Ana + 1" }, JuegoFixture.Campo<string[]>(m, "simbolosADibujo"));
			Assert.Equal(1, data.datos.obtenerVariable("Ana"));
			m = new modoInterrogatorio(PlayerIndex.One, f.juego.Content, "muestra", "esp", "none", data);
			Assert.Equal(4, JuegoFixture.Campo<List<stickStack>>(m, "dibujos").Count);
		}

		[Fact]
		public void CadaOpcionLlevaASuLineaYSuOrden()
		{
			// Each case gives the menu key, the option key and the command that Enter must return.
			// Each case gets a fresh dialogue, because a choice ends the one before.
			var casos = new (Keys, Keys, string)[]
			{
				(Keys.B, Keys.N, "horda/pelea"), (Keys.B, Keys.V, "Portopia/casa+inicio"),
				(Keys.B, Keys.B, "dialogo/muestra"), (Keys.B, Keys.M, "ama/menuprincipal"),
				(Keys.V, Keys.N, "messenger/chat"),
			};
			foreach (var (menu, opcion, orden) in casos)
			{
				modoInterrogatorio m = MuestraEnLaEleccion();
				Assert.Equal("none", Pulsar(m, menu));
				Assert.Equal("none", Pulsar(m, opcion));
				Assert.Equal(orden, Pulsar(m, Keys.Enter));
			}
		}

		[Fact]
		public void LaEleccionTemporalEsperaYAlAgotarseTomaLaCuartaOpcion()
		{
			modoInterrogatorio m = MuestraEnLaEleccion();
			Pulsar(m, Keys.N);
			Assert.Equal(7, Puntero(m));
			Pulsar(m, Keys.N);
			Assert.Equal(8, Puntero(m));
			Assert.True(JuegoFixture.Campo<double>(m, "contadorFinal") <= 0);

			m = MuestraEnLaEleccion();
			Pulsar(m, Keys.N);
			m.update(Paso(2000), data, PlayerIndex.One);
			Assert.Equal(7, Puntero(m));
			m.update(Paso(1000), data, PlayerIndex.One);
			Assert.Equal(9, Puntero(m));
		}

		[Fact]
		public void LasLineasSolasLlevanALaRuedaYEscapeSaltaAlFinal()
		{
			f.NuevaPartida();
			f.Comando("dialogo/muestra#noche|0,0,40,100");
			// The "#noche|0,0,40,100" suffix of the command becomes the colour filter of the mode.
			Assert.Equal(new Color(0, 0, 40, 100), JuegoFixture.Campo<Color>(f.secundario, "filtro"));
			for (int i = 0; i < 4; i++)
				f.Pulsar(Keys.Enter);
			f.Pulsar(Keys.N);
			f.Pulsar(Keys.N);
			f.Pulsar(Keys.Enter);
			Assert.Equal(10, Puntero(f.secundario));
			for (int i = 0; i < 400 && Puntero(f.secundario) < 13; i++)
				f.Frames(1);
			Assert.Equal(13, Puntero(f.secundario));
			f.Pulsar(Keys.Enter);
			f.Pulsar(Keys.Enter);
			Assert.Equal(15, Puntero(f.secundario));
			Assert.NotNull(JuegoFixture.Campo<object>(f.secundario, "ruedaActual"));
			f.Pulsar(Keys.Escape);
			Assert.IsType<MenuPrincipl>(f.principal);
			Assert.Null(f.secundario);
		}

		[Fact]
		public void LaRuedaLlevaALaLineaDeLaOpcionActiva()
		{
			modoInterrogatorio m = new modoInterrogatorio(PlayerIndex.One, f.juego.Content, "muestra", "esp", "none", data);
			// Each option's image is named after the option (row 2 of the data), not after a sound.
			Assert.Equal("graficos/elementosPortopia/Sí#Yes", JuegoFixture.Campo<Microsoft.Xna.Framework.Graphics.Texture2D[]>(m, "opcionesDibujos")[0].Name);
			JuegoFixture.Poner(m, "puntero", 15);
			using MandoVirtual mando = new MandoVirtual();
			// With the stick still centred no option is active, so M leaves the pointer at 15.
			Pulsar(m, Keys.M);
			Assert.Equal(15, Puntero(m));
			mando.Eje(MandoVirtual.StickY, -32767);
			m.update(Paso(16), data, PlayerIndex.One);
			// Slid to the right without crossing the centre: the option stays active.
			mando.Eje(MandoVirtual.StickX, 32767);
			mando.Eje(MandoVirtual.StickY, 0);
			Pulsar(m, Keys.M);
			Assert.Equal(26, Puntero(m));
			Assert.Equal("amp/menuprincipal", Pulsar(m, Keys.Enter));
		}

		/// <summary>Content that hands one asset's data over as its compiled file would, and loads the rest.</summary>
		private sealed class ContenidoCon : Microsoft.Xna.Framework.Content.ContentManager
		{
			private readonly string nombre;
			private readonly object valor;

			/// <summary>
			/// Shares the service provider and root directory of the given content, so every asset
			/// except the replaced one loads normally.
			/// </summary>
			public ContenidoCon(Microsoft.Xna.Framework.Content.ContentManager content, string nombre, object valor) : base(content.ServiceProvider, content.RootDirectory)
			{
				this.nombre = nombre;
				this.valor = valor;
			}

			public override T Load<T>(string asset)
			{
				// Only an exact match on the asset name is replaced.
				return asset == nombre ? (T)valor : base.Load<T>(asset);
			}
		}

		[Fact]
		public void UnDialogoSinFigurasSeJuegaHastaSuOrden()
		{
			using ContenidoCon content = new ContenidoCon(f.juego.Content, "datos/interrogatorios/introdat", new[] { new[] { "none" } });
			modoInterrogatorio m = new modoInterrogatorio(PlayerIndex.One, content, "intro", "esp", "none", data);
			Pulsar(m, Keys.Enter);
			Assert.Equal("amp/menuprincipal", Pulsar(m, Keys.Enter));
		}

		[Fact]
		public void ElFinDeMisionSeDibujaSinElCartelDeInicio()
		{
			f.Comando("dialogo/muestra");
			IModo m = f.secundario;
			// As a dialogue whose data has only the end banner (graficos/fx/<name>end) leaves it.
			JuegoFixture.Poner(m, "tablonMisionIni", null);
			// Line 9 ends the mission.
			JuegoFixture.Llamar(m, "enviar", 9, f.data);
			JuegoFixture.Llamar(m, "ejecutaLosEfectos");
			Assert.True(JuegoFixture.Campo<bool>(m, "acabarQuest"));
			f.Frames(30);
			Assert.Same(m, f.secundario);
			f.Comando("salida/x");
		}

		[Fact]
		public void ElChatHaceLloverGuardaOpcionesYVuelveAlMenu()
		{
			f.NuevaPartida();
			f.Comando("messenger/chat");
			Assert.IsType<Messenger>(f.secundario);
			f.Frames(2);
			for (int i = 0; i < 300 && !(f.principal is MenuPrincipl); i++)
				f.welrovo.Update(Paso(3001), f.juego.Content, false);
			Assert.IsType<MenuPrincipl>(f.principal);
			Assert.Contains("lluvia", f.welrovo.clima.particulasVivas);
			Assert.Equal(new[] { "a", "b" }, JuegoFixture.Campo<string[]>(f.welrovo, "opciones"));
		}

		[Fact]
		public void ElChatEntregaSuOrdenAlJuego()
		{
			Messenger m = new Messenger(f.juego.Content, "chatbatalla", "esp", PlayerIndex.One);
			string vuelta = "none";
			// At most ten updates of 3001 ms each; the loop stops at the first result that is not
			// "none".
			for (int i = 0; i < 10 && vuelta == "none"; i++)
				vuelta = m.update(Paso(3001), data, PlayerIndex.One);
			Assert.Equal("batalla/aliados-enemigos", vuelta);
		}
	}
}
