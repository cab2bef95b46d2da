/*
 * Draws a jointed figure built from separate body-part textures, loaded from one graphics package,
 * plus a shared axe. The figure is animated by changing per-part rotations. update swings the two
 * legs against each other and spins the arms. dibujar places each part relative to the right leg,
 * offset by the camera, with a layer depth based on the figure's Y position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Modos._2DGame
{
    public class MunecoDespiezao
    {
        Texture2D brazoI, brazoD, piernaD, piernaI, cabeza, torso, pelo, hacha;
        bool right = false;
        Vector2 posicion;
        /// <summary>
        /// Rotation in radians for each part: 0 right leg, 1 torso, 2 left leg, 3 left arm, 4 right
        /// arm and axe, 5 head, 6 hair.
        /// </summary>
        float[] rotaciones = new float[7];

        float zoom = 1;
        Color tintado = Color.White;
        SpriteEffects encaramiento = SpriteEffects.None;
        public MunecoDespiezao(ContentManager content,String nombrePaquete,Vector2 posInicio)
        {
            hacha = content.Load<Texture2D>("graficos/hacha");
            asignarDibujos(content,nombrePaquete);
            posicion = posInicio; 
        }
        public void dibujar(SpriteBatch Pantalla, int camx, int camy, int Z) {
            dibujarKeko(Pantalla, camx, camy, Z);
            // The shadow pass is only called when Z is above zero, and its body draws nothing.
            if(Z>0)
            dibujarSombra(Pantalla, camx, camy, Z);
        }
        private void asignarDibujos(ContentManager content, String nombrePaquete)
        {
            brazoI = content.Load<Texture2D>("graficos/" + nombrePaquete + "/brazoI");
            brazoD = content.Load<Texture2D>("graficos/" + nombrePaquete + "/brazoD");
            piernaI = content.Load<Texture2D>("graficos/" + nombrePaquete +  "/piernaI");
            piernaD = content.Load<Texture2D>("graficos/" + nombrePaquete +  "/piernaD");
            torso = content.Load<Texture2D>("graficos/" + nombrePaquete +  "/torso");
            cabeza = content.Load<Texture2D>("graficos/" + nombrePaquete + "/cabeza");
            pelo = content.Load<Texture2D>("graficos/" + nombrePaquete + "/pelo");
        }
        private void dibujarKeko(SpriteBatch Pantalla, int camx, int camy, int Z)
        {
            // Each part's depth is Y times 0.0001 plus a small offset, from +0.00003 for the right
            // arm down to -0.00003 for the left arm, so the parts keep one stacking order; at Y =
            // 600 the torso gets 0.06. Figures one pixel apart differ by 0.0001, more than the
            // 0.00006 spread, so their parts do not interleave.
            Vector2 pD = new Vector2(posicion.X - piernaD.Width / 2-camx, posicion.Y - piernaD.Height-camy); //Aquí está la pierna derecha.
            Pantalla.Draw(piernaD, pD,null,tintado, rotaciones[0], new Vector2(piernaD.Width / 2, 10), zoom, encaramiento, (posicion.Y*0.0001f)-0.00001f);
            // The torso is placed from the right leg's corner, and the left leg, arms and head
            // from the torso, so changing posicion moves the whole figure together.
            Vector2 t = new Vector2(pD.X - piernaD.Width / 2 + torso.Width / 2, pD.Y + 15); //Torso
            Pantalla.Draw(torso, t, null, tintado, rotaciones[1], new Vector2(torso.Width / 2, torso.Height), zoom, encaramiento,posicion.Y*0.0001f);
            Vector2 pI = new Vector2(t.X + piernaI.Width / 3, t.Y - 15);
            Pantalla.Draw(piernaI, pI, null, tintado, rotaciones[2], new Vector2(piernaI.Width / 2, 0), zoom, encaramiento, (posicion.Y * 0.0001f) - 0.00002f);
            Vector2 bI = new Vector2(t.X + torso.Width / 2 - 10, t.Y - torso.Height + 10);
            Pantalla.Draw(brazoI, bI, null, tintado, rotaciones[3], new Vector2(brazoI.Width / 2, 10), zoom, encaramiento, (posicion.Y * 0.0001f) - 0.00003f);

            Vector2 bD = new Vector2(t.X - torso.Width / 2 + 10, t.Y - torso.Height + 10);
            Pantalla.Draw(brazoD, bD, null, tintado, rotaciones[4], new Vector2(brazoD.Width / 2, 10), zoom, encaramiento, (posicion.Y * 0.0001f) + 0.00003f);
            // The axe shares the right arm's position and rotation so it turns with that arm.
            Pantalla.Draw(hacha,new Vector2(bD.X,bD.Y),null,tintado, rotaciones[4], new Vector2(brazoD.Width / 2+20, brazoD.Height*-1+hacha.Height), zoom, encaramiento, (posicion.Y * 0.0001f) + 0.00002f);
            Vector2 cb = new Vector2(t.X, t.Y - torso.Height + 10);//cabeza
            Pantalla.Draw(cabeza, cb, null, tintado, rotaciones[5], new Vector2(cabeza.Width / 2, cabeza.Height), zoom, encaramiento, (posicion.Y * 0.0001f) - 0.00002f);
            Vector2 pl = new Vector2(cb.X + cabeza.Width / 2, cb.Y - cabeza.Height);
            Pantalla.Draw(pelo, pl, null, tintado, rotaciones[6], new Vector2(pelo.Width, 0), zoom, encaramiento, (posicion.Y * 0.0001f) - 0.00001f);
        }
        public void update(GameTime time) {
            // The legs step 0.01 rad per call in opposite directions and reverse once the right
            // leg passes ±0.3; starting from 0, it takes 31 calls downward before the first turn.
            // The steps are per call, not scaled by elapsed time.
            if (right)
            {
                rotaciones[0] += 0.01f;
                rotaciones[2] -= 0.01f;
                if (rotaciones[0] > (0.3f)) right = false;
            }
            else{
                rotaciones[0] -= 0.01f;
                rotaciones[2] += 0.01f;
                if (rotaciones[0] < (-0.3f)) right = true;
            }
            // The arms keep turning in opposite directions by 0.03 rad each call, with no limit.
            rotaciones[3] += 0.03f;
            rotaciones[4] -= 0.03f;
        }

        private void dibujarSombra(SpriteBatch pantalla, int camx, int camy, int Z)
        {
            
        }

    }
}
