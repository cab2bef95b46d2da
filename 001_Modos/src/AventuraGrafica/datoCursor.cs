/*
 * Groups a tipoelemento value with an element name and a message. The constructor assigns all
 * three private fields from its arguments.
 */
using Microsoft.Xna.Framework;

namespace Modos.AventuraGrafica
{
    public struct DatoCursor
    {
        private tipoelemento elemento;
        private string nombreElemento;
        private string mensaje;
        
        public DatoCursor(tipoelemento Elemento, string NombreElemento, string Mensaje)
        {
            mensaje = Mensaje;
            elemento = Elemento;
            nombreElemento = NombreElemento;
        }
    }
}
