using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Modos.bridanex
{
     public class efectoGolpe {
    public string tipo;
    public int porcentaje;
    public string denominador;
    public string determinador;
    public int puntos;

    /// <summary>
    /// Five '|'-separated fields; the percentage and points must be integers.
    /// </summary>
    public efectoGolpe(string data){
      string[] valores = data.Split('|');
      tipo = valores[0];
      porcentaje = int.Parse(valores[1]);
      denominador = valores[2];
      determinador = valores[3];
      puntos = int.Parse(valores[4]);
    }
  }
    public class ArmaDistancia: IArma
    {
        private municion ammo;

        private string _nombre;
        private string _tipo; // Si no hay tipo el arma no es utilizada
        private string descricipciónesp; // Lo que aparece en el menú
        private string descripcióning; // Lo que aparece en el menú
        private string dibujo; // Se usa para presentar el arma en la interfaz del usuario, aún se desconoce el proceso a seguir

        private string[] _ataqueslegales; // Un arma no tiene exactamente un catálogo de especialidades
        private string[] municionesvalidas; // Un arma debe de ser compatible con los proyectiles
      
        
        public int dañominimo;
        public int dañomaximo;
        public int penalizaciontiempo;
        public int penalizacionhabilidad;
        public float penalizacionDistancia;
        public int _cargador; // Cuanto soporta el cargador
        public int municiontotal;
        public int bonificacionretardo; // Bonificación que aporta el arma al atacar en cuanto a la iniciativa de la entidad
        public int perforacion;
        public int defensa { get { return 0; } }

        public string[] ataqueslegales { get { return _ataqueslegales; } }

        private ElementoBonificador[] _bonifs; // Se alojan las bonificaciones del arma
        public ElementoBonificador[] bonifs { get { return _bonifs; } }
        public string nombre { get { return _nombre; } }
        public string nombrespañol { get { return descricipciónesp; } }
        public string nombreingles { get { return descripcióning; } }
        public string tipo { get { return _tipo; } }
        public int cargador { get { return _cargador; } }
        
        public string[] municionesAceptadas { get { return municionesvalidas; } }

        public ArmaDistancia(string[] datos) // Se cargan los datos del arma en un lenguaje sencillo para conocer el estado del arma
        {
            _nombre = datos[0];
            _tipo = datos[1];
            descricipciónesp = datos[2];
            descripcióning = datos[3];
            dibujo = datos[4];
            string[] daniso = datos[5].Split('-');
            dañominimo = int.Parse(daniso[0]);
            dañomaximo = int.Parse(daniso[1]);
            string[] datoscombate = datos[6].Split('-');
            penalizaciontiempo = int.Parse(datoscombate[0]);
            penalizacionhabilidad = int.Parse(datoscombate[1]);
            _cargador = int.Parse(datoscombate[2]);
            bonificacionretardo = int.Parse(datoscombate[3]);
            perforacion = int.Parse(datoscombate[4]);
            penalizacionDistancia = float.Parse(datoscombate[5]);
            _ataqueslegales = datos[7].Split('#');
            // When bonuses exist, each field from index 8 to the end is one ElementoBonificador.
            string[] bonificaciones = datos[8].Split('#');
            if(datos[8].Equals("none"))_bonifs = null; // No tiene afectados los efectos de aumento ni disminución
            else
            {
                List<ElementoBonificador> auxiliar = new List<ElementoBonificador>(); // Se crea una lista de preparación para añadir un par de elementos en el procesado
                for (int i = 8; i < datos.Length; i++)
                {
                    ElementoBonificador bonif = new ElementoBonificador(datos[i]);
                    auxiliar.Add(bonif);
                }
                _bonifs = auxiliar.ToArray();
            }

            // The magazine size is kept so recarga can refill it.
            municiontotal = cargador;
        }

        

        /// <summary>
        /// ammo must be set through recarga first, or reading ammo.tipo throws.
        /// </summary>
        public PaqueteGolpe ataque(Ataque atak, Personaje lanzador, int distancia, System.Random azar) // El lanzador proporciona los datos de tiro
        {                        
            string tm = ammo.tipo;
            int retardo = 0;
            int dañogolpe=0;
            int perforaciongolpe=0;
            int exactitudesfinal=0;
            Dictionary<string, int> precision = lanzador.obtenerPrecision();
            foreach (string  s in atak.tiposdebiles.Keys)
                if (precision.ContainsKey(s)) precision[s] += atak.tiposdebiles[s]; else precision.Add(s,atak.tiposdebiles[s]);                

            Dictionary<string, int> castigo = lanzador.obtenerCastigo(); // Se obtienen las debilidades que aplica el castigo de la partida del jugador

            // Every square beyond the first adds one to the delay; distance 3 adds 2.
            if (distancia > 1) retardo += distancia - 1;

            retardo += atak.retardo + lanzador.obtenerPuntuacion("retardo") + bonificacionretardo+ammo.bonificacionretardo;
            // Example: weapon 2-6, attack 1-3 and ammo 0-1 give a range of 10-3=7, so damage is 3
            // to 9 and never reaches the full summed maximum.
            dañogolpe = azar.Next(dañomaximo+atak.dañomaximo+ammo.dañomaximo-(dañominimo+atak.dañominimo+ammo.dañominimo))+dañominimo+atak.dañominimo+ammo.dañominimo;
            perforaciongolpe = perforacion + atak.perforacion+lanzador.obtenerPuntuacion("perforacion")+ammo.perforacion;
            exactitudesfinal = azar.Next(100) + lanzador.obtenerPuntuacion("combate");

            // Accuracy falls by penalizacionDistancia times distance; 0.1 at distance 3 removes
            // 30%.
            exactitudesfinal -= (int)(exactitudesfinal * (penalizacionDistancia*distancia));

            return new PaqueteGolpe(exactitudesfinal, dañogolpe, perforaciongolpe, retardo, tm, precision, castigo, ammo.efectos,"dist");
        }

        public void recarga(municion ammunation)
        {
            ammo = ammunation;
            _cargador = municiontotal;
        }
    }
}
