/*
 * Shows a demo purchase screen. The constructor reads a background and two effect strings from row
 * 0 of the demo data. update first opens the marketplace guide, then on every later call runs the
 * bought or not-bought effect chosen by the "demo" switch in the database. dibujar only draws the
 * background.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
namespace Modos.secundariosBizarros
{
    public class CompraDemo : IModo
    {
        Texture2D fondo;
        Boolean compra;
        String sicompra; // Efecto que causa
        String nocompra; 
        String Idioma;

        public bool terminado
        {
            get { return true; }
        }

        public CompraDemo(ContentManager content, String idioma, PlayerIndex mando)
        {
            Idioma = idioma;
            string[][] stream = content.Load<string[][]>("datos/demo"); 
            fondo = content.Load<Texture2D>("graficos/fondos/" + stream[0][0]);
            sicompra = stream[0][1];
            nocompra = stream[0][2];
        }

        public String update(GameTime time, AlneDor.DataBase data, PlayerIndex mando)
        {
            if (!compra) { 
                //Ejecutar problema de demo
                if (!Guide.IsVisible)
                {
                    try
                    {
                        Guide.ShowMarketplace(mando);
                        compra = true;
                    }
                    catch
                    {
                        // A failure to open the marketplace is treated like success, so the screen
                        // moves on to checking the switch instead of retrying every frame.
                        compra = true;
                    }
                }           
            }
            else {
                //Comprobar interruptor de compra
                Boolean compras = data.datos.obtenerInterruptor("demo");
                // The chosen effect string is run on every call from here on, and its result is
                // returned to the caller.
                if (compras) return MetodosEstaticos.ejecutaTodo(sicompra,data);
                else return MetodosEstaticos.ejecutaTodo(nocompra,data);
            }
            return "none";
        }

        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(fondo, new Vector2(0,0), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
        }
    }
}
