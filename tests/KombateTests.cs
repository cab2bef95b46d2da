using System;
using System.Collections.Generic;
using System.Linq;
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Modos;
using Modos.ZalreLix;
using Xunit;

namespace Tests
{
	/// <summary>The brawler KombateHorda (horda/pelea) and the rules of its fighters: damage, perks and AI.</summary>
	[Collection("Juego")]
	public class KombateTests
	{
		private readonly JuegoFixture f;

		public KombateTests(JuegoFixture f)
		{
			this.f = f;
		}

		/// <summary>A die that always rolls the same value (capped below the limit).</summary>
		private class Dado : Random
		{
			private readonly int valor;
			public Dado(int valor) { this.valor = valor; }
			public override int Next(int limite) { return Math.Min(valor, limite - 1); }
		}

		/// <summary>A fighter of the sample data, built as KombateHorda builds one.</summary>
		private IKombatiente Luchador(string nombre, string bando, string ia, int id, Vector2 pos)
		{
			ContentManager c = f.juego.Content;
			string[][] alterados = MetodosEstaticos.cargardirectorio(c, "datos/fichas/alterados");
			string[][] perks = MetodosEstaticos.cargardirectorio(c, "datos/fichas/perks");
			Ficha ficha = new Ficha(MetodosEstaticos.cargardirectorio(c, "datos/fichas/plantillas").First(r => r[0] == nombre));
			Type tipo = typeof(Awesome).Assembly.GetType("Modos.ZalreLix.CombatienteBasico");
			return (IKombatiente)Activator.CreateInstance(tipo, nombre, c, new[] { pos, pos, pos }, alterados, perks, id, bando, ficha, ia);
		}

		private static void Tirar(IKombatiente luchador, int valor)
		{
			luchador.GetType().GetField("azar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(luchador, new Dado(valor));
		}

		/// <summary>
		/// What the platform's own loop does after each frame (RunOneFrame does not): it runs what
		/// other threads left for the UI thread, here the textures KombateHorda loads on the ThreadPool.
		/// </summary>
		private static void EjecutarPendientes()
		{
			typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
		}

		/// <summary>Frames of the whole program, as its own loop runs them.</summary>
		private void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				f.Frames(1);
				EjecutarPendientes();
			}
		}

		/// <summary>Opens the fight and runs frames until it has loaded; antes acts on it before it starts loading.</summary>
		private KombateHorda AbrirPelea(Action<KombateHorda> antes = null)
		{
			f.Comando("horda/pelea");
			KombateHorda horda = Assert.IsType<KombateHorda>(f.principal);
			antes?.Invoke(horda);
			for (int i = 0; i < 300 && JuegoFixture.Campo<bool>(horda, "cargando"); i++)
			{
				Frames(1);
				System.Threading.Thread.Sleep(10);
			}
			Assert.False(JuegoFixture.Campo<bool>(horda, "cargando"));
			return horda;
		}

