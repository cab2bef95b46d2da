/*
 * Moves and animates a walking character sprite and gives its foot-level collision boxes. The
 * constructor loads two idle textures and one walk strip per horizontal direction. Update(time,
 * destino) takes the already-resolved target position, picks the walk or idle strip from the
 * direction of travel, and steps frames on a timer. dibujar and the collision getters read the
 * same animacion and frame state, and both recompute the idle frame from encarado. avance turns
 * gamepad input into a 5-pixel step offset for the caller to test with posibleColision before
 * passing the result back to Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Perlora_noFrost;

namespace Modos.portopiaModesinPagar
{
    public class PortoPJ:IPnj
    {
        #region Variables
        /// <summary>
        /// Indexed by animacion, then by frame; row 0 holds exactly two textures, the right-facing
        /// and left-facing idle poses.
        /// </summary>
        private Texture2D[][] animaciones;
        private string nombre;

        private double controlTiempo;
        private Vector2 posicion;
        private int animacion;//0 quieto.
        //1 derecha.
        //2 izquierda.
        private int frame;
        /// <summary>
        /// False means facing right and true means facing left; it selects the idle texture and the
        /// walk strip for purely vertical moves.
        /// </summary>
        private bool encarado;
        private int altura { get { return (int)posicion.Y; } }
        /// <summary>
        /// A box over the bottom fifth of the current frame, half its width and centred, so only
        /// the feet collide. A 64x80 frame at (100,200) gives (116,264,32,16). Reading it also
        /// rewrites frame while idle.
        /// </summary>
        private Rectangle colision
        {
            get
            {
                // An idle frame must be 0 or 1, whatever value the timer left in frame, so it is
                // reset from the facing direction here.
                if (animacion == 0)
                {
                    if (!encarado)
                        frame = 0;
                    else
                        frame = 1;
                }
                int w = animaciones[animacion][frame].Width;
                int h = animaciones[animacion][frame].Height;
                return new Rectangle((int)posicion.X + (w / 4), (int)posicion.Y + ((h / 5) * 4), w / 2, h / 5);
            }
        }
        #endregion
        #region Metodos
        /// <summary>
        /// framerate is the number of walk frames per direction; their asset names are numbered
        /// from 1, as in nameDerecha1.
        /// </summary>
        public PortoPJ(string personaje, ContentManager content,int framerate)
        {
            nombre = personaje;
            animaciones = new Texture2D[3][];//0 quieto, 1 derecha, 2 izquierda
            animaciones[0] = new Texture2D[] { content.Load<Texture2D>("graficos/personajes/" + personaje + "quietoD"), content.Load<Texture2D>("graficos/personajes/" + personaje + "quietoI") };
            animaciones[1] = new Texture2D[framerate];
            animaciones[2] = new Texture2D[framerate];
            for (int a = 0; a < framerate; a++)
            {
                animaciones[1][a] = content.Load<Texture2D>("graficos/personajes/" + personaje + "derecha" + (a + 1));
                animaciones[2][a] = content.Load<Texture2D>("graficos/personajes/" + personaje + "izquierda" + (a + 1));
            }
        }
        /// <summary>
        /// Horizontal motion wins over vertical; a purely vertical move keeps the walk strip of the
        /// last facing.
        /// </summary>
        public void Update(GameTime time,  Vector2 destino)
        {
            if (destino==posicion)
            {
                // Returning to idle waits until the walk cycle has wrapped to frame 0, so a stop
                // does not cut a step short.
                if(frame==0)
                    animacion = 0;
            }
            else if (destino.X > posicion.X)
            {
                animacion = 1;
                encarado = false;
            }
            else if (destino.X < posicion.X)
            {
                animacion = 2;
                encarado = true;
            }
            else if (destino.Y!=posicion.Y)
            {
                if (!encarado)
                    animacion = 1;
                else
                    animacion = 2;
            }
            posicion = destino;
            this.controlTiempo += time.ElapsedGameTime.TotalMilliseconds;
            // Frames advance once more than 62 ms have built up, and the modulo wraps at the
            // length of the current strip.
            if (this.controlTiempo > 62.0)
            {
                frame++;
                frame = frame % animaciones[animacion].Length;

                controlTiempo = 0.0;
            }
        }
        public void Update(GameTime time)
        {
            Vector2 vector2 = posicion;
            if (vector2 == posicion)
            {
                animacion = 0;
            }
            else if (vector2.X >= posicion.X)
            {
                animacion = 1;
                encarado = false;
            }
            else
            {
                animacion = 2;
                encarado = true;
            }
            this.controlTiempo += time.ElapsedGameTime.TotalMilliseconds;
            // This overload steps frames on a slower 100 ms timer.
            if (this.controlTiempo > 100.0)
            {
                frame++;
                frame = frame % animaciones[animacion].Length;

                controlTiempo = 0.0;
            }
        }
        public void dibujar(SpriteBatch pantalla, int camaraX, int camaraY)
        {
            if (animacion == 0)
            {
                if (!encarado)
                    frame = 0;
                else
                    frame = 1;
            }
            // Layer depth grows with the sprite's bottom edge: feet at y=280 (y 200, height 80)
            // give 0.28, so the sort follows screen depth.
            pantalla.Draw(animaciones[animacion][frame], new Vector2(posicion.X - camaraX, posicion.Y - camaraY), null, Color.White, 0, Vector2.Zero, 1, 0, (posicion.Y + animaciones[animacion][frame].Height) * 0.001f);
        }
        /// <summary>
        /// Builds a foot box at a candidate position: for a 64x80 frame with a 32x16 box, pos
        /// (50,60) gives (50,124,32,16).
        /// </summary>
        public Rectangle posibleColision(Vector2 pos)
        {
            return new Rectangle((int)pos.X, (int)pos.Y + (animaciones[animacion][frame].Height - colision.Height), colision.Width, colision.Height);
        }
        public void obtenerPosicion(string pos)
        {
            // Expects "x,y" as two integers; anything else makes int.Parse throw.
            string[] una = pos.Split(',');
            posicion = new Vector2(int.Parse(una[0]), int.Parse(una[1]));
        }
        public void obtenerPosicion(Vector2 pos)
        {
            posicion = new Vector2(pos.X, pos.Y);
        }
        public void iniciar()
        {
            animacion = 0;
            frame = 0;
        }
        public string Nombre()
        {
            return nombre;
        }
        public Rectangle Colision()
        {
            return colision;
        }
        public Vector2 Posicion()
        {
            return posicion;
        }
        /// <summary>
        /// Returns an offset, not a position: each pressed direction adds or subtracts 5, opposite
        /// inputs cancel, and up is negative Y. Right plus up gives (5,-5).
        /// </summary>
        public Vector2 avance(PlayerIndex mando)
        {

            Vector2 vector2 = new Vector2(this.posicion.X, this.posicion.Y);
            int a = 0;
            int b = 0;
            if (GamePad.GetState(mando).ThumbSticks.Left.X > 0f || GamePad.GetState(mando).DPad.Right == ButtonState.Pressed)
            {
                a += 5;
            }
            if (GamePad.GetState(mando).ThumbSticks.Left.X < 0f || GamePad.GetState(mando).DPad.Left == ButtonState.Pressed)
            {
                a -= 5;
            }
            if (GamePad.GetState(mando).ThumbSticks.Left.Y > 0f || GamePad.GetState(mando).DPad.Up == ButtonState.Pressed)
            {
                b -= 5;
            }
            if (GamePad.GetState(mando).ThumbSticks.Left.Y < 0f || GamePad.GetState(mando).DPad.Down == ButtonState.Pressed)
            {
                b += 5;
            }
            return new Vector2(a,b);
        }
        #endregion
    }
}
