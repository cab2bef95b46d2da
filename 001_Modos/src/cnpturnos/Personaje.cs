/*
 * Declares a stateless character class whose only member is an empty constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;

namespace Modos.cnpturnos
{
    public class Personaje
    {
        public Personaje()
        {

        }
    }
}
