/*
 * Data holders built from string records. Perk and Estado read a name, two description fields and
 * numeric fields, then turn every remaining field into an ElementoBonificador. Ataque reads a
 * weakness map, a semicolon-separated block of numbers, and two text fields. RegistroReceso just
 * pairs two ints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Modos.bridanex
{
    public class RegistroReceso
    {
        public int receso;
        public int habilidad;
        /// <summary>
        /// lento is stored in receso, and torpe in habilidad.
        /// </summary>
        public RegistroReceso(int lento, int torpe)
        {
            receso = lento;
            habilidad = torpe;
        }
    }

    public class Perk
    {
        public string nombre;
        public string descricipciónesp;
        public string descripcióning;
        public int turbo;
        public ElementoBonificador[] bonifs;

        public Perk(string[] datos)
        {
            nombre=datos[0];
            descricipciónesp=datos[1];
            descripcióning=datos[2];
            // Fields from index 4 onward each become one bonus, so a four-field row gives an empty
            // bonifs array.
            turbo=int.Parse(datos[3]);
            List<ElementoBonificador> bonif = new List<ElementoBonificador>();
            for (int i = 4; i < datos.Length; i++)
            {
                ElementoBonificador b = new ElementoBonificador(datos[i]);
                bonif.Add(b);
            }
            bonifs = bonif.ToArray();
        }
    }

    public class Estado
    {
        public string nombre;
        public string descricipciónesp;
        public string descripcióning;
        public int maximo;
        public int turnos;
        public int acumulable;
        public ElementoBonificador[] bonifs;

        public Estado(string[] datos)
        {
            nombre=datos[0];
            descricipciónesp=datos[1];
            descripcióning=datos[2];
            // maximo comes from field 3 and acumulable from field 4, and bonuses start at field 5.
            // turnos is not set here, so it stays 0.
            maximo=int.Parse(datos[3]);
            acumulable=int.Parse(datos[4]);
            List<ElementoBonificador> bonif = new List<ElementoBonificador>();
            for (int i = 5; i < datos.Length; i++)
            {
                ElementoBonificador b = new ElementoBonificador(datos[i]);
                bonif.Add(b);
            }
            bonifs = bonif.ToArray();
        }
    }

    public class Ataque
    {
        public string nombre;
        public string descripcionesp;
        public string descripcioning;
        public Dictionary<string, int> tiposdebiles;
        public int receso;
        public int habilidad;
        public int perforacion;
        public int retardo;
        public int numerogolpes;
        public int dañominimo;
        public int dañomaximo;
        public string tiporeceso;
        public string area;

        public Ataque(string[] datos)
        {
            nombre=datos[0];
            descripcionesp=datos[1];
            descripcioning=datos[2];
            this.tiposdebiles = new Dictionary<string, int>();
            // Entries look like "x:2|y:3". A "none" entry is skipped, and a repeated key makes
            // Dictionary.Add throw.
            string [] tiposdebiles = datos[3].Split('|');
            foreach (string debilidad in tiposdebiles)
            {
                if (!debilidad.Equals("none")) this.tiposdebiles.Add(debilidad.Split(':')[0], int.Parse(debilidad.Split(':')[1]));
            }
            // The numbers must come in this order:
            // receso;habilidad;perforacion;numerogolpes;dañominimo;dañomaximo. At least six are
            // needed, and any extra are ignored. retardo is not read, so it stays 0.
            string[] numeros = datos[4].Split(';');
            receso=int.Parse(numeros[0]);
            habilidad=int.Parse(numeros[1]);
            perforacion=int.Parse(numeros[2]);
            numerogolpes=int.Parse(numeros[3]);
            dañominimo=int.Parse(numeros[4]);
            dañomaximo=int.Parse(numeros[5]);
            // Both fields are kept as raw strings with no parsing.
            tiporeceso=datos[5];
            area = datos[6];
        }

    }
}
