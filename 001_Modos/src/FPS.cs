/*
 * Runs one gamepad-driven scene in which a cursor moves over a background and the player acts on
 * hotspots in it. The constructor loads a scenario as a jagged string array: row 0 holds the
 * hotspots, row 1 the animated images, row 2 the portraits, row 3 the event lists, row 4 the
 * sounds and row 5 the background. Each frame, update branches on modojuegoActual: in juego a
 * button press on a hotspot builds a "verb|name" order and matches it against the events; a
 * matching event can switch to texto to page through dialogue. Its effects are stored and run on
 * the next juego frame. dibujar renders whatever the current mode needs, and the field previo
 * carries the previous pad state between frames for press detection.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using AlneDor;

namespace Modos
{
    public class FPS : IModo
    {
        private bool cambioInventario;
        /// <summary>
        /// Selects which branch of update and dibujar runs: juego for free cursor play, texto while
        /// dialogue pages are shown, item while the sliding item panel is open.
        /// </summary>
        private fpsmode modojuegoActual = fpsmode.juego;

        private bool verDescripcionItem;
        private string descripcion;
        /// <summary>
        /// Milliseconds since the last thumbstick step that obtenerPulsacion accepted; it is used
        /// to space out repeated stick steps.
        /// </summary>
        private double GetTimeMando;
        private int punteroItem;

        private string PersonajeActual = "Party";
        private enum fpsmode
        {
            item,
            texto,
            juego
        }
        private bool toallaLista;
        private bool seVaToalla;
        private int tamañoToalla;

        private byte colorFlecha;

        private SpriteFont Font;
        private string mensaje;
        private int tamañoTexto;
        private string idioma;

        private bool mostrarcara;
        private string elementoImportante;
        private tipoelemento elementoSeleccionado;
        private string situadoSobre;
        private string efectoEspecial;
        private string mensajeRelacion;
        private stickStack ImagenBoton;
        /// <summary>
        /// Effects returned by the last matched event, held back until update is next in juego
        /// mode, which runs only after any dialogue has been closed.
        /// </summary>
        private string[] ejecutarDespues;

        private enum direccionamiento
        {
            izquierda,
            derecha,
            nada
        }

        Texture2D fondo;
        Texture2D puntero;
        Texture2D ventana;
        Texture2D cursorAccion;
        Texture2D cursorSalida;
        Texture2D cara;
        Texture2D pixelblanco;
        Texture2D cursorbajo;

        Texture2D[] caras;
        SoundEffect[] sonidos;
        string[] ordenSonidos;
        string[] ordenCaras;

        string[] listadoTextos;
        int punteroTexto;
        string order;
        bool preparada;

        stickStack[] sticks;
        Cosa[] cosas;
        /// <summary>
        /// Returns the areas of collidable hotspots in their original order. The first pass stores
        /// each area at its own index and counts them, and the second pass packs them into an array
        /// of that count; for example, flags [true, false, true] give count 2 and the result
        /// [area0, area2].
        /// </summary>
        public  Rectangle[] cosasColisionables
        {
            get
            {
                Rectangle[] temporero = new Rectangle[cosas.Length];
                int inc = 0;
                for (int i = 0; i < cosas.Length; i++)
                {
                    if (cosas[i].colisionable)
                    {
                        temporero[i] = cosas[i].Area;
                        inc++;
                    }
                }

                Rectangle[] temporero2 = new Rectangle[inc];
                inc = 0;
                for (int i = 0; i < temporero.Length; i++)
                {
                    if (cosas[i].colisionable)
                    {
                        temporero2[inc] = temporero[i];
                        inc++;
                    }
                }

                return temporero2;
            }
        }
        ListadoEventos[] eventos;

        private GamePadState previo;

        protected Vector2 cursor;
        protected Vector2 destino;

        /// <summary>
        /// Each row-2 and row-4 entry is "folder,file": the asset is loaded from those two parts,
        /// and the whole entry string is kept as the lookup key that dialogue and effects must use
        /// later.
        /// </summary>
        public FPS(ContentManager Content, string Escenario, string Idioma, DataBase datos, PlayerIndex mando)
        {
            this.Font = Content.Load<SpriteFont>("fuentes/fuenteFPS");
            this.mensaje = "";
            this.elementoImportante = "";
            this.elementoSeleccionado = tipoelemento.nada;
            this.idioma = Idioma;

            string[][] temporales = Content.Load<string[][]>("datos/escenarios/" + Escenario);
            puntero = Content.Load<Texture2D>("graficos/fx/puntero");
            ventana = Content.Load<Texture2D>("graficos/fpsMenu/ventana");
            cursorAccion = Content.Load<Texture2D>("graficos/fpsMenu/cursorAccion");
            cursorSalida = Content.Load<Texture2D>("graficos/fpsMenu/cursorSalida");
            pixelblanco = Content.Load<Texture2D>("graficos/fx/pixelblanco");
            cursorbajo = Content.Load<Texture2D>("graficos/objetos/cursorbajo");

            caras = new Texture2D[temporales[2].Length];
            ordenCaras = new string[temporales[2].Length];
            string[] ayudo;
            for (int i = 0; i < caras.Length; i++)
            {
                ayudo = temporales[2][i].Split(',');
                caras[i] = Content.Load<Texture2D>("graficos/" + ayudo[0] + "/" + ayudo[1]);
                ordenCaras[i] = temporales[2][i];
            }

            sonidos = new SoundEffect[temporales[4].Length];
            ordenSonidos = new string[temporales[4].Length];
            for (int i = 0; i < temporales[4].Length; i++)
            {
                ayudo = temporales[4][i].Split(',');
                sonidos[i] = Content.Load<SoundEffect>("audios/" + ayudo[0] + "/" + ayudo[1]);
                ordenSonidos[i] = temporales[4][i];
            }

            sticks = new stickStack[temporales[1].Length];
            for (int q = 0; q < temporales[1].Length; q++) sticks[q] = new stickStack(Content, temporales[1][q], idioma);

            cosas = new Cosa[temporales[0].Length];
            for (int q = 0; q < temporales[0].Length; q++) cosas[q] = new Cosa(temporales[0][q]);

            eventos = new ListadoEventos[temporales[3].Length];

            for (int r = 0; r < temporales[3].Length; r++)
            {
                eventos[r] = new ListadoEventos(Content.Load<string[][]>("datos/eventos/" + temporales[3][r]));
            }

            fondo = Content.Load<Texture2D>("graficos/" + temporales[5][0]);

            cursor = new Vector2(1000, 500);
            // Sets an initial box height for text; preparaMenjase and preparaMensajeTexto
            // overwrite it once text is laid out.
            tamañoTexto = (int)(Font.LineSpacing + Font.MeasureString(new StringBuilder(" ")).Y);

            // Taking the pad state now means a button already held when the scene opens does not
            // count as a fresh press on the first frame.
            previo = GamePad.GetState(mando);

            this.cambioInventario = true;

            modojuegoActual = fpsmode.juego;
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool terminado
        {
            get { return true; }
        }

        public string update(GameTime time, DataBase data,PlayerIndex mando)
        {
            if (this.cambioInventario == true)
            {
                this.cambioInventario = false;
            }

            // Cycles the byte from 254 down to 75 and then back to 254, one step per frame, so it
            // never wraps past zero.
            this.colorFlecha--;
            if (colorFlecha < 75) colorFlecha = 254;

            for (int i = 0; i < sticks.Length; i++) sticks[i].update(time);

            // Hover results are cleared each frame and set again only if cursorSituadoSobre finds
            // a hotspot under the cursor.
            elementoImportante = "";
            elementoSeleccionado = tipoelemento.algo;
            this.cursor = posiciónCursor(mando);
            
            // Both reads compare against previo, so previo must be refreshed only after them;
            // refreshing it earlier would make every press look like a held button and no press
            // would register.
            bool[] botones = botons(mando);
            direccionamiento Pulsacion = obtenerPulsacion(time, previo, mando);

            this.previo = GamePad.GetState(mando);

            if (modojuegoActual == fpsmode.item)
            {
                bool paraMensje = false;
                switch (Pulsacion)
                {
                    case direccionamiento.derecha:
                        punteroItem++;
                        paraMensje = true;
                        verDescripcionItem = false;
                        break;
                    case direccionamiento.izquierda:
                        punteroItem--;
                        paraMensje = true;
                        verDescripcionItem = false;
                        break;
                }

                // Opens or closes the panel one step per frame; B or the right shoulder starts
                // closing it, and preparaToallaItem returns to juego once it has shrunk away.
                preparaToallaItem();
                if (botones[3] == true || botones[4] == true) seVaToalla = true;

                if (botones[2] == true)
                {
                    // Y toggles the item description on and off, and moving to another item hides
                    // it again.
                    if (verDescripcionItem == true) verDescripcionItem = false; else verDescripcionItem = true;
                }

                if (paraMensje == true) preparaMensajeTexto();
            }
            else if (modojuegoActual == fpsmode.texto)
            {
                // Lays out the current page once; clearing preparada after A makes the next page
                // be laid out on the following frame.
                if (preparada == false) preparaMenjase();

                if (botones[0] == true)
                {
                    punteroTexto++;
                    preparada = false;
                }

                // After the last '#'-separated page, the mode goes back to juego and the order is
                // cleared, so that frame's juego branch can then run the deferred effects.
                if (punteroTexto > listadoTextos.Length - 1)
                {
                    punteroTexto = 0;
                    mostrarcara = false;
                    preparada = false;
                    modojuegoActual = fpsmode.juego;
                    order = "";
                }
            }
            else if (modojuegoActual == fpsmode.juego)
            {
                verDescripcionItem = false;
                order = "";

                seVaToalla = false;
                // Hides the button image that a matched event may have shown during dialogue.
                if (ImagenBoton != null) ImagenBoton.borrar("borrado");

                if(ejecutarDespues!= null)
                {
                    ejecutaTodo(ejecutarDespues);
                    ejecutarDespues = null;
                }

                cursorSituadoSobre();
                if (elementoImportante.Equals("") == false)
                {
                    // Buttons map to verbs A examinar, X coger, Y usar and B hablar; the right
                    // shoulder opens the item panel instead, and only over a hotspot of type algo.
                    if (botones[0] == true) this.order = "examinar|" + this.elementoImportante;
                    else if (botones[1] == true) this.order = "coger|" + this.elementoImportante;
                    else if (botones[2] == true) this.order = "usar|" + this.elementoImportante;
                    else if (botones[3] == true) this.order = "hablar|" + this.elementoImportante;
                    else if (botones[4] == true && elementoSeleccionado == tipoelemento.algo)
                    {
                        modojuegoActual = fpsmode.item;
                        preparaMensajeTexto();
                    }
                    else this.order = "";
                }

                string Salida = "none";

                // Salida stays "none" unless an event matched the order; otherwise it is the
                // event's imageboton value, which goes back to the caller.
                if (this.order.Equals("") == false) Salida = retornoEvento(this.order, data);
             
                return Salida;
            }

            return "none";
        }

        public void dibujar(SpriteBatch pantalla)
        {
            // In play mode the plain pointer is drawn when nothing is hovered; otherwise a name
            // window sized to the measured text width plus 70 and a cursor chosen by hotspot type.
            if (modojuegoActual == fpsmode.juego)
            {
                if (elementoImportante.Equals(""))
                {
                    pantalla.Draw(puntero, Calculo.centrar(puntero, cursor), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.003f);
                }
                else
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append(mensaje);

                    pantalla.Draw(ventana, new Rectangle(100, 100, (int)Font.MeasureString(builder).X + 70, 100), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.004f);
                    pantalla.DrawString(Font, builder.ToString(), new Vector2(135, 130), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.005f);

                    if (elementoSeleccionado == tipoelemento.algo) pantalla.Draw(cursorAccion, Calculo.centrar(cursorAccion, cursor), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.003f);
                    else if (elementoSeleccionado == tipoelemento.salida) pantalla.Draw(cursorSalida, Calculo.centrar(cursorSalida, cursor), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.003f);
                }
            }else if (modojuegoActual == fpsmode.texto)
            {
                dibujarMensaje(pantalla);
                if (ImagenBoton != null) ImagenBoton.dibujar(pantalla);
            }

            for (int i = 0; i < sticks.Length; i++) sticks[i].dibujar(pantalla);

            // Depths run from 0.001 for the background up to 0.009 for message text, so the
            // layering depends on the caller's SpriteBatch sort mode ordering by depth.
            pantalla.Draw(fondo, new Rectangle(0, 0, 1280, 720), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.001f);
        }

        /// <summary>
        /// Moves the cursor up to 10 pixels per frame in proportion to stick deflection. Y is
        /// negated because stick-up is positive while screen Y grows downward. Bounds are checked
        /// only before moving, so a step from 1275 at full right deflection lands at 1285.
        /// </summary>
        private Vector2 posiciónCursor(PlayerIndex mando)
        {
            float x = this.cursor.X;
            float y = this.cursor.Y;

            GamePadState pad1 = GamePad.GetState(mando);

            if (pad1.ThumbSticks.Left.X > 0)
            {
                if (this.cursor.X < 1280) x += pad1.ThumbSticks.Left.X * 10;
            }
            else if (pad1.ThumbSticks.Left.X < 0)
            {
                if (this.cursor.X > 0) x += pad1.ThumbSticks.Left.X * 10;
            }

            if (pad1.ThumbSticks.Left.Y > 0)
            {
                if (this.cursor.Y > 0) y += pad1.ThumbSticks.Left.Y * 10 * -1;
            }
            else if (pad1.ThumbSticks.Left.Y < 0)
            {
                if (this.cursor.Y < 720) y += pad1.ThumbSticks.Left.Y * 10 * -1;
            }

            return new Vector2(x, y);
        }

        /// <summary>
        /// Each flag is true only on the frame a button goes from up to down, comparing against
        /// previo: A at index 0, X at 1, Y at 2, B at 3 and the right shoulder at 4.
        /// </summary>
        private bool[] botons(PlayerIndex mando)
        {
            // Obtengo los estados actuales
            GamePadState pad1 = GamePad.GetState(mando);

            bool[] i = new bool[5];
            i[0] = (pad1.IsButtonDown(Buttons.A) && !previo.IsButtonDown(Buttons.A));
            i[1] = (pad1.IsButtonDown(Buttons.X) && !previo.IsButtonDown(Buttons.X));
            i[2] = (pad1.IsButtonDown(Buttons.Y) && !previo.IsButtonDown(Buttons.Y));
            i[3] = (pad1.IsButtonDown(Buttons.B) && !previo.IsButtonDown(Buttons.B));
            i[4] = (pad1.IsButtonDown(Buttons.RightShoulder) && !previo.IsButtonDown(Buttons.RightShoulder));

            return i;
        }

        /// <summary>
        /// The first hotspot whose devuelto result is non-empty wins, and its name, type and
        /// localized label ("esp" picks Spanish, any other language English) become the hover
        /// state.
        /// </summary>
        private void cursorSituadoSobre()
        {
            for (int i = 0; i < this.cosas.Length; i++)
            {
                situadoSobre = cosas[i].devuelto(cursor, idioma, sticks);
                if (situadoSobre.Equals("") == false)
                {
                    elementoImportante = cosas[i].nombre;
                    elementoSeleccionado = cosas[i].element;
                    if (idioma.Equals("esp")) this.mensaje = cosas[i].nombreEspañol;
                    else this.mensaje = cosas[i].nombreIngles;

                    return;
                }
            }
        }

        /// <summary>
        /// Runs a matched event only if the order also equals its condition and the DataBase
        /// conditions hold. A message other than "none-" is split on '#' into dialogue pages and
        /// switches to texto. The effects are stored for later, and an imageboton value starting
        /// with "img/" selects a stick to show as the button image.
        /// </summary>
        private string retornaEfecto(Evento evento, DataBase data)
        {
            if (this.order.Equals(evento.CondicionLocal) == true)
            {
                if (evento.cumple(data) == true)
                {
                    if (evento.Mensaje(idioma) != "none-")
                    {
                        this.punteroTexto = 0;
                        listadoTextos = evento.Mensaje(idioma).Split('#');
                        modojuegoActual = fpsmode.texto;
                    }

                    this.ejecutarDespues = evento.cumpleEfectos(data);

                    string ayudante = evento.imageboton();
                    if (ayudante.StartsWith("img/")) asignarImagenBoton(ayudante);

                    return ayudante;
                }
            }

            return "none";
        }

        /// <summary>
        /// Scans every event list in order and hands the first event whose condition equals the
        /// order, ignoring case, to retornaEfecto; later matches are never considered.
        /// </summary>
        private string retornoEvento(string orden, DataBase data)
        {
            for (int i = 0; i < this.eventos.Length; i++)
            {
                for (int o = 0; o < this.eventos[i].Eventos.Length; o++)
                {
                    if (this.eventos[i].Eventos[o].CondicionLocal.Equals(orden, StringComparison.OrdinalIgnoreCase))
                    {
                        return retornaEfecto(this.eventos[i].Eventos[o],data);
                    }
                }
            }

            return "none";
        }

        /// <summary>
        /// Runs the effects in order and stops at the first one whose result starts with "esc/",
        /// returning the text after that slash.
        /// </summary>
        private string ejecutaTodo(string[] efectos)
        {
            for (int i = 0; i < efectos.Length; i++)
            {
                string deorden = this.ejecutaEvento(efectos[i]);
                if (deorden.StartsWith("esc/"))
                {
                    return deorden.Split('/')[1];
                }
            }

            return "none";
        }

        /// <summary>
        /// The text before the first '/' picks the action: fx plays a sound, stick changes an
        /// image, rln stores a relation message, and esc returns its argument. An entry such as
        /// "fx/carpeta,archivo" passes "carpeta,archivo" on to be matched against the full sound
        /// entries.
        /// </summary>
        private string ejecutaEvento(String evento)
        {
            switch (evento.Split('/')[0])
            {
                case "none": return "none";
                case "fx": ejecutaSonido(evento.Split('/')[1]); return "none";
                case "stick": this.ejecutaImagen(evento.Split('/')[1]); return "none";
                case "rln": mensajeRelacion = evento.Split('/')[1]; return "none";
                case "esc": return evento.Split('/')[1];
            } return "none";
        }

        /// <summary>
        /// Plays a new instance of every sound whose "folder,file" entry matches, ignoring case, so
        /// duplicate entries play together.
        /// </summary>
        private void ejecutaSonido(string sonido)
        {
            for (int i = 0; i < sonidos.Length; i++)
            {
                if (sonido.Equals(ordenSonidos[i], StringComparison.OrdinalIgnoreCase))
                    sonidos[i].CreateInstance().Play();
            }
        }

        /// <summary>
        /// The argument has the form "name.state": every stick with that exact name is sent the
        /// state after the dot.
        /// </summary>
        private void ejecutaImagen(string imagen)
        {
            string[] info = imagen.Split('.');

            for (int i = 0; i < sticks.Length; i++)
            {
                if (sticks[i].nombre.Equals(info[0])) sticks[i].borrar(info[1]);
            }
        }

        /// <summary>
        /// Every stick whose name equals the full "img/..." value becomes the button image and is
        /// switched to "dibujado"; the last match is the one kept.
        /// </summary>
        private void asignarImagenBoton(string nombre)
        {
            for (int i = 0; i < sticks.Length; i++)
            {
                if (sticks[i].nombre.Equals(nombre))
                {
                    ImagenBoton = sticks[i];
                    this.ImagenBoton.borrar("dibujado");
                }
            }
        }

        /// <summary>
        /// A page written "portrait|text" shows the portrait whose full entry equals the part
        /// before '|', and the wrap width drops from 1000 by the portrait width plus 20. Height is
        /// one line per counted line break plus one; with a portrait it is at least its height plus
        /// 50. For example, two breaks at 30 pixels per line give 90, raised to 178 beside a
        /// 128-pixel portrait.
        /// </summary>
        private void preparaMenjase()
        {
            tamañoTexto = 0;
            this.mostrarcara = false;

            int numerover = 0;
            float tamañotex = 1000;
            string Texto = this.listadoTextos[punteroTexto];
            string[] cosasss = Texto.Split('|');

            if (cosasss.Length > 1)
            {
                cara = devuelveCara(cosasss[0]);
                tamañotex -= (cara.Width + 20);

                mensaje = MetodosEstaticos.WrapText(Font, cosasss[1], tamañotex);
                mostrarcara = true;
            }
            else this.mensaje = MetodosEstaticos.WrapText(Font, cosasss[0], tamañotex);

            char[] character = mensaje.ToCharArray();

            // Both '\n' and '\r' are counted, so a wrapped text using "\r\n" pairs would count two
            // per break.
            foreach (char c in character) if (c == '\n' || c == '\r') numerover++;

            tamañoTexto = (int)(Font.MeasureString(" ").Y * (numerover + 1));

            if (mostrarcara == true) if (tamañoTexto < cara.Height + 50) tamañoTexto = cara.Height + 50;

            preparada = true;
        }

        Texture2D devuelveCara(string nombre)
        {
            for (int i = 0; i < ordenCaras.Length; i++)
            {
                if (ordenCaras[i].Equals(nombre, StringComparison.OrdinalIgnoreCase)) return caras[i];
            }

            return null;
        }

        /// <summary>
        /// Draws a translucent box at (100, 60) that is 1100 wide and tamañoTexto + 26 tall, framed
        /// by four 5-pixel white bars; with tamañoTexto 90 the bottom bar sits at y 164. The
        /// portrait, if any, pushes the text right by its width plus 10.
        /// </summary>
        private void dibujarMensaje(SpriteBatch Pantalla)
        {
            Rectangle[] cosas = new Rectangle[4]; 
            Rectangle mente = new Rectangle(100, 60, 1100, tamañoTexto + 26);

            cosas[0] = new Rectangle(100, 58, 1100, 5);
            cosas[1] = new Rectangle(98, 62, 5, tamañoTexto + 24);
            cosas[2] = new Rectangle(1198, 62, 5, tamañoTexto + 24);
            cosas[3] = new Rectangle(100, tamañoTexto + 74, 1100, 5);

            Pantalla.Draw(pixelblanco, mente, null, new Color(0f, 0.2f, 1f, 0.4f), 0f, Vector2.Zero, SpriteEffects.None, 0.006f);

            for (int i = 0; i < cosas.Length; i++) Pantalla.Draw(pixelblanco, cosas[i], null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.007f);

            float posicionX = 130;

            if (mostrarcara)
            {
                Pantalla.Draw(cara, new Rectangle(120, 90, cara.Width, cara.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.008f);
                posicionX += (cara.Width + 10);
            }

            // Two black copies offset by 2 pixels either way, drawn at a lower depth than the
            // white text, give it an outline-like shadow.
            Pantalla.DrawString(Font, mensaje, new Vector2(posicionX + 2, 72), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
            Pantalla.DrawString(Font, mensaje, new Vector2(posicionX - 2, 68), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);

            Pantalla.DrawString(Font, mensaje, new Vector2(posicionX, 70), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.009f);
        }

        /// <summary>
        /// Same box layout as dibujarMensaje but placed at y 400, showing descripcion with no
        /// portrait.
        /// </summary>
        private void dibujarMensajeItem(SpriteBatch Pantalla)
        {
            Rectangle[] cosas = new Rectangle[4];
            Rectangle mente = new Rectangle(100, 400, 1100, tamañoTexto + 26);

            cosas[0] = new Rectangle(100, 398, 1100, 5);
            cosas[1] = new Rectangle(98, 402, 5, tamañoTexto + 24);
            cosas[2] = new Rectangle(1198, 402, 5, tamañoTexto + 24);
            cosas[3] = new Rectangle(100, tamañoTexto + 424, 1100, 5);

            Pantalla.Draw(pixelblanco, mente, null, new Color(0f, 0.2f, 1f, 0.4f), 0f, Vector2.Zero, SpriteEffects.None, 0.006f);

            for (int i = 0; i < cosas.Length; i++) Pantalla.Draw(pixelblanco, cosas[i], null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.007f);

            float posicionX = 130;

            Pantalla.DrawString(Font, descripcion, new Vector2(posicionX + 2, 410), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
            Pantalla.DrawString(Font, descripcion, new Vector2(posicionX - 2, 408), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);

            Pantalla.DrawString(Font, descripcion, new Vector2(posicionX, 406), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.009f);
        }

        /// <summary>
        /// Opening grows the panel 10 per frame until it passes 220, which happens at 230 after 23
        /// frames. Closing shrinks it 10 per frame until it drops below zero, then resets the panel
        /// and returns to juego.
        /// </summary>
        private void preparaToallaItem()
        {
            if (!seVaToalla)
            {
                if (toallaLista == false)
                {
                    tamañoToalla += 10;
                    if (tamañoToalla > 220) toallaLista = true;
                }
            }
            else
            {
                tamañoToalla -= 10;
                if (tamañoToalla < 0)
                {
                    modojuegoActual = fpsmode.juego;
                    toallaLista = false;
                    tamañoToalla = 0;
                }
            }
        }

        /// <summary>
        /// D-pad presses count at once on the frame they start. A thumbstick step counts only when
        /// the stick crosses from neutral or the other side and more than 80 milliseconds have
        /// passed since the last accepted stick step. The timer stops accumulating once past 200,
        /// and an accepted stick step resets it to 0.
        /// </summary>
        private direccionamiento obtenerPulsacion(GameTime time, GamePadState previo, PlayerIndex mando)
        {
            GamePadState pad1 = GamePad.GetState(mando);

            if (pad1.IsButtonDown(Buttons.DPadLeft) && !previo.IsButtonDown(Buttons.DPadLeft))
            {
                return direccionamiento.izquierda;
            }
            else if (pad1.IsButtonDown(Buttons.DPadRight) && !previo.IsButtonDown(Buttons.DPadRight))
            {
                return direccionamiento.derecha;
            }
            else
            {
                if (GetTimeMando <= 200) GetTimeMando += time.ElapsedGameTime.TotalMilliseconds;
                if (GetTimeMando > 80)
                {
                    if (pad1.ThumbSticks.Left.X < 0 && previo.ThumbSticks.Left.X >= 0)
                    {
                        GetTimeMando = 0;
                        return direccionamiento.izquierda;
                    }
                    else if (pad1.ThumbSticks.Left.X > 0 && previo.ThumbSticks.Left.X <= 0)
                    {
                        GetTimeMando = 0;
                        return direccionamiento.derecha;
                    }
                }
            }

            return direccionamiento.nada;
        }

        /// <summary>
        /// Lays out descripcion at a 1000-pixel wrap width and sets tamañoTexto to the line height
        /// times its line count, using the same counting as preparaMenjase.
        /// </summary>
        private void preparaMensajeTexto()
        {
            int numerover = 0;
            tamañoTexto = 0;

            string dec = "";

            descripcion = MetodosEstaticos.WrapText(Font, dec, 1000);
            foreach (char c in descripcion.ToCharArray()) if (c == '\n' || c == '\r') numerover++;
            tamañoTexto = (int)(Font.MeasureString(" ").Y * (numerover + 1));
        }
    }
}
