/*
 * A map position parsed from a six-field record: id, name, a type matched case-insensitively
 * against TipoPosicion, "x,y" coordinates, exits such as "n|e", and the side. Exits set flags at
 * index 0 for n, 1 for s, 2 for e and 3 for o, and any other code is ignored.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos._4PUnits.gestion
{
    public class Posicion
    {
        int ID;
        public TipoPosicion tipo;
        public string nombre;
        public String bando;
        public Vector2 Pos;

        public bool[] direccion = new bool[4];

        public Posicion(string[] datos)
        {
            ID = int.Parse(datos[0]);
            nombre = datos[1];
            //Comprobamos el tipo de posicion.
            tipo = (TipoPosicion)Enum.Parse(typeof(TipoPosicion), datos[2],true);
            // "120,45" becomes (120,45); both values must be integers.
            string[] condensado = datos[3].Split(',');
            Pos = new Vector2(int.Parse(condensado[0]), int.Parse(condensado[1]));
            string[] dirs = datos[4].Split('|');
            foreach (string direccion in dirs)
            {
                switch (direccion)
                {
                    case "n":
                        this.direccion[0] = true;
                        break;
                    case "s":
                        this.direccion[1] = true;
                        break;
                    case "e":
                        this.direccion[2] = true;
                        break;
                    case "o":
                        this.direccion[3] = true;
                        break;
                }
            }
            bando = datos[5];
        }
    }
}
