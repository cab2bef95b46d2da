/*
 * Contract for a fighter's graphics. updateFase1 takes a speed score and returns the count
 * CombatienteBasico hands to its IA, then updateFase2 places the active animation at the IA's
 * chosen destination.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace Modos.ZalreLix
{
    public interface IKekoKombate
    {
        int frameActual { get; }
        string AnimacionActiva { get; }
        Dictionary<string,IAnimacion> animaciones { get; set; }
        int updateFase1(GameTime time, int velocidad);
        void updateFase2(Vector2 position);
        void cargarAnimacion(string animacion);
        void dibujar(SpriteBatch pantalla, int x, int y,int ejeZ);
        Texture2D muerto { get; }
        int alto { get; }
        int ancho { get; }
    }
}
