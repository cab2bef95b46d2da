using System;

namespace Modos.ZalreLix
{
    /// <summary>
    /// Estructura que contiene la informacion de las unidades que interviene en las oleadas. Por cada una hay una de estas. 
    /// </summary>
    public struct hordasoldier
    {
        /// <summary>
        /// nombre fisico de la unidad
        /// </summary>
        public string nombre;
        /// <summary>
        /// tiempo que tarda la unidad que se genera en desplegarse sobre el campo de batalla. 
        /// </summary>
        public int tiempo;
        /// <summary>
        /// indica de que multiplicador de cartas proviene la unidad. 0 es FJ, 1 es Norm, 2 es Rey. 
        /// </summary>
        public int origen;
        /// <summary>
        /// indica la inteligencia artificial que ha de seguir la unidad invocada
        /// </summary>
        public string AI;

        /// <summary>
        /// el constructor recibe un string que contiene cada dato separado por #
        /// </summary>
        /// <param name="data">string en formato (nombre)#(tiempo entrada teq)#(Rey/Norm/FJ)#(IA)</param>
        public hordasoldier(string data)
        {
            // The format is "nombre#tiempo#origen#IA". Fewer than four fields throws
            // IndexOutOfRange, and a non-numeric time or origin throws FormatException.
            string[] datos = data.Split('#');
            nombre = datos[0];
            tiempo = int.Parse(datos[1]);
            // Going by the field's own comment, 0, 1 and 2 select the card multiplier.
            origen = int.Parse(datos[2]);
            AI = datos[3];
        }
    }
}
