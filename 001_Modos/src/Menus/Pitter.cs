/*
 * Shows a feed of posts from the pitts data, keeping only those whose comprobarpitt passes against
 * the game database, two at a time with a face, name, text, age and an optional link line. The
 * second constructor also takes a string of per-row marks, feeds each mark into comprobarpitt and
 * records which rows were kept in lista, which update returns after "back/". inicializar resets
 * the scroll and prepares each post's text through inicializarTexto. Directions move the selection
 * through subirLista and bajarLista, and confirming a post with a link returns its effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using AlneDor;
namespace Modos.Menus
{
    /// <summary>
    /// pitts is null rather than empty when no post passes; every reader of it is guarded by that
    /// check.
    /// </summary>
    public class Pitter:IElementoMenu
    {
        string registroPitidos;
        Pitt[] pitts;
        Texture2D[] caras;
        Texture2D pixelBlanco;
        Texture2D fondo;

        /// <summary>
        /// Face names; caras holds the loaded texture at the same index.
        /// </summary>
        string[] Caras;

        SpriteFont fuenteTexto;
        SpriteFont fuenteNombre;
        SpriteFont fuenteTiempo;

        /// <summary>
        /// marcador is the post in the top slot, controlLista the highlighted slot (0 or 1) and
        /// pittselected the chosen post; moves keep pittselected equal to marcador + controlLista.
        /// </summary>
        int marcador;
        int controlLista;
        int pittselected;
        string idioma;
        /// <summary>
        /// The 'm'/'b' record, built only by the second constructor and null with the first.
        /// </summary>
        string lista;

        string Fecha;
        string Hora;
        SpriteFont fechafont;
        //Control de mando backups
        PlayerIndex Mando;
        GamePadState previo;

        //Teclado y eso
        float controlTeclado;
        bool permitirTeclado;

        /// <summary>
        /// Keeps each post whose comprobarpitt passes with the flag false; rows are read last to
        /// first, so the last data row ends up at index 0.
        /// </summary>
        public Pitter(ContentManager content,string Idioma,DataBase data,PlayerIndex mando)
        {
            fechafont = content.Load<SpriteFont>("fuentes/escritoriofecha");
            Fecha = MetodosEstaticos.fecha(data, Idioma);
            Hora = MetodosEstaticos.hora(data);
            Mando = mando;
            idioma = Idioma;
            string[][] datos= content.Load<string[][]>("datos/pitts");
            List<Pitt> todosLosPitts = new List<Pitt>();
            for (int fila = datos.Length-1; fila > -1; fila--)
            {
                Pitt temp = new Pitt(datos[fila]);
                if (temp.comprobarpitt(data, false))
                    todosLosPitts.Add(temp);
            }

            if (todosLosPitts.Count > 0)
            pitts = todosLosPitts.ToArray();
            
            else
                pitts = null;

            //Preparando caras
            string[][] registro = content.Load<string[][]>("datos/registroMenu");
            // Face names come from the first cell of the second registroMenu row, each naming a
            // texture under graficos/caras.
            Caras = registro[1][0].Split('|');
            caras = new Texture2D[Caras.Length];
            for (int i = 0; i < caras.Length; i++)
                caras[i] = content.Load<Texture2D>("graficos/caras/" + Caras[i]);
            //preparando fuentes
            fuenteNombre = content.Load<SpriteFont>("fuentes/nombrePitter");
            fuenteTexto = content.Load<SpriteFont>("fuentes/textoPitter");
            fuenteTiempo = content.Load<SpriteFont>("fuentes/tiempoPitter");
            //pixel y fond
            pixelBlanco = content.Load <Texture2D>("graficos/fx/pixelblanco");
            fondo = content.Load<Texture2D>("graficos/fx/fondopitter");
            //Previos mando
            previo = GamePad.GetState(Mando);
        }

        /// <summary>
        /// Same as the first constructor, but each row's flag comes from validados and the outcome
        /// is recorded in lista.
        /// </summary>
        public Pitter(ContentManager content, string Idioma, DataBase data, PlayerIndex mando,string validados)
        {
            fechafont = content.Load<SpriteFont>("fuentes/escritoriofecha");
            Fecha = MetodosEstaticos.fecha(data, Idioma);
            Hora = MetodosEstaticos.hora(data);

            Mando = mando;
            idioma = Idioma;
            string[][] datos = content.Load<string[][]>("datos/pitts");
            List<Pitt> todosLosPitts = new List<Pitt>();
            //Actualizando el registro de pitter
            StringBuilder a = new StringBuilder();
            // lista gets one letter per data row in the same reversed order: 'm' if the post is
            // kept, 'b' if not.
            a.Append("pitter+");
            for (int fila = datos.Length - 1; fila > -1; fila--)
            {
                Pitt temp = new Pitt(datos[fila]);
                // validados "none" gives false for every row; otherwise the character at this
                // row's place in the reversed walk must be 'm', e.g. with three rows the last row
                // reads validados[0]. A string shorter than the row count throws.
                bool validado = validados.Equals("none");
                    if (!validado)
                         validado = validados[datos.Length-1-fila].Equals('m');
                    else
                         validado = false;
                if (temp.comprobarpitt(data, validado))
                {
                    todosLosPitts.Add(temp);
                    a.Append("m");
                }
                else
                    a.Append("b");
            }
            lista = a.ToString();

            if (todosLosPitts.Count > 0)
                pitts = todosLosPitts.ToArray();

            else
                pitts = null;

            //Preparando caras
            string[][] registro = content.Load<string[][]>("datos/registroMenu");
            Caras = registro[1][0].Split('|');
            caras = new Texture2D[Caras.Length];
            for (int i = 0; i < caras.Length; i++)
                caras[i] = content.Load<Texture2D>("graficos/caras/" + Caras[i]);
            //preparando fuentes
            fuenteNombre = content.Load<SpriteFont>("fuentes/nombrePitter");
            fuenteTexto = content.Load<SpriteFont>("fuentes/textoPitter");
            fuenteTiempo = content.Load<SpriteFont>("fuentes/tiempoPitter");
            //pixel y fond
            pixelBlanco = content.Load<Texture2D>("graficos/fx/pixelblanco");
            fondo = content.Load<Texture2D>("graficos/fx/fondopitter");
            //Previos mando
            previo = GamePad.GetState(Mando);
        }

        /// <summary>
        /// Returns the view to the first post and passes the text font, data and language to each
        /// post.
        /// </summary>
        public void inicializar(DataBase data, string[] cord)
        {
            pittselected = 0;
            marcador = 0;
            controlLista = 0;

            if (pitts != null)
                for (int i = 0; i < pitts.Length; i++)
                    pitts[i].inicializarTexto(fuenteTexto,data,idioma);
        }

        /// <summary>
        /// Draws post marca in slot posicion: the 900×180 box starts at y = 280 + 180·posicion, so
        /// slot 1 starts at 460, and is tinted sky blue when posicion equals controlLista.
        /// </summary>
        public void dibujarPitter(SpriteBatch pantalla,int posicion,int marca)
        {
            Color borde= Color.White;
            if (controlLista == posicion)
                borde = Color.SkyBlue;
            //RECTANGULO GENERAL
            Rectangle pitt = new Rectangle(200, 280 + posicion * 180, 900, 180);
            //RECTANGULO CARA
            Rectangle cara = new Rectangle(229, pitt.Y + 38, 131, 131);

            //DIBUJANDO
                //Cara
            Texture2D a = caras[MetodosEstaticos.devolverPosicionTabla(Caras, pitts[marca].nombreespañol)];
            // The face is looked up by the post's Spanish name whatever the language, through
            // devolverPosicionTabla over Caras.
            pantalla.Draw(a, cara, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
                //Rectangulo interno color blanco o celeste
            pantalla.Draw(pixelBlanco, pitt, null, borde, 0f, Vector2.Zero, SpriteEffects.None, 0.65f);

            //Texto
            string texto;
            if (idioma.Equals("esp"))
                texto = pitts[marca].textoEspañol;
            else
                texto = pitts[marca].textoIngles;

                //Nombre

            string nombre;
            if (idioma.Equals("esp"))
                nombre = pitts[marca].nombreespañol;
            else
                nombre = pitts[marca].nombreingles;

            pantalla.DrawString(fuenteNombre, nombre, new Vector2(377, pitt.Y + 35), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.86f);
                //Texto
            pantalla.DrawString(fuenteTexto, texto, new Vector2(377, pitt.Y + 60), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.86f);
                //Tiempo
            Vector2 tamaño = fuenteTiempo.MeasureString(pitts[marca].tiempoMostrar);
            // The age text is right-aligned to x 1050 by subtracting its measured width.
            pantalla.DrawString(fuenteTiempo, pitts[marca].tiempoMostrar, new Vector2(1050-tamaño.X, pitt.Y + 35), Color.Gray, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.86f);
                //Bordes
            Rectangle[] lineas = new Rectangle[4] { new Rectangle(pitt.X, pitt.Y, pitt.Width, 3),
                                                    new Rectangle(pitt.X, pitt.Y + pitt.Height-3, pitt.Width, 3),
                                                    new Rectangle(pitt.X, pitt.Y, 3, pitt.Height),
                                                    new Rectangle(pitt.X + pitt.Width-5, pitt.Y, 3, pitt.Height)};

            // Four 3-pixel black strips outline the box.
            for (int i = 0; i < lineas.Length; i++)
                pantalla.Draw(pixelBlanco, lineas[i], null, Color.Black, 0f, Vector2.Zero, SpriteEffects.None, 0.7f);

            // Posts with a link get a blue line near the bottom of the box, built from a fixed
            // prefix and minutos.
            if (pitts[marca].link != null)
                pantalla.DrawString(fuenteTexto, "http//pitt.ly/00" + pitts[marca].minutos, new Vector2(377, pitt.Y + pitt.Height-40), Color.Blue, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.86f);
            
        }
        public void dibujar(SpriteBatch Pantalla)
        {
            //Fondo
            Pantalla.Draw(fondo, new Rectangle(0, 0, 1280, 720), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);

            //Items pitt
            if (pitts != null)
            {
                // Two slots when there are at least two posts, else one; marcador never passes
                // Length-2, so marcador + 1 stays in range.
                int inedinia = 1;
                if (pitts.Length > 1)
                    inedinia = 2;
                for (int num = 0; num < inedinia; num++)
                    dibujarPitter(Pantalla, num, marcador + num);
            }

            //Hora y fecha

            Pantalla.DrawString(fechafont, Fecha, new Vector2(618f, 78f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            Pantalla.DrawString(fechafont, Hora, new Vector2(990f, 78f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
        }

        public string update(GameTime time, DataBase data, string[] cord)
        {
            //Datos de mando y teclado en estas clases
            if (!permitirTeclado)
            {
                // Same 250 ms cooldown as Agenda; subirLista and bajarLista clear permitirTeclado.
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250)
                {
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }

            // Both readers take the old previo before it is replaced.
            bool[] direcciones = MetodosEstaticos.dir(Mando,previo,permitirTeclado);
            bool[] botones = MetodosEstaticos.botons(Mando,previo);
            previo=GamePad.GetState(Mando);

            // Direction 0 steps toward the first post and direction 1 toward the last.
            if (direcciones[0]) subirLista();
            if (direcciones[1]) bajarLista();
            // Confirm only acts when the selected post has a link, returning whatever its efecto
            // gives.
            if (pitts != null)
                if (botones[0])
                    if (pitts[pittselected].link != null)
                        return pitts[pittselected].efecto(data);
            // With the first constructor lista is null, so this returns just "back/".
            if (botones[3])
                return ("back/" + lista);
            return "none";
        }

        private void bajarLista()
        {
            // With one post nothing moves. Otherwise the highlight drops to slot 1 first, then the
            // view scrolls until marcador reaches Length-2; with 3 posts two presses give
            // pittselected 2, marcador 1, controlLista 1.
            permitirTeclado = false;
            if (pitts != null)
                if (pitts.Length > 1)
                {
                    if (pittselected < pitts.Length - 1)
                        pittselected++;
                    if (controlLista == 0)
                        controlLista++;
                    else
                        if (marcador < pitts.Length - 2)
                        marcador++;
                }
        }

        private void subirLista()
        {
            // Mirrors bajarLista: the highlight rises to slot 0 before the view scrolls back, and
            // at the first post all three counters stay 0.
            permitirTeclado = false;
            if (pitts != null)
            {
                if (pittselected > 0)
                    pittselected--;
                if (controlLista == 1)
                    controlLista--;
                else
                    if (marcador > 0)
                    marcador--;
            }
        }
    }
}
