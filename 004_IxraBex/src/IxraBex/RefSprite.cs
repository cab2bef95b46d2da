/*
 * Animation settings for one sprite, matched by DataGrafica on nombre as a folder,file key. frame
 * is the frame count and velocidad the cadence in frames per second.
 */
namespace IxraBex
{
    public class RefSprite
    {
        public string nombre;
        public int frame;
        public int velocidad;
        public RefSprite(string Nombre, int Frames, int Cadencia)
        {
            this.nombre = Nombre;
            this.frame = Frames;
            this.velocidad = Cadencia;
        }
        public RefSprite()
        {
            this.nombre = "";
            this.frame = 0;
            this.velocidad = 0;
        }
        public RefSprite(string Nombre, string Frames, string Cadencia)
        {
            this.nombre = Nombre;
            // int.Parse throws on text that is not an integer.
            this.frame = int.Parse(Frames);
            this.velocidad = int.Parse(Cadencia);
        }
    }
}
