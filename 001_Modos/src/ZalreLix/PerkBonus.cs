/*
 * Parses "name#value|name#value" into a dictionary, and devolverPuntuacion returns the stored
 * value, or 0 for names not present. A repeated name makes Dictionary.Add throw, as does any item
 * without a '#'.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;


namespace Modos.ZalreLix
{
    public struct PerkBonus
    {
        public Dictionary<string, int> valores;
        public PerkBonus(string data)
        {
            valores = new Dictionary<string, int>();
            foreach (string puntuacion in data.Split('|'))
            {
                string[] condensado = puntuacion.Split('#');
                valores.Add(condensado[0], int.Parse(condensado[1]));
            }
        }

        public int devolverPuntuacion(string puntuacion)
        {
            if (valores.ContainsKey(puntuacion))
                return valores[puntuacion];
            else
                return 0;
        }
    }
}
