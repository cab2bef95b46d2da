/*
 * Contract for a game mode: update advances one frame using the shared DataBase and controller and
 * returns a string, terminado reports completion, and dibujar draws.
 */
using AlneDor;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;



namespace Modos
{
    public interface IModo
    {
        string update(GameTime time,DataBase data,PlayerIndex mando);
        bool terminado { get; }
        void dibujar(SpriteBatch pantalla);
    }
}
