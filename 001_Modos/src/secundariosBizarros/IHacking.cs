/*
 * Declares a contract that takes a cursor position and returns a string, exposes a Contraseña and
 * a Solucionado flag, and draws itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.secundariosBizarros
{
    public interface IHacking
    {

        string resolver(Vector2 cursor);
        string Contraseña{get;}
        bool Solucionado { get; }
        void dibujar(SpriteBatch Pantalla);
    }
}
