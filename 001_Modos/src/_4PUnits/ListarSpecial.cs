/*
 * Loads a perk table from content and keeps only the rows whose second column is "special", in
 * table order. It fills two parallel arrays: names, and special objects built from the third
 * column. One pass counts the rows to size the arrays, and a second fills them, so index i in one
 * matches index i in the other.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Modos._4PUnits
{
    public class ListarSpecial
    {
        string[] specialsValidos;
        special[] listaSpecial;

        public ListarSpecial(ContentManager Content)
        {
            int cu = 0;
            // Every row needs at least two columns. Each "special" row also needs a third column
            // with at least five '+' fields, or IndexOutOfRangeException is thrown.
            string[][] specs = Content.Load<string[][]>("datos/registrosBatalla/listaPerks");
            for (int i = 0; i < specs.Length; i++)
            {
                if (specs[i][1].Equals("special"))
                    cu++;
            }
            specialsValidos = new string[cu];
            listaSpecial = new special[cu];
            int jj = 0;
            for (int j = 0; j < specs.Length; j++)
            {
                if (specs[j][1].Equals("special"))
                {
                    specialsValidos[jj] = specs[j][0];
                    string[] datos = specs[j][2].Split('+');
                    listaSpecial[jj] = new special(specs[j][0], datos[0], datos[1], datos[2], datos[3], datos[4], Content);
                    jj++;
                }
            }
        }

        public special devuelveSpecial(string special)
        {
            // Linear search by exact, case-sensitive name. With duplicate names the first wins,
            // and an unknown name gives null.
            for(int i = 0; i < specialsValidos.Length; i++)
                if (specialsValidos[i].Equals(special))
                    return listaSpecial[i];
            return null;
        }

        /// <summary>
        /// Returns the text of the first listed special (in list order, not argument order) whose
        /// card condition the hand meets. It returns "none" for a null argument and when nothing
        /// matches.
        /// </summary>
        public string ValidarSpecialTexto(Carta[] baraja, int lanzador, params string[] specials)
        {
            if (specials == null)
                return "none";

            for(int i = 0; i < listaSpecial.Length; i++)
            for (int k = 0; k < specials.Length; k++)
                if (specialsValidos[i].Equals(specials[k]) && listaSpecial[i].CompruebaSpecial(baraja))
                    return listaSpecial[i].toString(lanzador);

            return "none";
        }
    }
}
