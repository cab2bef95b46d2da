/*
 * Abstract base for sprites cut from a one-row sheet of `frames` equal columns. `dibujar` draws
 * only while `visible` is set. While `move` is set, it advances the current frame based on elapsed
 * game time; otherwise it shows frame 0. It then draws that column into the destination rectangle
 * built from position and `ancho`/`largo`.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace IxraBex
{

    public abstract class elemento
    {
        private bool visible;
        private Texture2D dibujo;
        /// <summary>
        /// Width of one column: the texture width divided by the frame count, using integer
        /// division.
        /// </summary>
        private int anchoreal { get { return dibujo.Width / frames; } }
        /// <summary>
        /// Height of one row of the sheet, dividing the texture height by maxaltura, which the
        /// constructor sets to 1.
        /// </summary>
        private int largoreal { get { return dibujo.Height / maxaltura; } }
        private int animacionactual;
        private int frames;
        private int velAnimacion;
        private int maxaltura;
        private int ancho;
        private int largo;
        private int frameactual;
        private int framealtura;
        private int posicionx;
        private int posiciony;
        private Color color;
        /// <summary>
        /// Milliseconds accumulated since the last frame change.
        /// </summary>
        private double tiempo = 0;
        private float rotation;
        private Vector2 origen;
        private SpriteEffects effect;
        private float prioridad;
        private bool move;

        /// <summary>
        /// Starts hidden, at frame 0 and at the origin. `ancho`, `largo`, `color` and `move` are
        /// not set here and keep their type defaults.
        /// </summary>
        public elemento(Texture2D Dibujo, int Frames, int cadencia)
        {
            visible = false;
            frameactual = 0;
            framealtura = 0;
            posicionx = 0;
            posiciony = 0;
            rotation = 0;
            origen = Vector2.Zero;
            effect = SpriteEffects.None;
            dibujo = Dibujo;
            maxaltura = 1;
            frames = Frames;
            velAnimacion = cadencia;
            prioridad = 0f;
        }
        /// <summary>
        /// Assigns nothing, so the texture stays null and the counts stay 0.
        /// </summary>
        public elemento()
        {
        }
        public void dibujar(SpriteBatch pantalla, GameTime time)
        {
            if (visible)
            {
                // A stopped sprite always shows its first frame.
                if (!move)
                {
                    frameactual = 0;
                }
                else
                {
                    tiempo = tiempo + time.ElapsedGameTime.TotalMilliseconds;
                    // Integer division: a `cadencia` of 8 gives 125 ms per frame, and a `cadencia`
                    // of 0 throws a divide-by-zero exception. Resetting `tiempo` to 0 discards the
                    // excess time, so at most one frame advances per call.
                    if (tiempo > (1000 / velAnimacion))
                    {
                        frameactual++;
                        frameactual = frameactual % frames;
                        tiempo = 0;
                    }
                }
                // Overrides the layer depth of 0 set in the constructor on every draw.
                prioridad = 0.9f;
                // The source rectangle picks column `frameactual` in row 0 and is stretched to
                // `ancho` x `largo` at the sprite's position.
                pantalla.Draw(dibujo,
                    new Rectangle(posicionx, posiciony, ancho, largo),
                    new Rectangle(frameactual * anchoreal, 0,
                    anchoreal,
                    largoreal),
                    color, rotation, origen, effect, prioridad);
            }
        }
    }
}
