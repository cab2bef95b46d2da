/*
 * Runs the game's opening in two phases: a language choice screen, then a timed sequence of four
 * full-screen images with a sound played once on the second image. During the choice, any of the
 * four gamepads or the keyboard moves a pointer between two positions and confirms. update
 * advances the state each frame and returns a string for the caller: a controller code on
 * confirmation, "none" while running, and "idioma/" plus the chosen language once the images end
 * or the exit check passes. dibujar reads the same fields (elegido, pasos, omicron, posicion) to
 * draw either the choice screen or the current image, and begin puts the mode back at the choice
 * for a given pad.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using AlneDor;

namespace Modos
{
    public class FirstIntro:IModo
    {
        #region Declaraciones

        /// <summary>
        /// Controla en el tiempo los eventos en la clase
        /// </summary>
        private double Contador;
        /// <summary>
        /// Controla los pasos (imagenes, efectos) en la ejecucion de la clase. Es el auxiliar de tiempo
        /// </summary>
        private int pasos;
        /// <summary>
        /// El listado de imagenes de la introduccion
        /// </summary>
        private Texture2D[] imagenes;
        private Texture2D eleccion;
        private Texture2D fondoeleccion;
        private Texture2D puntero;
        /// <summary>
        /// Played once, when the second image starts, and stopped if the viewer skips the sequence.
        /// </summary>
        private SoundEffectInstance oso;
        /// <summary>
        /// Indica si el idioma elegido es español
        /// </summary>
        private bool español = false;
        /// <summary>
        /// Set when the sound starts, so it is not started again on later frames of the same image.
        /// </summary>
        private bool gruñido;
        /// <summary>
        /// Valor compartido por los textos/imagenes
        /// </summary>
        private byte omicron=255;
        /// <summary>
        /// El tiempo en cada paso (imagen). El index se controla con el pasos
        /// </summary>
        private float[] duracion = { 1500,10000,2600,1800 };
        /// <summary>
        /// posicion1 is the pointer spot for Spanish and posicion2 the spot for English; posicion
        /// is the one drawn, kept in step with español.
        /// </summary>
        private Vector2 posicion1, posicion2, posicion;
        private int expTime;
        /// <summary>
        /// Indica si se ha elegido el idioma
        /// </summary>
        private bool elegido=false;
        /// <summary>
        /// El idioma esencial en el videojuego
        /// </summary>
        public string idioma="";
        /// <summary>
        /// Indexed in parallel with previos, and the index is what the confirmation code reports.
        /// </summary>
        private PlayerIndex[] Pllist = { PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four };
        /// <summary>
        /// Estado previo del mando
        /// </summary>
        private GamePadState previo;
        /// <summary>
        /// Last state seen for each pad in Pllist order, so a stick, D-pad or A press acts only on
        /// the frame it starts and not while held.
        /// </summary>
        private GamePadState[] previos;
        /// <summary>
        /// Last keyboard state, for the same edge test; after the choice it is no longer refreshed
        /// and is passed as-is to the exit check.
        /// </summary>
        private KeyboardState kprevio;
        private bool HDp;
        #endregion
        #region Propiedades
        /// <summary>
        /// Color de la imagen (segun el transcurso del tiempo)
        /// </summary>
        private Color color
        { get { return new Color(omicron, omicron, omicron, omicron); } }

        /// <summary>
        /// Always true, whatever the progress of the sequence.
        /// </summary>
        public bool terminado
        {
            get { return true; }
        }
        #endregion

        #region Funciones

        /// <summary>
        /// Loads every asset up front and seeds previos with each pad's current state, so a stick
        /// or button already held when the mode is built is not read as a new press.
        /// </summary>
        public FirstIntro(ContentManager Content)
        {
            pasos = 0;
            Contador = 0;
            string[] ls;
            ls = new string[]{ "graficos/intro/introNornemex", "graficos/intro/letras",
                    "graficos/intro/logo","graficos/intro/drogas"};
            imagenes = new Texture2D[ls.Length];
            for (int f = 0; f < ls.Length; f++)
                imagenes[f] = Content.Load<Texture2D>(ls[f]);
            eleccion = Content.Load<Texture2D>("graficos/intro/eleccion");
            puntero = Content.Load<Texture2D>("graficos/intro/puntero");
            fondoeleccion = Content.Load<Texture2D>("graficos/intro/fondoeleccion");
            oso = Content.Load<SoundEffect>("audios/intro/oso").CreateInstance();
            posicion1 = new Vector2(202, 249);
            posicion2 = new Vector2(803, 249);
            // The pointer starts on the English position, matching español being false.
            posicion = posicion2;
            español = false;
            previos = new GamePadState[Pllist.Length];
            for (int a = 0; a < previos.Length; a++)
                previos[a] = GamePad.GetState(Pllist[a]);
        }

        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            //Actualiza el contador
            Contador += time.ElapsedGameTime.TotalMilliseconds;
            //Pasados 8 segundos la imagen se desvanece
            if (elegido && Contador > 8000)
            {
                // omicron is a byte, so snapping to 0 below 10 keeps it from wrapping past 0; from
                // 255 it reaches 0 in about 83 frames. Contador restarts at each image and only
                // the second duration (10000 ms) exceeds 8000, so only the second image fades,
                // during its last 2000 ms.
                if (omicron < 10) omicron = 0;
                else omicron -= 3;
            }
            //Verifica si ya se han mostrado todas las imagenes
            if (pasos > imagenes.Length - 1)
            {
                // pasos passes the last index (3) only after the fourth image's time runs out;
                // from then on every call returns the language route.
                return "idioma/" + idioma;
            }
            else
            {
                if (!elegido)
                {
                    // A stick move counts only when the previous X was exactly 0 and the new X is
                    // off-centre, so holding the stick over does not keep toggling.
                    for (int a = 0; a < Pllist.Length; a++)
                    {
                    GamePadState retro = GamePad.GetState(Pllist[a]);
                    if (previos[a].ThumbSticks.Left.X == 0 && retro.ThumbSticks.Left.X < 0)
                    {
                        if (!español)
                        {
                            español = true;
                            posicion = posicion1;
                        }
                    }
                    else if (previos[a].ThumbSticks.Left.X == 0 && retro.ThumbSticks.Left.X > 0)
                    {
                        if (español)
                        {
                            español = false;
                            posicion = posicion2;
                        }
                    }
                    if (retro.DPad.Right == ButtonState.Pressed && previos[a].DPad.Right != ButtonState.Pressed)
                    {
                        if (español)
                        {
                            español = false;
                            posicion = posicion2;
                        }
                    }
                    else if (retro.DPad.Left == ButtonState.Pressed && previos[a].DPad.Left != ButtonState.Pressed)
                    {
                        if (!español)
                        {
                            español = true;
                            posicion = posicion1;
                        }
                    }
                    // Confirmation fixes the language from español, restarts the timer for the
                    // first image and stores this pad's state as previo for the exit check. The
                    // code carries the pad index, e.g. the third pad returns "002".
                    if (retro.IsButtonDown(Buttons.A) && !previos[a].IsButtonDown(Buttons.A))
                    {
                        if (español)
                            idioma = "esp";
                        else
                            idioma = "ing";
                        elegido = true;
                        Contador = 0;
                        previo = retro;
                        return "00"+a.ToString();
                    }
                    // Stored only when this pad did not confirm, for the next frame's edge test.
                    previos[a] = retro;
                    }
                    // The keyboard arrows and Enter mirror the D-pad and A button; Enter returns
                    // "000", the same code as the first pad.
                    KeyboardState retr = Keyboard.GetState();
                    if (retr.IsKeyDown(Keys.Right) && !kprevio.IsKeyDown(Keys.Right))
                    {
                        if (español)
                        {
                            español = false;
                            posicion = posicion2;
                        }
                    }
                    else if (retr.IsKeyDown(Keys.Left) && !kprevio.IsKeyDown(Keys.Left))
                    {
                        if (!español)
                        {
                            español = true;
                            posicion = posicion1;
                        }
                    }
                    if (retr.IsKeyDown(Keys.Enter) && !kprevio.IsKeyDown(Keys.Enter))
                    {
                        if (español)
                            idioma = "esp";
                        else
                            idioma = "ing";
                        elegido = true;
                        Contador = 0;
                        kprevio = retr;
                        return "000";
                    }
                    kprevio = retr;
                }else
                {
                // When ApoyoControl.ExitCinema, given the previous pad state, the chosen pad and
                // the stored keyboard state, returns true, the sound is stopped and the language
                // route is returned at once.
                if (ApoyoControl.ExitCinema(previo, mando,kprevio))
                {
                    oso.Stop();
                    return "idioma/" + idioma;
                }
                //si se cumple el tiempo necesario para cambiar de imagen
                if (Contador > duracion[pasos])
                {
                    omicron = 255;
                    pasos++;
                    Contador = 0;
                }
                    // The sound starts on the first frame of the second image.
                    if (pasos == 1 && !gruñido)
                    {
                        oso.Play();
                        gruñido = true;
                    }
                    // Refreshed every frame, so the next exit check compares against the previous
                    // frame's state.
                    previo = GamePad.GetState(mando);
                }
                return "none";
            }
        }

        public void dibujar(SpriteBatch Pantalla)
        {
            // The choice art, the pointer at the current position and the background stretched to
            // 1280x720, all at the same layer depth.
            if (!elegido)
            {
                Pantalla.Draw(eleccion, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.001f);
                Pantalla.Draw(puntero, posicion, null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.001f);
                Pantalla.Draw(fondoeleccion, new Rectangle(0, 0, 1280, 720), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.001f);
            }
            else
            {
                // With omicron in every channel, the image darkens and turns transparent together
                // as the fade runs.
                if (pasos > imagenes.Length - 1) // se mantiene la ultima imagen
                {
                    Pantalla.Draw(imagenes[3], new Rectangle(0, 0, 1280, 720), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.001f);
                }
                else //la imagen del paso actual con su color segun el tiempo
                    Pantalla.Draw(imagenes[pasos], new Rectangle(0, 0, 1280, 720), null, color, 0, Vector2.Zero, SpriteEffects.None, 0.001f);
            }
        }
        /// <summary>
        /// Reinicia todos los valores del modo. <br/>
        /// Especialmente creado para reiniciar el modo segun el control.
        /// </summary>
        public void begin(PlayerIndex mando)
        {
            // Only the timer, step, language, choice flag and previo are set here; the other
            // fields keep their values.
            Contador = 0;
            pasos = 0;
            idioma = "";
            previo = GamePad.GetState(mando);
            elegido = false;
        }

        #endregion

    }
}
