/*
 * Declares a character contract: name, position and collision queries, two Update overloads with
 * or without a destination, drawing with camera offsets, position setup from a string or vector,
 * and an avance step read per PlayerIndex.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Modos.portopiaModesinPagar
{
    public interface IPnj
    {
        string Nombre();
        Vector2 Posicion();
        Rectangle Colision();
        void Update(GameTime time, Vector2 destino);
        void Update(GameTime time);
        void dibujar(SpriteBatch pantalla, int camaraX, int camaraY);
        Rectangle posibleColision(Vector2 pos);
        void obtenerPosicion(string pos);
        void obtenerPosicion(Vector2 pos);
        void iniciar();
        Vector2 avance(PlayerIndex mando);
    }
}
