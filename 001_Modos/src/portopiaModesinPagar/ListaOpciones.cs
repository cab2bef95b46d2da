/*
 * Holds option entries built from rows of strings and finds them by name. `devolverPorNombre`
 * returns the first entry with that name whose condition is "none" or is met, or null.
 * `devolverAuto` reports whether a same-named entry's first Spanish action is "auto".
 */
using Modos._4PUnits;
using AlneDor;
using System;

namespace Modos.portopiaModesinPagar
{
    public class ListaOpciones
    {
        private DatoOpciones[] opciones;

        public ListaOpciones(string[][] listaOpciones)
        {
            opciones = new DatoOpciones[listaOpciones.Length];
            for (int i = 0; i < listaOpciones.Length; i++)
            {
                this.opciones[i] = new DatoOpciones(listaOpciones[i]);
            }
        }

        public DatoOpciones devolverPorNombre(string nombre,DataBase data)
        {
            for (int i = 0; i < this.opciones.Length; i++)
                if (nombre.Equals(this.opciones[i].nombre))
                {
                    if (this.opciones[i].condicion.Equals("none"))
                        return this.opciones[i];

                    // A same-named entry whose conditions fail does not end the search, so later
                    // entries with that name act as fallbacks.
                    if (Condicion.cumpleTodas(this.opciones[i].condicion, data))
                        return this.opciones[i];
                }
            return null;
        }

        public bool devolverAuto(string nombre)
        {
            for (int i = 0; i < this.opciones.Length; i++)
                if (nombre.Equals(this.opciones[i].nombre))
                {
                    // Every same-named entry needs at least one Spanish action, or indexing [0]
                    // throws.
                    if (this.opciones[i].accionesEspañol[0].Equals("auto"))
                        return true;
                }
            return false;
        }
    }
}