		/// <summary>One update of the fight through its own update, as WelrovoGame calls it, in 16 ms steps.</summary>
		private string Actualizar(KombateHorda horda)
		{
			string ruta = horda.update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)), f.data, PlayerIndex.One);
			EjecutarPendientes();
			System.Threading.Thread.Sleep(1);
			return ruta;
		}

		private static Dictionary<int, IKombatiente> Combatientes(KombateHorda horda)
		{
			return JuegoFixture.Campo<Dictionary<int, IKombatiente>>(horda, "combatientes");
		}

		[Fact]
		public void LaPeleaCargaYLaIAGolpea()
		{
			KombateHorda horda = AbrirPelea();
			Assert.Equal(new[] { "aliado=bien", "heroe" }, Combatientes(horda).Values.Select(k => k.nombre).OrderBy(n => n));
			bool golpe = false;
			for (int i = 0; i < 3000 && !golpe; i++)
			{
				Frames(1);
				golpe = Combatientes(horda).Values.Any(k => k.porcentajeVida < 100) || JuegoFixture.Campo<System.Collections.IList>(horda, "cadaveres").Count > 0;
			}
			Assert.True(golpe);
			Assert.Same(horda, f.principal);
		}

		[Fact]
		public void LasOleadasLleganLasMuertesDisparanSusEventosYElFinalDaUnaRuta()
		{
			KombateHorda horda = AbrirPelea();
			IKombatiente aliado = Combatientes(horda).Values.Single(k => k.nombre == "aliado=bien");
			aliado.morir();
			Assert.Equal("none", Actualizar(horda));
			Assert.True(f.data.datos.obtenerInterruptor("kombate_aliadocaido"));
			Assert.DoesNotContain(aliado, Combatientes(horda).Values);
			Assert.Single(JuegoFixture.Campo<System.Collections.IList>(horda, "cadaveres"));
			// Each soldier of the horde side is killed as soon as its wave brings it in.
			int caidos = 0;
			string ruta = "none";
			for (int i = 0; i < 3000 && ruta == "none"; i++)
			{
				foreach (IKombatiente k in Combatientes(horda).Values.Where(k => k.bando == "horda" && k.vivo).ToList())
				{
					k.morir();
					caidos++;
				}
				ruta = Actualizar(horda);
			}
			Assert.Equal(3, caidos);
			Assert.Equal(2, JuegoFixture.Campo<int>(horda, "numeroHorda"));
			Assert.Equal("amp/menuprincipal", ruta);
			Assert.True(f.data.datos.obtenerInterruptor("kombate_victoria"));
		}

		[Fact]
		public void ElHeroeCaidoEsGameOverQueReintentaOTerminaEnSuRuta()
		{
			KombateHorda horda = AbrirPelea();
			Combatientes(horda).Values.Single(k => k.nombre == "heroe").morir();
			Actualizar(horda);
			Assert.Equal(0f, JuegoFixture.Campo<float>(horda, "contadorGameOver"));
			// Button A (pad only) restarts: the retry effect runs and the fight loads again.
			typeof(KombateHorda).GetMethod("Reiniciar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(horda, new object[] { f.data });
			Assert.True(f.data.datos.obtenerInterruptor("kombate_reintento"));
			Actualizar(horda);
			for (int i = 0; i < 300 && JuegoFixture.Campo<bool>(horda, "cargando"); i++)
			{
				EjecutarPendientes();
				System.Threading.Thread.Sleep(10);
			}
			// The program may draw the loaded fight before its next update.
			using (SpriteBatch sb = new SpriteBatch(f.juego.GraphicsDevice))
				f.welrovo.dibujar(sb);
			Assert.Equal(new[] { 100, 100 }, Combatientes(horda).Values.Select(k => k.porcentajeVida));
			Combatientes(horda).Values.Single(k => k.nombre == "heroe").morir();
			string ruta = "none";
			int n = 0;
			for (; n < 400 && ruta == "none"; n++)
				ruta = Actualizar(horda);
			Assert.Equal("amp/menuprincipal", ruta);
			Assert.InRange(n * 16, 3500, 3600);
		}

		[Fact]
		public void UnaPeleaSinOleadasCargaYSigue()
		{
			// As the constructor leaves it when the combat's horde entry is "none".
			KombateHorda horda = AbrirPelea(h => JuegoFixture.Poner(h, "datahordas", null));
			System.Threading.Thread.Sleep(200);
			Assert.Equal("none", Actualizar(horda));
			Assert.Equal(2, Combatientes(horda).Count);
		}

		[Fact]
		public void AlCaerElJugadorElMandoPasaAUnJugableConIdMayorQueLosQueQuedan()
		{
			KombateHorda horda = AbrirPelea();
			Dictionary<int, IKombatiente> luchadores = Combatientes(horda);
			// The ally (ID 1) has left the fight, and a playable fighter came in after it (ID 2).
			luchadores.Remove(1);
			JuegoFixture.Llamar(horda, "añadirCombatiente", f.juego.Content, JuegoFixture.Campo<string[][]>(horda, "altered"), JuegoFixture.Campo<string[][]>(horda, "listaperks"),
				"heroe|heroes|2|defensa", JuegoFixture.Campo<Vector2[][]>(horda, "temporaldestiny"));
			Assert.Equal(new[] { 0, 2 }, luchadores.Keys.OrderBy(k => k));
			luchadores[0].morir();
			Actualizar(horda);
			Assert.Equal(2, JuegoFixture.Campo<int>(horda, "jugadorActivo"));
			Assert.True(luchadores[2].jugador);
		}

		[Fact]
		public void ElHeroeSeMueveConElMandoQueEligioElJugador()
		{
			using MandoVirtual uno = new MandoVirtual(), dos = new MandoVirtual();
			PlayerIndex antes = JuegoFixture.Campo<PlayerIndex>(f.welrovo, "mandoActivo");
			JuegoFixture.Poner(f.welrovo, "mandoActivo", PlayerIndex.Two);
			try
			{
				KombateHorda horda = AbrirPelea();
				IKombatiente heroe = Combatientes(horda).Values.Single(k => k.nombre == "heroe");
				float x = heroe.pos.X;
				dos.Eje(MandoVirtual.StickX, 32767);
				for (int i = 0; i < 10; i++)
					horda.update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)), f.data, PlayerIndex.Two);
				dos.Eje(MandoVirtual.StickX, 0);
				Assert.True(heroe.pos.X > x);
			}
			finally
			{
				JuegoFixture.Poner(f.welrovo, "mandoActivo", antes);
			}
		}

		[Fact]
		public void ElDañoSigueLaTiradaElBloqueoLaArmaduraYMata()
		{
			// heroe: 80 life (60 + 10 per class), agility 3 + ring 1 - armour 1, attack 5 + "furia" 1,
			// so a roll under 9 is dodged and under 18 (block 9) does half damage; the leather
			// armour takes 2 off impact damage. soldado hits with "porrazo" (impact 4) + attack 4.
			IKombatiente heroe = Luchador("heroe", "heroes", "jugador", 0, new Vector2(400, 520));
			IKombatiente soldado = Luchador("soldado", "horda", "asalto", 1, new Vector2(250, 520));
			Ataque porrazo = soldado.ataquesArmaPrincipal()[0];
			Tirar(soldado, 7);
			Assert.Equal("def", heroe.recibirImpacto(porrazo, soldado));
			Assert.Equal("80/80", heroe.textoVida);
			Tirar(soldado, 9);
			Assert.Equal("def", heroe.recibirImpacto(porrazo, soldado));
			Assert.Equal("78/80", heroe.textoVida);
			Assert.Equal(1, soldado.turbo);
			Tirar(soldado, 18);
			Assert.Equal("none", heroe.recibirImpacto(porrazo, soldado));
			Assert.Equal("71/80", heroe.textoVida);
			Assert.Equal(3, soldado.turbo);
			for (int i = 0; i < 11; i++)
				heroe.recibirImpacto(porrazo, soldado);
			Assert.False(heroe.vivo);
			Assert.Equal("death", heroe.textoVida);
		}

		[Fact]
		public void ElTurboEnciendeLasPerksYLosEstadosAlteradosCaducan()
		{
			IKombatiente heroe = Luchador("heroe", "heroes", "jugador", 0, new Vector2(400, 520));
			Dictionary<int, IKombatiente> luchadores = new Dictionary<int, IKombatiente> { { 0, heroe } };
			Atrezzo[] coberturas = null;
			Rectangle area = new Rectangle(0, 380, 1280, 340);
			GameTime paso = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
			Assert.Equal(6, heroe.ficha.obtenerPuntuacion("ataque", 0));
			// "berserk" (attack +3) needs turbo 5.
			heroe.turbo = 5;
			heroe.update(paso, ref luchadores, ref coberturas, area, PlayerIndex.One, new bool[8]);
			Assert.True(heroe.poseePerk("berserk"));
			Assert.Equal(1, heroe.habilidadesActivas);
			Assert.Equal(9, heroe.ficha.obtenerPuntuacion("ataque", 0));
			heroe.turbo = 4;
			heroe.update(paso, ref luchadores, ref coberturas, area, PlayerIndex.One, new bool[8]);
			Assert.False(heroe.poseePerk("berserk"));
			Assert.Equal(6, heroe.ficha.obtenerPuntuacion("ataque", 0));
			// "mareo" (agility -2) lasts its default 2000 ms; "furia" lasts the whole fight.
			heroe.ficha.obtenerEstadoAlterado("mareo", 0);
			Assert.Equal(1, heroe.ficha.obtenerPuntuacion("agility", 0));
			heroe.update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(2001)), ref luchadores, ref coberturas, area, PlayerIndex.One, new bool[8]);
			Assert.Equal(3, heroe.ficha.obtenerPuntuacion("agility", 0));
			Assert.Equal(6, heroe.ficha.obtenerPuntuacion("ataque", 0));
			// Only fighters with the "jugable" perk, and not on side "fantasma", can be played.
			Assert.True(heroe.jugable);
			Assert.False(Luchador("soldado", "horda", "asalto", 1, new Vector2(250, 520)).jugable);
			Assert.False(Luchador("heroe", "fantasma", "jugador", 2, new Vector2(400, 520)).jugable);
		}

		[Fact]
		public void LaIAPegaSolaAlEnemigoAlAlcanceYElJugadorSoloConSuBoton()
		{
			// The ally's orders (defensa): "botonA" and "pegar#horda"; a defensive AI keeps its X.
			IKombatiente aliado = Luchador("aliado=bien", "heroes", "defensa", 0, new Vector2(250, 520));
			IKombatiente soldado = Luchador("soldado", "horda", "asalto", 1, new Vector2(800, 520));
			Dictionary<int, IKombatiente> luchadores = new Dictionary<int, IKombatiente> { { 0, aliado }, { 1, soldado } };
			Atrezzo[] coberturas = null;
			Rectangle area = new Rectangle(0, 380, 1280, 340);
			GameTime paso = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
			Func<bool[], Accion> actuar = botones =>
			{
				Accion accion = null;
				for (int i = 0; i < 30 && accion == null; i++)
					accion = aliado.update(paso, ref luchadores, ref coberturas, area, PlayerIndex.One, botones);
				return accion;
			};
			Assert.Null(actuar(new bool[8]));
			soldado = Luchador("soldado", "horda", "asalto", 1, new Vector2(400, 520));
			luchadores[1] = soldado;
			Accion golpe = actuar(new bool[8]);
			Assert.Equal("golpe", golpe.nombre);
			Assert.Equal(tipoAccion.ataque, golpe.clase);
			Assert.Equal("d", aliado.encarado);
			// Played by the pad, the same fighter only strikes with its button.
			aliado = Luchador("aliado=bien", "heroes", "defensa", 0, new Vector2(250, 520));
			aliado.jugador = true;
			luchadores[0] = aliado;
			Assert.Null(actuar(new bool[8]));
			Assert.Equal("golpe", actuar(new bool[] { true, false, false, false, false, false, false, false }).nombre);
		}
	}
}