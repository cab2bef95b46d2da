/*
 * Records one resolved turn for two sides: a change string and a special string for each side,
 * plus their attack and defense cards. Each card array is rebuilt into a new array of the same
 * length with new Carta(...) per slot, so replacing slots in the caller's arrays afterwards does
 * not alter this record.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using AlneDor;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace Modos._4PUnits
{
    public class turnoResuelto
    {
        public string cambio1;
        public string cambio2;
        public string special1;
        public string special2;
        public Carta[] atak1;
        public Carta[] defense1;
        public Carta[] atak2;
        public Carta[] defense2;

        public turnoResuelto(string change1,string change2,string special1,string special2,Carta[] ataque1, Carta[] defensa1, Carta[] ataque2, Carta[] defensa2)
        {
            cambio1 = change1;
            cambio2 = change2;
            this.special1 = special1;
            this.special2 = special2;
            atak1 = clonarArrayCartas(ataque1);
            atak2 = clonarArrayCartas(ataque2);
            defense1 = clonarArrayCartas(defensa1);
            defense2 = clonarArrayCartas(defensa2);
        }
        /// <summary>
        /// Keeps length and null slots as they are; for example {c, null} becomes {new Carta(c),
        /// null}. A null array argument throws when .Length is read.
        /// </summary>
        public Carta[] clonarArrayCartas(Carta[] cartas)
        {
            Carta[] cartasClon = new Carta[cartas.Length];
            for (int i = 0; i < cartas.Length; i++)
            {
                if (cartas[i] == null) cartasClon[i] = null;
                else cartasClon[i] = new Carta(cartas[i]);
            }
            return cartasClon;
        }
    }
}
