/*
 * Plays a one-shot sequence of textures taken from an AlmacenImagenes at a fixed point, with the
 * total duration split evenly over the frames. update moves the frame pointer on as time passes,
 * and dibujar stops drawing once the pointer is past the last frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using Modos;

namespace Modos.ZalreLix
{
    class AnimacionesGrandes
    {
        private enum posicion { ras, sobre, altura };
        private posicion posicionar;
        private float altura;
        private Texture2D[] secuencia;
        private int punteroDibujo;
        private float controltiempo;
        private float division;
        private Vector2 colocado;

        public AnimacionesGrandes(string[] data, float alturaEnergúmeno, Vector2 posicionamiento, int duracion,AlmacenImagenes imagenes)
        {
            // data holds the texture name prefix, the frame count and a placement name, which must
            // be ras, sobre or altura or Enum.Parse throws.
            int cant = int.Parse(data[1]);
            posicionar = (posicion)Enum.Parse(typeof(posicion), data[2]);
            altura = alturaEnergúmeno * 0.001f;
            secuencia = new Texture2D[cant];
            for (int i = 0; i < cant; i++)
            {
                secuencia[i] = imagenes.obtenerTextura(data[0]+(i+1).ToString());
            }
            colocado = posicionamiento;
            // Integer division gives the time per frame: a duration of 1000 over 3 frames gives
            // 333 ms. A frame count of 0 throws.
            division = duracion / cant;
        }

        public void update(GameTime time) {
            controltiempo += (float)time.ElapsedGameTime.TotalMilliseconds;
            if (controltiempo > division)
            {
                controltiempo = 0;
                punteroDibujo++;
            }
        }

        public void dibujar(SpriteBatch pantalla,int camx,int camy) {
            if (punteroDibujo < secuencia.Length)
            {
                // ras draws almost at the back, sobre at depth 1, and altura uses the given height
                // times 0.001, the same scale AnimacionSprites applies to Y.
                float altura=0.0001f;
                if (posicionar.Equals(posicion.sobre)) altura=1;
                if (posicionar.Equals(posicion.altura)) altura = this.altura;
                Texture2D dibujo = secuencia[punteroDibujo];
                pantalla.Draw(dibujo, new Vector2(colocado.X-dibujo.Width/2-camx, colocado.Y-dibujo.Height-camy), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, altura);
            }


        }
    }
}//fin namespace*/
