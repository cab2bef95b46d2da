using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.ZalreLix
{
    /// <summary>
    /// A melee blow with an attack of the owner's main weapon. It waits until the owner's animation
    /// passes the impact frame, then hits once every opposing fighter and piece of scenery in
    /// reach in front of the owner, and lives on until the hit animations end.
    /// Dome row (datos/peleas/Dome) of a melee action: name, then [0] index of the attack in the
    /// main weapon, [1] reach in pixels beyond the owner's hitbox (0 or less: the hitbox width),
    /// [2] animation frame after which the blow lands, [3] index in row 1 of datos/fichas/registro
    /// of the swing sound ("none" for silence), which ElementDome passes in as bang.
    /// </summary>
    class AtaqueCuerpoaCuerpo : IElemento
    {
        private int id;
        private string bando;
        private string sonido;
        private Ataque atak;
        private int alcance;
        private int frameGolpe;
        private bool golpeado;
        private List<Golpe> animacionesOstia = new List<Golpe>();

        public int dueño
        {
            get
            {
                return id;
            }
        }

        public AtaqueCuerpoaCuerpo(int ID, IKombatiente inicial, int[] datos, string bang)
        {
            id = ID;
            // A copy, so turning the push side below never changes the weapon's own attack.
            atak = new Ataque(inicial.ataquesArmaPrincipal()[datos[0]]);
            inicial.lanzarAtaque(atak); // El golpe cansa como cualquier otro ataque
            alcance = datos[1];
            frameGolpe = datos[2];
            bando = inicial.bando;
            sonido = bang;
        }

        /// <summary>
        /// Returns true when finished: the owner is gone, dead, thrown, or done or stunned before
        /// the impact frame (the blow is lost), or the blow landed and its animations ended.
        /// </summary>
        public bool update(GameTime time, ref Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo, Rectangle area, AlmacenAudios sonidos)
        {
            if (!golpeado)
            {
                if (!combatientes.ContainsKey(id)) return true;
                IKombatiente atacante = combatientes[id];
                if (!atacante.vivo || atacante.arrojado) return true;
                if (atacante.frameActual > frameGolpe)
                {
                    golpear(atacante, combatientes, atrezzo, sonidos);
                    golpeado = true;
                }
                // actuando is true once the action is over or the owner was stunned.
                else if (atacante.actuando) return true;
                return false;
            }
            return actualizarAnimaciones(time, combatientes);
        }

        public void Dibujar(SpriteBatch Pantalla, AlmacenImagenes disparos, int camX, int camY)
        {
            if (animacionesOstia.Count > 0)
            {
                foreach (Golpe g in animacionesOstia) g.dibujar(Pantalla, disparos, camX, camY);
            }
        }

        /// <summary>
        /// The reach box starts at the centre of the owner's hitbox and runs half its width plus
        /// the reach toward the facing side, as tall as the hitbox.
        /// </summary>
        private void golpear(IKombatiente atacante, Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo, AlmacenAudios sonidos)
        {
            if (sonido != null && !sonido.Equals("none")) sonidos.obtenerAudio(sonido).Play();
            Rectangle a = atacante.colision;
            int largo = alcance > 0 ? alcance : a.Width;
            string direccion = atacante.encarado;
            Rectangle zona;
            if (direccion.Equals("i"))
                zona = new Rectangle(a.Center.X - a.Width / 2 - largo, a.Y, a.Width / 2 + largo, a.Height);
            else
                zona = new Rectangle(a.Center.X, a.Y, a.Width / 2 + largo, a.Height);
            // Without a side of its own the blow pushes toward where the owner faces, away from it.
            if (atak.ladoimplicito == null || atak.ladoimplicito.Equals("none")) atak.ladoimplicito = direccion.Equals("i") ? "i" : "d";

            foreach (IKombatiente ikom in combatientes.Values)
            {
                // Skips its owner, its own side and "fantasma" fighters.
                if (ikom.ID != id && !ikom.bando.Equals(bando) && ikom.bando != "fantasma" && ikom.vivo)
                {
                    if (ikom.colision.Intersects(zona))
                    {
                        string defensa = ikom.recibirImpacto(atak, atacante);
                        añadirAnimacion(ikom.ID, defensa.Equals("def") ? tipoImpacto.bloqueado : atak.tipo, combatientes, sonidos);
                    }
                }
            }
            if (atrezzo != null)
            {
                foreach (Atrezzo t in atrezzo)
                {
                    if (!t.totalmenteDestruido && t.colision.Intersects(zona))
                    {
                        t.recibirImpacto(atak.daño);
                        añadirAnimacion(t.colision, combatientes, sonidos);
                    }
                }
            }
        }

        private bool actualizarAnimaciones(GameTime time, Dictionary<int, IKombatiente> combatientes)
        {
            for (int i = animacionesOstia.Count - 1; i >= 0; i--)
            {
                if (animacionesOstia[i].update(time, combatientes))
                    animacionesOstia.RemoveAt(i);
            }
            return animacionesOstia.Count == 0;
        }

        /// <summary>
        /// Effect and sound names per impact type, as Disparo uses them; nada has none.
        /// </summary>
        private static string efecto(tipoImpacto tipo)
        {
            switch (tipo)
            {
                case tipoImpacto.corte: return "cut";
                case tipoImpacto.impacto: return "hit";
                case tipoImpacto.perforacion: return "per";
                case tipoImpacto.energia: return "en";
                case tipoImpacto.bloqueado: return "blank";
                default: return null;
            }
        }

        /// <summary>
        /// A fighter hit restarts the owner's sound instance so impact sounds do not stack.
        /// </summary>
        private void añadirAnimacion(int blanco, tipoImpacto tipo, Dictionary<int, IKombatiente> combatientes, AlmacenAudios sonidos)
        {
            string nombre = efecto(tipo);
            if (nombre == null) return;
            animacionesOstia.Add(new Golpe(nombre, blanco, id, combatientes));
            if (combatientes[id].tish != null && combatientes[id].tish.State == SoundState.Playing) combatientes[id].tish.Stop();
            combatientes[id].tish = sonidos.obtenerAudio(nombre).CreateInstance();
            combatientes[id].tish.Play();
        }

        /// <summary>
        /// Scenery hits play at volume 0.4 and share no instance.
        /// </summary>
        private void añadirAnimacion(Rectangle atrezzopos, Dictionary<int, IKombatiente> combatientes, AlmacenAudios sonidos)
        {
            string nombre = efecto(atak.tipo);
            if (nombre == null) return;
            animacionesOstia.Add(new Golpe(nombre, atrezzopos, combatientes));
            sonidos.obtenerAudio(nombre).Play(0.4f, 0, 0);
        }
    }
}
