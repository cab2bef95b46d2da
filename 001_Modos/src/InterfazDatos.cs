/*
 * Builds a fixed screen panel from a content file of string rows, where each row gives an entry,
 * an "x,y" position and an optional scale in percent. Entries starting with "#" load a texture,
 * entries starting with "$" read a DataBase variable once, during construction, and any other
 * entry is drawn as literal text. update only returns "none" and terminado is always true, so the
 * panel just draws. dibujar draws the entries at layer depth 0.5 and the background at 0.4.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;

namespace Modos
{
    public class InterfazDatos:IModo
    {
        string[] textoAsociado;
        string[] textoReal;
        float[] tamañosFuente;
        Texture2D[] ImagenAsociada;
        Vector2[] posicionAsociada;
        Texture2D fondo;
        SpriteFont fuente;

        public bool terminado
        {
            get
            {
                return true;
            }
        }

        public InterfazDatos(string nombre, ContentManager Content, DataBase data)
        {
            fuente = Content.Load<SpriteFont>("fuentes/fuenteInterfaz");
            fondo = Content.Load<Texture2D>("graficos/interfaz/fondo");
            // Each row is an array: [0] is the entry, [1] the coordinates and the optional [2] a
            // scale in percent.
            string[][] datos = Content.Load<string[][]>("datos/registrosBatalla/interfazData/"+nombre);
            textoAsociado = new string[datos.Length];
            ImagenAsociada = new Texture2D[datos.Length];
            posicionAsociada = new Vector2[datos.Length];
            textoReal = new string[datos.Length];
            tamañosFuente = new float[datos.Length];
            for (int i = 0; i < datos.Length; i++)
            {
                textoAsociado[i] = datos[i][0];
                if (textoAsociado[i].StartsWith("#"))
                {
                    ImagenAsociada[i] = Content.Load<Texture2D>("graficos/interfaz/" + textoAsociado[i].TrimStart('#'));
                }
                if (textoAsociado[i].StartsWith("$"))
                {
                    // The variable is read only here, so later changes to it do not show until a
                    // new panel is built.
                    textoReal[i]=data.datos.obtenerVariable(textoAsociado[i].TrimStart('$')).ToString();
                }
                string[] coordenadas = datos[i][1].Split(',');
                // For example, "300,120" becomes (300,120); both parts must be integers or
                // int.Parse throws.
                posicionAsociada[i] = new Vector2(int.Parse(coordenadas[0]), int.Parse(coordenadas[1]));
                // Scale defaults to 1; a third field of "150" gives 150/100.0f = 1.5, and the
                // float division keeps fractions.
                tamañosFuente[i] = 1;
                if (datos[i].Length > 2)
                    tamañosFuente[i] = int.Parse(datos[i][2])/100.0f;
            }
        }


        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            return "none";
        }

        public void dibujar(SpriteBatch pantalla)
        {
            for (int i = 0; i < textoAsociado.Length; i++)
            {
                // Image entries are always drawn at scale 1, so their scale field has no effect.
                if (textoAsociado[i].StartsWith("#"))
                    pantalla.Draw(ImagenAsociada[i], posicionAsociada[i], null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.5f);
                else
                    if (textoAsociado[i].StartsWith("$"))
                        pantalla.DrawString(fuente, textoReal[i], posicionAsociada[i], Color.White, 0, Vector2.Zero, tamañosFuente[i], SpriteEffects.None, 0.5f);
                    else
                        pantalla.DrawString(fuente, textoAsociado[i], posicionAsociada[i], Color.White, 0, Vector2.Zero, tamañosFuente[i], SpriteEffects.None, 0.5f);
            }
            // The background sits at fixed (128,62) and has a lower depth than the entries.
            pantalla.Draw(fondo, new Vector2(128, 62), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.4f);
        }
    }
}
