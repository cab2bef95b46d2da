/*
 * Shows a short hit effect as three frames whose textures are named by the effect prefix plus 1, 2
 * or 3, each held for about 100 ms. The first two constructors anchor it above a combatant's
 * collision rectangle, and update keeps moving it with that combatant while it exists; the third
 * places it once over a prop's rectangle and leaves it fixed. update returns true when the effect
 * has ended, which is when Colision removes it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.ZalreLix
{
    public class Golpe
    {
        string alpha;
        float controlTime;
        int frames;
        Vector2 posicion;
        Vector2 correcion;
        float altura;
        bool encared;
        int idBlanco;
        bool correcionPosicion;

        public Golpe(string efecto, int id1, int id2,Dictionary<int,IKombatiente>combatientes)
        {
            correcionPosicion = true;
            this.idBlanco = id1;
            int a = combatientes[id1].lanzarDado(40) - 20;
            int b = combatientes[id1].lanzarDado(40) - 20;

            correcion = new Vector2(0, 0);

            Rectangle r = combatientes[id1].colision;

            posicion = new Vector2(r.Center.X, r.Bottom - r.Height * 4);
            alpha = efecto;
            controlTime = 0;
            frames = 0;
            // Layer depth follows the target's vertical position: a Y of 400 gives 0.4001.
            altura = combatientes[id1].pos.Y * 0.001f + 0.0001f;
        }

        public Golpe(string efecto, int id1, Dictionary<int, IKombatiente> combatientes)
        {

            idBlanco = id1;
            correcionPosicion = true;

            Rectangle r = combatientes[id1].colision;

            correcion = Vector2.Zero;

            posicion = new Vector2(r.Center.X, r.Bottom - r.Height * 8);
            alpha = efecto;
            controlTime = 0;
            frames = 0;
            altura = combatientes[id1].pos.Y * 0.001f + 0.0001f;
        }

        public Golpe(string efecto, Rectangle atrezzopos, Dictionary<int, IKombatiente> combatientes)
        {
            correcionPosicion = false;
            Rectangle r = atrezzopos;

            correcion = Vector2.Zero;

            posicion = new Vector2(r.Center.X, r.Bottom - r.Height);
            alpha = efecto;
            controlTime = 0;
            frames = 0;
            altura = atrezzopos.Bottom * 0.001f + 0.0001f;
        }

        

        

        public bool update(GameTime time, Dictionary<int, IKombatiente> combatientes)
        {
            if (correcionPosicion && combatientes.ContainsKey(idBlanco))
            {
                Rectangle r = combatientes[idBlanco].colision;
                posicion = new Vector2(r.Center.X+correcion.X , r.Bottom - r.Height * 4-correcion.Y);
            }
            

            controlTime += (float)time.ElapsedGameTime.TotalMilliseconds;
            // Elapsed time beyond 100 ms is discarded at the reset rather than carried over, so
            // each frame lasts more than 100 ms.
            if (controlTime > 100)
            {
                frames++;
                controlTime = 0;
            }
            // frames 0, 1 and 2 map to textures 1, 2 and 3; update reports the end as soon as
            // frames becomes 3.
            if (frames > 2) return true;
            return false;
        }

        public void dibujar(SpriteBatch pantalla, AlmacenImagenes dibujos, int camx, int camy)
        {
            // Draws the texture centred on posicion, shifted by the camera offset.
            Texture2D actual = dibujos.obtenerTextura(alpha + (frames + 1).ToString());
            pantalla.Draw(actual, new Vector2(posicion.X - actual.Width / 2 - camx, (posicion.Y - actual.Height / 2) - camy), null, Color.White, 0f, Vector2.Zero, 1f, 
                SpriteEffects.None, altura);
        }
    }
}
