/*
 * Builds armor values from a string: "ninguna", three fixed presets, or a custom description. Each
 * preset sets a four-entry primary array, a four-entry secondary array, a threshold in umbral, and
 * nombre.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Modos.ZalreLix;
using Microsoft.Xna.Framework.Content;

namespace Modos._4PUnits
{
    public class Equipo
    {
        public int umbral;
        public string nombre;
        public int[] tiposDañoPrincipal = new int[4];
        public int[] tiposDañoSecundario = new int[4];
        public Equipo(string equipo)
        {
            switch (equipo)
            {
                // Leaves umbral at 0, both arrays all zero and nombre null.
                case "ninguna":
                    break;
                case "ligera":
                    tiposDañoPrincipal[0] = 3;
                    for (int i = 1; i < tiposDañoPrincipal.Length; i++)
                    {
                        tiposDañoPrincipal[i] = 2;
                    }
                    for (int i = 0; i < tiposDañoSecundario.Length; i++)
                    {
                        tiposDañoSecundario[i] = 0;
                    }
                    umbral = 10;
                    nombre = equipo;
                    break;
                case "cuero":
                    for (int i = 0; i < tiposDañoPrincipal.Length; i++)
                    {
                        tiposDañoPrincipal[i] = 4;
                    }
                    for (int i = 0; i < tiposDañoSecundario.Length; i++)
                    {
                        tiposDañoSecundario[i] = 2;
                    }
                    umbral = 10;
                    nombre = equipo;
                    break;
                case "malla":
                    // In the "malla" preset, index 0 is set lower than the rest (3 against 6).
                    tiposDañoPrincipal[0] = 3;
                    for (int i = 1; i < tiposDañoPrincipal.Length; i++)
                    {
                        tiposDañoPrincipal[i] = 6;
                    }
                    for (int i = 0; i < tiposDañoSecundario.Length; i++)
                    {
                        tiposDañoSecundario[i] = 2;
                    }
                    umbral = 12;
                    nombre = equipo;
                    break;
                default:
                    // The format is name|primary|secondary|threshold, with comma lists. For
                    // example, "x|1,2,3,4|0,0,1,1|8" gives nombre "x", primary {1,2,3,4},
                    // secondary {0,0,1,1} and umbral 8. Shorter lists leave trailing zeros. More
                    // than four values or fewer than four '|' fields throw
                    // IndexOutOfRangeException, and non-numbers throw FormatException.
                    string[] qeqw = equipo.Split('|');
                    nombre = qeqw[0];
                    string[] divi = qeqw[1].Split(',');
                    string[] divi2 = qeqw[2].Split(',');
                    for (int i = 0; i < divi.Length; i++)
                    {
                        tiposDañoPrincipal[i] = int.Parse(divi[i]);
                    }
                    for (int i = 0; i < divi2.Length; i++)
                        tiposDañoSecundario[i] = int.Parse(divi2[i]);
                    umbral = int.Parse(qeqw[3]);
                    break;
            }
        }
    }
}
