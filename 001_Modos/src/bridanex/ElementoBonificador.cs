/*
 * Parses a pipe-separated record "tipo|denominador|puntos" into public fields; the third field
 * must be an integer, and fewer than three fields make indexing throw.
 */
using System;
using Microsoft.Xna.Framework;
using Modos.secundariosBizarros;
using Microsoft.Xna.Framework.Content;
using AlneDor;

namespace Modos.bridanex
{
    public class ElementoBonificador
    {
        public string tipo;
        public string denominador;
        public int puntos;

        public ElementoBonificador(string data)
        {
            string[] proceso = data.Split('|');
            tipo = proceso[0];
            denominador = proceso[1];
            puntos = int.Parse(proceso[2]);
        }
    }
}
