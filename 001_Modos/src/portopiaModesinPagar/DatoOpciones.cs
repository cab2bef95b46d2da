using System;
using AlneDor;

namespace Modos.portopiaModesinPagar
{
    public class DatoOpciones
    {
       public string nombre;
       public string[] accionesEspañol;
       public string[] accionesIngles;
       public Condicion[][] condiciones;
       public string condicion;

        /// <summary>
        /// datos[0] is the option name, datos[1] the packed option list and the optional datos[2] a
        /// condition, which defaults to "none".
        /// </summary>
        public DatoOpciones(string[] datos)
        {
            nombre =  datos[0];          // Decimos el nombre de la opción
            string opcionescondiciondatas = datos[1];// La tira de lo que hay que hacer y como
            string[] cuantasOpciones = opcionescondiciondatas.Split('|');// Se separa el número de opciones encontradas
           
           
            accionesEspañol = new string[cuantasOpciones.Length];// Se prepara su número en ambos idiomas
            accionesIngles = new string[cuantasOpciones.Length];
            condiciones = new Condicion[cuantasOpciones.Length][];


            for (int i = 0; i < cuantasOpciones.Length; i++) // Por cada elemento del menú...
            {



                // Each option reads "spanish@conditions#english"; a missing '#' makes index 1
                // throw.
                string[] accionCondicion = cuantasOpciones[i].Split('#');     // Pido dividir la acción de su cara emparejada                
                accionesEspañol[i] = accionCondicion[0].Split('@')[0];        // Pongo carla acción en su idioma correspondiend0               
                accionesIngles[i] = accionCondicion[1];                       // Idem

                // Only the Spanish half carries conditions, after '@'; an option without '@' gets
                // a null condition list, not an empty one.
                string[] acion = accionCondicion[0].Split('@');

                if (acion.Length > 1)
                {
                    condiciones[i] = Condicion.listacondiciones(acion[1]); // Cada condición recibe un listado de condiciones de entrada para llevarse a cabo
                                                             
                }
                else condiciones[i] = null;

            }

            if (datos.Length > 2)               
                    condicion = datos[2];
            else condicion = "none";
        }
    }
}
