/*
 * Draws one background texture behind the scene with a parallax offset. For each axis it takes how
 * far the texture exceeds the screen and how far the scene exceeds the screen, then passes both,
 * with the camera coordinate, to Calculo.IgualarPorcentaje. It negates the result so the texture
 * slides opposite to the camera. Screen size is fixed at construction, while scene size, camera
 * and zoom arrive with every draw.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
namespace IxraBex
{
    class Background
    {

        private Texture2D fondo;
        int ancho { get { return fondo.Width; } }
        int largo { get { return fondo.Height; } }

        int anchopantalla;
        int largopantalla;

        public Background(Texture2D Fondo, int Ancho, int Largo)
        {

            fondo = Fondo;
            this.anchopantalla = Ancho;
            this.largopantalla = Largo;
        }

        public void dibujo(SpriteBatch pantalla, int camaraX, int camaraY, int Zoom, int largoreal, int altoreal)
        {

            // Offset and size are both divided by the integer Zoom, so Zoom must be nonzero. The
            // source rectangle is the whole texture.
            pantalla.Draw(fondo, new Rectangle(avanceDerecha(camaraX, largoreal) / Zoom, avanceAlto(camaraY, altoreal) / Zoom, ancho / Zoom, largo / Zoom), new Rectangle(0, 0, ancho, largo), Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.0001f);
        }
        private int avanceDerecha(int camara, int largoescenario)
        {

            /*la idea es promediar donde cae el puntero en la pantalla respecto de la escena y ajustar el background donde corresponda en porcentaje*/
            int raiz = fondo.Width - anchopantalla;
            int escena = largoescenario - anchopantalla;
            int punt = Calculo.IgualarPorcentaje(escena, raiz, camara);
            return punt * -1;
        }

        private int avanceAlto(int camara, int largoescenario)
        {
            int raiz = fondo.Height - largopantalla;
            int escena = largoescenario - largopantalla;
            int punt = Calculo.IgualarPorcentaje(escena, raiz, camara);
            return punt * -1;
        }
    }
}
