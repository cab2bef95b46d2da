/*
 * Builds an accessory from a row of text: name, Spanish description, English description, then
 * each remaining field parsed into one bonus. A row of exactly three fields gives an empty bonus
 * array, and fewer than three fields throws.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Modos.bridanex
{
    public class Accesorio
        {
            public String nombre;
            public String descricipciónesp;
            public String descripcióning;
            
            public ElementoBonificador[] bonifs;

            public Accesorio(String[] datos)
            {
                nombre = datos[0];
                descricipciónesp = datos[1];
                descripcióning = datos[2];
                List<ElementoBonificador> ebs = new List<ElementoBonificador>();
                for (int i = 3; i < datos.Length; i++)
                {
                    ElementoBonificador eb = new ElementoBonificador(datos[i]);
                    ebs.Add(eb);
                }
                bonifs = ebs.ToArray();
                
            }
        }
}
