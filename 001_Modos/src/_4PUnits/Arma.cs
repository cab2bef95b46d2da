/*
 * Builds one weapon's stats and graphics from the row of the weapon table whose first field
 * matches the name, ignoring case, then loads its placement data through CoordenadasArma using the
 * row's type field. The row gives names, initiative, attack, melee and ranged defence, four
 * optional damage entries, the type and an optional shield texture; textures load only when
 * dibujararma is true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Microsoft.Xna.Framework.Content;
namespace Modos._4PUnits
{
    public class Arma
    {
        public string nombre;//global
        public string nombreMostrar;
        public int iniciativa;
        public int ataque;
        public int defensaMele;
        public int defensaDistancia;
        public Texture2D arma;
        public Texture2D escudo;

        /// <summary>
        /// Four slots filled together from field 5; when that field is "none" they keep their
        /// defaults of null and 0.
        /// </summary>
        public string[] palos = new string[4];
        public string[] especial = new string[4];
        public int[] daños = new int[4];
        public int[] RD = new int[4]; 
        public string tipo;
        public CoordenadasArma coordenadas;

        public Arma(string weapon, ContentManager Content,bool dibujararma,string idioma)
        {
            
            string [][] reglas = Content.Load<string[][]>("datos/registrosBatalla/listaArmas");

    
            string[] Reglas = null;
                        // The scan does not stop at a match, so if several rows share the name the
                        // last one wins.
                        for (int a = 0; a < reglas.Length; a++)
                        {

                            if (weapon.Equals(reglas[a][0], StringComparison.OrdinalIgnoreCase))
                            {

                                Reglas = reglas[a];

                            }

                        }

            //echo un puto vistazo a ese arma, nombre y nombre mostrar
            string[] armaInfo = Reglas[0].Split('|');

            nombre = armaInfo[0];

            // For Spanish the display name is the part of field 0 before "|"; otherwise it is the
            // part after it, so "Espada|Sword" shows "Sword".
            if (idioma.Equals("esp", StringComparison.OrdinalIgnoreCase)) nombreMostrar = nombre;
            else
                nombreMostrar = armaInfo[1];
            iniciativa = int.Parse(Reglas[1]);
            ataque = int.Parse(Reglas[2]);
            defensaMele = int.Parse(Reglas[3]);
            defensaDistancia = int.Parse(Reglas[4]);
                string[] espacio = null;
                if (!Reglas[5].Equals("none", StringComparison.OrdinalIgnoreCase))
                {
                    espacio = Reglas[5].Split('|');
                    // Exactly four entries are read, each as "damage,palo,especial,RD"; for
                    // example "3,p,e,1" gives daños 3, palos "p", especial "e" and RD 1.
                    for (int b = 0; b < 4; b++)
                    {

                        string[] subEspacio = espacio[b].Split(',');

                        palos[b] = subEspacio[1];
                        especial[b] = subEspacio[2];
                        daños[b] = int.Parse(subEspacio[0]);
                        RD[b] = int.Parse(subEspacio[3]);
                    }
                }


               tipo=Reglas[6];

            // When field 7 exists but dibujararma is false, escudo stays at its default null.
            if (Reglas.Length > 7)
            {
               if (dibujararma)   escudo = Content.Load<Texture2D>("graficos/armas/" + Reglas[7]);
            }
            else
                escudo = null;


            // The weapon texture is named by the Spanish name, the part before any "|".
            if (dibujararma)  arma = Content.Load<Texture2D>("graficos/armas/" + nombre);


            coordenadas = new CoordenadasArma(Content, tipo);



        }
 
    }
}
