/*
 * Declares the menu element contract: setup from a DataBase and a coordinate string array, an
 * update taking game time that returns a string, and drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;

namespace Modos.Menus
{
    public interface  IElementoMenu
    {
        string update(GameTime time, DataBase Data, string[] cord);
        void dibujar(SpriteBatch Pantalla);
        void inicializar(DataBase Data, string[] cord);
    }
}
