using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

//Este script actúa como estructura que carga toda la información relativa a las municiones que los personajes y enemigos 
//llevan en la lita de compra. Permite asimismo acceder a ellos durante la batalla. 
namespace Modos.bridanex
{
    /// <summary>
    /// Ammunition record built from one row of text fields; the fields are read by fixed position,
    /// so the row layout must keep its order.
    /// </summary>
    public class municion
    {
        //Estas son las variables para guardar la información del arma.

        public string nombre;

        public string descricipciónesp;

        public string descripcióning;

        public string dibujo;

        public string tipo;

        public int dañominimo;
        public int dañomaximo;

        public int penalizaciontiempo;
        public int penalizacionhabilidad;
        public int bonificacionretardo;

        public int perforacion;

        public efectoGolpe[] efectos;

        public municion(string[] datos)
        {
            nombre = datos[0];
            descricipciónesp = datos[1];
            descripcióning = datos[2];
            tipo = datos[3];

            // Field 4 is "min-max" damage, e.g. "3-7" gives dañominimo 3 and dañomaximo 7; a
            // missing dash throws IndexOutOfRange and a non-number throws FormatException.
            string[] proceso = datos[4].Split('-');
            dañominimo = int.Parse(proceso[0]);
            dañomaximo = int.Parse(proceso[1]);

            // Field 5 needs at least four dash-separated numbers: time penalty, skill penalty,
            // delay bonus and perforation, e.g. "1-2-0-5".
            string[] proceso1 = datos[5].Split('-');
            penalizaciontiempo = int.Parse(proceso1[0]);
            penalizacionhabilidad = int.Parse(proceso1[1]);
            bonificacionretardo = int.Parse(proceso1[2]);

            perforacion = int.Parse(proceso1[3]);

            // The literal "none" leaves efectos null, so callers must check for null rather than
            // for an empty array.
            if (datos[6].Equals("none"))
                efectos = null;
            else
            {
                // Effects are '#'-separated and each part is handed whole to efectoGolpe; an empty
                // part between two '#' is still passed on.
                string[] proceso2 = datos[6].Split('#');
                List<efectoGolpe> efectos1 = new List<efectoGolpe>();
                for (int i = 0; i < proceso2.Length; i++)
                {
                    efectoGolpe elementoAniadido = new efectoGolpe(proceso2[i]);
                    efectos1.Add(elementoAniadido);
                }
                efectos = efectos1.ToArray();
            }

        }

        //Sobrecarga sin nada.
        public municion()
        {
            nombre = "none";
            descricipciónesp = "comun";
            descripcióning = "common";
            tipo = "perforante";
            dañominimo = 0;
            dañomaximo = 0;
            penalizaciontiempo = 0;
            penalizacionhabilidad = 0;
            bonificacionretardo = 0;
            perforacion = 0;
            efectos = null;
        }
    }
}
