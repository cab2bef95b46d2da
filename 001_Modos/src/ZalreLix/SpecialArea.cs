/*
 * Runs an area attack centered on its owner, frame by frame: four boxes, a short and a long one on
 * each side, damage other combatants and props, start hit effects and play sounds. The constructor
 * reads box sizes, damage types, damage, duration and optional large animations from an int array.
 * Each call to update moves the boxes to the owner's current position, applies hits, advances
 * effects and returns true once the area is over. A hit combatant is remembered for 600 ms so it
 * is not hit every frame, while a prop is hit at most once for the area's whole life.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Modos.ZalreLix;
using Modos;

namespace Modos.ZalreLix
{
    class SpecialArea : IElemento
    {
        bool sonidorealizado;
        bool siguepersonaje;
        /// <summary>
        /// Holds prop rectangles by value and is never cleared, so a prop is hit once for the
        /// area's whole life.
        /// </summary>
        List<Rectangle> coberturasGolpiadas = new List<Rectangle>();
        tipoImpacto tipogolpe;
        Ataque atak1i, atak2i, atak1d, atak2d;
        bool aunAnimado = false;
        Vector2 origen;
        Vector2 areacorta;
        Vector2 areaLarga;
        float duracion;
        float cuenta;
        string perdonaBando;
        int id;
        string sonido;
        IKombatiente clon;
        /// <summary>
        /// golpeados and volverOstia are kept in step: each hit adds a combatant ID and a 0 ms
        /// timer at the same index, and both entries are removed together.
        /// </summary>
        List<int> golpeados = new List<int>();
        List<Golpe> animacionesOstia = new List<Golpe>();
        List<AnimacionesGrandes> bigs = new List<AnimacionesGrandes>();
        List<float> volverOstia = new List<float>();
        public int dueño { get { return id; } }

        public SpecialArea(IKombatiente inicial, int[] init, AlmacenImagenes imagenes, string[][] galeria, string bang)
        {
            id = inicial.ID;
            clon = inicial;
            // init[2] and init[6] index into this array, so a value outside 0 to 3 throws
            // IndexOutOfRangeException.
            string[] tipo = new string[] { "impacto", "corte", "perforacion", "energia" };
            areacorta = new Vector2(init[0], init[1]);
            // init layout: [0] and [1] are the short box's width and height, [2] its damage type,
            // [3] its damage; [4] to [7] hold the same for the long box; [8] is the fourth
            // argument of all four attacks. The "d" attacks serve the right-hand boxes and the "i"
            // attacks the left ones, and they differ only in that last argument.
            atak1d = new Ataque("area", tipo[init[2]], init[3].ToString(), init[8].ToString(), "0", "0", "0", "none", "none", "none", "none", "180", "d");
            areaLarga = new Vector2(init[4], init[5]);
            atak2d = new Ataque("area", tipo[init[6]], init[7].ToString(), init[8].ToString(), "0", "0", "0", "none", "none", "none", "none", "180", "d");
            atak1i = new Ataque("area", tipo[init[2]], init[3].ToString(), init[8].ToString(), "0", "0", "0", "none", "none", "none", "none", "180", "i");
            atak2i = new Ataque("area", tipo[init[6]], init[7].ToString(), init[8].ToString(), "0", "0", "0", "none", "none", "none", "none", "180", "i");
            // Duration is in milliseconds, because update compares it with cuenta, the sum of
            // elapsed milliseconds. A negative value makes the area follow its owner with no time
            // limit.
            duracion = init[9];
            if (duracion < 0)
                siguepersonaje = true;
            else
                siguepersonaje = false;
            // With init[11] equal to 1, every combatant on the owner's side is spared. Otherwise
            // update skips only the owner and the "fantasma" side.
            if (init[11] == 1)
                perdonaBando = inicial.bando;
            else
                perdonaBando = "none";
            sonido = bang;
            // Entries from index 12 onward are row indexes into galeria, each making one large
            // animation at the owner's position. For example, an init of length 14 adds
            // galeria[init[12]] and galeria[init[13]].
            if (init.Length > 12)
            {
                for (int i = 12; i < init.Length; i++)
                    bigs.Add(new AnimacionesGrandes(galeria[init[i]], inicial.pos.Y, inicial.pos, (int)duracion, imagenes));
            }
            inicial.imposibleArrojar = true;
        }

        public bool update(GameTime time, ref Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo, Rectangle area, AlmacenAudios sonidos)
        {
            // Expires hit memory: once a timer passes 600 ms, that combatant can be hit again.
            for (int i = 0; i < volverOstia.Count; i++)
            {
                volverOstia[i] += (float)time.ElapsedGameTime.TotalMilliseconds;
                if(volverOstia[i] > 600)
                {
                    golpeados.RemoveAt(i);
                    volverOstia.RemoveAt(i);
                }
            }

            // The sound plays on the first update only, and "none" turns it off.
            if (!sonidorealizado && !sonido.Equals("none"))
            {
                sonidos.obtenerAudio(sonido).Play();
                sonidorealizado = true;
            }
            cuenta += (float)time.ElapsedGameTime.TotalMilliseconds;
            // A following area ignores cuenta and runs until the owner checks at the end of this
            // block end it.
            if (cuenta < duracion || siguepersonaje)
            {
                // The boxes are rebuilt each frame from the owner's current position, so they move
                // with it. For example, an owner at (100,200) with areacorta (50,40) gives arepa1
                // = (50,180,50,40) and arepa2 = (100,180,50,40).
                origen = clon.pos;
                Rectangle arepa1 = new Rectangle((int)origen.X - (int)areacorta.X, (int)origen.Y - (int)areacorta.Y / 2, (int)areacorta.X, (int)areacorta.Y);
                Rectangle arepa2 = new Rectangle((int)origen.X , (int)origen.Y - (int)areacorta.Y / 2, (int)areacorta.X, (int)areacorta.Y);
                // The left long box sits beyond the short one. The right long box starts at
                // origen.X + areacorta.X, so it sits just beyond the right short box.
                Rectangle arepaL1 = new Rectangle((int)origen.X - ((int)areaLarga.X + (int)areacorta.X), (int)origen.Y - (int)areaLarga.Y / 2, (int)areaLarga.X, (int)areaLarga.Y);
                Rectangle arepaL2 = new Rectangle((int)origen.X + (int)areacorta.X, (int)origen.Y - (int)areaLarga.Y / 2, (int)areaLarga.X, (int)areaLarga.Y);
                foreach (IKombatiente lu in combatientes.Values)
                {
                    bool aqui = true;
                    if (!perdonaBando.Equals("none"))
                        aqui = !lu.bando.Equals(perdonaBando);
                    // Skips the owner, the "fantasma" side, spared allies and anyone still in hit
                    // memory.
                    if ((aqui && !lu.ID.Equals(id) && lu.bando != "fantasma") && !golpeados.Contains(lu.ID))
                    {
                        // The hit-memory test runs once before all four boxes, so a combatant
                        // touching a short and a long box in one frame is hit by both and listed
                        // twice.
                        string defendido = "none";
                        if (lu.colision.Intersects(arepa2))
                        {
                            // The last argument is the distance from the target's X to the box's
                            // outer edge. For example, origen.X 100, areacorta.X 50 and target X
                            // 130 give 150 - 130 = 20. The left boxes measure from their left edge
                            // to the target instead.
                            defendido = lu.recibirImpactoArea(atak1d, clon, (int)(arepa2.Right - lu.pos.X));
                            golpeados.Add(lu.ID);
                            volverOstia.Add(0);
                            // tipogolpe picks the effect that añadirAnimacion adds. A "def" answer
                            // turns it into bloqueado before the effect is added, and no other
                            // line in this class assigns it.
                            if (defendido.Equals("def"))
                                tipogolpe = tipoImpacto.bloqueado;
                            añadirAnimacion(lu.ID, combatientes, sonidos);
                        }
                        if (lu.colision.Intersects(arepaL2))
                        {
                            defendido = lu.recibirImpactoArea(atak2d, clon, (int)(arepaL2.Right - lu.pos.X));
                            golpeados.Add(lu.ID);
                            volverOstia.Add(0);
                            if (defendido.Equals("def"))
                                tipogolpe = tipoImpacto.bloqueado;
                            añadirAnimacion(lu.ID, combatientes, sonidos);
                        }
                        if (lu.colision.Intersects(arepa1))
                        {
                            defendido = lu.recibirImpactoArea(atak1i, clon, (int)(lu.pos.X - arepa1.Left));
                            golpeados.Add(lu.ID);
                            volverOstia.Add(0);
                            if (defendido.Equals("def"))
                                tipogolpe = tipoImpacto.bloqueado;
                            añadirAnimacion(lu.ID, combatientes, sonidos);
                        }
                        if (lu.colision.Intersects(arepaL1))
                        {
                            defendido = lu.recibirImpactoArea(atak2i, clon, (int)(lu.pos.X - arepaL1.Left));
                            golpeados.Add(lu.ID);
                            volverOstia.Add(0);
                            if (defendido.Equals("def"))
                                tipogolpe = tipoImpacto.bloqueado;
                            añadirAnimacion(lu.ID, combatientes, sonidos);
                        }
                    }
                }
                // Props take the attack's daño value directly. Destroyed props are skipped, and
                // checking coberturasGolpiadas before each box keeps one prop from being hit by
                // two boxes.
                foreach (Atrezzo arep in atrezzo)
                {
                    if(arep.colision.Intersects(arepa2) && !coberturasGolpiadas.Contains(arep.colision))
                    {
                        if (!arep.totalmenteDestruido)
                        {
                            añadirAnimacion(arep.colision, combatientes, sonidos);
                            arep.recibirImpacto(atak1d.daño);
                            coberturasGolpiadas.Add(arep.colision);
                        }
                    }
                    if (arep.colision.Intersects(arepaL2) && !coberturasGolpiadas.Contains(arep.colision))
                    {
                        if (!arep.totalmenteDestruido)
                        {
                            añadirAnimacion(arep.colision, combatientes, sonidos);
                            arep.recibirImpacto(atak2d.daño);
                            coberturasGolpiadas.Add(arep.colision);
                        }
                    }
                    if (arep.colision.Intersects(arepa1) && !coberturasGolpiadas.Contains(arep.colision))
                    {
                        if (!arep.totalmenteDestruido)
                        {
                            añadirAnimacion(arep.colision, combatientes, sonidos);
                            arep.recibirImpacto(atak1i.daño);
                            coberturasGolpiadas.Add(arep.colision);
                        }
                    }
                    if (arep.colision.Intersects(arepaL1) && !coberturasGolpiadas.Contains(arep.colision))
                    {
                        if (!arep.totalmenteDestruido)
                        {
                            añadirAnimacion(arep.colision, combatientes, sonidos);
                            arep.recibirImpacto(atak2i.daño);
                            coberturasGolpiadas.Add(arep.colision);
                        }
                    }
                }
                // The large animations advance only while the area is active.
                if (bigs.Count > 0)
                {
                    foreach (AnimacionesGrandes buk in bigs)
                        buk.update(time);
                }
                actualizarAnimaciones(time, combatientes);
                // A return of true means the area is over. A following area ends when its owner is
                // missing from the dictionary, dead or actuando, and continues (false) while the
                // owner is alive and idle. A timed area returns false until its time runs out.
                if (siguepersonaje)
                    if (combatientes.ContainsKey(id))
                        if (!combatientes[id].vivo)
                        {
                            if (combatientes.ContainsKey(id))
                                combatientes[id].imposibleArrojar = true;
                            return true;
                        }
                        else if (combatientes[id].actuando)
                        {
                            if (combatientes.ContainsKey(id))
                                combatientes[id].imposibleArrojar = true;
                            return true;
                        }
                        else
                            return false;
                    else
                    {
                        if (combatientes.ContainsKey(id))
                            combatientes[id].imposibleArrojar = true;
                        return true;
                    }
                else
                {
                    if (combatientes.ContainsKey(id))
                        combatientes[id].imposibleArrojar = true;
                    return false;
                }
            }
            else
            {
                // Time has run out: for example, a duracion of 500 ends on the first update that
                // brings cuenta to 500 ms or more.
                if (combatientes.ContainsKey(id))
                    combatientes[id].imposibleArrojar = true;
                return true;
            }
        }

        /// <summary>
        /// Draws only the hit effects and large animations, offset by the camera; the boxes
        /// themselves are not drawn.
        /// </summary>
        public void Dibujar(SpriteBatch Pantalla, AlmacenImagenes disparos, int camx, int camy)
        {
            if (animacionesOstia.Count > 0)
            {
                foreach (Golpe gol in animacionesOstia)
                    gol.dibujar(Pantalla, disparos, camx, camy);
            }
            if (bigs.Count > 0)
            {
                foreach (AnimacionesGrandes buk in bigs)
                    buk.dibujar(Pantalla, camx, camy);
            }
        }

        /// <summary>
        /// A Golpe whose update returns true is finished and removed. The method returns true when
        /// no effects remain.
        /// </summary>
        public bool actualizarAnimaciones(GameTime time, Dictionary<int, IKombatiente> combatientes)
        {
            for (int i = 0; i < animacionesOstia.Count; i++)
                if (animacionesOstia[i].update(time, combatientes))
                    animacionesOstia.Remove(animacionesOstia[i]);
            return animacionesOstia.Count == 0;
        }

        /// <summary>
        /// The effect tracks the hit combatant by ID and also gets the owner's ID. tipoImpacto.nada
        /// adds nothing and stays silent. Every other case plays the sound of the same name at
        /// volume 0.7, with pitch and pan 0.
        /// </summary>
        public void añadirAnimacion(int id1, Dictionary<int, IKombatiente> combatientes, AlmacenAudios sonidos)
        {
            switch (tipogolpe)
            {
                case tipoImpacto.nada:
                    break;
                case tipoImpacto.corte:
                    animacionesOstia.Add(new Golpe("cut", id1, id, combatientes));
                    sonidos.obtenerAudio("cut").Play(0.7f, 0, 0);
                    break;
                case tipoImpacto.impacto:
                    animacionesOstia.Add(new Golpe("hit", id1, id, combatientes));
                    sonidos.obtenerAudio("hit").Play(0.7f, 0, 0);
                    break;
                case tipoImpacto.perforacion:
                    animacionesOstia.Add(new Golpe("per", id1, id, combatientes));
                    sonidos.obtenerAudio("per").Play(0.7f, 0, 0);
                    break;
                case tipoImpacto.energia:
                    animacionesOstia.Add(new Golpe("en", id1, id, combatientes));
                    sonidos.obtenerAudio("en").Play(0.7f, 0, 0);
                    break;
                case tipoImpacto.bloqueado:
                    animacionesOstia.Add(new Golpe("blank", id1, id, combatientes));
                    sonidos.obtenerAudio("blank").Play(0.7f, 0, 0);
                    break;
            }
        }

        /// <summary>
        /// Same mapping as the combatant overload, but the effect sits at the prop's rectangle and
        /// gets no combatant or owner ID.
        /// </summary>
        public void añadirAnimacion(Rectangle atrezzopos, Dictionary<int, IKombatiente> combatientes, AlmacenAudios sonidos)
        {
            switch (tipogolpe)
            {
                case tipoImpacto.nada:
                    break;
                case tipoImpacto.corte:
                    animacionesOstia.Add(new Golpe("cut", atrezzopos, combatientes));
                    sonidos.obtenerAudio("cut").Play(0.7f, 0, 0);
                    break;
                case tipoImpacto.impacto:
                    animacionesOstia.Add(new Golpe("hit", atrezzopos, combatientes));
                    sonidos.obtenerAudio("hit").Play(0.7f, 0, 0);
                    break;
                case tipoImpacto.perforacion:
                    animacionesOstia.Add(new Golpe("per", atrezzopos, combatientes));
                    sonidos.obtenerAudio("per").Play(0.7f, 0, 0);
                    break;
                case tipoImpacto.energia:
                    animacionesOstia.Add(new Golpe("en", atrezzopos, combatientes));
                    sonidos.obtenerAudio("en").Play(0.7f, 0, 0);
                    break;
                case tipoImpacto.bloqueado:
                    animacionesOstia.Add(new Golpe("blank", atrezzopos, combatientes));
                    sonidos.obtenerAudio("blank").Play(0.7f, 0, 0);
                    break;
            }
        }
    }
}
