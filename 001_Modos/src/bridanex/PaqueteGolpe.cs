using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Modos.bridanex
{
    /// <summary>
    /// Result of one attack; the receiving side holds it.
    /// </summary>
    public class PaqueteGolpe
    {
        /// <summary>
        /// valor de daño base
        /// </summary>
        public int daño;
        /// <summary>
        /// puntuacion base de ataque
        /// </summary>
        public int ataque;
        /// <summary>
        /// efectos del golpe incrustados
        /// </summary>
        public efectoGolpe[] efectos;
        /// <summary>
        /// tiempo de receso tras golpe exitoso
        /// </summary>
        public int receso;
        /// <summary>
        /// defensa que ignora el impacto
        /// </summary>
        public int perforacion;
        /// <summary>
        /// tipo de ataque (corrosivo, polutivo, ect)
        /// </summary>
        public string tipo;
        /// <summary>
        /// [cac;ran;magic]
        /// </summary>
        public string clase;
        /// <summary>
        /// conjunto de los tipos de ataques utilizados con su valor asociado
        /// </summary>
        public Dictionary<string, int> tiposataque = new Dictionary<string, int>();
        /// <summary>
        /// lista de tipos de daño, corrosivo, magia oscura, potenciador, pinchado, ect
        /// </summary>
        public Dictionary<string, int> tiposdaño = new Dictionary<string, int>();
        /// <summary>
        /// The empty packet has null dictionaries and null effects, so readers must check for null.
        /// </summary>
        public PaqueteGolpe()
        {
            tiposdaño = null;
            tiposataque = null;
            daño = 0;
            ataque = 0;
            perforacion = 0;
            receso = 0;
        }
        /// <summary>
        /// The dictionaries and effects array are stored as given, not copied.
        /// </summary>
        public PaqueteGolpe(int Daño, int Atak, int Perforacion, int Receso,string Tipo,Dictionary<string,int>tiposatak,Dictionary<string,int>tiposdamage,efectoGolpe[] Efectos,string claseataque)
        {
            tiposdaño = tiposdamage;
            tiposataque = tiposatak;
            daño = Daño;
            ataque = Atak;
            receso = Receso;
            perforacion = Perforacion;
            efectos = Efectos;
            tipo = Tipo;
            clase = claseataque;
        }
    }

}
