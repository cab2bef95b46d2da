/*
 * Declares an internal, assembly-only contract with a single update taking game time and a
 * DataBase.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;

namespace Modos.portopiaModesinPagar
{
    interface IPuedo
    {
        void update(GameTime time, DataBase data);
    }
}
