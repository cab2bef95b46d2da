/*
 * Follows one thrown combatant, the owner, and applies its collisions each frame while it is
 * alive. update first turns a pending bounce into an impact on the owner itself, then strikes each
 * other eligible combatant whose collision rectangle intersects the owner's, at most once per
 * combatant over this element's life, spawning a Golpe animation with a sound and lifting the
 * owner. The hit animations are advanced in the same call and drawn by Dibujar. update returns
 * false only while the owner exists, is alive and is still arrojado, and true otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.ZalreLix
{
    class Colision:IElemento
    {
        int id;
        public int dueño { get { return id; } }
        /// <summary>
        /// elevaciones is the lift given on each hit and drops by one per hit down to 2, so
        /// successive hits lift by 10, 9 and so on to 3, then 2 every time after that.
        /// </summary>
        tipoImpacto tipogolpe; int elevaciones = 10;
        /// <summary>
        /// IDs already struck, checked before each hit so a combatant is hit only once by this
        /// element.
        /// </summary>
        List<int> golpeados = new List<int>();
        List<Golpe> animacionesOstia = new List<Golpe>();

        public Colision(int ID)
        {
            this.id = ID;
        }

        public bool update(GameTime time, ref Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo,Rectangle area, AlmacenAudios sonidos)
        {
            if (!combatientes.ContainsKey(id))
            {
                return true;   
            }
            else if (combatientes.Keys.Contains(id)&&combatientes[id].vivo)
            {
                

                // A bounce is applied as an impact whose target and source are both the owner, and
                // rebotar is called right after it.
                if (!combatientes[id].rebotado.Equals("none"))
                {
                    combatientes[id].recibirImpacto(new Ataque("colision", "impacto", combatientes[id].aceleracion.ToString(), "0", "0", "0", "0", "none", "none", "none","none","180"), combatientes[id]);
                    combatientes[id].rebotar();
                }
                foreach (var item in combatientes.Values)
                {
                    // Skips combatants that cannot be thrown, were already hit, are the owner, are
                    // on the 'fantasma' side or are the owner's Perdonado.
                    if  (!item.imposibleArrojar && !golpeados.Contains(item.ID) &&item.ID!= id && item.bando != "fantasma"&&item.ID !=combatientes[id].Perdonado)
                    {                        
                        if (item.colision.Intersects(combatientes[id].colision))
                        {
                            item.recibirImpacto(new Ataque("colision", "impacto", combatientes[id].aceleracion.ToString(), "0", "0", "0", "0", "none", "none", "none","none","120"), combatientes[id]);
                            golpeados.Add(item.ID);
                            añadirAnimacion(item.ID, combatientes, sonidos);
                            combatientes[id].elevar(elevaciones);
                            if (elevaciones > 2) elevaciones--;
                        }
                    }
                }
                actualizarAnimaciones(time, combatientes);
                if (combatientes[id].arrojado) return false ;
                else return true;
            }
            else return true;
        }

        public void añadirAnimacion(int id1,Dictionary<int,IKombatiente>combatientes, AlmacenAudios sonidos)
        {
            Texture2D temp =null;
            switch (tipogolpe)
            {
                case tipoImpacto.nada:
                    break;
                case tipoImpacto.corte:
                    animacionesOstia.Add(new Golpe("cut", id1,id, combatientes));
                    sonidos.obtenerAudio("cut").Play(0.6f,0f,0f);
                    break;
                case tipoImpacto.impacto:
                    animacionesOstia.Add(new Golpe("hit", id1,id, combatientes));
                    sonidos.obtenerAudio("hit").Play(0.6f, 0f, 0f);
                    break;
                case tipoImpacto.perforacion:
                    animacionesOstia.Add(new Golpe("per", id1,id, combatientes));
                    sonidos.obtenerAudio("per").Play(0.6f, 0f, 0f);
                    break;
                case tipoImpacto.bloqueado:
                    animacionesOstia.Add(new Golpe("blank", id1,id, combatientes));
                    sonidos.obtenerAudio("blank").Play(0.6f, 0f, 0f);
                    combatientes[id].tish.Play();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Removes each Golpe whose update reports it finished and returns true once none remain.
        /// </summary>
        public bool actualizarAnimaciones(GameTime time, Dictionary<int, IKombatiente> combatientes)
        {
            List<int> borrar = new List<int>();
            for (int i = 0; i < animacionesOstia.Count; i++)
            {
                if (animacionesOstia[i].update(time, combatientes)) animacionesOstia.Remove(animacionesOstia[i]);
            }
            return animacionesOstia.Count == 0;
        }

        public void Dibujar(SpriteBatch Pantalla, AlmacenImagenes disparos, int camx, int camy)
        {
            if (animacionesOstia.Count > 0)
            {
                foreach (var item in animacionesOstia)
                    item.dibujar(Pantalla, disparos, camx, camy);
            }
        }
    }
}
