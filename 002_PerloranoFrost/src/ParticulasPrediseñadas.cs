using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using X2DPE;
using X2DPE.Helpers;

namespace Perlora_noFrost
{
    /// <summary>
    /// The emitters of the weather effects, by name: "lluvia" and "tormenta" fall from the top edge
    /// (GestionClima.updateRain moves them across the width every frame), "nieve" drifts down
    /// slowly (updateNieve re-rolls its speed and direction), and any other name is a small burst
    /// spreading out from its origin.
    /// </summary>
    public static class ParticulasPrediseñadas
    {
        public static Emitter devuelveEfecto(Texture2D[] dibujos, Vector2 origen, String particle)
        {
            Emitter efecto = new Emitter();
            efecto.TextureList = dibujos;
            efecto.Position = origen;
            switch (particle)
            {
                case "lluvia":
                    efecto.ParticlesPerSecond = 150;
                    efecto.ParticleSpeed = new RandomMinMax(12, 16);
                    efecto.ParticleDirection = new RandomMinMax(175, 185);
                    efecto.ParticleLifeTime = new RandomMinMax(900, 1200);
                    break;
                case "tormenta":
                    efecto.ParticlesPerSecond = 350;
                    efecto.ParticleSpeed = new RandomMinMax(16, 22);
                    efecto.ParticleDirection = new RandomMinMax(195, 205);
                    efecto.ParticleLifeTime = new RandomMinMax(700, 900);
                    break;
                case "nieve":
                    efecto.ParticlesPerSecond = 40;
                    efecto.ParticleSpeed = new RandomMinMax(2, 3);
                    efecto.ParticleDirection = new RandomMinMax(150, 190);
                    efecto.ParticleLifeTime = new RandomMinMax(5000, 7000);
                    efecto.ParticleScale = new RandomMinMax(0.5f, 1f);
                    break;
                default:
                    efecto.ParticlesPerSecond = 30;
                    efecto.ParticleSpeed = new RandomMinMax(1, 3);
                    efecto.ParticleDirection = new RandomMinMax(0, 360);
                    efecto.ParticleLifeTime = new RandomMinMax(1000, 2000);
                    break;
            }
            return efecto;
        }
    }
}
