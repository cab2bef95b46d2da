/*
 * Turns named combat requests into live combat elements, advances them each frame, drops the ones
 * that report they are finished, and draws the rest. The constructor builds lookup tables from
 * loaded content: support rows keyed by their first cell, image galleries from rows 1 to 3 of a
 * registry table, and per-element integer parameter rows keyed by name. update first converts each
 * Accion into an IElemento and then advances every element, so a newly created element gets its
 * first update in the same frame. Apoyo applies its support effect once, when it is constructed,
 * and then stays alive only while its hit animations play.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Modos.ZalreLix

{
    /// <summary>
    /// Owns the list of live combat elements and the content-derived tables that every element is
    /// built from.
    /// </summary>
    class ElementDome 
    {
        /// <summary>
        /// Each entry of registry row 2 is split on '#', so one entry can list several image names.
        /// </summary>
        private string[][] galeriaImagenesGrandes;
        private string[] galeriaTiros;
        private string[] galeriabalas;
        /// <summary>
        /// Support rows keyed by their first cell; Apoyo reads the later columns of the matching
        /// row.
        /// </summary>
        Dictionary<string, string[]> casoApoyo = new Dictionary<string, string[]>();
        private List<IElemento> elementos = new List<IElemento>();
        /// <summary>
        /// Element name mapped to the integers from the remaining cells of its row in the Dome
        /// table.
        /// </summary>
        Dictionary<string, int[]> listaelementos = new Dictionary<string, int[]>();
        AlmacenImagenes imagenes;
        AlmacenAudios sonidos;
        public ElementDome(ContentManager content)
        {
            string[][] refdatos = content.Load<string[][]>("datos/peleas/apoyos");
            // Dictionary.Add throws ArgumentException if two support rows share the same first
            // cell.
            foreach (string[] refData in refdatos)
                casoApoyo.Add(refData[0], refData);
            
            // The registry table is loaded once for each of rows 2, 1 and 3, and only that row is
            // kept each time.
            string[] graficosgrandes = content.Load<string[][]>("datos/fichas/registro")[2];
            galeriaImagenesGrandes = new string[graficosgrandes.Length][];
            for (int i = 0; i < graficosgrandes.Length; i++)
                galeriaImagenesGrandes[i] = graficosgrandes[i].Split('#');
            galeriaTiros = content.Load<string[][]>("datos/fichas/registro")[1];
            galeriabalas = content.Load<string[][]>("datos/fichas/registro")[3];
            string[][] data = content.Load<string[][]>("datos/peleas/Dome");
            for (int i = 0; i < data.Length; i++)
            {
                List<int> datos__ = new List<int>();
                // Starts at 1 so that the name in column 0 becomes the key; int.Parse throws on
                // any cell that is not an integer.
                for (int o = 1; o < data[i].Length; o++)
                {
                    datos__.Add(int.Parse(data[i][o]));
                }
                listaelementos.Add(data[i][0], datos__.ToArray());
            }
            imagenes = new AlmacenImagenes(content,"dome");
            sonidos = new AlmacenAudios(content, "dome");
        }
        void udpateElementos(GameTime time, ref Dictionary<int, IKombatiente> combatiente,Atrezzo[] atrezzos, Rectangle area)
        {
            if (elementos.Count > 0)
            {
                for (int i = 0; i < elementos.Count; i++)
                {
                    // An element that returns true has finished and is removed from the live list.
                    bool terminado = elementos[i].update(time, ref combatiente,atrezzos,area, sonidos);
                    if ( terminado)
                    {                        
                        elementos.Remove(elementos[i]);
                    }
                }               
            }
        }
        public void dibujar(SpriteBatch pantalla,int camx,int camy)
        {         
            if (elementos.Count > 0)
            {
                foreach (var actia in elementos)
                    actia.Dibujar(pantalla, imagenes, camx, camy);
            }
        }
        public void añadirElemento(Accion elemento, ref Dictionary<int, IKombatiente> combatiente)
        {
            
        }
        /// <summary>
        /// Requests are processed before the elements advance, so new elements are updated in this
        /// same call; an unknown name or fighter id throws KeyNotFoundException from the dictionary
        /// indexer.
        /// </summary>
        public void update(GameTime time, ref Dictionary<int, IKombatiente> combatiente, Atrezzo[] atrezzos, Accion[] peticiones, Rectangle area)
        {
            if ((peticiones != null))
            { 
                foreach (Accion element in peticiones)
                {
                    switch ( element.clase)
                    {
                        case tipoAccion.ataque:
                            // A melee attack receives its whole integer row plus the shot image
                            // picked by column 3; for example, the row "espada,5,0,2,1" stores
                            // [5,0,2,1], so galeriaTiros[1] is used.
                            elementos.Add(new AtaqueCuerpoaCuerpo(element.luchador,combatiente[element.luchador], listaelementos[element.nombre], galeriaTiros[listaelementos[element.nombre][3]]));
                            break;
                        case tipoAccion.disparo:
                            // Column 0 picks the shot image, column 1 picks the bullet image, and
                            // column 2 is passed through as an integer.
                            elementos.Add( new Disparo(element.luchador,combatiente[element.luchador], galeriaTiros[listaelementos[element.nombre][0]], galeriabalas[listaelementos[element.nombre][1]], listaelementos[element.nombre][2],0));
                            break;
                        case tipoAccion.disparodoble:
                            // The double shot also receives this dome, so it can reach back into
                            // its element methods.
                            elementos.Add(new DisparoDoble(element.luchador, combatiente[element.luchador], galeriaTiros[listaelementos[element.nombre][0]], galeriabalas[listaelementos[element.nombre][1]], listaelementos[element.nombre][2],0,this));
                            break;
                        case tipoAccion.colision:
                            elementos.Add(new Colision(element.luchador));
                            break;
                        case tipoAccion.special:                            
                            // Special areas take the whole integer row, the image store, the large
                            // galleries and the shot image chosen by column 10.
                            elementos.Add(new SpecialArea(combatiente[element.luchador],listaelementos[element.nombre],imagenes, this.galeriaImagenesGrandes, this.galeriaTiros[listaelementos[element.nombre][10]]));
                            break;
                        case tipoAccion.suicidio:
                            elementos.Add(new suicidio(combatiente[element.luchador]));
                            break;
                        case tipoAccion.apoyo:
                            // A support element acts on every fighter in the shared dictionary,
                            // not only on the one that made the request.
                            elementos.Add(new Apoyo(element.luchador,combatiente[element.luchador],this.casoApoyo[element.nombre],ref combatiente,0,sonidos));
                            break;
                        default:
                            break;

                    }

                }
            }
            udpateElementos(time, ref combatiente,atrezzos,area);
        }
        /// <summary>
        /// Adds an element that was built outside this class, with no table lookup.
        /// </summary>
        public void voidañadirElementoDirectamente(IElemento elemento)
        {
            elementos.Add(elemento);
        }
        /// <summary>
        /// Builds an element from a name and type without queuing it: the caller receives attacks,
        /// shots, collisions, specials and self-destructs and must add them itself.
        /// </summary>
        public IElemento soltarElemento(string elemento, IKombatiente luchador,tipoAccion element, ref Dictionary<int, IKombatiente> combatiente)
        {
            
                switch ( element)
                {
                    case tipoAccion.ataque:
                        return new AtaqueCuerpoaCuerpo(luchador.ID, luchador, listaelementos[elemento], galeriaTiros[listaelementos[elemento][3]]); 
                        
                    case tipoAccion.disparo:
                    
                        return new Disparo(luchador.ID, luchador, galeriaTiros[listaelementos[elemento][0]], galeriabalas[listaelementos[elemento][1]], listaelementos[elemento][2],0);
                        

                    case tipoAccion.colision:
                        return new Colision(luchador.ID);                        

                    case tipoAccion.special:
                        return new SpecialArea(luchador, listaelementos[elemento], imagenes, this.galeriaImagenesGrandes, this.galeriaTiros[listaelementos[elemento][10]]);
                        
                    case tipoAccion.suicidio:
                        return new suicidio(luchador);
                        
                    case tipoAccion.disparodoble:
                        // Double shots and supports go straight into the live list instead, and
                        // the caller gets null.
                        elementos.Add(new DisparoDoble(luchador.ID, luchador, galeriaTiros[listaelementos[elemento][0]], galeriabalas[listaelementos[elemento][1]], listaelementos[elemento][2],0,this));
                        break;
                    case tipoAccion.apoyo:
                        elementos.Add(new Apoyo(luchador.ID, luchador, this.casoApoyo[elemento], ref combatiente,0,this.sonidos));
                        break;
                }
            // Also reached for any tipoAccion value that has no case above.
            return null;
            

        }


    }
    /// <summary>
    /// Support action whose effect happens in its constructor and whose lifetime is the length of
    /// its hit animations.
    /// </summary>
    class Apoyo : IElemento
    {
        int id;
        public int dueño { get { return id; } }
        List<int> golpeados = new List<int>();
        List< Golpe> animacionesOstia = new List<Golpe>();
        /// <summary>
        /// Column 2 of refData names a sound, column 3 the target side, column 4 a hit animation,
        /// and column 1 the effect kind; "none" in columns 2 or 4 skips that part.
        /// </summary>
        public Apoyo(int ID,IKombatiente inicial ,string[] refData, ref Dictionary<int, IKombatiente> combatientes,int jugador, AlmacenAudios sonidos)
        {
            id = ID;
            if (!refData[2].Equals("none"))
                sonidos.obtenerAudio(refData[2]).Play();
            foreach (IKombatiente combatiente in combatientes.Values)
            {
                // Every fighter on the named side is affected, except fighters whose side is
                // "fantasma".
                if (combatiente.bando.Equals(refData[3]) && combatiente.bando!="fantasma")
                {
                    if (!refData[4].Equals("none"))
                    {
                        animacionesOstia.Add(new Golpe(refData[4], combatiente.ID, combatientes));
                    }
                    // An effect kind other than "cura", "reca" or "alt" affects no stats but still
                    // plays the animations.
                    switch (refData[1])
                    {
                        case "cura":
                            // Column 7 is parsed as the amount of health restored.
                            combatiente.ficha.recuperarVida(int.Parse(refData[7]));
                            break;
                        case "reca":
                            combatiente.RecuperarAtaque();
                            break;
                        case "alt":
                            // Column 7 names the altered state and column 8 is parsed as its float
                            // value.
                            combatiente.ficha.obtenerEstadoAlterado(refData[7],float.Parse(refData[8]));
                            break;

                    }
                }
            }           
        }

        public bool update(GameTime time, ref Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo, Rectangle area, AlmacenAudios sonidos)
        {            
            // Finishes when the animations do; with no animations it reports finished on its first
            // update.
            return actualizarAnimaciones(time, combatientes); 
        }

        public void Dibujar(SpriteBatch Pantalla, AlmacenImagenes disparos, int camx, int camy)
        {
            if (animacionesOstia.Count>0)
            {
                foreach (var item in animacionesOstia)
                    item.dibujar(Pantalla, disparos,camx,camy);
            }
        }
        public bool actualizarAnimaciones(GameTime time, Dictionary<int, IKombatiente> combatientes)
        {
            for (int i = 0; i < animacionesOstia.Count; i++)
            {
                if (animacionesOstia[i].update(time, combatientes))
                    animacionesOstia.Remove(animacionesOstia[i]);
            }
            // Finished once no animations remain.
            return animacionesOstia.Count == 0;
        }
    }   
}
