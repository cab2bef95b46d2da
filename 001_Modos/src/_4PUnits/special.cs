/*
 * Describes a card special. The constructor parses a requirement string into per-slot card numbers
 * and suits plus a comparison mode, splits the effect and affected-unit lists, and loads an
 * animation sequence. validarCarta tests one card against one slot. comprobarValidezCarta asks
 * whether a card fits any slot, and CompruebaSpecial asks whether a packed hand fills the slots.
 * numeroCondiciones bounds every slot loop.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos._4PUnits
{
    public class special
    {
        public string nombre;
        public int[] requisitosNumero;
        public paloCarta[] requisitosPalo;
        public condicionado condicion;
        /// <summary>
        /// The larger of the two requirement lengths, or zero when both are null. For example,
        /// numbers "3,5" with one suit gives 2.
        /// </summary>
        private int numeroCondiciones;
        public string[] efectos;
        public string[] afectados;
        public Texture2D[] secuencia;

        public special(string name, string espec, string retorno, string units, string dibujo, string numeroCargas, ContentManager content)
        {
            // espec holds numbers, suits and comparison mode separated by '|'. The first two parts
            // are read outside any try, so it needs at least two parts.
            string[] datos = espec.Split('|');
            nombre = name;

            // "none" is matched case-sensitively here, while the suit check below ignores case.
            if (datos[0].Equals("none")) { requisitosNumero = null; }
            else
            {
                string[] extra = datos[0].Split(',');
                requisitosNumero = new int[extra.Length];
                for (int i = 0; i < requisitosNumero.Length; i++)
                {
                    requisitosNumero[i] = int.Parse(extra[i]);
                }
            }
            if (datos[1].Equals("none", StringComparison.OrdinalIgnoreCase)) requisitosPalo = null;
            else
            {
                string[] extra = datos[1].Split(',');
                requisitosPalo = new paloCarta[extra.Length];
                for (int i = 0; i < requisitosPalo.Length; i++)
                {
                    requisitosPalo[i] = (paloCarta)Enum.Parse(typeof(paloCarta), extra[i], true);
                }
            }
            try {
                // Any failure here, including a missing third part, leaves the comparison as
                // igual.
                condicion = (condicionado)Enum.Parse(typeof(condicionado), datos[2], true);
            }
            catch { condicion = condicionado.igual; }
            if (requisitosNumero != null) numeroCondiciones = requisitosNumero.Length;
            if (requisitosPalo != null) if (requisitosPalo.Length > numeroCondiciones) numeroCondiciones = requisitosPalo.Length;

            efectos = retorno.Split('|');
            afectados = units.Split('|');
            // numeroCargas "3" with dibujo "x" loads datos/graficos/especiales/x0, x1 and x2.
            secuencia = new Texture2D[int.Parse(numeroCargas)];
            for (int i = 0; i < secuencia.Length; i++)
            {
                secuencia[i] = content.Load<Texture2D>("datos/graficos/especiales/"+dibujo+""+i);
            }
        }

        /// <summary>
        /// Returns true as soon as one slot accepts the card. With zero slots it returns false.
        /// </summary>
        public bool comprobarValidezCarta(Carta carta)
        {
            for (int i = 0; i < numeroCondiciones; i++)
            {
                if (validarCarta(i,carta)) return true;
            }
            return false;
        }
        /// <summary>
        /// A slot index past the end of either list skips that check. With numbers {3,5} and one
        /// suit, slot 1 tests only the number 5. With both lists null, every card passes.
        /// </summary>
        private bool validarCarta(int index, Carta carta)
        {
            bool nums = true;
            bool pal = true;

            if (requisitosPalo != null)
            {
                if (index < requisitosPalo.Length)
                {
                    if (!carta.palo.Equals(requisitosPalo[index])) pal = false;
                }
            }
            if (requisitosNumero != null)
            {
                if (index < requisitosNumero.Length)
                {
                    // Compares the card's number with the slot value. Under mayor a 6 passes a
                    // slot of 5; under menor it fails.
                    switch (condicion)
                    {
                        case condicionado.igual:
                            if (!(carta.numero == requisitosNumero[index])) nums = false;
                            break;
                        case condicionado.mayor:
                            if (!(carta.numero > requisitosNumero[index])) nums = false;
                            break;
                        case condicionado.menor:
                            if (!(carta.numero < requisitosNumero[index])) nums = false;
                            break;
                    }
                }
            }
            if (!nums) return false;
            return pal;
        }

        /// <summary>
        /// Each card fills at most one slot, the first unfilled one it matches, checked in card
        /// order. This is greedy, so a card that could fill a later slot may take an earlier one
        /// and leave a valid assignment unfound. The cards are packed, so the first empty place
        /// ends them.
        /// </summary>
        public bool CompruebaSpecial(Carta[] cartas)
        {
            // One flag per slot. Cards are scanned until the end of the array or the first null
            // entry.
            bool[] ok = new bool[numeroCondiciones];
            for (int i = 0; i < cartas.Length && cartas[i] != null; i++)
            {
                for (int j = 0; j < numeroCondiciones; j++)
                {
                    if (!ok[j])
                    {
                        if (validarCarta(j, cartas[i]))
                        {
                            ok[j] = true;
                            break;
                        }
                    }
                }
            }
            // The slot flags go to MetodosEstaticos.validarArrayBool, which produces the result.
            return MetodosEstaticos.validarArrayBool(ok);
        }


        /// <summary>
        /// Joins the name, a plus sign and the caster index, so a name "X" with 2 gives "X+2".
        /// </summary>
        public string toString(int lanzador)
        {
            return nombre + "+" + lanzador;

        }
    }
}
