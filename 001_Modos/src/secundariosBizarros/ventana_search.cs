/*
 * Runs a search window on the in-game desktop: the player types a term and clicks a button, and
 * the window shows the matching event's text or image and runs its effects. activar opens the
 * window, and dibujar draws it each frame with the typed term passed in as seña. devolverResultado
 * turns clicks into result strings for the caller. OperacionesCarro scrolls a result on screen,
 * and cerrar or anular clear it. Offsets added to the window's base layer depth keep the content
 * behind the mask, and the background strips and title in front of it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using Modos;
using Modos.secundariosBizarros;

namespace Modos.secundariosBizarros
{
    class ventana_search : IVentana
    {
        /// <summary>
        /// Vertical scroll offset of the result on screen, in pixels, changed in steps of 5.
        /// </summary>
        private float carro;
        private float tamañoTexto;
        private string[] efectos;
        private ListadoEventos referencias;

        private Texture2D fondo;
        private Rectangle rectanguloVentana;
        private Rectangle[] positions;
        public elemento[] cosas;
        private string Idioma;
        private string Nombre;
        private string textoEnAlmacen;
        private string nombreArriba;
        private string nombreTemp;
        private Texture2D ventana;
        private Texture2D mascara;
        private Texture2D search;
        private int altura;
        private bool showText;

        private bool Activo;
        public int marcador;

        private IHacking m_hacking;
        public IHacking geohot
        {
            set { m_hacking = value; }
            get { return m_hacking; }
        }

        private AlmacenImagenes Almacen;
        private AlmacenFuentes Fuentes;
        private SpriteFont asignada;
        private bool codigoMetido;

        private bool m_titular;

        //constructor
        public ventana_search(ContentManager content, DataBase data, string idioma, int altura, string[] Name, Texture2D Fondo)
        {
            fondo = Fondo;
            Fuentes = new AlmacenFuentes(content, "fuentesPC");
            asignada = Fuentes.obtenerFuente("leer");

            positions = null;

            Nombre = Name[0];
            Idioma = idioma;
            // Name[2] holds the Spanish title, the English title and the event file name,
            // separated by '#'.
            string[] camp = Name[2].Split('#');
            nombreArriba = idioma.Equals("esp") ? camp[0] : camp[1];
            cosas = null;

            referencias = new ListadoEventos(content.Load<string[][]>("datos/eventos/" + camp[2]));

            ventana = content.Load<Texture2D>("graficos/escritorioPC/ventana");
            mascara = content.Load<Texture2D>("graficos/escritorioPC/mascara");
            search = content.Load<Texture2D>("graficos/escritorioPC/search");

            Fuentes = new AlmacenFuentes(content, "fuentesPC");

            rectanguloVentana = new Rectangle(207, 102, ventana.Width, ventana.Height);

        }//fin constructor

        //devuelve el nombre de la aplicacion
        public string nombre
        {
            get { return Nombre; }
        }//fin propiedad nombre

        public elemento[] elementosVentana
        {
            get { return cosas; }
        }//fin propiedad elementosVentana

        //dibuja los elementos del menu
        public void dibujar(SpriteBatch pantalla, AlmacenImagenes almacen, string seña)
        {
            // The image store is captured only here, so dibujar must run before devolverResultado
            // can show an image result.
            if (Almacen == null) Almacen = almacen;
            nombreTemp = seña;
            pantalla.Draw(ventana, rectanguloVentana, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.001f * altura);
            // Copies of the background are drawn over the strips below the window (down to y 720)
            // and above it, which hides anything scrolled past the window's edges.
            Rectangle fondoParcial = new Rectangle(rectanguloVentana.Left, rectanguloVentana.Bottom, rectanguloVentana.Width, 720 - rectanguloVentana.Bottom);
            pantalla.Draw(fondo, fondoParcial, fondoParcial, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.001f * altura + 0.0009f);
            Rectangle fondoParcial2 = new Rectangle(rectanguloVentana.Left, 0, rectanguloVentana.Width, rectanguloVentana.Top);
            pantalla.Draw(fondo, fondoParcial2, fondoParcial2, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.001f * altura + 0.0009f);
            if (!showText)
            {
                pantalla.Draw(search, new Vector2(376, 403), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.001f * altura + 0.0009f);
            }
            else
            {
                // Text that starts with "@$" is the name of a texture to show in place of text.
                if (textoEnAlmacen.StartsWith("@$")) {
                    Texture2D imagen = Almacen.obtenerTextura(textoEnAlmacen.TrimStart(new char[] { '@', '$' }));
                    pantalla.Draw(imagen, new Vector2(rectanguloVentana.Left, rectanguloVentana.Top +30-carro), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.001f * altura + 0.0005f);
                }

                else pantalla.DrawString(asignada, textoEnAlmacen, new Vector2(rectanguloVentana.X + 50, rectanguloVentana.Y+140-carro), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0.001f * altura + 0.0005f);
            }
            
            pantalla.Draw(mascara, rectanguloVentana, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.001f * altura + 0.0006f);
            pantalla.DrawString(Fuentes.obtenerFuente("iconos"), "Z:/" + nombreArriba, new Vector2(rectanguloVentana.X + 50, rectanguloVentana.Y + 5), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0.001f * altura + 0.0009f);
            // The typed term shows in the search box only while no result is on screen.
            if (nombreTemp != null && !showText) pantalla.DrawString(Fuentes.obtenerFuente("leer"), nombreTemp, new Vector2(592, 470), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0.001f * altura + 0.0010f);
        }//fin dibujar

        //abre el menu
        public void activar(int Altura)
        {
            // Altura sets the base layer depth, at 0.001 per step.
            Activo = true;
            titular = true;
            altura = Altura;
            efectos = null;
            nombreTemp = null;
        }//fin activar

        //cierra el menú
        public void cerrar()
        {
            // Clears the result, scroll, layer and effects so the next activar starts fresh.
            Activo = false;
            titular = false;
            showText = false;
            carro = 0;
            altura = 0;
            efectos = null;
            nombreTemp = null;
        }//fin cerrar

        /// <summary>
        /// Drops focus but leaves the window open with its result.
        /// </summary>
        public void suspender()
        {
            titular = false;
        }

        public String devolverResultado(Rectangle colision, DataBase data, string seña)
        {
            // While a result is shown, any click dismisses it and returns to the search box.
            if (showText)
            {
                carro = 0;
                showText = false;              
            }
            else
            {
                if (colision.Intersects(new Rectangle(800, 518, 200, 50)))
                {
                    
                    if (seña != null)
                    {
                        for (int i = 0; i < referencias.Eventos.Length; i++)
                        {
                            
                            // The first event whose local condition equals the lowercased term and
                            // whose conditions hold in data wins. Its effects from cumpleEfectos
                            // go to MetodosEstaticos.ejecutaTodo, and the string it gives back is
                            // returned.
                            if (referencias.Eventos[i].CondicionLocal.Equals(seña.ToLowerInvariant()) && referencias.Eventos[i].cumple(data))
                            {
                                showText = true;
                                textoEnAlmacen = MetodosEstaticos.WrapText(asignada, referencias.Eventos[i].Mensaje(Idioma), ventana.Width - 200);
                                efectos = referencias.Eventos[i].cumpleEfectos(data);
                                // tamañoTexto is the content height used by OperacionesCarro: the
                                // image height here, or measured height plus one LineSpacing per
                                // counted line for text.
                                if (textoEnAlmacen.StartsWith("@$"))
                                {
                                    Texture2D imagen = Almacen.obtenerTextura(textoEnAlmacen.TrimStart(new char[] { '@', '$' }));
                                    tamañoTexto = imagen.Height;
                                }
                                    
                                else tamañoTexto = asignada.MeasureString(textoEnAlmacen).Y + (asignada.LineSpacing * MetodosEstaticos.contarLineas(textoEnAlmacen));
                                return MetodosEstaticos.ejecutaTodo(efectos);
                            }
                        }
                        
                    }
                    // A null term or no match shows a not-found message in the current language
                    // and returns "none".
                    showText = true;
                    if (Idioma.Equals("esp")) textoEnAlmacen = "Lo sentimos, nada coincide\ncon los parametros introducidos";
                    else textoEnAlmacen = "sorry, your quest don´t reveal\nany result";
                    return "none";
                }
                else if (colision.Intersects(new Rectangle(587, 481, 391, 50))) {
                    // A click on the input field returns a request string that starts
                    // "loggin+none" and carries pipe-separated titles and prompts in both
                    // languages.
                    return "loggin+none|termino de busqueda|quest definition|Por favor, introduzca el termino que quiere consultar en la base de datos|Please, introduct below the reference that you want to search in the Data base";
                }
            }
            return "none";


        }//fin devolverResultado

        public bool activo
        {
            get { return Activo; }
        }//fin propiedad activo

        public void anular()
        {
            showText = false;
            carro = 0;
        }

        public bool titular
        {
            get { return m_titular; }
            set { m_titular = value; }
        }

        public int Altura
        {
            get { return altura; }
        }

        public bool secundario
        {
            // True while a result is on screen.
            get { return showText; }
        }
        public void OperacionesCarro(float movimiento)
        {
            // Scrolling happens only when the content is taller than the window's bottom less 120.
            // Scrolling down (negative movimiento) goes on while the height left exceeds that
            // limit, so a limit of 500 and a height of 620 let carro reach 120. Scrolling up stops
            // once carro is 5.
            float fondo = rectanguloVentana.Bottom-120;
            if (tamañoTexto > fondo)
            {
                if (movimiento < 0 && tamañoTexto-carro>fondo)
                {
                    carro += 5;
                }
                else if (movimiento > 0 && carro > 5)
                {
                    carro -= 5;
                }
            }


        }
    }//fin clase
}//fin namespace*/
