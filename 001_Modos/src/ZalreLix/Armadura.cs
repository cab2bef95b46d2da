/*
 * Armor piece parsed from a text record with this field order: name, penalty, pocket count,
 * threshold bands, perks, then optional named bonuses. The second constructor looks up an armor
 * record by name in a content directory and parses it the same way. obtenerreduccionDaño caps the
 * hit's limit and finds the first band whose threshold reaches it. It returns that band's
 * resistance for the damage type minus penetration, never below zero. valorañadido gives a named
 * bonus, or 0 if there is none.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Modos.ZalreLix
{
    public struct Armadura
    {
        private int penalizacion;
        private int bolsillos;
        /// <summary>
        /// umbrales[i] and resistencias[i] describe the same band, and each inner resistance array
        /// is indexed by the tipoImpacto value.
        /// </summary>
        private int[] umbrales;
        private int[][] resistencias;
        private string[] perks;
        private Dictionary<string, int> bonificaciones;
        private string nombre;

        public int Penalizacion { get { return penalizacion;} }
        public string[] Perks { get { return perks; } }

        public Armadura(string[] data)
        {
            bonificaciones = new Dictionary<string, int>();
            this.nombre = data[0];
            penalizacion = int.Parse(data[1]);
            bolsillos = int.Parse(data[2]);
            // The band field looks like "5@2,3,1|10@4,5,2": a threshold, then '@', then
            // comma-separated resistances. This example gives umbrales [5,10] and resistencias
            // [[2,3,1],[4,5,2]].
            string[] umbrales = data[3].Split('|');
            this.umbrales = new int[umbrales.Length];
            resistencias = new int[umbrales.Length][];
            for (int i = 0; i < this.umbrales.Length; i++)
            {
                string[] valores = umbrales[i].Split('@');
                this.umbrales[i] = int.Parse(valores[0]);
                string[] resitencias = valores[1].Split(',');
                this.resistencias[i] = new int[resitencias.Length];
                for (int z = 0; z < resitencias.Length; z++)
                {
                    this.resistencias[i][z] = int.Parse(resitencias[z]);
                }
            }
            perks = data[4].Split('|');
            // The literal "none" means there are no bonuses. Otherwise entries look like
            // "a#2|b#1".
            if (!data[5].Equals("none"))
            {
                string[] bonif = data[5].Split('|');
                for (int i = 0; i < bonif.Length; i++)
                {
                    string[] datos = bonif[i].Split('#');
                    // Dictionary.Add throws on a repeated bonus name, so each name may appear only
                    // once per record.
                    bonificaciones.Add(datos[0],int.Parse(datos[1]));
                }
            }
        }

        public Armadura(ContentManager content,string Nombre)
        {
            // Every armor record in the directory is loaded, and the first row whose field 0
            // equals Nombre is used.
            string[][] datos = MetodosEstaticos.cargardirectorio(content, "datos/fichas/armaduras");
            string[] data = null;
            foreach (string[] info in datos)
            {
                if (info[0].Equals(Nombre))
                {
                    data = info;
                    break;
                }
            }
            bonificaciones = new Dictionary<string, int>();
            this.nombre = data[0];
            penalizacion = int.Parse(data[1]);
            bolsillos = int.Parse(data[2]);
            string[] umbrales = data[3].Split('|');
            this.umbrales = new int[umbrales.Length];
            resistencias = new int[umbrales.Length][];
            for (int i = 0; i < this.umbrales.Length; i++)
            {
                string[] valores = umbrales[i].Split('@');
                this.umbrales[i] = int.Parse(valores[0]);
                string[] resitencias = valores[1].Split(',');
                this.resistencias[i] = new int[resitencias.Length];
                for (int z = 0; z < resitencias.Length; z++)
                {
                    this.resistencias[i][z] = int.Parse(resitencias[z]);
                }
            }
            perks = data[4].Split('|');
            if (!data[5].Equals("none"))
            {
                string[] bonif = data[5].Split('|');
                for (int i = 0; i < bonif.Length; i++)
                {
                    string[] bonuses = bonif[i].Split('#');
                    bonificaciones.Add(bonuses[0], int.Parse(bonuses[1]));
                }
            }
        }

        public int valorañadido(string valor)
        {
            // A bonus name that is not present yields 0, not an exception.
            if (bonificaciones.ContainsKey(valor)) return bonificaciones[valor];
            else return 0;
        }

        /// <summary>
        /// The bands are scanned in order, so the thresholds must ascend for first-fit to pick the
        /// right band. With umbrales [5,10] and limite 7, 7 &gt; 5 moves to band 1, and 7 ≤ 10
        /// stops there. A limite of 12 passes the last band and returns 0.
        /// </summary>
        public int obtenerreduccionDaño(int limite, tipoImpacto tipoDaño, int perforacion)
        {
            int escala = 0;
            if (limite > 19) limite = 19;
            while (limite > umbrales[escala])
            {
                escala++;
                if (escala > umbrales.Length - 1) return 0;
            }
            // Each band needs a resistance for every damage type that is passed in. For example, 5
            // - 2 gives 3, and a perforacion of 8 gives -3, which is clamped to 0.
            int resultado = resistencias[escala][(int)tipoDaño] - perforacion;
            if (resultado < 0) resultado = 0;
            return resultado;
        }
    }
}
