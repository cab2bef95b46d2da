/*
 * Draws a fighter built from separate body-part and weapon textures, each turned by its own entry
 * in rotaciones. Every part is placed relative to the right leg, which is anchored at posicion,
 * shifted by the camera and lifted by the height Z. The layer depth of each part comes from
 * posicion.Y, so fighters separate by vertical position, and small offsets fix the order of parts
 * within one fighter. Frame timing and size come from the animaciones dictionary, keyed by the
 * name in animacionActual. The constructor does not fill animaciones, so it must be assigned, and
 * cargarAnimacion called, before any update or size property is used.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using System.Linq;
using Modos.ZalreLix;
namespace Modos.despiece
{
    class MuñecoDespiezado : IKekoKombate
    {
        #region dibujos
        Texture2D sombra;
        Texture2D cuerpo;
        string animacionActual;
        bool modificado;
        bool right;
        Texture2D brazoI;
        Texture2D brazoD;
        Texture2D piernaD;
        Texture2D piernaI;
        Texture2D cabeza;
        Texture2D torso;
        Texture2D pelo;
        Texture2D hacha;
        Texture2D hachasec;
        Vector2 posicion;
        bool armado;
        /// <summary>
        /// Like ancho and frameActual, this reads the current animation, so it depends on
        /// cargarAnimacion having set a valid key.
        /// </summary>
        public int alto { get { return animaciones[animacionActual].alto; } }
        public int ancho { get { return animaciones[animacionActual].ancho; } }
        public Texture2D muerto { get { return cuerpo; } }

        /// <summary>
        /// Index use in dibujarKeko: 0 right leg, 1 torso, 2 left leg, 3 left arm, 4 right arm and
        /// both weapons, 5 head, 6 hair.
        /// </summary>
        float[] rotaciones = new float[7];
        float zoom = 1;
        Color tintado = Color.White;
        SpriteEffects encaramiento = SpriteEffects.None;




        public Dictionary<string, IAnimacion> animaciones { get; set; }
        public int frameActual { get { return animaciones[animacionActual].frameActual; } }
        public string AnimacionActiva { get { return animacionActual; } }
        #endregion
        #region contructoresDeKeko
        /// <summary>
        /// A default axe texture is loaded first. asignarDibujos replaces it when nombrePaquete has
        /// a seventh entry. armado starts true, so a weapon is drawn from the start.
        /// </summary>
        public MuñecoDespiezado(ContentManager content, string[] nombrePaquete, Vector2 posInicio)
        {
            hacha = content.Load<Texture2D>("graficos/hacha");
            this.asignarDibujos(content, nombrePaquete);
            this.posicion = posInicio;
            this.armado = true;
        }


        #endregion
        #region acciones
        /// <summary>
        /// Función que dibuja los keko.
        /// </summary>
        /// <param name="camx">Camara del eje X</param>
        /// <param name="camy">Camara del eje Y</param>
        void dibujarKeko(SpriteBatch Pantalla, int camx, int camy, int Z)
        {
            // With posicion (200,300), camx 50, camy 0, Z 0 and a 20×40 right leg, the leg is
            // placed at (140,260). The torso, left leg, arms, head and hair then follow from that
            // point by fixed offsets.
            Vector2 piernaDposition = new Vector2((posicion.X - piernaD.Width / 2) - camx, (posicion.Y - piernaD.Height) - camy - Z);
            Vector2 torsoposition = new Vector2((piernaDposition.X - piernaD.Width / 2 + torso.Width / 2), (piernaDposition.Y + 15));
            Vector2 piernaIposition = new Vector2((torsoposition.X + piernaI.Width / 3), (torsoposition.Y - 15));
            Vector2 BrazoIposition = new Vector2((torsoposition.X + torso.Width / 2 - 10), (torsoposition.Y - torso.Height + 10));
            Vector2 BrazoDposition = new Vector2((torsoposition.X - torso.Width / 2 + 10), (torsoposition.Y - torso.Height + 10));
            Vector2 Armaposiction = new Vector2(BrazoDposition.X, BrazoDposition.Y);
            Vector2 Seca = new Vector2(BrazoIposition.X, BrazoIposition.Y);

            Vector2 caberaposition = new Vector2(torsoposition.X, torsoposition.Y - torso.Height + 10);
            Vector2 peloposition = new Vector2(caberaposition.X + cabeza.Width / 2, caberaposition.Y - cabeza.Height);
            // At Y = 300 the torso depth is 0.03. The right arm is +0.00003 and the left arm
            // −0.00003 from it, so parts of one fighter keep their relative order.
            Pantalla.Draw(piernaD, piernaDposition, null, tintado, rotaciones[0], new Vector2(piernaD.Width / 2, 10), zoom, encaramiento, posicion.Y * 0.0001F - 0.00001F);
            Pantalla.Draw(torso, torsoposition, null, tintado, rotaciones[1], new Vector2(torso.Width / 2, torso.Height), zoom, encaramiento, posicion.Y * 0.0001F);
            Pantalla.Draw(piernaI, piernaIposition, null, tintado, rotaciones[2], new Vector2(piernaI.Width / 2, 0), zoom, encaramiento, posicion.Y * 0.0001F - 0.00002F);
            Pantalla.Draw(brazoI, BrazoIposition, null, tintado, rotaciones[3], new Vector2(brazoI.Width / 2, 10), zoom, encaramiento, posicion.Y * 0.0001F - 0.00003F);
            Pantalla.Draw(brazoD, BrazoDposition, null, tintado, rotaciones[4], new Vector2(brazoD.Width / 2, 10), zoom, encaramiento, posicion.Y * 0.0001F + 0.00003F);

            // Each weapon is drawn only while armado is true and its texture is loaded. It uses
            // the right arm's rotation, so it swings with that arm.
            if (hacha != null && armado == true) Pantalla.Draw(hacha, new Vector2(Armaposiction.X, Armaposiction.Y), null, tintado, rotaciones[4], new Vector2(brazoD.Width / 2 + 20, (brazoD.Height * -1) + hacha.Height), zoom, encaramiento, posicion.Y * 0.0001F + 0.00002F);
            if (hachasec != null && armado == true) Pantalla.Draw(hachasec, new Vector2(Seca.X, Seca.Y), null, tintado, rotaciones[4], new Vector2(brazoI.Width / 2 + 20, (brazoI.Height * -1) + hacha.Height), zoom, encaramiento, posicion.Y * 0.0001F + 0.00002F);
            Pantalla.Draw(cabeza, caberaposition, null, tintado, rotaciones[5], new Vector2(cabeza.Width / 2, cabeza.Height), zoom, encaramiento, posicion.Y * 0.0001F - 0.00002F);
            Pantalla.Draw(pelo, peloposition, null, tintado, rotaciones[6], new Vector2(pelo.Width, 0), zoom, encaramiento, posicion.Y * 0.0001F - 0.00001F);
        }

        public void dibujar(SpriteBatch Pantalla, int camx, int camy, int Z)
        {
            dibujarKeko(Pantalla, camx, camy, Z);
            // The shadow is drawn only when the fighter is off the ground (Z > 0).
            if (Z > 0) dibujarSombra(posicion, Pantalla, camx, camy, Z);
        }


        /// <summary>
        /// Indexes used: 0 arm set, 1 leg set, 2 torso, 3 head and hair folder, 5 corpse, optional
        /// 6 main weapon and 7 secondary weapon. Index 4 is not read here, but the array needs at
        /// least six entries.
        /// </summary>
        private void asignarDibujos(ContentManager content, string[] nombrePaquete)
        {
            brazoI = content.Load<Texture2D>("graficos/equipo/" + nombrePaquete[0] + "/brazoI");
            brazoD = content.Load<Texture2D>("graficos/equipo/" + nombrePaquete[0] + "/brazoD");
            piernaI = content.Load<Texture2D>("graficos/equipo/" + nombrePaquete[1] + "/piernaI");
            piernaD = content.Load<Texture2D>("graficos/equipo/" + nombrePaquete[1] + "/piernaD");
            torso = content.Load<Texture2D>("graficos/equipo/" + nombrePaquete[2] + "/torso");
            cabeza = content.Load<Texture2D>("graficos/cabezas/" + nombrePaquete[3] + "/cabeza");
            pelo = content.Load<Texture2D>("graficos/cabezas/" + nombrePaquete[3] + "/pelo");
            cuerpo = content.Load<Texture2D>("graficos/cadaveres/" + nombrePaquete[5]);
            sombra = content.Load<Texture2D>("graficos/fx/sombra");
            if (nombrePaquete.Length > 6) hacha = content.Load<Texture2D>("graficos/armas/" + nombrePaquete[6]);
            if (nombrePaquete.Length > 7) hachasec = content.Load<Texture2D>("graficos/armas/" + nombrePaquete[7]);
        }



        public int updateFase1(GameTime time, int velocidad)
        {
            // Advances the current animation and returns whatever value it reports.
            return animaciones[animacionActual].updateFase1(time,velocidad);

            
        }
        public void updateFase2(Vector2 position)
        {
            animaciones[animacionActual].updateFase2(position);
        }

        public void cargarAnimacion(string animacion)
        {
            animacionActual = animacion;
            // An unknown name falls back to the first animation the dictionary enumerates. With an
            // empty dictionary, indexing [0] throws. inicializar restarts the chosen animation
            // each call.
            if (!animaciones.ContainsKey(animacion)) animacionActual = animaciones.Values.ToArray()[0].Nombre;
            animaciones[animacionActual].inicializar();
        }







        #endregion
        #region feffectesh
        private void dibujarSombra(Vector2 posicionDibujo, SpriteBatch pantalla, int camx, int camy, int Z)
        {
            // The shadow grows with height: Z = 10 gives a scale of 0.25 + 0.2 = 0.45. It reaches
            // the cap of 1 from Z = 38. It is drawn at ground level, not raised by Z.
            float zoomer = 0.25F;
            zoomer += Z * 0.02F;
            if (zoomer > 1) zoomer = 1;
            Vector2 posicion0 = new Vector2((posicionDibujo.X - camx), (posicionDibujo.Y - Z) - camy);
            pantalla.Draw(sombra, new Vector2((posicionDibujo.X - camx), (posicionDibujo.Y) - camy), null, Color.White, 0, new Vector2(sombra.Width / 2, sombra.Height), zoomer, SpriteEffects.None, (posicionDibujo.Y * 0.001F) + 0.0001F);
        }
        #endregion
    }
}
