/*
 * Holds five integer settings passed to the constructor: default frame count, default animation
 * rate, screen width, screen height and default speed. Each one is exposed through a read-only
 * property.
 */
namespace IxraBex
{
    public class ArchivoRegistro
    {
        private int framesPorDefecto;
        public int FramesPorDefecto
        {
            get
            {
                return framesPorDefecto;
            }
        }
        private int cadenciaPorDefecto;
        public int CadenciaPorDefecto
        {
            get
            {
                return cadenciaPorDefecto;
            }
        }
        private int anchoPantalla;
        public int AnchoPantalla
        {
            get
            {
                return anchoPantalla;
            }
        }
        private int largoPantalla;
        public int LargoPantalla
        {
            get
            {
                return largoPantalla;
            }
        }
        private int velocidad;
        public int VelocidadPorDefecto
        {
            get
            {
                return velocidad;
            }
        }

        private string colorDeVentanaTexto;
        /// <summary>
        /// Arguments are positional, so `ancho` goes to `AnchoPantalla` and `largo` to
        /// `LargoPantalla`, even though the assignments below run in a different order.
        /// </summary>
        public ArchivoRegistro(int fdefecto, int cdefecto, int ancho, int largo, int vel)
        {
            this.framesPorDefecto = fdefecto;
            this.cadenciaPorDefecto = cdefecto;
            this.largoPantalla = largo;
            this.anchoPantalla = ancho;
            this.velocidad = vel;
        }
        /// <summary>
        /// Assigns nothing, so every property reads 0.
        /// </summary>
        public ArchivoRegistro()
        {
        }
    }
}
