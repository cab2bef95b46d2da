/*
 * Builds a melee weapon from one text row and turns an attack made with it into a hit packet. The
 * constructor splits fixed columns into damage range, penalties, legal attacks, hit effects and
 * bonuses. ataque then combines these with the attack's own figures, the wielder's scores and
 * random rolls, and returns a packet tagged with class "cac".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.bridanex
{
    public class ArmaCaC:IArma
    {
        string _nombre;
        string _tipo;
        string descricipciónesp;
        string descripcióning;
        string dibujo;
        string[] _ataqueslegales;
        public int dañominimo;
        public int dañomaximo;
        public int penalizaciontiempo;//retardo de activación del arma
        public int penalizacionhabilidad;//puntuaciones negativas de habilidad
        public int bonificaciondefensa;//en combates de cuerpo a cuerpo otrogga defensa normal
        public int bonificacionretardo;//ataque al atacante
        public int perforacion;
        ElementoBonificador[] _bonifs;
        public efectoGolpe[] efectos;
        public string[] ataqueslegales
        {
            get
            {
                return _ataqueslegales;
            }
        }
        public int defensa
        {
            get 
            {
                return bonificaciondefensa;
            }
        }
        public string nombre
        {
            get
            { 
                return _nombre;
            }
        }

        public string nombrespañol
        {
            get
            {
                return descricipciónesp;
            }
        }
        public string nombreingles
        {
            get
            {
                return descripcióning;
            }
        }

        public string tipo
        {
            get { return _tipo; }
        }

        /// <summary>
        /// A value of -1 marks the weapon as having no magazine.
        /// </summary>
        public int cargador
        {
            get { return -1; }//no incluye cargador
        }

        public string[] municionesAceptadas
        {
            // A new one-element array holding "infinita" is built on each call.
            get 
            {
                string[] tmp = new string[1] { "infinita" };
                return tmp;
            }
        }

        public ElementoBonificador[] bonifs
        {
            get {
                return _bonifs;
            }
        }
        public ArmaCaC(string[] datos)
        {
            _nombre = datos[0];
            _tipo = datos[1];
            descricipciónesp = datos[2];
            descripcióning = datos[3];
            dibujo = datos[4];
            // Column 5 holds "min-max", so "3-7" gives a minimum of 3 and a maximum of 7.
            string[] daños = datos[5].Split('-');
            dañominimo = int.Parse(daños[0]);
            dañomaximo = int.Parse(daños[1]);
            // Column 6 holds five '-' separated integers in this order: time penalty, skill
            // penalty, defence bonus, delay bonus, perforation. Fewer parts throw
            // IndexOutOfRangeException.
            string[] penals = datos[6].Split('-');
            penalizaciontiempo = int.Parse(penals[0]);
            penalizacionhabilidad = int.Parse(penals[1]);
            bonificaciondefensa = int.Parse(penals[2]);
            bonificacionretardo = int.Parse(penals[3]);
            perforacion = int.Parse(penals[4]) ;
            _ataqueslegales = datos[7].Split('#');
            // Column 8 is either "none" or '#' separated hit effects, each built from its own
            // piece.
            if (datos[8].Equals("none")) efectos = null;
            else
            {
                string[] cocoefect = datos[8].Split('#');
                List<efectoGolpe> especial = new List<efectoGolpe>();
                for(int i=0;i<cocoefect.Length;i++)
                {
                    efectoGolpe tmp = new efectoGolpe(cocoefect[i]);
                    especial.Add(tmp);
                }
                efectos = especial.ToArray();
            }
            // Only column 9 is tested for "none"; otherwise every column from 9 to the end becomes
            // one bonus.
            if (datos[9].Equals("none")) _bonifs = null;
            else
            {
                List<ElementoBonificador> manifestaciones = new List<ElementoBonificador>();
                for (int i = 9; i < datos.Length; i++)
                {
                    ElementoBonificador especa = new ElementoBonificador(datos[i]);
                    manifestaciones.Add(especa);
                }
                _bonifs = manifestaciones.ToArray();
            }
        }

        public PaqueteGolpe ataque(Ataque atak, Personaje lanzador, int distancia, Random azar)
        {
            string tipoAtk = tipo;
            int retardor=0;
            int dañofinal=0;
            int perforacionmax=0;
            int ataquestat=0;
            Dictionary<string, int> tiposataques = lanzador.obtenerPrecision();
            // The attack's weak-type values are added to the wielder's precision entry for the
            // same key, and unknown keys are inserted.
            foreach (string key in atak.tiposdebiles.Keys)
            { 
                if(tiposataques.ContainsKey(key))
                    tiposataques[key]+=atak.tiposdebiles[key];
                else tiposataques.Add(key, atak.tiposdebiles[key]);
            }
            Dictionary<string, int> castigo = lanzador.obtenerCastigo();
            // Range beyond 1 adds delay: distance 3 adds 2, while distance 0 or 1 adds nothing.
            if(distancia>1)
                retardor += distancia-1;
            retardor += atak.retardo + lanzador.obtenerPuntuacion("retardo") + bonificacionretardo;
            // Next's bound is exclusive. Weapon 3-7 with attack 1-2 gives Next(5), so 0 to 4, plus
            // 4, which is 4 to 8 before the wielder's potencia is added. A zero spread yields the
            // minimum, and a negative one makes Next throw.
            dañofinal = (azar.Next(dañomaximo + atak.dañomaximo - (dañominimo + atak.dañominimo)) + dañominimo + atak.dañominimo)+lanzador.potencia;
            perforacionmax = perforacion + atak.perforacion + lanzador.obtenerPuntuacion("perforacion");
            // The hit roll is 0 to 99 plus the wielder's combat score.
            ataquestat = azar.Next(100) + lanzador.obtenerPuntuacion("combate");
            // The weapon type becomes the packet type, and the wielder's punishment table fills
            // the damage-type slot.
            return new PaqueteGolpe(dañofinal, ataquestat, perforacionmax, retardor, tipoAtk, tiposataques, castigo, efectos,"cac");
        }
    }
}
