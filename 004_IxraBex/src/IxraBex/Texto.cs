/*
 * Builds and draws a dialogue box. The constructor loads a face texture named after the speaker
 * when a matching `.xnb` file exists. It then wraps the text to the maximum width minus the face
 * width, and derives the box height from the number of line breaks. `dibujaTexto` draws a
 * translucent dark-green panel followed by either the face with the text or the name with the
 * text. It draws nothing when the wrapped text equals "none-".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
namespace IxraBex
{
    public class Texto
    {
        private string text;
        private int alto;

        public string nombre;
        private Texture2D cara;
        private Texture2D pixelBlanco;
        private SpriteFont fuente;
        private Color fondo;
        private Color colorTexto;

        public Texto(string texto,string Nombre, ContentManager content, SpriteFont Fuente, int MaxLinewidth)
        {
            fuente = Fuente;
            nombre = Nombre;
            // Relative path, so it is resolved against the process working directory.
            if (File.Exists("Content/graficos/" + nombre + ".xnb"))
                cara = content.Load<Texture2D>("graficos/" + nombre);
            else
                cara = null;
            float max = MaxLinewidth;
            if (cara != null)
                max -= cara.Width;
            text = WrapText(fuente, texto, max);
            int lineas;
            lineas = setLineas(text);
            // `setLineas` counts breaks, not lines: a wrapped text with 2 breaks and a
            // `LineSpacing` of 30 gives 125 + 4*30 = 245.
            alto = ((125) + (lineas + 2) * fuente.LineSpacing);
            pixelBlanco = content.Load<Texture2D>("graficos/fx/pixelblanco");
            fondo = Color.DarkGreen;
            colorTexto = Color.White;
        }
        public void dibujaTexto(SpriteBatch pantalla, float reescalado)
        {
            Color p;
            if (!text.Equals("none-",System.StringComparison.OrdinalIgnoreCase))
            {
                // Alpha 165 of 255 makes the panel partly see-through.
                p = new Color(fondo.R, fondo.G, fondo.B, (byte)165);
                // The panel's X stays at 80 unscaled; only its width and height follow
                // `reescalado`.
                pantalla.Draw(pixelBlanco, new Rectangle(80, 0, (int)(1060 * reescalado), (int)(alto * reescalado)), p); ;
                if (cara != null)
                {
                    pantalla.Draw(cara, new Vector2(50 * reescalado, 60 * reescalado), Color.White);
                    pantalla.DrawString(fuente, text, new Vector2(((cara.Width * reescalado) + 70) * reescalado, 70 * reescalado), colorTexto);
                }
                else
                {
                    // The speaker's name is shown only when there is no face texture and the name
                    // is not "none".
                    if (!nombre.Equals("none", System.StringComparison.OrdinalIgnoreCase))
                        pantalla.DrawString(fuente, nombre, new Vector2(200 * reescalado, 60 * reescalado), colorTexto);
                    pantalla.DrawString(fuente, text, new Vector2(100 * reescalado, 70 + (fuente.LineSpacing) * reescalado), colorTexto);
                }
            }

        }
        /// <summary>
        /// Adds up the widths of single characters and resets the total at each '\n' or '\r'. When
        /// the total passes `max`, it scans back to the nearest space, turns it into '\n' and
        /// resumes after it with the width reset. If no space is found, or the only one is at index
        /// 0, no break is inserted, so the word runs past `max`.
        /// </summary>
        string WrapText(SpriteFont font, string text, float max)
        {
            float lineWidth = 0f;
            char[] cadena = text.ToCharArray();
            for (int i = 0; i < cadena.Length; i++)
            {
                lineWidth = lineWidth + font.MeasureString(cadena[i].ToString()).X;

                if (cadena[i].Equals('\n') || cadena[i].Equals('\r'))
                    lineWidth = 0f;

                if (lineWidth > max)
                {
                    int j;
                    for (j = i; j > -1 && !cadena[j].Equals(' '); j--)
                        ;

                    lineWidth = 0f;
                    if (j > 0)
                    {
                        cadena[j] = '\n';
                        i = j + 1;
                    }
                }
            }

            return new string(cadena);
        }
        /// <summary>
        /// Each '\n' and each '\r' counts separately, so "\r\n" adds two.
        /// </summary>
        int setLineas(string text)
        {
            int lineas = 0;
            char[] cadena = text.ToCharArray();
            for (int i = 0; i < cadena.Length; i++)
            {

                if (cadena[i].Equals('\n') || cadena[i].Equals('\r'))
                    lineas++;
            }
            return lineas;
        }
    }
}
