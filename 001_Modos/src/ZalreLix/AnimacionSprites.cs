/*
 * Plays a looped, frame-by-frame sprite animation for a battle character, with one texture loaded
 * per frame and the current frame drawn anchored at its bottom centre. Each tick a caller feeds
 * update or updateFase1, which move to the next frame once enough milliseconds have built up and
 * report how many full loops have finished; updateFase2 only moves the position. dibujar then
 * draws the current frame at the stored position minus the camera offset. The inicializar
 * overloads reset or restore the loop count, frame and timer so the animation can restart or
 * resume.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;

namespace Modos.ZalreLix
{
    class AnimacionSprites : IAnimacion
    {

        private Texture2D[] dibujos;
        /// <summary>
        /// Counts full passes through the frames since the last inicializar; update returns it so
        /// callers can tell when a loop has ended.
        /// </summary>
        private int cuentaAnimaciones;
        private int frames;
        private int maxframes;
        private int tasa;
        private int timer;
        private float controlTiempo;
        private string nombre;
        private Vector2 posicionDibujo;
        private bool aumentado;

        public string Nombre {
            get { return nombre; }
        }

        public int frameActual {
            get { return frames; }
        }

        public float mostrarTiempo {
            get { return controlTiempo; }
        }

        public int numFrames {
            get { return maxframes; }
        }

        public int alto{get{return dibujos[frames].Height;}}
        public int ancho { get { return dibujos[frames].Width; } }

        public AnimacionSprites(ContentManager content, string Nombre,string animacion,int numeroFrames,int tasadeframes) {
            nombre = animacion;
            dibujos = new Texture2D[numeroFrames];
            // Content names number frames from 1, so an animation "andar" with three frames loads
            // andar1, andar2 and andar3.
            for (int i = 0; i < dibujos.Length; i++) { dibujos[i] = content.Load<Texture2D>("graficos/kekosDeBatalla/"+Nombre+"/"+animacion+ string.Format("{0}", i+1)); }
            frames = 0;
            cuentaAnimaciones = 0;
            // Holds the last valid frame index, not the frame count.
            maxframes = numeroFrames - 1;
            controlTiempo = 0;
            tasa = tasadeframes;
        }//fin constructor

        public int update(GameTime time, Vector2 posicion) {
            posicionDibujo=posicion;
            // A single-frame animation never advances and always reports 0 loops.
            if (dibujos.Length > 1) {
                controlTiempo += (float)time.ElapsedGameTime.TotalMilliseconds;
                // Integer division gives the frame interval in whole milliseconds, so tasa 12
                // gives 83 ms; tasa must be nonzero. Time left over when a frame changes is
                // dropped, not carried forward.
                if (controlTiempo > 1000 / tasa) {
                    controlTiempo = 0;
                    frames++;
                    if (frames > maxframes) {
                        cuentaAnimaciones++;
                        frames = 0;
                    }
                }
                return cuentaAnimaciones;
            }return 0;
            
        }

        //para las explosiones que tienen mas frames en la primera
        //fase
        public int updateFase1(GameTime time,int velocidad) {
            if (dibujos.Length > 1) {
                controlTiempo += (float)time.ElapsedGameTime.TotalMilliseconds;
                int Ratio = tasa;
                if (aumentado) tasa += velocidad;
                if (controlTiempo > 1000 / Ratio) {
                    controlTiempo = 0;
                    frames++;
                    if (frames > maxframes) {
                        cuentaAnimaciones++;
                        frames = 0;
                    }
                }
                return cuentaAnimaciones;
            }return 0;
        }

        //para posicionar el dibujo de la animacion
        public void updateFase2(Vector2 position) { posicionDibujo = position; }

        public void dibujar(SpriteBatch pantalla,int camx, int camy) {
            Vector2 dibujo = new Vector2((posicionDibujo.X - camx), (posicionDibujo.Y - camy));
            // The bottom-centre origin puts posicionDibujo at the character's feet, and the layer
            // depth grows with Y, so sprites lower on screen get a larger depth.
            pantalla.Draw(dibujos[frames], dibujo, null,Color.White, 0,new Vector2(dibujos[frames].Width / 2, dibujos[frames].Height), 1, SpriteEffects.None, posicionDibujo.Y*0.001f);
        }

        public void dibujar(SpriteBatch pantalla, int camx, int camy, int Z, Texture2D shadow) {

            // This value is passed as the shadow's scale: 0.25 on the ground, growing by 0.02 per
            // unit of Z, so Z 10 gives 0.45, and it is capped at 1 from Z 38 up.
            float alpha = 0.25f;
            alpha += Z * 0.02f;
            if (alpha > 1) alpha = 1;
            // The sprite is raised by Z while the shadow stays at ground level, and the shadow's
            // layer depth is 0.0001 greater than the sprite's.
            Vector2 dibujo = new Vector2((posicionDibujo.X - camx), (posicionDibujo.Y-Z-camy));
            pantalla.Draw(shadow, new Vector2((posicionDibujo.X - camx), (posicionDibujo.Y - camy)), null, Color.White, 0, new Vector2(shadow.Width / 2, shadow.Height), alpha, SpriteEffects.None, posicionDibujo.Y * 0.001f+0.0001f);
            pantalla.Draw(dibujos[frames], dibujo, null, Color.White, 0, new Vector2(dibujos[frames].Width / 2, dibujos[frames].Height), 1, SpriteEffects.None, posicionDibujo.Y * 0.001f);
        }

        public void inicializar() {
            cuentaAnimaciones = 0;
            frames = 0;
            controlTiempo = 0;
        }

        public void inicializar(int framecount,float tiempo)
        {
            cuentaAnimaciones = 0;
            frames = framecount;
            controlTiempo = tiempo;
        }
    }//fin clase   
}//fin namespace*/
