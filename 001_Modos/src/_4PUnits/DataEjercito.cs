/*
 * Holds one army record read from a row of strings and turns its '|'-separated unit list into
 * DataUnidad objects. cargarDesdeXML loads the whole army table from content and builds one record
 * per row.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Content;

namespace Modos._4PUnits
{
   public class DataEjercito
   {
       public string posicion;
       public string nombre;
       public string general;
       public int comida;
       public string bando;
       public string Units;

       public DataEjercito() { }
       /// <summary>
       /// Fields follow the row order: position, name, general, food (parsed as int), side, then
       /// the unit string.
       /// </summary>
       public DataEjercito(params string[] datos)
       {
           posicion = datos[0];
           nombre = datos[1];
           general = datos[2];
           comida = int.Parse(datos[3]);
           bando = datos[4];
           Units = datos[5];
       }
                     

       /// <summary>
       /// An empty string still yields one unit, because Split returns one element.
       /// </summary>
       public static DataUnidad[] obtenerDesdeTexto(string unit)
       {
           string[] datosUnidades = unit.Split('|');
           DataUnidad[] unidades = new DataUnidad[datosUnidades.Length];
           for (int i = 0; i < unidades.Length; i++)
           {
               unidades[i] = new DataUnidad(datosUnidades[i]);
           }
           return unidades;
       }

       /// <summary>
       /// Re-parses Units, then joins each unit's forSave text with '|', the same separator
       /// obtenerDesdeTexto splits on.
       /// </summary>
       private string unidadesACadena()
       {
           DataUnidad[] unidades = this.unidades();
           StringBuilder buildUnidad = new StringBuilder();

           for (int j = 0; j < unidades.Length; j++)
           {
               buildUnidad.Append(unidades[j].forSave());
               if (j < unidades.Length - 1) buildUnidad.Append('|');
           }

           return buildUnidad.ToString();
       }
       /// <summary>
       /// Parses Units again on every call, so each call returns new objects.
       /// </summary>
       public DataUnidad[] unidades()
       {
           return obtenerDesdeTexto(Units);
       }


       public static DataEjercito[] cargarDesdeXML(ContentManager content)
       {
           string[][] temp = content.Load<string[][]>("datos/registrosBatalla/registroEjercitos");
           DataEjercito[] final = new DataEjercito[temp.Length];
           for (int i = 0; i < temp.Length; i++)
           {
               final[i] = new DataEjercito(temp[i]);
           }
           return final;
       }       
   }
}
