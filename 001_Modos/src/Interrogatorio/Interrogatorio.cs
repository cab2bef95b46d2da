/*
 * Builds one interrogation choice from a row of text fields, then answers questions about it. It
 * reports whether its conditions hold in the game database and whether one semicolon-separated
 * group of them holds. It also reports what its effects return when applied. Stickers are filtered
 * against the database once, at construction, so later data changes do not alter them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;
using System.Linq;
namespace Modos.Interrogatorio
{
    public class Interrogatorio
    {
        public modoEleccionInterrogatorio modo;

        public String condiciones, efectos, textoespañol, textoIngles;
        public String[] Pegatinas;
        public int[] destino;

        

        /// <summary>
        /// Field layout: 0 mode name (matched without regard to case), 1 conditions, 2 Spanish
        /// text, 3 English text, 4 effects, 5 stickers, 6 optional destinations joined by '#'. With
        /// six or fewer fields destino is a single zero; a bad number or mode name throws.
        /// </summary>
        public Interrogatorio(String[] elementos, SpriteFont font, AlneDor.DataBase data)
        {
            efectos = elementos[4];
            condiciones = elementos[1];
            
            modo = (modoEleccionInterrogatorio)Enum.Parse(typeof(modoEleccionInterrogatorio), elementos[0], true);
            textoespañol = elementos[2];
            textoIngles = elementos[3];
            if (elementos.Length > 6)
            {
                String[] destinos = elementos[6].Split('#');
                destino = new int[destinos.Length];
                for (int i = 0; i < destino.Length; i++)
                {
                    destino[i] = Int32.Parse(destinos[i]);
                }
            }
            else destino = new int[1];
            if (elementos[5] != null)
            {
                // Stickers are split on '|' and each may carry a condition after '?'; for example,
                // "a|b?cond" keeps a always and b only if cond holds now.
                String[] pegatinapre = elementos[5].Split('|');
                List<String> perfecta = new List<string>();
                foreach (String str in pegatinapre)
                {
                    String[] nueva = str.Split('?');
                    if (nueva.Length > 1)
                    {
                        if (AlneDor.Condicion.cumpleTodas(nueva[1], data))
                            perfecta.Add(nueva[0]);
                    }
                    else perfecta.Add(nueva[0]);
                }
                Pegatinas = perfecta.ToArray();
            }
            else Pegatinas = null;
        }
        //Gestiona que sí cumpla las condiciones. 
        public Boolean cumple(AlneDor.DataBase data){ 
            return AlneDor.Condicion.cumpleTodas(condiciones,data);
        }
        //Gestión para saber si cumple con la condición del echo o no.
        public Boolean cumple(AlneDor.DataBase data, int eco) {
            // eco picks one ';'-separated group of the conditions; an index past the last group
            // throws IndexOutOfRangeException.
            String[] ecos = condiciones.Split(';');
            String valor = ecos[eco];
            return AlneDor.Condicion.cumpleTodas(valor,data);
        }
        public String[] cumpleEfectos(AlneDor.DataBase data) {
            // Runs the listed effects against data, which may change it, and returns the strings
            // realizarEfectos produces.
            return AlneDor.Efecto.realizarEfectos(AlneDor.Efecto.listarEfectos(efectos),data);
        }
    }
}
