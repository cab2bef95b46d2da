/*
 * Plays a looping frame animation from numbered textures. datos[0] is the base name, datos[1] the
 * frame count and datos[2] the frames per second. update must be called each tick: it adds up
 * elapsed time and moves one frame once enough has passed, wrapping back to 0. Drawing shows the
 * current frame, plain or mirrored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Modos.ZalreLix
{
    class GifCarga
    {
        Texture2D[] dibujos;
        int numeroFrames;
        int cadencia;
        int frameactual;
        float controlTime=0;

        public GifCarga(ContentManager content, string [] datos)
        {
            numeroFrames = int.Parse(datos[1]);
            cadencia = int.Parse(datos[2]);
            dibujos = new Texture2D[numeroFrames];
            for (int i = 0; i < numeroFrames; i++)
            {
                // Frames are loaded as base name plus 1 up to N, so for example "x1", "x2" and so
                // on.
                dibujos[i] = content.Load<Texture2D>("graficos/gif/" + datos[0] + (i + 1).ToString());
            }
        }

        public void update(GameTime time)
        {
            controlTime += (float)time.ElapsedGameTime.TotalMilliseconds;
            // 1000/cadencia uses integer division: 12 fps gives 83 ms, and a cadencia of 0 throws
            // DivideByZeroException. The timer is reset to 0 rather than reduced, so overshoot is
            // dropped and at most one frame advances per update.
            if(controlTime>1000/cadencia){
                frameactual++;
                if(frameactual>numeroFrames-1)frameactual=0;
                controlTime=0;
            }
        }

        public void dibujar(SpriteBatch pantalla, Vector2 posicion)
        {
            // Drawn at scale 1 from the top-left origin, on layer depth 1.
            pantalla.Draw(dibujos[frameactual],posicion,null,Color.White,0,Vector2.Zero,1,SpriteEffects.None,1);
        }

        public void dibujarGirado(SpriteBatch pantalla, Vector2 posicion)
        {
            pantalla.Draw(dibujos[frameactual], posicion, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.FlipHorizontally, 1);
        }
    }
}
