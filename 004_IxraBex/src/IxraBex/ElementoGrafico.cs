/*
 * Animates and places one sprite whose texture is a horizontal strip of equal-width frames. The
 * element is addressed by its foot (bottom-left) point. Each Dibujar call advances the frame by
 * elapsed time while moving, then draws the current frame relative to the camera.
 * actualizaPosicion steps the foot toward destino by velocidad per call, and cambioModelo swaps
 * the strip and its timing in place.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace IxraBex
{
    public class ElementoGrafico
    {
        protected string modelo;

        protected int animacionActual;

     
        public bool visible;

        private Texture2D dibujo;

        private int posicionX;

        private int posicionY;

        private int frames;

        private int frameactual;

        private float rotation;

        private float escala;

        private SpriteEffects efecto;

        private Vector2 posicion;

        private int area;

        private int arealateral;

        private double tiempo;

        private int ancho { get { if (dibujo != null) return dibujo.Width; return 0; } }

        private int largo { get { if (dibujo != null) return dibujo.Height; return 0; } }

        /// <summary>
        /// Width of one frame; frames must be nonzero. A 256-pixel-wide strip of 4 frames gives 64.
        /// </summary>
        private int AnchoAnimacion { get { if (dibujo != null) return dibujo.Width / frames; return 0; } }

        private int pie { get { return posicionY + largo; } }

        protected bool move;

        private Color coloreado;

        private float Filtroalpha;

        private bool Atravesar;

        private int VelAnimacion;

        /// <summary>
        /// Read and set by the foot, while posicionY stores the top edge. Setting Y to 300 on a
        /// 128-pixel-tall sprite stores 172.
        /// </summary>
        public Vector2 Posicion { get { return new Vector2(posicionX, pie); } set { posicionX = (int)value.X; posicionY = (int)value.Y - largo; } }

        /// <summary>
        /// Collision box covering the middle half of the width and the bottom area pixels. A 64x128
        /// sprite at x 100 with its foot at 300 has area 32 and gives (116, 268, 32, 32).
        /// </summary>
        public Rectangle PosicionRectangulo { get { return new Rectangle(posicionX + ancho / 4, pie - area, ancho / 2, area); } }

        /// <summary>
        /// Draw depth grows with the foot's Y, so a foot at 500 gives 0.05.
        /// </summary>
        private float altura { get { return pie * 0.0001F; } }

        public Vector2 destino;

        public int velocidad;

        /* Constructor sobrecargado, para implementar más variables en caso de ser necesario */
        public ElementoGrafico(ElementoGrafico clon)
        {


            // Copies state field by field. modelo, move, escala and animacionActual are not copied
            // and start at their defaults.
            this.visible = clon.visible;
            this.VelAnimacion = clon.VelAnimacion;
            this.frames = clon.frames;
            this.dibujo = clon.dibujo;
            this.posicionX = clon.posicionX;
            this.posicionY = clon.posicionY;
            this.frameactual = clon.frameactual;
            this.tiempo = clon.tiempo;
            this.posicion = clon.posicion;
            this.rotation = clon.rotation;
            this.efecto = clon.efecto;
            this.coloreado = clon.coloreado;
            this.Filtroalpha = clon.Filtroalpha;
            this.area = clon.area;
            this.Atravesar = clon.Atravesar;
            this.velocidad = clon.velocidad;
            this.destino = clon.destino;

        }

        public ElementoGrafico(Texture2D Dibujo, int animaciones, int cadencia, int Velocidad, string modelo) /* Constructor con Dibujo, Cantidad de animaciones, Cadencia de cambio de frame */
        {
            visible = true;
            VelAnimacion = cadencia;
            frames = animaciones;

            dibujo = Dibujo;

            posicionX = 0;
            posicionY = 0;

            frameactual = 0;

            tiempo = 0;

            posicion = Vector2.Zero;
            rotation = 0F;
            efecto = SpriteEffects.None;

            coloreado = Color.White;

            Filtroalpha = 0.0F;

            // Collision height is a quarter of the texture height. cambioModelo does not recompute
            // it.
            area = largo / 4;
            Atravesar = false;

            velocidad = Velocidad;

            // Starts with the destination at the element's own foot, so actualizaPosicion stays
            // put until a new destino is set.
            destino = new Vector2(posicionX, pie);
        }

        public void Dibujar(SpriteBatch pantalla, GameTime time, int Zoom, int camaraX, int camaraY) /* Método de dibujo evidente, asume que el Sprite es animado, utiliza el tiempo de ejecución para calcular */
        {
            if (visible == true)
            {


                if (move == false)
                {

                    frameactual = 0;

                }

                else
                {
                    tiempo += time.ElapsedGameTime.TotalMilliseconds;

                    // VelAnimacion is in frames per second, and the division is integer, so 15
                    // gives a 66 ms threshold and 0 would divide by zero. The timer resets to 0,
                    // dropping any overshoot, so at most one frame advances per call.
                    if (tiempo > (1000 / VelAnimacion))
                    {
                        frameactual++;

                        frameactual %= frames;
                        tiempo = 0;
                    }
                }

                // Screen position is world position minus camera, divided by Zoom. The source
                // rectangle selects the current frame's column of the strip.
                pantalla.Draw(dibujo, new Rectangle((posicionX - camaraX) / Zoom, (posicionY - camaraY) / Zoom, AnchoAnimacion / Zoom, largo / Zoom), new Rectangle(frameactual * AnchoAnimacion, 0, AnchoAnimacion, largo), coloreado, rotation, posicion, efecto, altura);
            }
        }





        /// <summary>
        /// These overloads take the foot point, like the Posicion setter.
        /// </summary>
        public void actualizarposicion(Vector2 posicion)
        {

            posicionX = (int)posicion.X;
            posicionY = (int)posicion.Y - largo;
        }

        public void actualizarposicion(int x, int y)
        {

            Vector2 Compo = new Vector2(x, y);
            posicionX = (int)Compo.X;
            posicionY = (int)Compo.Y - largo;
        }

        public void actualizarposicion(float x, float y)
        {

            Vector2 Compo = new Vector2(x, y);
            posicionX = (int)Compo.X;
            posicionY = (int)Compo.Y - largo;
        }




        public void actualizarDestino(Vector2 posicion)
        {

          destino = posicion;
        }

        public void actualizarDestino(int x, int y)
        {

            Vector2 Compo = new Vector2(x, y);
            destino = Compo;
        }

        public void actualizarDestino(float x, float y)
        {

            Vector2 Compo = new Vector2(x, y);
            destino = Compo;
        }

        /// <summary>
        /// Moves each axis by velocidad only while the gap is at least velocidad, so it stops less
        /// than one step from the target instead of oscillating. Example: x 100, target 107 and
        /// speed 5 moves to 105, then stays.
        /// </summary>
        public void actualizaPosicion()
        {
            if (posicionX <= destino.X - velocidad) posicionX += velocidad;
            else if (posicionX >= destino.X + velocidad) posicionX -= velocidad;

            if (pie <= destino.Y - velocidad) posicionY += velocidad;
            else if (pie >= destino.Y + velocidad) posicionY -= velocidad;
           
        }

        public Texture2D obtenerDibu()
        {

            return dibujo;
        }

        public void mover(bool M)
        {

            move = M;
        }

      
        /// <summary>
        /// Resets the frame, but not the timer, the collision height or the movement speed.
        /// </summary>
        public void cambioModelo(string Modelo,Texture2D modeloTxt, int modeloFrames, int modeloCadencia)
        {
            dibujo = modeloTxt;
            modelo = Modelo;
            frames = modeloFrames;
            VelAnimacion = modeloCadencia;
            frameactual = 0;
        }
        
    }
}
