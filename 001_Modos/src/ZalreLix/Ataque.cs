using System;
using System.Collections.Generic;
using System.Linq;

namespace Modos.ZalreLix
{
    /// <summary>
    /// Estructura que contiene la informacion de los ataques arma por arma.
    /// </summary>
    public struct Ataque
    {
        /// <summary>
        /// tipo de impacto 
        /// </summary>
        public tipoImpacto tipo;
        /// <summary>
        /// Coeficiente de penetracion.
        /// </summary>
        public int perforacion;
        /// <summary>
        /// Cantidad base de daño
        /// </summary>
        public int daño;
        /// <summary>
        /// penalizacion a la velocidad de movimiento que induce el arma
        /// </summary>
        public int penalizacionVel;
        /// <summary>
        /// penalizacion a la Puntación de Ataque de la unidad.
        /// </summary>
        public int penalizacionAt;
        /// <summary>
        /// tiempo de inhabilidad que obliga su disparo en turnos
        /// </summary>
        public int retraso;
        /// <summary>
        /// nombre del arma
        /// </summary>
        public string nombre;
        /// <summary>
        /// perks que puede aportar el arma a la unidad
        /// </summary>
        public string[] perks;
        /// <summary>
        /// tipos de municiones que puede usar
        /// </summary>
        public string[] municiones;
        /// <summary>
        /// perk que mejora el arma directamente.
        /// </summary>
        public string estadistica;
        /// <summary>
        /// criterio de diferenciacion del tipo de cadaver que deja atras la unidad con este ataque.
        /// </summary>
        public string afectado;
        /// <summary>
        /// lado que condiciona el uso del ataque, ya sea derecha o izquierda, no es configurable.
        /// </summary>
        public string ladoimplicito;
        /// <summary>
        /// indica si el ataque es un disparo recto (0) o describe una parabola (1).
        /// </summary>
        public int inclinacion;

        /// <summary>
        /// constructor para cada arma indicando un string con los datos de cada ataque, separado por "$"
        /// </summary>
        /// <param name="datos">(nombre)$(tipo)$(daño)$(perforacion)$(penalizacion vel)$(penalizacion pa)$(turnos retardo reuso)$(Municiones adicionales para el uso de este arma)$(perks dados por el arma a la unidad)$(estadistica asociada - si la hay-)$(sufijo de cuerpo)$(incinacion del disparo)</param>
        public Ataque(params string[] datos)
        {
            // Needs at least 12 fields; the 13th, the implicit side, is optional.
            nombre = datos[0];
            // The impact type is parsed case-sensitively, so the text must match the tipoImpacto
            // name exactly.
            tipo = (tipoImpacto)Enum.Parse(typeof(tipoImpacto), datos[1]);
            daño = int.Parse(datos[2]);
            perforacion = int.Parse(datos[3]);

            penalizacionVel = int.Parse(datos[4]);
            penalizacionAt = int.Parse(datos[5]);
            retraso = int.Parse(datos[6]);
            // A literal "none" becomes null rather than an empty array, so readers must null-check
            // municiones and perks.
            if (datos[7].Equals("none")) municiones = null;
            else municiones = datos[7].Split('|');
            if (datos[8].Equals("none")) perks = null;
            else perks = datos[8].Split('|');
            estadistica = datos[9];
            afectado = datos[10];
            inclinacion = int.Parse(datos[11]);
            // When no side is given the marker "none" is stored, never null.
            if (datos.Length > 12)
            {
                ladoimplicito = datos[12];
            }
            else ladoimplicito = "none";

        }
        /// <summary>
        /// constructor de un ataque REAL donde todos los valores se aplican a la ecuaciones.
        /// </summary>
        /// <param name="clon">estructra donde se copia cada valor</param>
        public Ataque(Ataque clon)
        {
            nombre = clon.nombre;
            tipo = clon.tipo;
            daño = clon.daño;
            penalizacionVel = clon.penalizacionVel;
            penalizacionAt = clon.penalizacionAt;
            perforacion = clon.perforacion;
            retraso = clon.retraso;
            municiones = clon.municiones;
            perks = clon.perks;
            estadistica = clon.estadistica;
            afectado = clon.afectado;
            inclinacion = clon.inclinacion;
            ladoimplicito = clon.ladoimplicito;
        }


        /// <summary>
        /// Este metodo modifica un ataques dependiendo de la direccion (el sentido guarda relacion con las mismas marcas que para los perks)
        /// </summary>
        /// <param name="datos">Datos que modifican al ataque. la primera es con el daño</param>
        public void modificarAtaque(string[] datos)
        {
            // Damage and both penalties are added, but retraso is replaced. For example retraso 2
            // with datos[3] "1" ends at 1, not 3.
            daño += int.Parse(datos[0]);
            penalizacionVel += int.Parse(datos[1]);
            penalizacionAt += int.Parse(datos[2]);
            retraso=int.Parse(datos[3]);

            List<string> mun=new List<string>();
            // "none" nulls the list, so perks are then left untouched.
            if (datos[4].Equals("none"))
            {
                mun = null;
            }
            else
            {
                string[] adicionales = datos[4].Split('|');
                for (int i = 0; i < adicionales.Length; i++)
                {
                    mun.Add(adicionales[i]);
                }
            }
            // Extra entries go in front of the existing perks, but only if the weapon already has
            // perks; with null perks the additions are dropped. municiones is never changed here.
            if (mun != null && perks!= null)
            {
                for (int i = 0; i < perks.Length;i++ )
                {
                    mun.Add(perks[i]);
                }
                perks = mun.ToArray();
            }
            
        }


    }
}
