/*
 * Holds a fighter's animations keyed by name, built from "name|frames|config" entries, plus a
 * shadow and a corpse texture. One animation is active at a time: the update, drawing, size and
 * frame members all forward to it. cargarAnimacion switches the active animation and keeps the
 * frame position when the frame counts match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using AlneDor;
using Modos;

namespace Modos.ZalreLix
{
    class KombatienteSprite : IKekoKombate
    {
        private Texture2D sombra, cuerpo;
        private string animacionActual;
        private bool modificado = false;
        public int alto { get { return animaciones[animacionActual].alto; } }
        public int ancho { get { return animaciones[animacionActual].ancho; } }
        public Texture2D muerto { get { return cuerpo; } }
        private Dictionary<string, IAnimacion> animaciones2;
        public Dictionary<string,IAnimacion> animaciones{get{ return animaciones2; }set{animaciones2=value;}}
        public int frameActual{get{return animaciones[animacionActual].frameActual;}}
        public string AnimacionActiva { get { return animacionActual; } }
        public KombatienteSprite(ContentManager content, string[] listado, string nombre)
        {
            sombra = content.Load<Texture2D>("graficos/kekosDeBatalla/" + nombre + "/sombra");
            animaciones = new Dictionary<string, IAnimacion>();
            // Entry 0 is skipped. A config starting with "s" sets modificado, and its leading s
            // characters are trimmed before parsing; a repeated name makes Dictionary.Add throw.
            for (int a = 1; a < listado.Length; a++)
            {
                string[] s = listado[a].Split('|');
                int conf = 0;
                if (s[2].StartsWith("s"))
                    modificado = true;
                conf = int.Parse(s[2].TrimStart('s'));
                animaciones.Add(s[0], new AnimacionSprites(content, nombre,s[0],int.Parse(s[1]),conf));
            }
            cuerpo = content.Load<Texture2D>("graficos/kekosDeBatalla/" + nombre + "/cadaver");
            // Starts on the Nombre of the first animation the dictionary enumerates.
            animacionActual = animaciones.Values.ToArray<IAnimacion>()[0].Nombre;
        }

        public int updateFase1(GameTime time,int velocidad)
        {
            return animaciones[animacionActual].updateFase1(time, velocidad);
        }
        public void updateFase2(Vector2 position)
        {
            animaciones[animacionActual].updateFase2(position);
        }
        /// <summary>
        /// Switching between animations with the same frame count carries over the frame and its
        /// display time, so frame 5 of an 8-frame walk becomes frame 5 of an 8-frame run; otherwise
        /// the new animation restarts. Unknown names fall back to the first animation.
        /// </summary>
        public void cargarAnimacion(string animacion)
        {
            int num=animaciones[animacionActual].numFrames;
            int fr=frameActual;
            float mT=animaciones[animacionActual].mostrarTiempo;
            animacionActual = animacion;
            if (!animaciones.ContainsKey(animacion)) animacionActual = animaciones.Values.ToArray<IAnimacion>()[0].Nombre;
            if (animaciones[animacionActual].numFrames == num)
                animaciones[animacionActual].inicializar(fr,mT);
            else
                animaciones[animacionActual].inicializar();
        }
        public void dibujar(SpriteBatch pantalla,int camx,int camy,int Z)
        {
            // A positive Z selects the overload that also takes Z and the shadow texture.
            if (Z > 0) { animaciones[animacionActual].dibujar(pantalla,camx,camy,Z, sombra); }
            else animaciones[animacionActual].dibujar(pantalla,camx,camy);
        }
    }
}
