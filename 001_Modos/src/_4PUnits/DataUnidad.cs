/*
 * Holds one unit entry, made of an ID with a count, formation and experience, and converts it to
 * and from the text form 'id#count,formation,experience'. Missing trailing values default to 0,
 * and forSave writes only what is needed, so a saved string parses back to the same numbers.
 * ObtenerUnidadesComandoBasico builds entries from unit names, using the row index in a loaded
 * table as the ID.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Content;

namespace Modos._4PUnits
{
    public class DataUnidad
    {
        public int numID, cantidad, formacion,experiencia;

        public DataUnidad(int id, int numero, int prof, int exp)
        {
            numID = id;
            cantidad = numero;
            formacion = prof;
            experiencia = exp;
        }

        public DataUnidad(int id, string restoDatos)
        {
            numID = id;
            string[] a = restoDatos.Split(',');
            // Two values leave experiencia at its default of 0; any other count parses only the
            // first, so an empty string throws FormatException.
            if (a.Length == 3)
            {
                cantidad = int.Parse(a[0]);
                formacion = int.Parse(a[1]);
                experiencia = int.Parse(a[2]);
            }
            else if (a.Length == 2)
            {
                cantidad = int.Parse(a[0]);
                formacion = int.Parse(a[1]);
            }
            else 
            {
                cantidad = int.Parse(a[0]);
                formacion = 0;
                experiencia = 0;
            }

        }

        public DataUnidad(string restoDatos)
        {
            string[] a = restoDatos.Split('#');
            numID = int.Parse(a[0]);
            // Without a '#' part, as in '12', the ID is the only value and the rest are 0;
            // '12#30,2' gives count 30, formation 2 and experience 0.
            if (a.Length > 1)
            {
                string[] valores = a[1].Split(',');
                if (valores.Length == 3)
                {
                    cantidad = int.Parse(valores[0]);
                    formacion = int.Parse(valores[1]);
                    experiencia = int.Parse(valores[2]);
                }
                else if (valores.Length == 2)
                {
                    cantidad = int.Parse(valores[0]);
                    formacion = int.Parse(valores[1]);
                }
                else
                {
                    cantidad = int.Parse(valores[0]);
                    formacion = 0;
                    experiencia = 0;
                }
            }
            else
            {
                cantidad = 0;
                formacion = 0;
                experiencia = 0;
            }
        }

        public static DataUnidad[] ObtenerUnidadesComandoBasico(ContentManager content, string listdatos)
        {
            string[][] listaUnidades = content.Load<string[][]>("datos/registrosBatalla/listaUnidades");
            string[] splititulos = listdatos.Split('|');
            DataUnidad[] reglas = new DataUnidad[splititulos.Length];
            for (int i = 0; i < splititulos.Length; i++)
            {
                string[] pares = splititulos[i].Split('#');
                // Names compare case-insensitively in the current culture. If several rows match,
                // the last one wins, and with no match the entry stays null. A matching name needs
                // a '#' part, or pares[1] throws.
                for (int j = 0; j < listaUnidades.Length; j++)
                {
                    if (listaUnidades[j][0].Equals(pares[0], StringComparison.CurrentCultureIgnoreCase)) reglas[i] = new DataUnidad(j, pares[1]);
                }

            }
            return reglas;
        }

        public string forSave()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(numID.ToString());
            // Trailing zeros are dropped: count 0, formation 0 and experience 0 saves '12', while
            // count 30, formation 0 and experience 5 saves '12#30,0,5'.
            if (cantidad > 0 || formacion > 0 || experiencia > 0)
            {
                builder.Append('#');
                builder.Append(cantidad);
            }
            if (formacion > 0)
            {
                builder.Append(',');
                builder.Append(formacion.ToString());
                
            }
            if (experiencia > 0)
            {
                if (!(formacion > 0))
                {
                    builder.Append(',');
                    builder.Append(0);
                }
                builder.Append(',');
                builder.Append(experiencia.ToString());

            }
            return builder.ToString();
        }


    }

}
