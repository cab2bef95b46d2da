/*
 * Describes a turn-based weapon built from a row of strings: names in two languages, size, type,
 * accepted ammunition and, when given, its loaded ammunition.
 */
using System;
using System.Collections.Generic;

namespace Modos.cnpturnos
{
    public class Arma
    {
        public string nombreesp;
        public string nombreing;
        public string[] municionesAceptadas;
        public int municion;
        public string tamaño;
        public string tipo;
        public string efectosammo;
        public List<string> ataques = new List<string>();
        public Arma(string[] info, string ammo)
        {
            nombreesp = info[0];
            nombreing = info[1];
            tamaño = info[2];
            tipo = info[3];

            // When the list field is "none", municionesAceptadas stays null.
            string[] trozos = info[4].Split(';');
            if (trozos[0] != "none")
            municionesAceptadas = trozos;

            if (ammo != "none") recargar(ammo);
        }

        /// <summary>
        /// Expects "count|effects"; the count is parsed as int.
        /// </summary>
        public void recargar(string ammodata)
        {
            string[] trocitos = ammodata.Split('|');
            municion = int.Parse(trocitos[0]);
            efectosammo = trocitos[1];
        }
    }
}
