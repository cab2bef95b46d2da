using System;
using System.Collections.Generic;

namespace Modos.cnpturnos
{
    /// <summary>
    /// esta clase construye la data para un ataque desde cero
    /// </summary>
    public class ataque
    {
        /// <summary>
        /// nombre del ataque en castellano
        /// </summary>
        public string nombreesp;
        /// <summary>
        /// nombre del ataque en ingles
        /// </summary>
        public string nombreing;
        /// <summary>
        /// nombre del gif que se ha de reproducir a la hora del ataque
        /// </summary>
        public string animacion;
        /// <summary>
        /// nombre de los gif de impacto durante el ataque
        /// </summary>
        public string efectosimpacto;
        /// <summary>
        /// tipo de daño que hace el ataque
        /// </summary>
        public tipoDaño tdaño;
        /// <summary>
        /// cantiad de daño base que puede hacer el ataque
        /// </summary>
        public int daño;
        /// <summary>
        /// penalizacion a los siguientes ataques a modo de "cooldown" tras la activacion del pUa
        /// </summary>
        public int penalizacion;
        /// <summary>
        /// fuerza perforadora soportad por el ataque del pj
        /// </summary>
        public int FP;
        /// <summary>
        /// distancia en casillas desde donde se puede ejecutar este ataque
        /// </summary>
        public int distancia;
        /// <summary>
        /// origen del ataque, siendo 0 desde luego, 1 desde pj o 2 desde pum
        /// </summary>
        public int origin;
        /// <summary>
        /// cantidad de daño por tipo hecho por el ataque
        /// </summary>
        public Dictionary<string, int> vstipos = new Dictionary<string, int>();
        /// <summary>
        /// potencial o resistencia aplicada sobre golpes de ciertos tipos
        /// </summary>
        public Dictionary<string, int> dmgtipos = new Dictionary<string, int>();

        /// <summary>
        /// Constructor que usa los parametros obtenidos de las tablas relacionadas y el origen
        /// </summary>
        public ataque(Dictionary<string, int> vs, Dictionary<string, int> dmg, string datos, int FPbonus, int atributoDaño, int origen)
        {
            // info[0] is not read. The name field must contain '#', with Spanish before English,
            // or nombre[1] throws.
            string[] info = datos.Split('|');
            string[] nombre = info[1].Split('#');
            nombreesp = nombre[0];
            nombreing = nombre[1];
            animacion = info[2];
            // Base damage plus the attribute; for example "10" with atributoDaño 3 gives 13.
            daño = int.Parse(info[3]) + atributoDaño;
            tdaño = (tipoDaño)Enum.Parse(typeof(tipoDaño), info[4], true);
            penalizacion = int.Parse(info[5]);
            FP = int.Parse(info[6]) + FPbonus;
            distancia = int.Parse(info[7]);

            if (!info[8].Equals("none"))
            {
                // The format is "type:value;type:value". A repeated type in this text makes Add
                // throw.
                string[] attk = info[8].Split(';');
                foreach (string t in attk)
                {
                    string[] att = t.Split(':');
                    vstipos.Add(att[0], int.Parse(att[1]));
                }
            }

            //listardor de potencias mas perks 
            foreach (string t in vs.Keys)
            {
                string aux = t;
                if (!vstipos.ContainsKey(aux))
                {
                    vstipos.Add(t, vs[aux]);
                }
                else
                {
                    Dictionary<string, int> d = vstipos; string s = aux;
                    d[s] = d[s] + vs[aux];
                }
            }


            if (!info[9].Equals("none"))
            {
                string[] attk = info[9].Split(';');
                foreach (string t in attk)
                {
                    string[] att = t.Split(':');
                    dmgtipos.Add(att[0], int.Parse(att[1]));
                }
            }

            foreach (string t in dmg.Keys)
            {
                string aux = t;
                if (!dmgtipos.ContainsKey(aux))
                {
                    dmgtipos.Add(t, dmg[aux]);
                }
                else
                {
                    Dictionary<string, int> d = dmgtipos; string s = aux;
                    d[s] = d[s] + dmg[aux];
                }
            }
            // This stores the same info[9] text that was parsed as dmgtipos above, not a separate
            // field.
            efectosimpacto = info[9];
            origin = origen;
        }
    }
}
