/*
 * Lays out one paragraph of a page from a five-field record: the header, the Spanish body, the
 * other-language body, the link effects, and a style field
 * "headerFont|bodyFont|bodyColor|headerColor". The header may be an image ("@name"), bilingual
 * text "esp|other" or absent ("none-"). The body may be an image or text wrapped to 704 pixels.
 * The constructor works out Tamaño, the paragraph's height in pixels, and baseDraw, the offset at
 * which the body starts, so a caller can stack paragraphs by moving the start position passed to
 * DibujarParrafo down by each Tamaño.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.Menus
{
    class ParrafoWeb
    {
        string cabecera;
        string cuerpo;
        Texture2D imagen;
        Texture2D cabeceraImagen;
        public AlneDor.Efecto[] enlace;
        int tamaño;
        int baseDraw;

        Color corpse;
        Color head;

        SpriteFont font;
        SpriteFont cabeceraFont;

        bool español;

        public int Tamaño
        {
            get
            {
                return tamaño;
            }
        }

        public ParrafoWeb(string[] Datos, AlmacenImagenes imagenes, AlmacenFuentes fuentes,string idioma)
        {
            español = idioma.Equals("esp");

            // Field order: [0] header font, [1] body font, [2] body colour, [3] header colour.
            string[] lafragu = Datos[4].Split('|');
            font = fuentes.obtenerFuente(lafragu[1]);
            cabeceraFont = fuentes.obtenerFuente(lafragu[0]);
            corpse = MetodosEstaticos.obtenerColorTexto(lafragu[2]);
            head = MetodosEstaticos.obtenerColorTexto(lafragu[3]);

            // Only the exact text "none-" means no header, and then cabecera and cabeceraImagen
            // both stay null.
            if (!Datos[0].Equals("none-"))
            {
                if (Datos[0].StartsWith("@"))
                {
                    cabeceraImagen = imagenes.obtenerTextura(Datos[0].TrimStart('@'));
                }
                else
                {
                    cabecera ="";
                    string[] indi = Datos[0].Split('|');
                    if (español)
                        cabecera = indi[0];
                    else
                        cabecera = indi[1];
                }
            }
            // When the body is an image, neither body text field is read.
            if (Datos[1].StartsWith("@"))
            {
                imagen = imagenes.obtenerTextura(Datos[1].TrimStart('@'));
            }
            else
            {
                cuerpo="";
                if (español)
                    cuerpo = Datos[1];
                else
                    cuerpo = Datos[2];
            }
            if(cuerpo!=null)
                cuerpo = MetodosEstaticos.WrapText(font, cuerpo, 704);
            
            // Worked example: a text header with a line height of 30 gives 30+20 = 50, which
            // becomes baseDraw; a 3-line body at 20 per line then adds 3*20+25 = 85, for a Tamaño
            // of 135.
            tamaño = 0;
            if (cabeceraImagen != null)
                tamaño += cabeceraImagen.Height+20;
            if (cabecera != null)
                tamaño+=(int)cabeceraFont.MeasureString(" ").Y+20;
            baseDraw = tamaño;
            if (imagen != null)
                tamaño += imagen.Height;
            if (cuerpo != null)
                tamaño += MetodosEstaticos.contarLineas(cuerpo) * (int)font.MeasureString(" ").Y+25;
            // "none" leaves enlace null, so readers of enlace must check for null.
            if(!Datos[3].Equals("none"))
                enlace = AlneDor.Efecto.listarEfectos(Datos[3]);
            else
                enlace = null;
        }

        public void DibujarParrafo(SpriteBatch pantalla, int PosicionInicial)
        {
            int simple = baseDraw + PosicionInicial;
            // The header is drawn at x 260 on the start line, and the body at x 220, baseDraw
            // pixels lower.
            if (cabeceraImagen != null)
                pantalla.Draw(cabeceraImagen, new Vector2(260, PosicionInicial), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.2f);
            if (cabecera != null)
                pantalla.DrawString(cabeceraFont, cabecera, new Vector2(260, PosicionInicial), head,0,Vector2.Zero,1, SpriteEffects.None, 0.2f);
            if (imagen != null)
                pantalla.Draw(imagen, new Vector2(220, simple), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.2f);
            if (cuerpo != null)
                pantalla.DrawString(font, cuerpo, new Vector2(220, simple), corpse,0,Vector2.Zero,1, SpriteEffects.None, 0.2f);
        }
    }
}
