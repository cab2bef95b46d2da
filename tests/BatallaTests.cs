using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Modos._4PUnits;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The card battle (batalla/aliados-enemigos, emitted by a Messenger step). It reads only the pad,
	/// so the player's moves are made through the card table's own methods.
	/// </summary>
	[Collection("Juego")]
	public class BatallaTests
	{
		private readonly JuegoFixture f;

		public BatallaTests(JuegoFixture f)
		{
			this.f = f;
		}

		/// <summary>Opens the battle through WelrovoGame and runs frames until the table has slid in and dealt
		/// (a frame may run several updates, so the frames are not counted).</summary>
		private Batalla Abrir()
		{
			f.NuevaPartida();
			f.Comando("batalla/aliados-enemigos");
			Batalla batalla = Assert.IsType<Batalla>(f.secundario);
			InterfaceCartas mesa = JuegoFixture.Campo<InterfaceCartas>(batalla, "InterfazDeControl");
			int n = 0;
			while (!JuegoFixture.Campo<bool>(mesa, "acaboReparto") && n++ < 600)
				f.Frames(1);
			return batalla;
		}

		/// <summary>Takes the first card on the table and drops it on the named area, as A at the cursor would.</summary>
		private static void JugarCarta(InterfaceCartas mesa, string combo, Vector2 destino)
		{
			JuegoFixture.Poner(mesa, "cursor", new Vector2(130, 130));
			JuegoFixture.Llamar(mesa, "cogerCartaJugador");
			JuegoFixture.Poner(mesa, "cursor", destino);
			JuegoFixture.Llamar(mesa, "colocarCartasCombo", JuegoFixture.Campo<Carta[]>(mesa, combo == "ataque" ? "ataqueJugador" : "defensaJugador"), combo);
		}

		[Fact]
		public void AbreDesdeElComandoReparteYJuegaUnTurno()
		{
			Batalla batalla = Abrir();
			InterfaceCartas mesa = JuegoFixture.Campo<InterfaceCartas>(batalla, "InterfazDeControl");
			Assert.True(JuegoFixture.Campo<bool>(mesa, "acaboReparto"));
			Carta[] repartidas = JuegoFixture.Campo<Carta[]>(mesa, "enJuegoJugador");
			Assert.All(repartidas, Assert.NotNull);
			Carta primera = repartidas[0];

			JugarCarta(mesa, "ataque", new Vector2(430, 330));
			JugarCarta(mesa, "defensa", new Vector2(590, 330));
			JuegoFixture.Llamar(mesa, "finalizarturno", JuegoFixture.Campo<Ejercito>(batalla, "aliado"), JuegoFixture.Campo<Ejercito>(batalla, "rival"));
			int n = 0;
			while (JuegoFixture.Campo<bool>(batalla, "interfaz") && n++ < 200)
				f.Frames(1);
			Assert.False(JuegoFixture.Campo<bool>(batalla, "interfaz"));
			turnoResuelto turno = JuegoFixture.Campo<turnoResuelto>(batalla, "resultado");
			Assert.Equal(primera.numero, turno.atak1[0].numero);
			Assert.Equal(primera.palo, turno.atak1[0].palo);
			// The canvas plays the round (a volley and a charge) and hands back to the table, which deals again.
			n = 0;
			while (!JuegoFixture.Campo<bool>(batalla, "interfaz") && n++ < 3000)
				f.Frames(1);
			Assert.True(JuegoFixture.Campo<bool>(batalla, "interfaz"));
			Assert.Equal(new[] { "dist|0|3", "atac|3|1" }, JuegoFixture.Campo<string[]>(JuegoFixture.Campo<object>(batalla, "lienzo"), "acciones"));
			f.Frames(2);
			Assert.NotSame(repartidas, JuegoFixture.Campo<Carta[]>(mesa, "enJuegoJugador"));
			Assert.Equal("none", batalla.update(new GameTime(), f.data, PlayerIndex.One));
		}

		[Fact]
		public void ElBAntesDeQueEmpieceLaPrimeraRondaLaResuelveDeGolpe()
		{
			Batalla batalla = Abrir();
			InterfaceCartas mesa = JuegoFixture.Campo<InterfaceCartas>(batalla, "InterfazDeControl");
			Ejercito rival = JuegoFixture.Campo<Ejercito>(batalla, "rival");
			JugarCarta(mesa, "ataque", new Vector2(430, 330));
			JugarCarta(mesa, "defensa", new Vector2(590, 330));
			JuegoFixture.Llamar(mesa, "finalizarturno", JuegoFixture.Campo<Ejercito>(batalla, "aliado"), rival);
			int n = 0;
			while (JuegoFixture.Campo<bool>(batalla, "interfaz") && n++ < 200)
				f.Frames(1);
			Assert.False(JuegoFixture.Campo<bool>(batalla, "interfaz"));
			// B is down on the canvas's first frame, before the round has built its commands.
			f.Mantener(MandoVirtual.B, 3, 0);
			Assert.True(JuegoFixture.Campo<bool>(batalla, "interfaz"));
			Assert.Equal(new[] { "dist|0|3", "atac|3|1" }, JuegoFixture.Campo<string[]>(JuegoFixture.Campo<object>(batalla, "lienzo"), "acciones"));
		}
	

		/// <summary>Builds a battle directly, in English, without running it.</summary>
		private Batalla Nueva()
		{
			return new Batalla(f.juego.Content, PlayerIndex.One, "ing", "aliados", "enemigos");
		}

		private static Carta[] Mano(params Carta[] cartas)
		{
			Carta[] mano = new Carta[4];
			cartas.CopyTo(mano, 0);
			return mano;
		}

		[Fact]
		public void ElGeneralSacaNivelYPerksDeSuCampoYDeSuClase()
		{
			Batalla batalla = Nueva();
			General aliado = JuegoFixture.Campo<Ejercito>(batalla, "aliado").Comandante;
			General rival = JuegoFixture.Campo<Ejercito>(batalla, "rival").Comandante;
			// "0#veterano": level 1, the class perk of level 1 plus veterano (a permaperk: morale +1).
			Assert.Equal(1, aliado.nivel);
			Assert.Equal(new[] { "emboscada", "veterano" }, aliado.Perks);
			Assert.Equal(2, aliado.bonifMoral);
			// "40": level 2 and no perks of its own.
			Assert.Equal(2, rival.nivel);
			Assert.Equal(new[] { "emboscada", "disciplinado" }, rival.Perks);
			Assert.Equal(5, rival.mano);
			// The perk descriptions are the text of the perk list, not its kind.
			var fuente = f.juego.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("fuentes/batalla");
			Assert.Contains("morale and discipline", aliado.descripcionPerks(f.juego.Content, 2000, fuente));
			Assert.Equal("defensa|defence\n", JuegoFixture.Campo<Ejercito>(batalla, "aliado").defensor.descripcionPerks(f.juego.Content, 2000, fuente));
		}

		[Fact]
		public void LosCombosAceptanSoloCartasDeApoyo()
		{
			InterfaceCartas mesa = JuegoFixture.Campo<InterfaceCartas>(Nueva(), "InterfazDeControl");
			Carta[] ataque = JuegoFixture.Campo<Carta[]>(mesa, "ataqueJugador");
			Carta[] defensa = JuegoFixture.Campo<Carta[]>(mesa, "defensaJugador");
			bool Colocar(Carta[] combo, string cond, Carta carta)
			{
				JuegoFixture.Poner(mesa, "enCursor", carta);
				JuegoFixture.Llamar(mesa, "colocarCartasCombo", combo, cond);
				return JuegoFixture.Campo<Carta>(mesa, "enCursor") == null;
			}
			Assert.True(Colocar(ataque, "ataque", new Carta(3, paloCarta.espadas)));
			Assert.False(Colocar(ataque, "ataque", new Carta(4, paloCarta.espadas)));
			Assert.True(Colocar(ataque, "ataque", new Carta(5, paloCarta.oro)));
			// The defending spearmen are "escudado", so a shield card supports the defence.
			Assert.True(Colocar(defensa, "defensa", new Carta(9, paloCarta.escudos)));
			Assert.True(Colocar(defensa, "defensa", new Carta(2, paloCarta.escudos)));
			Assert.True(Colocar(defensa, "defensa", new Carta(5, paloCarta.oro)));
			// The fourth place takes nothing.
			Assert.False(Colocar(defensa, "defensa", new Carta(4, paloCarta.oro)));
		}

		[Fact]
		public void ElTurnoQuitaTropasSegunCartasUnidadesYArmas()
		{
			Batalla batalla = Nueva();
			Ejercito aliado = JuegoFixture.Campo<Ejercito>(batalla, "aliado");
			Ejercito rival = JuegoFixture.Campo<Ejercito>(batalla, "rival");
			Unidad arqueros = aliado.atacante, lanceros = aliado.defensor, enemigoDef = rival.defensor, enemigoAtk = rival.atacante;
			arqueros.cantidad = lanceros.cantidad = enemigoDef.cantidad = enemigoAtk.cantidad = 100;
			Carta[] fuerte = Mano(new Carta(10, paloCarta.espadas), new Carta(9, paloCarta.espadas));
			Carta[] debil = Mano(new Carta(1, paloCarta.espadas));
			// Archers: 10+9 of swords plus 2 against 3; the bow's sword entry (3, perforante) gets through no armour.
			turnoResuelto turno = new turnoResuelto("none", "none", "none", "none", fuerte, debil, Mano(new Carta(10, paloCarta.oro)), debil);
			Assert.Equal(1, ResolverTurno.matarAotros(ref arqueros, ref enemigoDef, turno, false));
			Assert.Equal(99, enemigoDef.cantidad);
			Assert.True(enemigoDef.chupar);
			// The enemy spearmen's gold attack uses the spear's third entry, which stuns for two more frames.
			Assert.Equal(1, ResolverTurno.matarAotros(ref enemigoAtk, ref lanceros, turno, true));
			Assert.True(lanceros.comprobarPerk("aturdido"));
			string[][] perks = f.juego.Content.Load<string[][]>("datos/registrosBatalla/listaPerks");
			for (int i = 0; i < 3; i++)
				lanceros.aplicarTempoPerks(perks);
			Assert.False(lanceros.comprobarPerk("aturdido"));
			// A weak hand against a strong defence kills nobody.
			turno = new turnoResuelto("none", "none", "none", "none", debil, debil, debil, fuerte);
			Assert.Equal(0, ResolverTurno.matarAotros(ref arqueros, ref enemigoDef, turno, false));
			Assert.Equal(99, enemigoDef.cantidad);
		}

		[Fact]
		public void ConMenosDeDiezTropasLasBajasSonElDañoEntero()
		{
			Batalla batalla = Nueva();
			Unidad arqueros = JuegoFixture.Campo<Ejercito>(batalla, "aliado").atacante, enemigoDef = JuegoFixture.Campo<Ejercito>(batalla, "rival").defensor;
			// Two archers against two: fewer than ten troops count as one tenth, so the damage (13) is the loss.
			turnoResuelto turno = new turnoResuelto("none", "none", "none", "none", Mano(new Carta(10, paloCarta.espadas), new Carta(9, paloCarta.espadas)), Mano(), Mano(), Mano(new Carta(1, paloCarta.espadas)));
			Assert.Equal(13, ResolverTurno.matarAotros(ref arqueros, ref enemigoDef, turno, false));
			Assert.Equal(2 - 13, enemigoDef.cantidad);
		}

		[Fact]
		public void UnEjercitoSinTropasEnPiePierdeYLaBatallaSeCierra()
		{
			f.NuevaPartida();
			f.Comando("batalla/aliados-enemigos");
			Batalla batalla = Assert.IsType<Batalla>(f.secundario);
			Ejercito rival = JuegoFixture.Campo<Ejercito>(batalla, "rival");
			rival.Unidades[0].cantidad = 0;
			Assert.False(rival.derrota());
			rival.Unidades[1].huida = true;
			Assert.True(rival.derrota());
			Assert.False(JuegoFixture.Campo<Ejercito>(batalla, "aliado").derrota());
			f.Frames(1);
			Assert.Null(f.secundario);
		}

		[Fact]
		public void ElPuestoDeUnaUnidadSinTropasPasaALaOtra()
		{
			Batalla batalla = Nueva();
			Ejercito aliado = JuegoFixture.Campo<Ejercito>(batalla, "aliado");
			aliado.defensor.cantidad = 0;
			Assert.Equal("none", batalla.update(new GameTime(), f.data, PlayerIndex.One));
			Assert.Same(aliado.atacante, aliado.defensor);
			Assert.Equal("none", batalla.update(new GameTime(), f.data, PlayerIndex.One));
		}

		[Fact]
		public void UnaUnidadRivalQueHuyeDejaElCampo()
		{
			Batalla batalla = Nueva();
			Ejercito rival = JuegoFixture.Campo<Ejercito>(batalla, "rival");
			Unidad huida = rival.atacante;
			huida.huida = true;
			batalla.update(new GameTime(), f.data, PlayerIndex.One);
			// It runs off the field first, and only then gives its place to the other unit.
			Assert.Same(huida, rival.atacante);
			for (int n = 0; n < 200 && rival.atacante == huida; n++)
				batalla.update(new GameTime(), f.data, PlayerIndex.One);
			Assert.Same(rival.defensor, rival.atacante);
		}

		/// <summary>Hands the canvas of a new battle a resolved turn, as End turn does, and runs the battle until the
		/// round is over; returns the enemy spearmen (the rival attacker at the start), whom the player's side strikes.</summary>
		private Unidad JugarRonda(turnoResuelto turno)
		{
			return JuegoFixture.Campo<Ejercito>(Ronda(turno), "rival").Unidades[0];
		}

		/// <summary>The same round, set up by preparar (the armies, the soldiers on the field) first; with saltar, pad B
		/// is down from the round's first frame.</summary>
		private Batalla Ronda(turnoResuelto turno, Action<Batalla, Ejercito, Ejercito> preparar = null, bool saltar = false)
		{
			Batalla batalla = Nueva();
			preparar?.Invoke(batalla, JuegoFixture.Campo<Ejercito>(batalla, "aliado"), JuegoFixture.Campo<Ejercito>(batalla, "rival"));
			JuegoFixture.Poner(batalla, "resultado", turno);
			JuegoFixture.Poner(batalla, "interfaz", false);
			GameTime paso = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
			using (MandoVirtual mando = saltar ? new MandoVirtual() : null)
			{
				mando?.Boton(MandoVirtual.B, true);
				for (int n = 0; n < 3000 && !JuegoFixture.Campo<bool>(batalla, "interfaz"); n++)
					batalla.update(paso, f.data, PlayerIndex.One);
			}
			Assert.True(JuegoFixture.Campo<bool>(batalla, "interfaz"));
			return batalla;
		}

		[Fact]
		public void ElBEnUnaRondaConCambioHaceElCambioYLuegoLasOrdenesUnaVez()
		{
			Carta[] debil = Mano(new Carta(1, paloCarta.espadas)), fuerte = Mano(new Carta(10, paloCarta.espadas), new Carta(9, paloCarta.espadas));
			string lanceros = JuegoFixture.Campo<Ejercito>(Nueva(), "aliado").defensor.Nombre;
			// B resolves the round with the spearmen swapped in as it does with them already in place.
			Func<bool, int[]> tropas = cambio =>
			{
				Batalla b = Ronda(new turnoResuelto(cambio ? "0+" + lanceros : "none", "none", "none", "none", fuerte, debil, fuerte, debil),
					cambio ? null : (_, aliado, rival) => aliado.atacante = aliado.defensor, saltar: true);
				return JuegoFixture.Campo<Ejercito>(b, "rival").Unidades.Concat(JuegoFixture.Campo<Ejercito>(b, "aliado").Unidades).Select(u => u.cantidad).ToArray();
			};
			int[] colocados = tropas(false);
			Assert.Equal(colocados, tropas(true));
			Assert.True(colocados[1] < 2 && colocados[3] < 2);
		}

		[Fact]
		public void LasCargasPorLaIzquierdaContraMenosSoldadosYElContraataqueDirectoMatan()
		{
			Carta[] debil = Mano(new Carta(1, paloCarta.espadas)), fuerte = Mano(new Carta(10, paloCarta.escudos), new Carta(9, paloCarta.escudos));
			// Twelve spearmen on the left charge a defender of six.
			Ronda(new turnoResuelto("0+" + JuegoFixture.Campo<Ejercito>(Nueva(), "aliado").defensor.Nombre, "none", "none", "none", debil, fuerte, debil, fuerte), (b, aliado, rival) =>
			{
				aliado.defensor.cantidad = 24;
				aliado.defensor.numeroFormacion = 12;
			});
			// The archers, now melee, attack a defender that counters with a direct strike.
			Batalla batalla = Ronda(new turnoResuelto("none", "none", "none", "none", debil, fuerte, debil, fuerte), (b, aliado, rival) =>
			{
				JuegoFixture.Poner(aliado.atacante, "specials", new string[0]);
				JuegoFixture.Poner(rival.defensor, "specials", new[] { "contraataque", "directo" });
			});
			object lienzo = JuegoFixture.Campo<object>(batalla, "lienzo");
			Assert.Equal("dcatac|0|2", JuegoFixture.Campo<string[]>(lienzo, "acciones")[0]);
			Assert.Contains(true, JuegoFixture.Campo<bool[][]>(lienzo, "muerto")[0]);
		}

		[Fact]
		public void UnCambioDeUnidadMarchaASuPasoYLasOrdenesDeLaRondaSeJueganUnaVezEnOrden()
		{
			Batalla batalla = Nueva();
			Unidad lanceros = JuegoFixture.Campo<Ejercito>(batalla, "aliado").defensor;
			Carta[] debil = Mano(new Carta(1, paloCarta.espadas));
			JuegoFixture.Poner(batalla, "resultado", new turnoResuelto("0+" + lanceros.Nombre, "none", "none", "none", debil, debil, debil, debil));
			JuegoFixture.Poner(batalla, "interfaz", false);
			object lienzo = JuegoFixture.Campo<object>(batalla, "lienzo");
			GameTime paso = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
			Func<string> orden = () => string.Join("|", JuegoFixture.Campo<string[]>(lienzo, "comandos") ?? new[] { "none" });
			System.Collections.Generic.List<string> jugadas = new System.Collections.Generic.List<string> { "none" };
			for (int n = 0; n < 3000 && orden() == "none"; n++)
				batalla.update(paso, f.data, PlayerIndex.One);
			// The outgoing unit marches off one stride (15 px and its cadence) a frame.
			float x = JuegoFixture.Campo<Vector2[][]>(lienzo, "posiciones")[0][0].X;
			batalla.update(paso, f.data, PlayerIndex.One);
			Assert.Equal(x - 15 - JuegoFixture.Campo<int[][]>(lienzo, "cadencia")[0][0], JuegoFixture.Campo<Vector2[][]>(lienzo, "posiciones")[0][0].X);
			for (int n = 0; n < 3000 && !JuegoFixture.Campo<bool>(batalla, "interfaz"); n++)
			{
				if (jugadas[jugadas.Count - 1] != orden())
					jugadas.Add(orden());
				batalla.update(paso, f.data, PlayerIndex.One);
			}
			Assert.True(JuegoFixture.Campo<bool>(batalla, "interfaz"));
			Assert.Equal(new[] { "none", "cambio|0|" + lanceros.Nombre }.Concat(JuegoFixture.Campo<string[]>(lienzo, "acciones")), jugadas);
		}

		[Fact]
		public void UnaUnidadMuertaBajoCeroNoDetieneLaRonda()
		{
			Carta[] debil = Mano(new Carta(1, paloCarta.espadas)), fuerte = Mano(new Carta(10, paloCarta.espadas), new Carta(9, paloCarta.espadas));
			// The volley leaves the enemy spearmen below zero; their charge comes next and has nobody to charge with.
			Assert.True(JugarRonda(new turnoResuelto("none", "none", "none", "none", fuerte, fuerte, debil, debil)).cantidad < 0);
		}

		[Fact]
		public void ElEspecialElegidoSeJuegaEnElCampo()
		{
			// Weak attacks against strong defences, so only the ambush (30, less the light armour's 2) kills.
			Carta[] debil = Mano(new Carta(1, paloCarta.espadas)), fuerte = Mano(new Carta(10, paloCarta.escudos), new Carta(9, paloCarta.escudos));
			Assert.Equal(2 - 28, JugarRonda(new turnoResuelto("none", "none", "emboscada+-1", "none", debil, fuerte, debil, fuerte)).cantidad);
		}

		[Fact]
		public void ElEspecialPideSusCartas()
		{
			ListarSpecial especiales = JuegoFixture.Campo<ListarSpecial>(Nueva(), "listadeMagias");
			Assert.Equal("emboscada+-1", especiales.ValidarSpecialTexto(Mano(new Carta(3, paloCarta.magia), new Carta(7, paloCarta.magia)), -1, "emboscada"));
			Assert.Equal("none", especiales.ValidarSpecialTexto(Mano(new Carta(3, paloCarta.magia), new Carta(7, paloCarta.oro)), -1, "emboscada"));
			Assert.Equal("none", especiales.ValidarSpecialTexto(Mano(), -1, "emboscada", "veterano"));
		}

		[Fact]
		public void LaBarajaRecuperaLosDescartesAlBarajar()
		{
			Baraja baraja = new Baraja();
			Assert.Equal(new[] { 0, 120, 0 }, baraja.ContarCartas());
			foreach (Carta c in baraja.repartir())
				c.modo = modoCarta.descarte;
			Assert.True(baraja.ContarCartas()[0] >= 3);
			baraja.barajar();
			Assert.Equal(new[] { 0, 120, 0 }, baraja.ContarCartas());
			Assert.Equal(120, JuegoFixture.Campo<Carta[]>(baraja, "baraja").Distinct().Count());
		}
	}
}
