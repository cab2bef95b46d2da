/*
 * Holds a 120-card deck and deals from it in threes. The constructor gives each card a value
 * cycling 1 to 10 and a suit taken from a counter that runs in blocks of ten, then shuffles three
 * times. barajar returns discarded cards to the deck and swaps random pairs. repartir walks a
 * persistent pointer around the array and takes only cards in enbaza. ContarCartas tallies cards
 * by mode.
 */
using System;
using Microsoft.Xna.Framework;

namespace Modos._4PUnits
{
    public class Baraja
    {
        private Random azar;
        private string[] palos;
        private Carta[] baraja;
        private Rectangle[] posiciones;

        /// <summary>
        /// Persists between deals, so each deal continues where the previous one stopped; it starts
        /// at 0.
        /// </summary>
        private int punteroCarta;

        public Baraja()
        {
            azar = new Random();
            palos = new string[] {"espadas","escudos", "oro", "magia"};
            baraja = new Carta[120];
            int diez = 0;
            int palo = 0;
            paloCarta tipo;
            posiciones = new Rectangle[3*2+2] {new Rectangle(),new Rectangle(),new Rectangle(),
                                               new Rectangle(), new Rectangle(), new Rectangle(),
                                               new Rectangle(), new Rectangle()};
            
            for (int n = 0; n < 120; n++)
            {
                diez++;
                // The suit is chosen before palo wraps: n = 0 gives espadas 1 and n = 10 gives
                // escudos 1. At n = 40, palo reaches 41, so the card gets magia 1 before palo
                // resets.
                palo++;
                if (palo > 30) { tipo = paloCarta.magia; }
                else if (palo > 20) { tipo = paloCarta.oro; }
                else if (palo > 10) { tipo = paloCarta.escudos; }
                else tipo = paloCarta.espadas;
                if (diez > 10) diez = 1;
                if (palo > 40) palo = 1;
                baraja[n] = new Carta(diez, tipo);
            }
            barajar();
            barajar();
            barajar();
        }

        public void barajar()
        {
            // Only discards go back to enbaza; cards in enjuego stay as they are.
            for (int n = 0; n < baraja.Length; n++)
            {
                if(baraja[n].modo== modoCarta.descarte)
                    baraja[n].modo = modoCarta.enbaza;
            }

            // Each round draws 20 pairs of random positions and then swaps each pair in
            // turn. A position can be drawn more than once.
            for (int vueltas = 0; vueltas < 10; vueltas++)
            {
                int[] indicesPrimeros = new int[20];
                int[] indicesSegundos = new int[20];
                for (int n = 0; n < 20; n++)
                {
                    indicesPrimeros[n] = azar.Next(120);
                    indicesSegundos[n] = azar.Next(120);
                }

                for (int n = 0; n < 20; n++)
                {
                    Carta temporal = baraja[indicesPrimeros[n]];
                    baraja[indicesPrimeros[n]] = baraja[indicesSegundos[n]];
                    baraja[indicesSegundos[n]] = temporal;
                }
            }
        }

        public Carta[] repartir()
        {
            Carta[] reparto = new Carta[3];
            int reparte = 0;
            // The loop ends only once three cards in enbaza have been found. It changes no card's
            // mode, so only the pointer keeps later deals from repeating cards until it wraps.
            do
            {
                if (baraja[punteroCarta].modo == modoCarta.enbaza)
                {
                    reparto[reparte] = baraja[punteroCarta];
                    reparte ++;
                    punteroCarta++;
                    if (punteroCarta > baraja.Length-1) punteroCarta = 0;
                }
                else
                {
                    punteroCarta++;
                    if (punteroCarta > baraja.Length-1) punteroCarta = 0;
                }
            } while (reparte < reparto.Length);
            return reparto;
        }

        public int[] ContarCartas()
        {
            // Index 0 counts descarte, 1 enbaza and 2 enjuego; any other mode is not counted.
            int[] modos = new int[3];
            for (int n = 0; n < baraja.Length; n++)
            {
                switch (baraja[n].modo)
                {
                    case modoCarta.descarte: modos[0]++; break;
                    case modoCarta.enbaza: modos[1]++; break;
                    case modoCarta.enjuego: modos[2]++; break;
                }
            }
            return modos;
        }
    }
}
