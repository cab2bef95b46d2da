/*
 * Tests the phone overlay and its apps. AbrirTelefono opens it through a route command. Because
 * the apps read only the pad, Responder swaps a Respuesta object into Menu's active slot, so that
 * one frame's update returns a chosen answer, which Menu and WelrovoGame then act on. Other tests
 * reach into the apps by reflection to call their methods and read their lists directly. Switches
 * and variables changed on the shared fixture data are set back at the end, so later tests of the
 * collection start from the same values.
 */
using System;
using System.Collections;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using Modos.Menus;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The phone (Menu) and its apps. They read only the pad, so the apps' answers are handed to
	/// Menu by a stand-in app in the active slot, and their rules are checked through their own
	/// methods.
	/// </summary>
	[Collection("Juego")]
	public class TelefonoTests
	{
		/// <summary>
		/// Shared game fixture, so the phone and the data persist between tests.
		/// </summary>
		private readonly JuegoFixture f;

		public TelefonoTests(JuegoFixture f)
		{
			this.f = f;
		}

		/// <summary>Answers once what the app it stands in for would answer to the pad.</summary>
		private class Respuesta : IElementoMenu
		{
			/// <summary>
			/// Answer returned by the next update; it is reset to "none" after one read, so later
			/// frames do nothing.
			/// </summary>
			public string texto;
			public IElementoMenu real;
			public string update(GameTime time, DataBase Data, string[] cord) { string t = texto; texto = "none"; return t; }
			/// <summary>
			/// Drawing and set-up are passed on to the real app, so the frame otherwise runs as
			/// usual.
			/// </summary>
			public void dibujar(SpriteBatch Pantalla) { real.dibujar(Pantalla); }
			public void inicializar(DataBase Data, string[] cord) { real.inicializar(Data, cord); }
		}

		/// <summary>
		/// Menu's private app array; writing into it changes what Menu updates.
		/// </summary>
		private IElementoMenu[] Apps => JuegoFixture.Campo<IElementoMenu[]>(f.secundario, "elemento");
		private IElementoMenu Activa => Apps[JuegoFixture.Campo<int>(f.secundario, "activo")];

		/// <summary>The active app answers texto on the next frame; Menu and WelrovoGame handle it.</summary>
		private void Responder(string texto)
		{
			// The slot is read before the swap so the real app goes back into the same place.
			int activo = JuegoFixture.Campo<int>(f.secundario, "activo");
			IElementoMenu[] apps = Apps;
			IElementoMenu real = apps[activo];
			apps[activo] = new Respuesta { texto = texto, real = real };
			// One frame lets Menu read the answer; the real app is put back before a second frame
			// lets the result take effect.
			f.Frames(1);
			apps[activo] = real;
			f.Frames(1);
		}

		private void AbrirTelefono()
		{
			f.Comando("menu/menu");
			// Eight frames let the phone finish loading, which cargado marks.
			f.Frames(8);
			Assert.True(JuegoFixture.Campo<bool>(f.secundario, "cargado"));
		}

		[Fact]
		public void DelMenuPrincipalAlTelefonoConSusCanciones()
		{
			f.Comando("amp/menuprincipal");
			f.Frames(2);
			// Two Down presses reach the main menu item that opens the phone.
			f.Pulsar(Keys.Down);
			f.Pulsar(Keys.Down);
			f.Pulsar(Keys.Enter);
			f.Frames(8);
			Assert.IsType<Menu>(f.secundario);
			Assert.IsType<DesktopSmartphone>(Activa);
			IWidget reproductor = JuegoFixture.Campo<IWidget[]>(Activa, "widgets")[0];
			Assert.Equal(new[] { "tema1", "tema2" }, JuegoFixture.Campo<string[]>(reproductor, "listadoCanciones"));
			Responder("salida");
			Assert.Null(f.secundario);
		}

		[Theory]
		[InlineData("agenda", "Agenda")]
		[InlineData("pitter", "Pitter")]
		[InlineData("inventario", "MenuInventarioMapa")]
		[InlineData("carlitos explorer", "CarlitosExplorer")]
		[InlineData("juez2000", "Juez2000")]
		public void CadaAppSeAbreSeDibujaYVuelve(string app, string clase)
		{
			AbrirTelefono();
			// chg/ followed by an app name switches the active app; back returns to the desktop,
			// and salida closes the phone.
			Responder("chg/" + app);
			f.Frames(2);
			Assert.Equal(clase, Activa.GetType().Name);
			Responder("back");
			Assert.IsType<DesktopSmartphone>(Activa);
			Responder("salida");
			Assert.Null(f.secundario);
		}

		[Fact]
		public void UnaLlamadaAbreSuDialogo()
		{
			AbrirTelefono();
			Responder("dlc/anafuera");
			Assert.IsType<Modos.Interrogatorio.modoInterrogatorio>(f.secundario);
			f.Comando("salida");
		}

		[Fact]
		public void ElBDelMandoSacaDeJuez2000()
		{
			AbrirTelefono();
			Responder("chg/juez2000");
			// Holding B goes back from Juez2000 to the desktop.
			f.Mantener(MandoVirtual.B, 1, 1);
			Assert.IsType<DesktopSmartphone>(Activa);
			Responder("salida");
		}

		[Fact]
		public void ElReproductorPideLaCancionYSuena()
		{
			AbrirTelefono();
			IWidget reproductor = JuegoFixture.Campo<IWidget[]>(Activa, "widgets")[0];
			GameTime paso = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(300));
			// Pressing the second button gives "none+"; after two more 300 ms updates with no
			// button, the player asks for tema2.
			Assert.Equal("none+", reproductor.update(paso, f.data, new[] { false, true, false, false }));
			reproductor.update(paso, f.data, new bool[4]);
			Assert.Equal("mus/tema2", reproductor.update(paso, f.data, new bool[4]));
			// Handing that answer to Menu makes WelrovoGame play the song and count one singing.
			Responder("mus/tema2");
			Assert.Equal("tema2", JuegoFixture.Campo<string>(f.welrovo, "Cancion"));
			Assert.Equal(1, f.data.datos.estanCantando);
			// Reset so later tests do not see tema2 as the active song.
			f.data.datos.cancionActiva = "stop";
			Responder("salida");
		}

		[Fact]
		public void AgendaRespondeSegunCondicionesYGuardaLosNumerosMarcados()
		{
			AbrirTelefono();
			object agenda = Apps[1];
			IList numeros = JuegoFixture.Campo<IList>(agenda, "numerosDeAgenda");
			// ejecutarLlamada picks the route from the contact's conditions: anafuera by default,
			// anaencasa once anaEnCasa is on; the third contact gives none until confianza is 2.
			Assert.Equal("dlc/anafuera", JuegoFixture.Llamar(agenda, "ejecutarLlamada", numeros[0], f.data));
			f.data.datos.asignarInterruptor("anaEnCasa", true);
			Assert.Equal("dlc/anaencasa", JuegoFixture.Llamar(agenda, "ejecutarLlamada", numeros[0], f.data));
			Assert.Equal("none", JuegoFixture.Llamar(agenda, "ejecutarLlamada", numeros[2], f.data));
			f.data.datos.asignarVariable("confianza", 2);
			Assert.Equal("dlc/carla", JuegoFixture.Llamar(agenda, "ejecutarLlamada", numeros[2], f.data));
			f.data.datos.asignarInterruptor("anaEnCasa", false);
			f.data.datos.asignarVariable("confianza", 0);

			// Dialling an unknown number unlocks its contact; the app's "back/" answer keeps it.
			Responder("chg/agenda");
			// The dialled number is written straight into the private StringBuilder, since the app
			// reads only the pad.
			agenda.GetType().GetField("numeroPantalla", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(agenda, new System.Text.StringBuilder("444"));
			Assert.Equal("dlc/dani", JuegoFixture.Llamar(agenda, "llamar", f.data));
			string guardado = JuegoFixture.Campo<System.Text.StringBuilder>(agenda, "listadoAgenda").ToString();
			// Calling the unknown number 444 records the unlocked contact as "agenda+0123".
			Assert.Equal("agenda+0123", guardado);
			// Returning that text after back/ makes it stick, so the reopened agenda lists four
			// names.
			Responder("back/" + guardado);
			Responder("salida");
			AbrirTelefono();
			Assert.Equal(4, JuegoFixture.Campo<IList>(Apps[1], "nombres1").Count);
			Responder("salida");
		}

		[Fact]
		public void LosPittsSalenSegunHoraDiaYCondiciones()
		{
			// Each row of the content file becomes one Pitt; this file has three.
			string[][] filas = f.juego.Content.Load<string[][]>("datos/pitts");
			Pitt[] pitts = Array.ConvertAll(filas, fila => new Pitt(fila));
			bool[] Visibles() => Array.ConvertAll(pitts, p => p.comprobarpitt(f.data, false));
			try
			{
				f.data.datos.asignarVariable("hora", 0);
				f.data.datos.asignarVariable("dia", 0);
				// At hour 0, day 0 only the first pitt shows; betoPitea adds the second, and the
				// third needs day 2 and hour 6, not 5.
				Assert.Equal(new[] { true, false, false }, Visibles());
				f.data.datos.asignarVariable("hora", 4);
				Assert.Equal(new[] { true, false, false }, Visibles());
				f.data.datos.asignarInterruptor("betoPitea", true);
				Assert.Equal(new[] { true, true, false }, Visibles());
				f.data.datos.asignarVariable("dia", 2);
				f.data.datos.asignarVariable("hora", 5);
				Assert.Equal(new[] { true, true, false }, Visibles());
				f.data.datos.asignarVariable("hora", 6);
				Assert.Equal(new[] { true, true, true }, Visibles());
				Assert.True(pitts[2].comprobarpitt(f.data, false));
				// A pitt's effect gives a route, here the link to the news page.
				Assert.Equal("web/noticias", pitts[0].efecto(f.data));
			}
			finally
			{
				// Reset in finally so the shared data goes back to hour 0, day 0 with betoPitea
				// off.
				f.data.datos.asignarVariable("hora", 0);
				f.data.datos.asignarVariable("dia", 0);
				f.data.datos.asignarInterruptor("betoPitea", false);
			}
		}

		[Fact]
		public void ElNavegadorSigueEnlacesYMuestraLoQueCumpleCondiciones()
		{
			AbrirTelefono();
			// The app object is taken before it is opened; the later Same check shows that
			// switching to it keeps that instance.
			object web = Apps[4];
			Responder("chg/carlitos explorer");
			Assert.Equal(new[] { "inicio", "noticias" }, JuegoFixture.Campo<System.Collections.Generic.List<string>>(web, "paginasActivas"));
			Assert.Equal(2, JuegoFixture.Campo<IList>(web, "parrafos").Count);
			// The current paragraph's link can run, and running it gives the route to the news
			// page.
			Assert.True((bool)JuegoFixture.Llamar(web, "posibilidadEfectoCarro"));
			string enlace = (string)JuegoFixture.Llamar(web, "ejecutarEfectosCarro", f.data);
			Assert.Equal("web/noticias", enlace);
			Responder(enlace);
			Assert.Same(web, Activa);
			// A web/ answer moves the browser to that page, index 1, without leaving the app.
			Assert.Equal(1, JuegoFixture.Campo<int>(web, "posicionPagina"));

			f.data.datos.asignarInterruptor("webSecreta", true);
			// Going back to inicio recomputes the active pages, and webSecreta now adds a third.
			Responder("web/inicio");
			Assert.Equal(new[] { "inicio", "noticias", "secreta" }, JuegoFixture.Campo<System.Collections.Generic.List<string>>(web, "paginasActivas"));
			Assert.Equal(3, JuegoFixture.Campo<IList>(web, "parrafos").Count);
			f.data.datos.asignarInterruptor("webSecreta", false);
			Responder("salida");
		}

		[Fact]
		public void ElInventarioMuestraLoQueSeTieneConSuImagenGrande()
		{
			AbrirTelefono();
			object inventario = Apps[3];
			f.data.datos.asignarInterruptor("llave", true);
			Responder("chg/inventario");
			// Holding the key puts item 0 in the first inventory list.
			Assert.Equal(new[] { 0 }, JuegoFixture.Campo<System.Collections.Generic.List<int>[]>(inventario, "inventario")[0]);
			JuegoFixture.Llamar(inventario, "obtenerTextoPreparado");
			// modoMostrar is set by reflection to show the large picture.
			inventario.GetType().GetField("modoMostrar", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(inventario, true);
			f.Frames(2);
			Assert.NotNull(JuegoFixture.Llamar(inventario, "obtenerGrafico", "llave"));
			// The selected last item is used up: the selection moves back onto the list.
			JuegoFixture.Poner(inventario, "modoMostrar", false);
			f.data.datos.asignarInterruptor("foto1", true);
			JuegoFixture.Llamar(inventario, "InicializarInventario", f.data);
			JuegoFixture.Poner(inventario, "punteroItem", 1);
			// The pointer rests on the second item; then foto1 is dropped and the list is rebuilt
			// with one item.
			JuegoFixture.Poner(inventario, "marcadorPuntero", 1);
			f.data.datos.asignarInterruptor("foto1", false);
			JuegoFixture.Llamar(inventario, "InicializarInventario", f.data);
			f.Frames(2);
			Assert.Equal(0, JuegoFixture.Campo<int>(inventario, "punteroItem"));
			f.data.datos.asignarInterruptor("llave", false);
			Responder("salida");
		}

		[Fact]
		public void UsarUnObjetoLlevaASuRuta()
		{
			AbrirTelefono();
			f.data.datos.asignarInterruptor("llave", true);
			Responder("chg/inventario");
			// X uses the selected key, whose effect opens the sample dialogue.
			f.Mantener(MandoVirtual.X, 1, 2);
			f.data.datos.asignarInterruptor("llave", false);
			Assert.IsType<Modos.Interrogatorio.modoInterrogatorio>(f.secundario);
			f.Comando("salida");
		}
	}
}
