/*
 * DataTexto turns one record, already split into string fields, into a text entry: field 0 name, 1
 * conditions split on ';', 2 Spanish and 3 English text, 4 effects split on ';', optional 5
 * destinations split on '#', and optional 6 background and text colours. Cumplir tests every
 * parsed Condicion against the DataBase and Mensaje picks the language. The Efecto list is only
 * exposed here, for callers to run.
 */
using System;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using IxraBex;

namespace AlneDor
{
    public class DataTexto
    {
        string nombre;
        string mensajeEspañol, mensajeInglés;
        string colorfondo, colorTexto;
        int[] destino;
        Efecto[] efectos;
        Condicion[] condiciones;
        //Series Métodos de Lectura
        public string Nombre { get { return nombre; } }
        public string ColorFondo { get { return colorfondo; } }
        public string ColorTexto { get { return colorTexto; } }
        public int[] Destino { get { return destino; } }
        public Efecto[] Effect { get { return efectos; } }
        public Condicion[] Conditions { get { return condiciones; } }
        //fin de los métodos de lectura
        public DataTexto(string[] datos)
		{
			// Fewer than four fields gives a placeholder with destination 2, and colorTexto is
			// left null on this path.
			if(datos.Length<4)
			{
				nombre = "";
                mensajeEspañol = "none-";
                mensajeInglés = "none-";
                colorfondo = "Red";
				destino = new int[] {2};
				// These arrays are empty, so Cumplir accepts this placeholder and it has no effects.
				efectos = new Efecto[0];
				condiciones = new Condicion[0];
			}
			else
			{
				if(datos.Length>6)
				{
					// Field 6 must hold two comma-separated colour names, as in "Black,White"; a
					// single name makes sucomando[1] throw.
					string[] sucomando = datos[6].Split(',');
					colorfondo = sucomando[0];
					colorTexto = sucomando[1];
				}
				else
				{
					colorfondo = "DarkGreen";
					colorTexto = "White";
				}
				if(datos.Length>5)
				{
					// "3#7" gives destino {3, 7}, and a non-numeric piece makes int.Parse throw.
					string[] comandos = datos[5].Split('#');
					destino = new int[comandos.Length];
					for (int psh=0;psh<destino.Length;++psh)
					{
						destino[psh]=int.Parse(comandos[psh]);
					}
				}
				else
					destino = new int[1];
				nombre = datos [0];
				mensajeEspañol = datos [2];
				mensajeInglés = datos [3];

				string[] subdata = datos[1].Split(';');
				condiciones = new Condicion[subdata.Length];
				for(int psh=0; psh<condiciones.Length; ++psh)
				{
					condiciones[psh]=new Condicion(subdata[psh]);
				}
				string[] subefectos = datos[4].Split(';');
                if(subefectos[subefectos.Length-1]==null)
                {
                    string[] kill = subefectos;
                    subefectos = new string[kill.Length-1];
                    for (int psh = 0; psh < subefectos.Length; ++psh)
                    {
                        subefectos[psh] = kill[psh];
                    }
                }
				// A trailing ';' leaves an empty last piece, which Efecto reads as Trigger.none.
				efectos = new Efecto[subefectos.Length];
				for(int psh=0; psh<efectos.Length; ++psh)
				{
					efectos[psh] = new Efecto(subefectos[psh]);
				}
			}
        }
		/// <summary>
		/// efectos and condiciones stay null here, so Effect and Conditions return null for this
		/// instance.
		/// </summary>
		public DataTexto()
		{
			nombre = "none";
			mensajeEspañol = "";
			mensajeInglés = "";
			destino = new int[1];
			colorfondo = "DarkGreen";
			colorTexto = "White";
		}
		public bool Cumplir(DataBase data)
		{
            // Stops at the first failing condition, and an empty array yields true.
            foreach (Condicion con in condiciones)
            {
                if (!con.validar(data))
                    return false;
            }
            return true;
        }
        public string Mensaje(string idioma)
        {
            // Any casing of "esp" picks Spanish, and every other code falls back to English.
            if (idioma.Equals("esp", StringComparison.CurrentCultureIgnoreCase))
                return mensajeEspañol;
            else
                return mensajeInglés;
        }
    }
}
