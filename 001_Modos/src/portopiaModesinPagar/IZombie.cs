/*
 * Declares an internal contract for objects that report an ID, collision and event flags, a
 * collision rectangle and its defining points, answer a string for a rectangle and language,
 * update per controller against hero rectangles, and draw themselves.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;

namespace Modos.portopiaModesinPagar
{
    interface IZombie
    {
        int ID { get; }
        bool colisionador { get; }
        bool colisionable { get; }
        bool lanzadorEvento { get; }
        bool receptorEvento { get; }
        Rectangle rectangleColision { get; }
        Vector2[] puntosDefinicionColision { get; }
        string Dentro(Rectangle posicion, string idioma);
        void Update(PlayerIndex mando, GameTime time, Rectangle[] heroesColision, Boolean Admited);
        void Dibujar(SpriteBatch Pantalla);
        /// <summary>
        /// Receives both Cosa and IZombie arrays, so an implementation can act on other objects of
        /// its own kind.
        /// </summary>
        void ejecutarAccion(Cosa[] cosas, IZombie[] zombis);
    }
}
