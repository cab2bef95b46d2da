/*
 * An audio options screen driven by the mouse, with three labelled rows, each with a slider
 * marker, and an OK button. update highlights the label under the cursor and, on its first call,
 * places the first two markers from stored volume variables. It moves a marker while the left
 * button is held inside its row and writes the new volume into DataBase variables. Clicking OK
 * saves the options and returns what ejecutaTodo yields for the main menu. Directional input is
 * read, but it only restarts the repeat delay, and terminado is always true.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

using AlneDor;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace Modos.secundariosBizarros
{
    public class BGMMenu:IModo
    {

        #region estatus

        string Idioma;

        #endregion

        #region dibujos

        Vector2 posicionraton;
        Texture2D fondo;
        Texture2D cursor;
        Texture2D fx;
        Texture2D fxselected;
        Texture2D bgm;
        Texture2D bgmselected;
        Texture2D chorrada;
        Texture2D chorradaselected;
        Texture2D ok;
        Texture2D okselected;
        Texture2D marcador;

        Texture2D pfx;
        Texture2D pbgm;
        Texture2D pok;
        Texture2D pchorrada;

        Rectangle rfx;
        Rectangle rbgm;
        Rectangle rok;
        Rectangle rchorrada;

        #endregion

        #region entradas

        GamePadState _previo;
        KeyboardState _kprevio;
        /// <summary>
        /// False after a directional input, and set back to true once more than 250 ms of game time
        /// has passed.
        /// </summary>
        bool permitirTeclado;
        /// <summary>
        /// The left-button state from the previous frame, so OK fires only on the frame the button
        /// goes down.
        /// </summary>
        bool previoraaton;

        float controlTeclado;

        int menuActivo;

        /// <summary>
        /// Marker x positions in pixels; 766 is the right end of the track.
        /// </summary>
        int marcadorfx;
        int marcadorbgm;
        int marcadorchorrada;

        /// <summary>
        /// True until the first update has placed the markers from the stored variables.
        /// </summary>
        bool asignedmarks;

        #endregion


        public bool terminado
        {
            get
            {
                return true;
            }
        }

        public BGMMenu(DataBase data,ContentManager content, PlayerIndex mando,string idioma)
        {
            SpriteFont font = content.Load<SpriteFont>("fuentes/letrasmenu");
            marcador = content.Load<Texture2D>("graficos/graficosaudio/marcador");
            fondo = content.Load<Texture2D>("graficos/fondos/configuracionFx");
            cursor = content.Load<Texture2D>("graficos/fx/arrow");
            fx = content.Load<Texture2D>("graficos/graficosaudio/textooconfsonido0003");
            fxselected = content.Load<Texture2D>("graficos/graficosaudio/textooconfsonido0004");
            // Each label's hit rectangle is its texture's size placed at a fixed position.
            rfx = new Rectangle(253, 386, fx.Width, fx.Height);
            pfx = fx;
            marcadorfx = 766;
            bgm = content.Load<Texture2D>("graficos/graficosaudio/textooconfsonido0001");
            bgmselected = content.Load<Texture2D>("graficos/graficosaudio/textooconfsonido0002");
            rbgm = new Rectangle(253, 306, bgm.Width, bgm.Height);
            pbgm = bgm;
            marcadorbgm = 766;
            chorrada = content.Load<Texture2D>("graficos/graficosaudio/textooconfsonido0005");
            chorradaselected = content.Load<Texture2D>("graficos/graficosaudio/textooconfsonido0006");
            rchorrada = new Rectangle(253, 466, chorrada.Width, chorrada.Height);
            pchorrada = chorrada;
            marcadorchorrada = 766;
            ok = content.Load<Texture2D>("graficos/graficosaudio/ok1");
            okselected = content.Load<Texture2D>("graficos/graficosaudio/ok2");
            rok = new Rectangle(1011, 596, ok.Width, ok.Height);
            pok = ok;
            asignedmarks = true;
            _previo = GamePad.GetState(mando); //Estas dos variables se usan para todo tipo de toques de botones.
            _kprevio = Keyboard.GetState();
        }

        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            bool salir = false;

            // The elapsed milliseconds add up until they pass 250, and then the delay ends and the
            // counter resets.
            if (!permitirTeclado)
            {
                controlTeclado+=(float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250)
                {
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }
            bool[] direcciones = MetodosEstaticos.dir(mando, _previo, _kprevio,data,permitirTeclado);
            bool[] botones = MetodosEstaticos.botons(mando, _previo, _kprevio,data);

            // The previous states are stored only after both reads, so the next frame compares
            // against this one.
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();

            posicionraton = new Vector2(Mouse.GetState().X, Mouse.GetState().Y);

            // Each label resets to its normal texture and switches to the highlighted one only
            // while the cursor is inside it.
            pfx = fx;
            if (inside(rfx, posicionraton))
                pfx = fxselected;

            pbgm = bgm;
            if (inside(rbgm, posicionraton))
                pbgm = bgmselected;

            pchorrada = chorrada;
            if (inside(rchorrada, posicionraton))
                pchorrada = chorradaselected;

            pok = ok;
            if (inside(rok, posicionraton))
            {
                pok = okselected;

                if (Mouse.GetState().LeftButton == ButtonState.Pressed && !previoraaton)
                {
                    data.SaveOptions();
                    salir = true;
                }
            }

            // This is updated after the OK check, so the edge test above still saw the previous
            // frame's state.
            previoraaton = Mouse.GetState().LeftButton == ButtonState.Pressed;


            // The track runs from x 472 to 766, a width of 294.
            int xi = 472;
            int xf = 766;

            int xF = xf - xi;

            if (asignedmarks)
            {
                // The top marker comes from "bgmvolumenreg" in inverted form: 25 gives 294*75/100
                // = 220, so x 692. A stored 0 puts the marker at 472.
                int posfx = data.datos.obtenerVariable("bgmvolumenreg");
                int posbgm = data.datos.obtenerVariable("volumensonidofxreg");

                int xbgmvolumen = posfx > 0 ? (xF * (100 - posfx)) / 100 : 0;
                // The middle marker is linear: 50 gives 294*50/100 = 147, so x 619.
                int xsonidovolum = (xF * posbgm) / 100;

                marcadorfx = xi + xbgmvolumen;
                marcadorbgm = xi + xsonidovolum;
                asignedmarks = false;
            }

            // The top row's area starts at y 316 and is 50 high; the marker moves only while the
            // button is held and x is strictly between 472 and 766.
            Rectangle raton = new Rectangle(472,316,xF,50);
            if (inside(raton, posicionraton) && Mouse.GetState().LeftButton == ButtonState.Pressed)
            {
                int newmarkfx = marcadorfx;
                if (posicionraton.X > xi && posicionraton.X < xf)
                {
                    newmarkfx = (int)posicionraton.X;
                }
                if (newmarkfx != marcadorfx)
                {
                    // Inverted mapping: x 619 gives 100-50 = 50, while x 473 gives 100-0 = 100,
                    // which the next check turns into 0.
                    int value = 100 - ((newmarkfx - xi) * 100 / xF);
                    if (value > 98)
                        value = 0;
                    data.datos.asignarVariable("bgmvolumen", value);
                    
                    marcadorfx = newmarkfx;
                }
            }

            Rectangle raton2 = new Rectangle(472, 396, xF, 50);
            if (inside(raton2, posicionraton) && Mouse.GetState().LeftButton == ButtonState.Pressed)
            {
                int newmarkfx = marcadorbgm;
                if (posicionraton.X > xi && posicionraton.X < xf)
                {
                    newmarkfx = (int)posicionraton.X;
                }
                if (newmarkfx != marcadorbgm)
                {
                    // x 619 gives 147*100/294 = 50.
                    int value = (newmarkfx-xi) * 100 / xF;
                    data.datos.asignarVariable("volumensonidofx", value);
                    marcadorbgm = newmarkfx;
                }
            }

            // The third row only moves its marker and writes no variable.
            Rectangle raton3 = new Rectangle(472, 476, xF, 50);
            if (inside(raton3, posicionraton) && Mouse.GetState().LeftButton == ButtonState.Pressed)
            {
                int newmarkfx = marcadorchorrada;
                if (posicionraton.X > xi && posicionraton.X < xf)
                {
                    newmarkfx = (int)posicionraton.X;
                }
                if (newmarkfx != marcadorchorrada)
                {
                    marcadorchorrada = newmarkfx;
                }
            }

            // Any direction clears permitirTeclado, which starts the 250 ms delay again.
            if (direcciones[0] || direcciones[2])
            {
                permitirTeclado = false;
            }
            else
                if (direcciones[1] || direcciones[3])
                {
                    permitirTeclado = false;
                }
            if (botones[0] || botones[8])
            {

            }

            // Any other frame returns "none", so this screen stays active.
            if (salir)
                return MetodosEstaticos.ejecutaTodo("amp/menuprincipal",data);
            else
                return "none";
        }

        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(cursor, posicionraton, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
            pantalla.Draw(fondo, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0f);
            pantalla.Draw(pfx, rfx, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.25f);
            pantalla.Draw(pbgm, rbgm, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.25f);
            pantalla.Draw(pchorrada, rchorrada, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.25f);
            pantalla.Draw(pok, rok, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.25f);
            // Each marker is drawn at its x, on the same y as its row's hit area (316, 396, 476).
            pantalla.Draw(marcador, new Vector2(marcadorfx, 316), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.35f);
            pantalla.Draw(marcador, new Vector2(marcadorbgm, 396), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.35f);
            pantalla.Draw(marcador, new Vector2(marcadorchorrada, 476), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.35f);
        }

        public bool inside(Rectangle angle, Vector2 pos)
        {
            // The cursor position is truncated to whole pixels before the test.
            return angle.Contains(new Point((int)pos.X,(int)pos.Y));
        }


    }
}
