/*
 * Keeps a still corpse sprite and draws it shifted by a camera offset, at a depth taken from where
 * it lies.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Modos.bridanex;

namespace Modos.ZalreLix
{
    public struct Cadaver
    {
        private Texture2D cuerpo;

        private Vector2 posicion;

        private float altura;

        public Cadaver(Texture2D corpse, Vector2 position, float pequeñoajuste)
        {
            cuerpo = corpse;
            // The given point is the corpse's bottom, so subtracting the texture height gives the
            // draw corner.
            posicion = new Vector2(position.X, position.Y - cuerpo.Height);
            // The depth is Y times 0.001, as for live characters, and the adjustment separates
            // corpses lying at the same Y.
            altura = position.Y * 0.001f + pequeñoajuste;
        }

        public void dibujar(SpriteBatch pantalla,int camx, int camy)
        {
            pantalla.Draw(cuerpo, new Vector2(posicion.X - camx, posicion.Y - camy), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, altura);
        }
    }
}
