/*
 * Runs an in-game mail window that first asks for a password and then lists mails whose conditions
 * hold against the game database. The constructor filters the mail rows, places their icons, reads
 * the read flags, and builds the hacking helper from the same '#'-separated header.
 * devolverResultado handles clicks: before login it returns a request string for password entry or
 * checks the typed password, and after login it opens a mail, records it as read and runs its
 * effects. dibujar draws either the icon list or the open mail, scrolled by carro, which
 * OperacionesCarro changes within the height measured when the mail was opened. Every layer depth
 * is offset from the window's stacking level, altura.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Perlora_noFrost;
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.secundariosBizarros
{
    public class ventana_email:IVentana
    {
        /// <summary>
        /// Vertical scroll offset of the open mail, in pixels, subtracted from its draw y.
        /// </summary>
        private float carro;
        /// <summary>
        /// Measured height of the open mail body, either its image or its wrapped text, which
        /// bounds scrolling.
        /// </summary>
        private float tamañoTexto;
        private Texture2D fondo;
        private Random azar;
        private Rectangle rectanguloVentana;
        private Rectangle[] positions;
        public elemento[] cosas;
        private string Idioma;
        private string Nombre;
        private string textoEnAlmacen;
        private string from;
        private string subject;
        private string contraseña;
        private string nombreArriba;
        private string user;
        private Texture2D ventana;
        private Texture2D mascara;
        private Texture2D login;
        private AlmacenImagenes Almacen;
        private AlmacenFuentes Fuentes;
        private SpriteFont asignada;
        private int altura;
        private bool showText;
        private bool Activo;
        private bool logeado;
        /// <summary>
        /// Read flag per element of cosas, copied from the database switches "vistoem"+element
        /// name.
        /// </summary>
        private bool[] vistos;
        private IHacking l;
        public int marcador;
        private bool m;
        public IHacking geohot
        {
            get { return l; }
            set { l = value; }
        }
        public string nombre
        {
            get { return Nombre; }
        }
        public elemento[] elementosVentana
        {
            get { return cosas; }
        }
        public bool activo
        {
            get { return Activo; }
        }
        public bool titular
        {
            get { return m; }
            set { m = value; }
        }
        public int Altura
        {
            get { return altura; }
        }
        public bool secundario
        {
            get { return showText; }
        }
        public ventana_email(ContentManager content, AlneDor.DataBase data, string[] alpha, string idioma, int altura, string[] Name, Texture2D Fondo)
        {
            fondo = Fondo;
            from = " ";
            subject = " ";
            // Four fixed 56x56 icon slots stacked at y 320, 376, 432 and 488, so the filtered list
            // must hold at most four mails.
            positions = new Rectangle[4];
            for(int a=0;a<positions.Length;a++)
            {
                positions[a] = new Rectangle(320, 320 + a * 56, 56, 56);
            }
            Nombre = Name[0];
            Idioma = idioma;
            // Header fields by '#': Spanish and English titles, password, Spanish and English user
            // labels, then a value passed to the hacking helper.
            string[] s = Name[2].Split('#');
            if (Idioma.Equals("esp")) nombreArriba = s[0];
            else nombreArriba = s[1];
            contraseña = s[2];
            if (Idioma.Equals("esp")) user = s[3]; else user = s[4];
            List<elemento> m = new List<elemento>();
            for(int a=0;a<alpha.Length;a++)
            {
                string[] datos = alpha[a].Split('#');
                // Only rows whose first '#' field satisfies every condition against the database
                // become mail entries.
                if (Condicion.cumpleTodas(datos[0], data))
                    m.Add(new elemento(alpha[a]));
            }
            cosas = m.ToArray();
            vistos = new bool[cosas.Length];
            for(int a=0;a<cosas.Length;a++)
            {
                cosas[a].posicion = positions[a];
                vistos[a]= data.datos.obtenerInterruptor("vistoem" + cosas[a].Nombre);

            }
            ventana = content.Load<Texture2D>("graficos/escritorioPC/ventanamail");
            mascara = content.Load<Texture2D>("graficos/escritorioPC/mascaramail");
            login=content.Load<Texture2D>("graficos/escritorioPC/login");
            Fuentes = new AlmacenFuentes(content, "fuentesPC");
            rectanguloVentana = new Rectangle(207, 102, ventana.Width, ventana.Height);
            azar = new Random(System.DateTime.Now.Millisecond);
            geohot = new safeCrack(content.Load<Texture2D>("graficos/escritorioPC/ventanaHackeo"),azar,s[5],Fuentes.obtenerFuente("hack"),idioma,contraseña);
        }
        /// <summary>
        /// Depth is 0.001 per window level plus offsets under 0.001, so parts of one window never
        /// sort among another window's parts.
        /// </summary>
        public void dibujar(SpriteBatch pantalla, AlmacenImagenes almacen,string seña)
        {
            if(Almacen==null)Almacen = almacen;
            if(!logeado)
            {
                if(seña!=null)pantalla.DrawString(Fuentes.obtenerFuente("leer"), seña, new Vector2(610, 520), Color.Black, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.00099f);
                pantalla.DrawString(Fuentes.obtenerFuente("leer"), user, new Vector2(610, 480), Color.Black, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.00099f);
            }
            pantalla.Draw(ventana, rectanguloVentana, null, Color.White, 0, Vector2.Zero, 0, 0.001f * altura);
            // Redraws the wallpaper strips below and above the window, using the same rectangle as
            // source and destination so they line up with the background.
            Rectangle fondado = new Rectangle(rectanguloVentana.Left, rectanguloVentana.Bottom, rectanguloVentana.Width, 720 - rectanguloVentana.Bottom);
            pantalla.Draw(fondo, fondado, new Rectangle?(fondado), Color.White, 0, Vector2.Zero, 0, (0.001f * altura) + 0.001f);
            Rectangle basico = new Rectangle(rectanguloVentana.Left, 0, rectanguloVentana.Width, rectanguloVentana.Top);
            pantalla.Draw(fondo, basico, new Rectangle?(basico), Color.White, 0, Vector2.Zero, 0, (0.001f * altura) + 0.001f);
            if (!showText)
            {
                for(int a=0;a<cosas.Length;a++)
                {
                    string Titulo = cosas[a].devolverTitulo(Idioma);

                    if (!vistos[a])
                        pantalla.Draw(Almacen.obtenerTextura("emailcerrado"), cosas[a].posicion, null, Color.White, 0, Vector2.Zero, 0, (0.001f * altura) + 0.0003f);
                    else
                        pantalla.Draw(Almacen.obtenerTextura("emailabierto"), cosas[a].posicion, null, Color.White, 0, Vector2.Zero, 0, (0.001f * altura) + 0.0003f);
                    pantalla.DrawString(Fuentes.obtenerFuente("leer"), Titulo, new Vector2(cosas[a].posicion.Right + 10, cosas[a].posicion.Y + 12), Color.Black, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.0004f);
                }
                
            }
            else
            {
                // A body starting with "@$" names a stored texture that is shown in place of text.
                if (textoEnAlmacen.StartsWith("@$"))
                {
                    pantalla.Draw(Almacen.obtenerTextura(textoEnAlmacen.TrimStart(new char[] { '@', '$' })), new Vector2(207, 132 - carro), null, Color.White, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.0005f);
                }
                else
                {
                    pantalla.DrawString(asignada, textoEnAlmacen, new Vector2(rectanguloVentana.X + 50, (rectanguloVentana.Y + 140 - carro)), Color.Black, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.0009f);
                }
                
            }
            // The mask is drawn above the scrolled body and below the labels, covering the parts
            // of the body scrolled outside the reading area.
            pantalla.Draw(mascara, rectanguloVentana, null, Color.White, 0, Vector2.Zero, 0, (0.001f * altura) + 0.0006f);
            pantalla.DrawString(Fuentes.obtenerFuente("iconos"), "Z:/" +nombre, new Vector2(rectanguloVentana.X + 50, rectanguloVentana.Y + 5), Color.Black, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.0009f);
            if(!logeado)
                pantalla.Draw(login, new Vector2(385, 412), null, Color.White, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.00095f);
            pantalla.DrawString(Fuentes.obtenerFuente("leer"), from, new Vector2(600, 261), Color.Black, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.00099f);
            pantalla.DrawString(Fuentes.obtenerFuente("leer"), subject, new Vector2(600, 292), Color.Black, 0, Vector2.Zero, 1, 0, (0.001f * altura) + 0.00099f);
        }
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
        /// <summary>
        /// Returns a command string for the caller, or "none" when nothing needs handling.
        /// </summary>
        public string devolverResultado(Rectangle colision,AlneDor.DataBase data,string Mseña)//En caso de loggin, logout, deben devolver una cadena para acordarnos
        {
            if(logeado)
            {
                for(int a=0;a<cosas.Length;a++)
                {
                    // When logged in, a click on a mail's icon opens it; if that mail has effects,
                    // their result is returned and later icons are not checked.
                    if(colision.Intersects(cosas[a].posicion))
                    {
                        carro = 0;
                        asignada = Fuentes.obtenerFuente(cosas[a].fuente);
                        // Mail text is split on '·' into sender, subject and body, so it needs at
                        // least two separators.
                        string[] s = cosas[a].devolverTexto(Idioma).Split('·');
                        from = s[0];
                        subject = s[1];
                        textoEnAlmacen = MetodosEstaticos.WrapText(asignada,
                            s[2], ventana.Width - 100);
                        // A "none-" body leaves the window on the list, and the mail is not marked
                        // as read.
                        if (!textoEnAlmacen.Equals("none-"))
                        {
                            showText = true;
                            data.datos.asignarInterruptor("vistoem" + cosas[a].Nombre, true);
                            // The read flags are reloaded from the database right after the switch
                            // is set, so the icon changes on the next draw.
                            asignarInterruptoresVista(data);
                            if (textoEnAlmacen.StartsWith("@$"))
                            {
                                Texture2D imagen = Almacen.obtenerTextura(textoEnAlmacen.TrimStart(new char[]{'@','$'}));
                                tamañoTexto = imagen.Height;
                            }
                            else
                                tamañoTexto = asignada.MeasureString(textoEnAlmacen).Y +(asignada.LineSpacing*MetodosEstaticos.contarLineas(textoEnAlmacen));
                        }
                        if (cosas[a].Efectos != null)
                            return MetodosEstaticos.ejecutaTodo(cosas[a].Efectos, data);
                    }
                }
            }
            else
            {
                // A click on the password field returns "loggin+" followed by the password and
                // '|'-separated Spanish and English prompts.
                if (colision.Intersects(new Rectangle(597, 513, 391, 50)))
                    return "loggin+" + contraseña + "|Identifica al usuario|indetify user|introduzca, por favor, la contraseña de usuario|sign in with your password, please.";
                else if (colision.Intersects(new Rectangle(797, 552, 150, 32)))
                    if (Mseña != null && Mseña.Equals(contraseña))
                    {
                        logeado = true;
                        return "none";
                    }
            }

            return "none";
        }
        public void anular()
        {
            showText = false;
        }
        private void asignarInterruptoresVista(AlneDor.DataBase data)
        {
            vistos = new bool[cosas.Length];
            for (int a = 0; a < cosas.Length; a++)
            {
                vistos[a] = data.datos.obtenerInterruptor("vistoem" + cosas[a].Nombre);
            }

        }
        /// <summary>
        /// With Bottom 620 the limit is 400. A 520-pixel body scrolls down in steps of 5 until
        /// carro is 120 (520-120 is no longer above 400), and scrolls back up until carro reaches
        /// 5.
        /// </summary>
        public void OperacionesCarro(float movimiento)
        {
            float rectanguloAuxiliar = rectanguloVentana.Bottom - 220;
            if (tamañoTexto > rectanguloAuxiliar)
            {
                if(movimiento<0&& tamañoTexto-carro>rectanguloAuxiliar)
                carro += 5;
                else if(movimiento>0 && carro>5)
                    carro -= 5;
            }
        }
    }
}
