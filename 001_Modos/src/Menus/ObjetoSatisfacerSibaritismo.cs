/*
 * Turns one '^'-separated text entry into a wrapped, aligned block of text and draws it with a
 * SpriteBatch. The constructor uses the whole string as text with default formatting, or reads
 * seven fields in order: font, color name, fixed position, image, alignment, width and text, where
 * "none" keeps that field's default. It then wraps the text to the width and stores the block's
 * height in largo. dibujar shifts the text by alignment and can also draw a texture at a separate
 * point.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Modos.Menus
{
    struct ObjetoSatisfacerSibaritismo
    {
        SpriteFont fuente;
        Color color;
        Vector2 colocacion;
        bool colocado;
        string contenido;
        string imagen;
        string alineacion;
        int ancho;
        public float largo;

        public ObjetoSatisfacerSibaritismo(string dato, int width, AlmacenFuentes fonts)
        {
            // One segment means the entry has no '^', so everything but the text is defaulted.
            // Otherwise indexes 0 to 6 are read, so an entry with fewer than seven segments throws
            // IndexOutOfRangeException.
            string[] busqueda = dato.Split('^');
            if (busqueda.Length == 1)
            {
                this.fuente = fonts.obtenerFuente("defecto");
                this.color = Color.White;
                this.colocacion = Vector2.Zero;
                this.colocado = false;
                this.imagen = "none";
                this.alineacion = "izq";
                this.ancho = width;
                this.contenido = busqueda[0];
            }
            else
            {
                if (busqueda[0].Equals("none"))
                    this.fuente = fonts.obtenerFuente("defecto");
                else
                    this.fuente = fonts.obtenerFuente(busqueda[0]);
                if (busqueda[1].Equals("none"))
                    this.color = Color.White;
                else
                {
                    // The color name is matched against Color's public static properties, ignoring
                    // case, so "red" and "Red" both give Color.Red. An unknown name gives null and
                    // falls back to white.
                    PropertyInfo propiedadColor = typeof(Color).GetProperty(busqueda[1], BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                    this.color = propiedadColor != null ? (Color)propiedadColor.GetValue(null, null) : Color.White;
                }
                if (busqueda[2].Equals("none"))
                {
                    this.colocacion = Vector2.Zero;
                    this.colocado = false;
                }
                else
                {
                    // colocado marks a fixed position, which makes dibujar ignore the position the
                    // caller passes.
                    this.colocacion = MetodosEstaticos.textToVector2(busqueda[2]);
                    this.colocado = true;
                }
                if (busqueda[3].Equals("none"))
                    this.imagen = "none";
                else
                    this.imagen = busqueda[3];
                if (busqueda[4].Equals("none"))
                    this.alineacion = "izq";
                else
                    this.alineacion = busqueda[4];
                if (busqueda[5].Equals("none"))
                    this.ancho = width;
                else
                    this.ancho = int.Parse(busqueda[5]);
                this.contenido = busqueda[6];
            }
            this.contenido = MetodosEstaticos.WrapText(fuente, contenido, ancho);
            // Height is the line count times the height of one space; for example, 3 wrapped lines
            // in a font whose space measures 20 high gives largo 60.
            largo = MetodosEstaticos.contarLineas(contenido) * fuente.MeasureString(" ").Y;
        }

        public void dibujar(SpriteBatch pantalla, AlmacenFuentes fuentes, AlmacenImagenes imagenes, Vector2 posreal, Vector2 original)
        {
            if(colocado)
                posreal = Vector2.Zero;
            int extra = 0;
            // Each offset is measured against the whole wrapped string, so the widest line sets
            // it. For example, with ancho 400 and text 120 wide, "drch" gives 280 and "cen" gives
            // 200 - 60 = 140. Any other value keeps extra at 0, which is left alignment.
            if (alineacion.Equals("drch"))
                extra = ancho - (int)fuente.MeasureString(contenido).X;
            if (alineacion.Equals("cen"))
                extra = ancho / 2  - (int)fuente.MeasureString(contenido).X / 2;
            // Text and image use layer depths 0.5 and 0.42, so which appears in front depends on
            // the batch's sort mode, not on the order of the calls.
            pantalla.DrawString(fuente, contenido, new Vector2(colocacion.X + posreal.X + extra, colocacion.Y + posreal.Y), color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            if (!this.imagen.Equals("none"))
                pantalla.Draw(imagenes.obtenerTextura(imagen), original, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.42f);
        }
    }
}
