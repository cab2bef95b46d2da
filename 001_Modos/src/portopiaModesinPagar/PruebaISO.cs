/*
 * Walking character drawn from a sprite sheet split into 10 frame columns and 8 direction rows.
 * Update with a destination picks the row from the direction of travel, jumps straight to the
 * destination and advances the frame on a timer. Update without one only advances the frame.
 * avance turns gamepad input into a step of 5 pixels per axis without moving the character.
 * posibleColision builds a 32-by-32 box at a trial position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Modos.portopiaModesinPagar
{
    class PruebaISO : IPnj
    {
        private Texture2D dibujo;
        private double controlTiempo;
        private Vector2 posicion;
        private string nombre = "robot";
        private int animacion;
        private int frame;
        private bool encarado;

        private int altura
        {
            get { return (int)posicion.Y; }
        }

        /// <summary>
        /// Reading this with animacion 0 also sets frame to 0 or 1 from encarado, so Colision and
        /// posibleColision change the frame that gets drawn.
        /// </summary>
        private Rectangle colision
        {
            get
            {
                if(animacion==0)
                {
                    if(encarado==false)
                    frame=0;
                    else
                    frame=1;
                }

                return new Rectangle((int)posicion.X, (int)posicion.Y, 32, 32);
            }
        }

        public PruebaISO(ContentManager content)
        {
            dibujo = content.Load<Texture2D>("graficos/kekos/walk_iso");
        }

        public void Update(GameTime time,Vector2 destino)
        {
            // Screen Y grows downward. Row 0 means no move or straight down, then 1 down-right, 2
            // right, 3 up-right, 4 up, 5 up-left, 6 left and 7 down-left. For example, (0,0) to
            // (10,5) gives row 1.
            if(destino==posicion)
            {
                animacion=0;
            }
            else if(destino.Y>posicion.Y && posicion.X==destino.X)
            {
                animacion= 0;
            }
            else if(destino.Y>posicion.Y &&  posicion.X<destino.X)
            {
                animacion=1;
            }
            else if(destino.Y==posicion.Y &&  posicion.X<destino.X)
            {
                animacion=2;
            }
            else if(destino.Y<posicion.Y &&  posicion.X<destino.X)
            {
                animacion=3;
            }
            else if(destino.Y<posicion.Y &&  posicion.X==destino.X)
            {
                animacion=4;
            }
            else if(destino.Y<posicion.Y && posicion.X>destino.X)
            {
                animacion=5;
            }
            else if(destino.Y==posicion.Y &&  posicion.X>destino.X)
            {
                animacion=6;
            }
            else if(destino.Y>posicion.Y &&  posicion.X>destino.X)
            {
                animacion=7;
            }
            posicion=destino;

            controlTiempo+=time.ElapsedGameTime.TotalMilliseconds;
            // Time above 100 ms advances one frame, wrapping after frame 9, and the leftover time
            // is dropped; at 16.7 ms per update the sixth update crosses 100.
            if(controlTiempo>100)
            {
                frame++;
                frame%=10;
                controlTiempo=0;
            }

        }

        public void Update(GameTime time)
        {
            controlTiempo += time.ElapsedGameTime.TotalMilliseconds;
            if (controlTiempo > 100)
            {
                frame++;
                frame %= 10;
                controlTiempo = 0;
            }
        }

        public void dibujar(SpriteBatch pantalla, int camaraX, int camaraY)
        {
            Rectangle fuente=new Rectangle(frame*(dibujo.Width/10),animacion*(dibujo.Height/8),dibujo.Width/10,dibujo.Height/8);

            // Drawn at its position less the camera offset. Layer depth grows with Y, so depth
            // sorting orders characters by height; depth stays within 0 to 1 only while Y is 0 to
            // 1000.
            pantalla.Draw(dibujo,new Rectangle((int)(posicion.X-camaraX),(int)(posicion.Y-camaraY),dibujo.Width/10,dibujo.Height/8),fuente, Color.White, 0, Vector2.Zero, SpriteEffects.None, (posicion.Y)*0.001f);
        }

        public Rectangle posibleColision(Vector2 pos)
        {
           return new Rectangle((int)pos.X, (int)pos.Y, colision.Width, colision.Height);
        }

        /// <summary>
        /// Expects "x,y" as integers; int.Parse throws on anything else.
        /// </summary>
        public void obtenerPosicion(string pos)
        {
        string[] posiciones= pos.Split(',');
        posicion=new Vector2(int.Parse(posiciones[0]),int.Parse(posiciones[1]));
        }

        public void obtenerPosicion(Vector2 pos)
        {
        posicion=new Vector2(pos.X,pos.Y);
        }

        /// <summary>
        /// controlTiempo is not reset, so the first frame change can come early.
        /// </summary>
        public void iniciar()
        {
        animacion=0;
        frame=0;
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

        public Vector2 avance(PlayerIndex mando)
        {
            Vector2 posePossible=new Vector2(posicion.X,posicion.Y);

        int deltaX=0;
        int deltaY=0;

        // Stick Y is positive upward, so up subtracts from Y to match screen coordinates; opposite
        // inputs cancel, e.g. stick right with D-pad left gives 0.
        if(GamePad.GetState(mando).ThumbSticks.Left.X>0 || GamePad.GetState(mando).DPad.Right==ButtonState.Pressed)
        deltaX+=5;
        if(GamePad.GetState(mando).ThumbSticks.Left.X<0 || GamePad.GetState(mando).DPad.Left==ButtonState.Pressed)
        deltaX-=5;
        if(GamePad.GetState(mando).ThumbSticks.Left.Y>0 || GamePad.GetState(mando).DPad.Up==ButtonState.Pressed)
        deltaY-=5;
        if(GamePad.GetState(mando).ThumbSticks.Left.Y<0 || GamePad.GetState(mando).DPad.Down==ButtonState.Pressed)
        deltaY+=5;  

        return new Vector2(deltaX,deltaY);
        }
    }
}
