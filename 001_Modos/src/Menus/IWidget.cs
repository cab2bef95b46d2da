/*
 * Declares a widget contract whose update takes game time, a DataBase and a bool array and returns
 * a string, plus drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;

namespace Modos.Menus
{
    public interface  IWidget
    {
        string update(GameTime time, DataBase data, bool[] dir);
        void dibujar(SpriteBatch pantalla);
    }
}
