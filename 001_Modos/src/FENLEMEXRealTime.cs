/*
 * Runs a real-time battle screen. The constructor loads a font, a background, one
 * player-controlled fighter and two opposing fighters, and reads the starting gamepad state. Each
 * update passes every player fighter through updateMuñecoMando, which turns the current and
 * previous gamepad states into movement, a fire mode and a lane change, clamps movement to Area,
 * and hands it all to the fighter's own update together with the enemies and limites. The previo
 * field carries the pad state between frames for edge detection, and dibujar draws the background,
 * every fighter and the selected fire-mode label.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Modos{
    public class FENLEMEXRealTime: IModo
    {
        /// <summary>
        /// Set when a shot starts; while set, the chosen fire mode is sent again each frame until
        /// controlTiempo passes 500 ms.
        /// </summary>
        bool disparado = false;
        double controlTiempo = 0;

        /// <summary>
        /// Milliseconds the left shoulder has been held. elegir counts time since the last mode
        /// change during a long hold, and mantener counts time since release, up to 1000 ms, before
        /// the label is cleared.
        /// </summary>
        double mantenerA;
        double elegir;
        double mantener;
        Vector2[] limites = { new Vector2(100, 500), new Vector2(1000, 500), new Vector2(0, 720), new Vector2(1280, 720) };
        String controlFuego = "";

        modofuego destino = modofuego.rafaga;

        SpriteFont font;
        Texture2D fondo;
        /// <summary>
        /// Bounds as left, top, right, bottom (0, 500, 1280, 720), read by the two collision
        /// checks.
        /// </summary>
        int[] Area;
        cobertura[] coberturas;

        MunecoFENLEMEXRealTime[] combatientes;
        MunecoFENLEMEXRealTime[] malos;

        GamePadState previo;

        public bool terminado
        {
            get { return true; }
        }
        public FENLEMEXRealTime(ContentManager Content, PlayerIndex mando)
        {
            font = Content.Load<SpriteFont>("font");
            combatientes = new MunecoFENLEMEXRealTime[]{   
                new MunecoFENLEMEXRealTime("paula",Content,new Vector2(200,600), true)
            };

            malos = new MunecoFENLEMEXRealTime[] {   
                new MunecoFENLEMEXRealTime("paula",Content,new Vector2(950,550)),  
                new MunecoFENLEMEXRealTime("paula",Content,new Vector2(670,650))
            };
            Area = new int[] { 0, 500, 1280, 720 };
            fondo = Content.Load<Texture2D>("graficos/batalla/fondo");
            // Starting from the real pad state stops the first frame from seeing a trigger or
            // stick edge that was already there.
            previo = GamePad.GetState(mando);
        }
        private void updateMuñecoMando(MunecoFENLEMEXRealTime keko, PlayerIndex mando, GameTime time) {
            // The label stays on screen about one second after the shoulder is released; then both
            // the timer and the text are reset.
            if (mantener > 1000){
                mantener = 0;                                   
                controlFuego ="";                               
            } 
            vertical vert = vertical.nada;
            horizontal horiz = horizontal.nada;
            modofuego hacerfuego = modofuego.ninguno;
            GamePadState state = GamePad.GetState(mando);
            if (state.IsButtonDown(Buttons.LeftShoulder)) mantenerA += time.ElapsedGameTime.TotalMilliseconds;
            else
            {
                mantenerA = 0;
                elegir = 0;
                if (mantener < 1000) mantener += time.ElapsedGameTime.TotalMilliseconds;
            }

            // Worked case: holding the shoulder for 1300 ms shows the current mode. Each further
            // 600 ms of holding cycles rafaga, rafagaDispersa, tiro and back to rafaga. Holding
            // also keeps mantener at zero, so the label cannot expire.
            if (mantenerA > 1300)
            {
                mantener = 0; 
                controlFuego = destino.ToString();
                elegir += time.ElapsedGameTime.TotalMilliseconds;
                if (elegir > 600)
                {
                    if (destino == modofuego.rafaga)
                        destino = modofuego.rafagaDispersa;
                    else if (destino == modofuego.rafagaDispersa)
                        destino = modofuego.tiro;
                    else if (destino == modofuego.tiro)
                        destino = modofuego.rafaga;
                    elegir = 0;
                }
            }
            if (state.ThumbSticks.Left.X > 0) horiz = horizontal.derecha;
            else if (state.ThumbSticks.Left.X < 0) horiz = horizontal.izquierda;
            else horiz = horizontal.nada;
            if (state.ThumbSticks.Left.Y > 0) vert = vertical.alto;
            else if (state.ThumbSticks.Left.Y < 0) vert = vertical.bajo;
            else vert = vertical.nada;
            //Gestión del disparo
            if (disparado) {
                hacerfuego = destino;
                controlTiempo += time.ElapsedGameTime.TotalMilliseconds;
                if(destino == modofuego.tiro)
                    if (state.Triggers.Right > 0.4 && previo.Triggers.Right <= 0.4){
                        hacerfuego = modofuego.tiroBANG;
                        disparado = true;
                        controlTiempo = 0;
                    }
                if (controlTiempo > 500)
                {
                    disparado = false;
                    controlTiempo = 0;
                }
            }
            else {
                if (destino == modofuego.tiro)
                {
                    // Single-shot mode fires only on the frame the right trigger crosses 0.4 from
                    // at or below it, so holding the trigger gives one shot; the burst modes fire
                    // on any pressure.
                    if (state.Triggers.Right > 0.4 && previo.Triggers.Right <= 0.4)
                    {
                        hacerfuego = modofuego.tiroBANG;
                        disparado = true;
                    }
                    else hacerfuego = modofuego.ninguno;
                }
                else
                {
                    if (state.Triggers.Right > 0)
                    {
                        hacerfuego = destino;
                        disparado = true;
                    }
                    else hacerfuego = modofuego.ninguno;
                }
            }
            vertical movendo;

            // A lane change is reported only on the frame the right stick leaves exactly zero, so
            // holding the stick does not repeat the move.
            if (state.ThumbSticks.Right.Y < 0 && previo.ThumbSticks.Right.Y == 0) movendo = vertical.bajo;
            else if (state.ThumbSticks.Right.Y > 0 && previo.ThumbSticks.Right.Y == 0) movendo = vertical.alto;
            else movendo = vertical.nada;

            // Must come after every comparison with previo above, or the edge checks would compare
            // the state with itself.
            previo = state;
            keko.update(time,pruebaColisionVertical(vert, keko), pruebaColisionHorizontal(horiz, keko), hacerfuego, malos, movendo,limites);
        }

        /// <summary>
        /// Lets a move through only while the fighter is strictly inside the matching edge of Area;
        /// for example, at Y = 720 a downward move becomes nada.
        /// </summary>
        private vertical pruebaColisionVertical(vertical movVertical, MunecoFENLEMEXRealTime keko) {
            switch(movVertical){
                case (vertical.bajo):
                    if (keko.Posicion.Y < Area[3]) return vertical.bajo;
                    else return vertical.nada;
                case (vertical.alto):
                    if (keko.Posicion.Y > Area[1]) return vertical.alto;
                    else return vertical.nada;
                case (vertical.nada):
                    return vertical.nada;
                default:
                    return vertical.nada;
            }
        }
        private horizontal pruebaColisionHorizontal(horizontal movHorizontal, MunecoFENLEMEXRealTime keko)
        {
            switch (movHorizontal)
            {
                case (horizontal.derecha):
                    if (keko.Posicion.X < Area[2]) return horizontal.derecha;
                    else return horizontal.nada;
                case (horizontal.izquierda):
                    if (keko.Posicion.X > Area[0]) return horizontal.izquierda;
                    else return horizontal.nada;
                case (horizontal.nada):
                    return horizontal.nada;
                default:
                    return horizontal.nada;
            }
        }

        /// <summary>
        /// Only player fighters are driven here; the enemies are passed to them and drawn, but not
        /// updated by this method, which always returns "none".
        /// </summary>
        public String update(GameTime time, AlneDor.DataBase data, PlayerIndex mando) {
            for (int i = 0; i < combatientes.Length; i++) {
                updateMuñecoMando(combatientes[i], mando, time);
            }
            return "none";
        }
        public void dibujar(SpriteBatch pantalla) {
            // The background is stretched to 1280x720 at a very low layer depth and the label uses
            // 0.95, placing them at opposite ends of the depth range when the batch sorts by
            // depth.
            pantalla.Draw(fondo, new Rectangle(0,0,1280,720), new Rectangle(0,0,fondo.Width,fondo.Height), Color.White,0,Vector2.Zero,SpriteEffects.None, 0.0001f);
            for (int i = 0; i < combatientes.Length; i++) 
                combatientes[i].dibujar(pantalla);
            for (int i = 0; i < malos.Length; i++)
                malos[i].dibujar(pantalla);
            pantalla.DrawString(font, controlFuego,new Vector2(200,50), Color.Red,0,Vector2.Zero, 1, SpriteEffects.None, 0.95f);
        }
    }
}
