/*
 * Kills the given fighter as soon as the element is created; afterwards it only returns true from
 * update, draws nothing and reports owner 0.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.ZalreLix
{
    class suicidio : IElemento
    {
        public int dueño
        {
            get { return 0; }
        }
        public suicidio(IKombatiente inicial)
        {
            inicial.morir();
        }
        public bool update(GameTime time, ref Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo, Rectangle area, AlmacenAudios sonidos)
        {
            return true;
        }
        public void Dibujar(SpriteBatch Pantalla, AlmacenImagenes disparos, int camx, int camy)
        {}
        
    }
}
