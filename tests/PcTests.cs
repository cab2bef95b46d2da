using System;
using System.Reflection;
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Modos.secundariosBizarros;
using Xunit;

namespace Tests
{
	/// <summary>The PC desktop (pcd/escritorio), the keypad (secpan/caja) and the med-kit (botica/botiquin).</summary>
	[Collection("Juego")]
	public class PcTests
	{
		private readonly JuegoFixture f;

		public PcTests(JuegoFixture f)
		{
			this.f = f;
		}

		/// <summary>A desktop of its own, on its own content and data, for the rules.</summary>
		private PCDesktop Escritorio(DataBase data)
		{
			return new PCDesktop(new ContentManager(f.juego.Services, "Content"), "esp", data, PlayerIndex.One, "escritorio");
		}

		private static object Ventana(PCDesktop pc, int i)
		{
			return JuegoFixture.Campo<Array>(pc, "ventanas").GetValue(i);
		}

		[Fact]
		public void ElEscritorioSeAbreYDibuja()
		{
			f.Comando("pcd/escritorio");
			f.Frames(2);
			Assert.IsType<PCDesktop>(f.secundario);
		}

		[Fact]
		public void LaContraseñaTecleadaLlegaAlCorreo()
		{
			// Pad 1 chosen and signed in, pausing allowed as after a main-menu choice.
			f.Comando("000");
			f.Frames(2);
			f.data.datos.puedepausarse = true;
			JuegoFixture.Poner(f.welrovo, "paused", false);
			f.Comando("pcd/escritorio");
			f.Frames(2);
			PCDesktop pc = (PCDesktop)f.secundario;
			JuegoFixture.Llamar(pc, "activarVentana", "correo");
			ventana_email correo = (ventana_email)Ventana(pc, 2);
			// Pad A on the password field: the window asks for the prompt.
			string estado = correo.devolverResultado(new Rectangle(600, 520, 10, 10), f.data, null);
			Assert.StartsWith("loggin+clave|", estado);
			JuegoFixture.Llamar(pc, "signacionesSeña", estado.Split('+')[1]);
			JuegoFixture.Poner(pc, "stoped", true);

			f.Frames(2);
			Assert.True(Guide.IsVisible);
			Assert.True(JuegoFixture.Campo<bool>(f.welrovo, "paused"));
			foreach (char c in "clave\r")
				typeof(GameWindow).GetMethod("OnTextInput", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(f.juego.Window, new object[] { new TextInputEventArgs(c) });
			f.Frames(1);
			Assert.False(Guide.IsVisible);
			f.Pulsar(Keys.F1);
			Assert.Equal("clave", JuegoFixture.Campo<string>(pc, "tempseña"));
			Assert.False(JuegoFixture.Campo<bool>(pc, "stoped"));

			// Pad A on OK with a wrong password keeps the login; with the typed one it opens.
			correo.devolverResultado(new Rectangle(800, 570, 10, 10), f.data, "mala");
			Assert.False(JuegoFixture.Campo<bool>(correo, "logeado"));
			correo.devolverResultado(new Rectangle(800, 570, 10, 10), f.data, JuegoFixture.Campo<string>(pc, "tempseña"));
			Assert.True(JuegoFixture.Campo<bool>(correo, "logeado"));
		}

		[Fact]
		public void ElHackeoResueltoDaLaContraseña()
		{
			DataBase data = new DataBase(f.juego.Content);
			PCDesktop pc = Escritorio(data);
			JuegoFixture.Llamar(pc, "activarVentana", "correo");
			JuegoFixture.Llamar(pc, "activarVentana", "buscador");
			// Pad Y while a hackable window is open starts the puzzle of the last open window
			// row, so the desk lists the mail window last.
			JuegoFixture.Llamar(pc, "preHackeo", new bool[] { false, false, true, false, false, false, false, false }, Vector2.Zero);
			Assert.True(JuegoFixture.Campo<bool>(pc, "hacking"));
			IHacking puzzle = JuegoFixture.Campo<IHacking>(pc, "carmack");
			Assert.NotNull(puzzle);

			// Rows 1 and 3 are the answer ("1,3"): a wrong set fails, the right one succeeds.
			puzzle.resolver(new Vector2(200, 255));
			Assert.Equal("fracaso", puzzle.resolver(new Vector2(700, 580)));
			puzzle.resolver(new Vector2(700, 580));
			puzzle.resolver(new Vector2(200, 255));
			puzzle.resolver(new Vector2(200, 285));
			puzzle.resolver(new Vector2(200, 345));
			Assert.Equal("exito", puzzle.resolver(new Vector2(700, 580)));

			pc.update(new GameTime(), data, PlayerIndex.One);
			Assert.False(JuegoFixture.Campo<bool>(pc, "hacking"));
			Assert.Equal("clave", JuegoFixture.Campo<string>(pc, "tempseña"));
		}

		[Fact]
		public void LasEntradasConCondicionYEfectoYLaBusqueda()
		{
			DataBase data = new DataBase(f.juego.Content);
			PCDesktop pc = Escritorio(data);
			ventana_Comun documentos = (ventana_Comun)Ventana(pc, 0);
			// The entry whose condition fails is left out.
			Assert.Single(documentos.cosas);
			JuegoFixture.Llamar(pc, "activarVentana", "documentos");
			Assert.True(documentos.titular);
			Assert.Equal("none", documentos.devolverResultado(new Rectangle(330, 240, 10, 10), data, null));
			Assert.True(documentos.secundario);
			Assert.True(data.datos.obtenerInterruptor("notaleida"));
			JuegoFixture.Llamar(pc, "cerrarventana");
			Assert.False(documentos.activo);

			// The search window matches the typed term, lower-cased, against datos/eventos/pc_busqueda.
			object buscador = Ventana(pc, 1);
			JuegoFixture.Llamar(pc, "activarVentana", "buscador");
			Assert.StartsWith("loggin+none|", (string)JuegoFixture.Llamar(buscador, "devolverResultado", new Rectangle(600, 490, 10, 10), data, null));
			Rectangle buscar = new Rectangle(810, 525, 10, 10);
			Assert.Equal("none", JuegoFixture.Llamar(buscador, "devolverResultado", buscar, data, "nada"));
			Assert.False(data.datos.obtenerInterruptor("buscado"));
			// A click while a result shows only dismisses it.
			JuegoFixture.Llamar(buscador, "devolverResultado", buscar, data, null);
			JuegoFixture.Llamar(buscador, "devolverResultado", buscar, data, "Welrovo");
			Assert.Equal("Resultado de la búsqueda.", JuegoFixture.Campo<string>(buscador, "textoEnAlmacen"));
			Assert.True(data.datos.obtenerInterruptor("buscado"));
		}

		[Fact]
		public void ElTecladoNumericoSeAbreYDibuja()
		{
			f.Comando("secpan/caja");
			f.Frames(2);
			Assert.IsType<PantallaNumerica>(f.secundario);
		}

		[Fact]
		public void ElCodigoBuenoAbreYElMaloCuenta()
		{
			DataBase data = new DataBase(f.juego.Content);
			PantallaNumerica caja = new PantallaNumerica(new ContentManager(f.juego.Services, "Content"), "caja", PlayerIndex.One);
			// Pad A on a key of the 4x3 grid (row, column).
			Func<int, int, string> pulsar = (fila, columna) =>
			{
				JuegoFixture.Poner(caja, "horizontalCursor", fila);
				JuegoFixture.Poner(caja, "verticalCursor", columna);
				return (string)JuegoFixture.Llamar(caja, "ejecutarCursor", data);
			};
			pulsar(0, 0);
			pulsar(0, 1);
			Assert.Equal("none", pulsar(3, 0));
			Assert.Equal(1, data.datos.obtenerVariable("cajafallos"));
			pulsar(3, 2);
			pulsar(3, 2);
			pulsar(0, 0); pulsar(0, 1); pulsar(0, 2); pulsar(1, 0); pulsar(1, 0);
			Assert.Equal("1234", JuegoFixture.Campo<System.Text.StringBuilder>(caja, "numeroPantalla").ToString());
			Assert.False(data.datos.obtenerInterruptor("cajaabierta"));
			pulsar(3, 0);
			Assert.True(data.datos.obtenerInterruptor("cajaabierta"));
			Assert.Equal(1, data.datos.obtenerVariable("cajafallos"));
			// Once open, the keypad leaves by itself.
			Assert.Equal("salida", caja.update(new GameTime(), data, PlayerIndex.One));
		}

		[Fact]
		public void ElBotiquinSeAbreYDibuja()
		{
			f.Comando("botica/botiquin");
			f.Frames(2);
			Assert.IsType<AutoBotiquin>(f.secundario);
		}

		[Fact]
		public void ElTotalDelBotiquinYSusGuiones()
		{
			DataBase data = new DataBase(f.juego.Content);
			ContentManager content = new ContentManager(f.juego.Services, "Content");
			AutoBotiquin botiquin = new AutoBotiquin(content, PlayerIndex.One, data, "botiquin", "esp");
			string[] paciente = JuegoFixture.Campo<string[][]>(botiquin, "_datosBotiquin")[0];
			// Red 3, blue 2, green 4 gives 3*400 - (4*5 + 2*50) = 1080, an accepted total.
			JuegoFixture.Campo<int[]>(botiquin, "_pulsacionesRojo")[0] = 3;
			JuegoFixture.Campo<int[]>(botiquin, "_pulsacionesAzul")[0] = 2;
			JuegoFixture.Campo<int[]>(botiquin, "_pulsacionesVerde")[0] = 4;
			Assert.Equal(1080, (int)JuegoFixture.Llamar(botiquin, "sumaTotal", 0));
			Assert.Contains("1080", paciente[1].Split('#'));

			// The success and failure scripts are effects that, once run, mark the patient treated.
			Efecto.realizarEfectos(paciente[2], data);
			JuegoFixture.Llamar(botiquin, "ValidarAcciones", data);
			Assert.Equal(-1, JuegoFixture.Campo<int[]>(botiquin, "_pulsacionesAzul")[0]);
			Efecto.realizarEfectos("var/botiquinok = 0", data);
			Assert.Equal(0, JuegoFixture.Campo<int[]>(new AutoBotiquin(content, PlayerIndex.One, data, "botiquin", "esp"), "_pulsacionesAzul")[0]);
			Efecto.realizarEfectos(paciente[3], data);
			Assert.Equal(-1, JuegoFixture.Campo<int[]>(new AutoBotiquin(content, PlayerIndex.One, data, "botiquin", "esp"), "_pulsacionesAzul")[0]);
		}
	}
}
