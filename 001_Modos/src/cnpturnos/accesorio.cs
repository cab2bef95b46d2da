/*
 * Parses an accessory from text of the form 'nombreesp#nombreing|entries', with the entries split
 * on ';'. An entry 'key:value' becomes an integer bonus, and a bare word is added to accionadores.
 */
using System;
using System.Collections.Generic;

namespace Modos.cnpturnos
{
    public class Accesorio
    {
        public string nombreesp;
        public string nombreing;
        public Dictionary<string, int> bonificaciones = new Dictionary<string, int>();
        public List<string> accionadores = new List<string>();
        public Accesorio(string data)
        {
            string[] nombrebonus = data.Split('|');
            string[] nombreenyng = nombrebonus[0].Split('#');
            nombreesp = nombreenyng[0];
            nombreing = nombreenyng[1];
            string[] bonus = nombrebonus[1].Split(';');
            foreach (var item in bonus)
            {
                string[] valores = item.Split(':');
                // A repeated bonus key makes Dictionary.Add throw ArgumentException.
                if(valores.Length>1)bonificaciones.Add(valores[0],int.Parse(valores[1]));
                else
                {
                    accionadores.Add(valores[0]);
                }
            }
        }
    }
}
