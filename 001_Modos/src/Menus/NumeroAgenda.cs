/*
 * Holds one contact entry built from a row of strings: index 0 is both the display name and the
 * portrait texture name, 1 holds the encoded conditions, 2 the replies separated by semicolons, 3
 * the number, and 4 and 5 the Spanish and English names. Every entry starts locked.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using Modos;

namespace Modos.Menus
{
    class NumeroAgenda
    {
            
        public Texture2D dibujo;




        public String nombre;
        public string numero;
        public Condicion[][] condiciones;
        public String[] respuesta;

        public bool desbloqueado;

        public string nombreEspañol;
        public string nombreIngles;

        public NumeroAgenda(string[] datos,ContentManager content) {
            this.dibujo = content.Load<Texture2D>("graficos/carasAgenda/" + datos[0]);
            condiciones = Condicion.listacondicionesVarias(datos[1]);

            this.respuesta = datos[2].Split(';');
            this.nombre = datos[0];
            this.numero = datos[3];
            
            this.nombreEspañol = datos[4];
            this.nombreIngles = datos[5];
            
            desbloqueado = false;
            
        
        }
    }

    
}//fin namespace*/
