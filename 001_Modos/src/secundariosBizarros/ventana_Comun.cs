/*
 * Implements a desktop-style window that lists icon entries and, when a cursor rectangle hits one,
 * shows its text or image in a scrollable view. The constructor keeps only entries whose
 * conditions hold in the DataBase and places them in fixed grid slots. activar, suspender and
 * cerrar set the active, focus and height state, and the height chooses the window's layer-depth
 * band. devolverResultado reacts to the cursor and OperacionesCarro scrolls. dibujar renders
 * either the icon grid or the chosen content between the window frame and its mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using Microsoft.Xna.Framework.Content;

namespace Modos.secundariosBizarros
{
    public class ventana_Comun : IVentana
    {
        //Estas variables es aconsejable dejarlas igual en todas partes.
        private float carro;

        /// <summary>
        /// Height in px of the shown text or image; devolverResultado sets it and OperacionesCarro
        /// compares it with the scroll limit.
        /// </summary>
        private float tamañoTexto;

        private Texture2D fondo;

        private Rectangle rectanguloVentana;

        //Las siguientes cuatro algo menos.
        private Rectangle[] positions = new Rectangle[] { new Rectangle(324, 230, 137, 139), new Rectangle(673, 230, 137, 139), new Rectangle(324, 445, 137, 139), new Rectangle(673, 445, 137, 139) };

        public elemento[] cosas;

        private string Idioma;

        private string Nombre;

        private string textoEnAlmacen;

        private string nombreArriba;

        public IHacking geohot
        {
            get
            {
                return r;
            }
            set
            {
                r = value;
            }
        }

        public string nombre
        {
            get
            {
                return Nombre;
            }
        }

        public elemento[] elementosVentana
        {
            get
            {
                return cosas;
            }
        }

        public bool activo
        {
            get
            {
                return Activo;
            }
        }

        public bool titular
        {
            get
            {
                return s;
            }
            set
            {
                s = value;
            }
        }

        public int Altura
        {
            get
            {
                return altura;
            }
        }

        /// <summary>
        /// True while an entry's content is shown instead of the icon grid.
        /// </summary>
        public bool secundario
        {
            get
            {
                return showText;   
            }
        }

        private Texture2D ventana;

        private Texture2D mascara;

        private int altura;

        private bool showText;

        private bool Activo;

        public int marcador;

        private AlmacenImagenes Almacen;

        private AlmacenFuentes Fuentes;

        private SpriteFont asignada;

        private IHacking r;

        private bool s;

        public ventana_Comun(ContentManager content, DataBase data, string[] alpha, string idioma, int altura, string[] Name, Texture2D Fondo)
        {
            fondo = Fondo;
            Nombre = Name[0];
            Idioma = idioma;
            // Name[2] holds the title as "spanish#other"; any language other than "esp" takes the
            // second part.
            string[] neea = Name[2].Split('#');
            if (Idioma.Equals("esp"))
                nombreArriba = neea[0];
            else
                nombreArriba = neea[1];
            List<elemento> posicionsi = new List<elemento>();
            for (int i = 0; i < alpha.Length; i++)
            {
                // The part before the first '#' is the condition set checked against data; the
                // whole line is kept for the elemento.
                string[] proc = alpha[i].Split('#');
                if (Condicion.cumpleTodas(proc[0], data))
                    posicionsi.Add(new elemento(alpha[i]));
            }
            cosas = posicionsi.ToArray();
            // Entries take the four grid slots by index, so at most four may pass their
            // conditions.
            for(int i = 0; i < cosas.Length; i++)
            {
                cosas[i].posicion = positions[i];
            }

            ventana = content.Load<Texture2D>("graficos/escritorioPC/ventana");
            mascara = content.Load<Texture2D>("graficos/escritorioPC/mascara");
            Fuentes = new AlmacenFuentes(content,"fuentesPC");
            // The window's corner is fixed at (207, 102), and its size comes from the window
            // texture.
            rectanguloVentana = new Rectangle(207, 102, ventana.Width, ventana.Height);
        }

        public void dibujar(SpriteBatch pantalla, AlmacenImagenes almacen, string seña)
        {
            // The image store is only received here, so at least one draw must come before
            // devolverResultado can resolve an image entry.
            if (Almacen == null)
                Almacen = almacen;

            // Every layer of this window lies between 0.001·altura and 0.001·altura + 0.0009, so
            // windows with different heights never interleave; altura 3 spans 0.003 to 0.0039.
            pantalla.Draw(ventana, rectanguloVentana, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.001f * altura);
            // Redraws the background strips above and below the window over its content, with
            // source equal to destination, so scrolled content outside the frame is covered; the
            // lower strip assumes a 720 px screen height.
            Rectangle he = new Rectangle(rectanguloVentana.Left, rectanguloVentana.Bottom, rectanguloVentana.Width, 720 - rectanguloVentana.Bottom);
            pantalla.Draw(fondo, he, he, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.001f * altura+0.0009f);
            Rectangle yay = new Rectangle(rectanguloVentana.Left, 0, rectanguloVentana.Width, rectanguloVentana.Top);
            pantalla.Draw(fondo, yay, yay, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.001f * altura+0.0009f);

            if (!showText)
            {
                for (int i = 0; i < cosas.Length; i++)
                {
                    pantalla.Draw(Almacen.obtenerTextura(cosas[i].Dibujo), cosas[i].posicion, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.001f * altura + 0.0003f);
                    pantalla.DrawString(Fuentes.obtenerFuente("leer"), cosas[i].devolverTitulo(Idioma), new Vector2(cosas[i].posicion.Right + 15, cosas[i].posicion.Center.Y), Color.Black, 0f, Vector2.Zero,1f, SpriteEffects.None, 0.001f * altura + 0.0004f);
                }
            }
            else
            {
                // Content starting with "@$" names an image in the store rather than text; either
                // kind moves up by carro as it scrolls.
                if (textoEnAlmacen.StartsWith("@$"))
                {
                    Texture2D imagen = Almacen.obtenerTextura(textoEnAlmacen.TrimStart('@', '$'));
                    pantalla.Draw(imagen, new Vector2(rectanguloVentana.X, 132 - (carro)), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.001f * altura + 0.0005f);
                }
                else
                {
                    pantalla.DrawString(asignada, textoEnAlmacen, new Vector2(rectanguloVentana.X + 50, rectanguloVentana.Y + 140 - carro), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.001f * altura + 0.0009f);
                }
            }
            // The mask lies above icons, titles and images (+0.0006) but below the strips and the
            // path title (+0.0009).
            pantalla.Draw(mascara, rectanguloVentana, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.001f * altura + 0.0006f);

            pantalla.DrawString(Fuentes.obtenerFuente("iconos"), "Z:/"+nombreArriba, new Vector2(rectanguloVentana.X + 50, rectanguloVentana.Y + 5), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.001f * altura + 0.0009f);
        }

        /// <summary>
        /// titular marks focus: activar sets it together with the depth band, suspender clears only
        /// focus, and cerrar resets everything including the shown content.
        /// </summary>
        public void activar(int Altura)
        {
            Activo = true;
            titular = true;
            altura = Altura;
        }

        public void cerrar()
        {
            Activo = false;
            titular = false;
            showText = false;
            altura = 0;
        }

        public void suspender()
        {
            titular = false;
        }

        public string devolverResultado(Rectangle colision, DataBase data, string seña)
        {
            // Every entry hit by the rectangle loads its content, so with overlapping hits the
            // last one shown wins, unless an earlier hit has effects, whose result is returned at
            // once.
            for (int i = 0; i < cosas.Length; i++)
            {
                if (colision.Intersects(cosas[i].posicion))
                {
                    asignada = Fuentes.obtenerFuente(cosas[i].fuente);
                    // Text is wrapped to 100 px less than the window width; a wrapped result of
                    // "none-" leaves the current view unchanged.
                    textoEnAlmacen = MetodosEstaticos.WrapText(asignada, cosas[i].devolverTexto(Idioma), ventana.Width - 100);
                    if (!textoEnAlmacen.Equals("none-"))
                    {
                        carro = 0;
                        showText = true;
                        // The scroll height is the image height for "@$" entries; otherwise it is
                        // the measured text plus one extra LineSpacing per counted line.
                        if (textoEnAlmacen.StartsWith("@$"))
                        {
                            string nombreImagen = textoEnAlmacen.TrimStart('@', '$');
                            Texture2D imagen = Almacen.obtenerTextura(nombreImagen);
                            tamañoTexto = imagen.Height;
                        }
                        else
                            tamañoTexto = asignada.MeasureString(textoEnAlmacen).Y + asignada.LineSpacing * MetodosEstaticos.contarLineas(textoEnAlmacen);
                    }
                    
                    if (cosas[i].Efectos != null)
                        return MetodosEstaticos.ejecutaTodo(cosas[i].Efectos, data);
                }
            }
            return "none";
        }

        public void anular()
        {
            showText = false;
        }

        /// <summary>
        /// Scrolling only happens when content is taller than the window bottom minus 120. With
        /// Bottom 600, that limit is 480, and a 600 px text lets carro climb in 5 px steps up to
        /// 120. Negative movement scrolls down, and positive movement scrolls back while carro
        /// exceeds 5.
        /// </summary>
        public void OperacionesCarro(float movimiento)
        {
            float proceso = rectanguloVentana.Bottom - 120;
            if (tamañoTexto > proceso)
            {
                if (movimiento < 0 && tamañoTexto - carro > proceso)
                    carro += 5;
                else if(movimiento > 0 && carro > 5)
                    carro -= 5;
            }
        }
    }

    public struct DataVentana
    {

        public string nombre;

        public string dibujo;

        public string textoing;

        public string textoesp;

        public Rectangle Posicion;

        /// <summary>
        /// Reads nombre|dibujo|textoesp|textoing|position, with the Spanish text before the
        /// English; the position is a comma-separated list of integers.
        /// </summary>
        public DataVentana(string data)
        {
            string[] proceso = data.Split('|');
            nombre = proceso[0];
            dibujo = proceso[1];
            textoesp = proceso[2];
            textoing = proceso[3];
            string[] posicion = proceso[4].Split(',');
            Posicion = new Rectangle(int.Parse(posicion[0]), int.Parse(posicion[1]), int.Parse(posicion[2]), int.Parse(posicion[2]));
        }
    }
}
