using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AlneDor;
using Microsoft.Xna.Framework;
using Modos;
using Modos.portopiaModesinPagar;
using Perlora_noFrost;
using X2DPE;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Portopia scenes (datos/Portopia/escenarios/casa and patio): opened through WelrovoGame's command with
	/// their weather, then their rules through their own code, since their input is the gamepad only.
	/// </summary>
	[Collection("Juego")]
	public class PortopiaTests
	{
		private readonly JuegoFixture f;
		private readonly GameTime tiempo = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100));

		public PortopiaTests(JuegoFixture f)
		{
			this.f = f;
		}

		private GestionClima clima => f.welrovo.clima;

		private Emitter Emisor(string nombre) => clima.particulas.particleEmitterList[clima.particulasVivas.LastIndexOf(nombre)];

		private (Portopia, DataBase) Escena(string escena, string puerta)
		{
			DataBase data = new DataBase(f.juego.Content);
			Portopia p = new Portopia(escena, puerta, f.juego.Content, data, "esp", PlayerIndex.One, clima);
			JuegoFixture.Poner(p, "modojuegoActual", "juego");
			return (p, data);
		}

		private static string Texto(Portopia p) => string.Join("#", JuegoFixture.Campo<string[]>(p, "listadoTextos"));

		[Fact]
		public void LaEscenaDelMenuSeAbreConObjetosEventosYLluvia()
		{
			// The main menu starts from fresh data, as its items do.
			f.data.reiniciar(f.juego.Content);
			f.Comando(MetodosEstaticos.ejecutaTodo("ext/casa+inicio", f.data));
			f.Frames(5);
			Portopia p = Assert.IsType<Portopia>(f.principal);
			Assert.Equal(4, JuegoFixture.Campo<Cosa[]>(p, "cosas").Length);
			Assert.Single(JuegoFixture.Campo<ListadoEventos[]>(p, "eventos"));
			Assert.Equal(2, JuegoFixture.Campo<IPnj[]>(p, "personajes").Length);
			Assert.Equal("dialluvia|0,0,0,66", JuegoFixture.Campo<string>(p, "climaADevolver"));
			// The "auto" event of the scene has shown its text and set its switch.
			Assert.Equal("texto", JuegoFixture.Campo<object>(p, "modojuegoActual").ToString());
			Assert.True(f.data.datos.obtenerInterruptor("portopia_visto"));
			Assert.True(Emisor("lluvia").Active);
			Assert.NotEmpty(Emisor("lluvia").Particles);
			Assert.All(Emisor("lluvia").Particles, q => Assert.NotNull(q.Texture));
		}

		[Fact]
		public void ElClimaSeEnciendeSeParaYCambiaConLaEscena()
		{
			f.Comando("Portopia/casa+inicio");
			f.Comando("clima/particula+lluvia|off");
			Assert.False(Emisor("lluvia").Active);
			f.Comando("clima/particula+lluvia|on");
			Assert.True(Emisor("lluvia").Active);
			// Switching off an effect that is not running starts nothing.
			int emisores = clima.particulas.particleEmitterList.Count;
			f.Comando("clima/particula+granizo|off");
			Assert.Equal(emisores, clima.particulas.particleEmitterList.Count);
			Assert.DoesNotContain("granizo", clima.particulasVivas);
			// An overlay stops the particles (as "menu" does) and "salida" gives them back and refreshes the scene.
			clima.parar();
			f.Comando("salida/x");
			Assert.False(clima.particulas.parar);
			f.Frames(2);
			Assert.Equal("none", f.data.interdata);
			// The patio snows: the rain stops, and coming back stops the snow and starts the rain again.
			f.Comando("Portopia/patio+desdecasa");
			f.Frames(3);
			Assert.False(Emisor("lluvia").Active);
			Assert.True(Emisor("nieve").Active);
			Assert.NotEmpty(Emisor("nieve").Particles);
			f.Comando("Portopia/casa+inicio");
			Assert.True(Emisor("lluvia").Active);
			Assert.False(Emisor("nieve").Active);
		}

		[Fact]
		public void SeAndaDentroDelAreaYFueraDeLoQueColisiona()
		{
			(Portopia casa, _) = Escena("casa", "inicio");
			Func<Portopia, int, int, bool> libre = (p, x, y) => (bool)JuegoFixture.Llamar(p, "comprobarLacolision", new Rectangle(x, y, 32, 12));
			Assert.True(libre(casa, 200, 500));
			Assert.False(libre(casa, -5, 500));
			Assert.False(libre(casa, 850, 400));
			Assert.False(libre(casa, 380, 580));
			(Portopia patio, _) = Escena("patio", "desdecasa");
			Assert.True(libre(patio, 600, 500));
			Assert.False(libre(patio, 600, 280));
			Assert.False(libre(patio, 150, 350));
			Assert.False(libre(patio, 600, 695));
		}

		[Fact]
		public void SoloLosObjetosAlAlcanceDelPersonajeActivoQuedanMarcados()
		{
			(Portopia p, DataBase data) = Escena("casa", "inicio");
			IPnj[] personajes = JuegoFixture.Campo<IPnj[]>(p, "personajes");
			p.update(tiempo, data, PlayerIndex.One);
			Assert.Equal(new[] { "" }, JuegoFixture.Campo<string[]>(p, "enPantalla"));
			// The wardrobe collides and is never in range; the second character (RB) stands by the table.
			personajes[0].obtenerPosicion("820,420");
			personajes[1].obtenerPosicion("560,380");
			JuegoFixture.Poner(p, "jugador", 1);
			p.update(tiempo, data, PlayerIndex.One);
			// Coming into range plays "mesa|auto"; its effects run on the next frame.
			p.update(tiempo, data, PlayerIndex.One);
			Assert.Equal(new[] { "mesa" }, JuegoFixture.Campo<string[]>(p, "enPantalla"));
			Assert.Equal("amiga", data.datos.PersonajeActivo);
			// A hidden drawing takes its object out of range.
			JuegoFixture.Llamar(p, "ejecutaTodo", new object[] { new[] { "img/mesa.nodibujado" } });
			p.update(tiempo, data, PlayerIndex.One);
			Assert.Equal(new[] { "" }, JuegoFixture.Campo<string[]>(p, "enPantalla"));
		}

		[Fact]
		public void ElEventoSeEligePorSusCondicionesYSusEfectosSeAplican()
		{
			(Portopia p, DataBase data) = Escena("casa", "inicio");
			stickStack[] sticks = JuegoFixture.Campo<stickStack[]>(p, "sticks");
			stickStack lampara = sticks.First(s => s.nombre == "lampara"), encendida = sticks.First(s => s.nombre == "lamparaOn");
			JuegoFixture.Llamar(p, "retornoEvento", "mesa|usar", data);
			Assert.Equal("No tengo nada que usar.", Texto(p));
			JuegoFixture.Llamar(p, "retornoEvento", "mesa|mirar", data);
			Assert.Equal("Una mesa vieja.#Hay una llave encima: la cojo.", Texto(p));
			Assert.True(data.datos.obtenerInterruptor("llave"));
			JuegoFixture.Llamar(p, "retornoEvento", "mesa|usar", data);
			Assert.StartsWith("caras,portopia_heroe|", Texto(p));
			JuegoFixture.Poner(p, "modojuegoActual", "juego");
			p.update(tiempo, data, PlayerIndex.One);
			Assert.False(lampara.Dibujado);
			Assert.True(encendida.Dibujado);
			// Unknown actions fall back to the object's "generico" event, and an object without one gives nothing.
			JuegoFixture.Llamar(p, "retornoEvento", "mesa|foto1", data);
			Assert.Equal("Eso no sirve aquí.", Texto(p));
			Assert.Equal("none", JuegoFixture.Llamar(p, "retornoEvento", "armario|mirar", data));
		}

		[Fact]
		public void LosEventosDevuelvenLasRutasDeOtrosModos()
		{
			(Portopia p, DataBase data) = Escena("casa", "inicio");
			Func<string, string> ruta = clave =>
			{
				JuegoFixture.Llamar(p, "retornoEvento", clave, data);
				return p.update(tiempo, data, PlayerIndex.One);
			};
			Assert.Equal("dialogo/muestra#dialluvia|0,0,0,66", ruta("menu|hablar"));
			Assert.Equal("menu/menu", ruta("menu|telefono"));
			Assert.Equal("horda/pelea", ruta("menu|pelea"));
			Assert.Equal("Portopia/patio+desdecasa", ruta("puerta|salir"));
			Assert.False(JuegoFixture.Campo<stickStack[]>(p, "sticks").First(s => s.nombre == "puerta").Dibujado);
		}

		[Fact]
		public void LasOpcionesDependenDeSusCondiciones()
		{
			(Portopia casa, DataBase data) = Escena("casa", "inicio");
			Func<Portopia, string, string[][]> opciones = (p, o) => (string[][])JuegoFixture.Llamar(p, "obtenerlasOpciones", o, data);
			Assert.Equal(new[] { "mirar", "usar" }, opciones(casa, "mesa")[0]);
			Efecto.realizarEfectos("int/llave&si", data);
			Assert.Equal(new[] { "mirar", "usar", "items" }, opciones(casa, "mesa")[0]);
			Assert.Equal(new[] { "look", "use", "items" }, opciones(casa, "mesa")[1]);
			Assert.Equal(7, opciones(casa, "menu")[0].Length);
			Assert.Null(opciones(casa, "armario"));
			// In the patio the bench's first list needs the photo; without it the second list is used.
			(Portopia patio, _) = Escena("patio", "desdecasa");
			Assert.Equal(new[] { "mirar" }, opciones(patio, "banco")[0]);
			Efecto.realizarEfectos("int/foto1&si", data);
			Assert.Equal(new[] { "mirar", "items" }, opciones(patio, "banco")[0]);
		}

		[Fact]
		public void ElInventarioMuestraLoPoseidoYLoUsaSobreElObjeto()
		{
			(Portopia p, DataBase data) = Escena("casa", "inicio");
			JuegoFixture.Llamar(p, "InicializarInventario", data);
			List<int>[] inventario = JuegoFixture.Campo<List<int>[]>(p, "inventario");
			Assert.All(inventario, l => Assert.Empty(l));
			Efecto.realizarEfectos("int/llave&si", data);
			JuegoFixture.Llamar(p, "InicializarInventario", data);
			Assert.Equal(new[] { 0 }, JuegoFixture.Campo<List<int>[]>(p, "inventario")[0]);
			// A on the key, with the table marked, plays "mesa|llave".
			JuegoFixture.Poner(p, "enPantalla", new[] { "mesa" });
			JuegoFixture.Poner(p, "modojuegoActual", "menuItem");
			JuegoFixture.Llamar(p, "actualizarMenuItem", new[] { true, false, false, false, false }, new bool[5], data);
			Assert.Equal("La llave abre el cajón: hay una foto.", Texto(p));
			Assert.True(data.datos.obtenerInterruptor("foto1"));
		}
	}
}
