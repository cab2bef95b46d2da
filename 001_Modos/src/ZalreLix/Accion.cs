/*
 * Records one fighter's action as the fighter's ID, an action name and a tipoAccion kind; the
 * string constructor parses the kind case-sensitively and throws on names outside the enum.
 */
using System;

namespace Modos.ZalreLix
{
    public class Accion
    {
        public int luchador;
        public string nombre;
        public tipoAccion clase;

        public Accion(int ID,string accion,string tipo)
        {
            luchador = ID;
            nombre = accion;
            clase = (tipoAccion)Enum.Parse(typeof(tipoAccion),tipo,false);
        }

        public Accion(int ID, string accion, tipoAccion tipo)
        {
            luchador = ID;
            nombre = accion;
            clase = tipo;
        }
    }
}
