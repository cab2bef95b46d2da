/*
 * Runs one explorable scene. The constructor reads the scene's content tables and builds its
 * objects, animated images, faces, sounds, event files, characters, backgrounds and weather masks.
 * After that the host calls update and dibujar once per frame. update switches on modojuegoActual
 * between free movement, a paged text box, an action wheel and an item menu. The player's choices
 * become order strings of the form "target|action", which retornoEvento matches against the loaded
 * events. Those events queue effect strings for ejecutaEvento; most effects change local state,
 * and a few come back out of update as a request to leave the scene, while "none" means stay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Perlora_noFrost;

namespace Modos.portopiaModesinPagar
{
    /// <summary>
    /// IModo implementation. The host keeps calling update until it returns something other than
    /// "none", and draws through dibujar between updates.
    /// </summary>
    public class Portopia:IModo
    {
        /// <summary>
        /// Repeat gate handed to MetodosEstaticos.dir. update clears it whenever any direction is
        /// reported and sets it again once controlTeclado has gathered more than 250 ms.
        /// </summary>
        bool permitirTeclado = false;
        float controlTeclado = 0;

        IPuedo[] eventosProgramados;
        IZombie[] zombis;

        /// <summary>
        /// Filled only when the scene table has a seventh device entry, written as
        /// "milliseconds#effect".
        /// </summary>
        private string efectoFinal;
        private double tiempoContador;

        /// <summary>
        /// MaskColor comes from GestionClima.oscuridad and is drawn over the whole screen.
        /// ColorFade starts at 1 and drops by 0.05 on each dibujar, so the black cover is gone
        /// after 20 draws.
        /// </summary>
        Color MaskColor = Color.White;
        float ColorFade = 1.0f;
        bool destinosMarcaos;
        /// <summary>
        /// Holds last frame's enPantalla[0], so that the entry auto event fires only when the first
        /// overlapped name changes.
        /// </summary>
        string previoEnPantalla = "";
        Texture2D cielo,fondoCielo;
        /// <summary>
        /// Second black fade, lowered by 0.02 on each update, so it clears after 50 updates.
        /// </summary>
        private float colorFade2;

        /// <summary>
        /// datosObjeto is indexed by item id. Each inventario list, one per category, holds ids
        /// into datosObjeto.
        /// </summary>
        ObjetoMapa[] datosObjeto;
        List<int>[] inventario;
        /// <summary>
        /// punteroItem is the selected item's index in the current category. marcadorPosicion is
        /// the first item shown in the four-row window, and marcadorPuntero is the cursor row
        /// inside that window, from 0 to 3.
        /// </summary>
        int punteroItem=0;
        int marcadorPosicion=0, marcadorPuntero=0, eleccioncategoria = 0;
        private string objetoDevuelto;
        string climaADevolver;

        string[] categorias;
        /// <summary>
        /// Used in eventoEleccion mode. When true, the player first picks a target among the
        /// overlapped names with the cursor. When false, the action wheel for the marked target is
        /// shown.
        /// </summary>
        private bool alkilado;
        
        fpsmode modojuegoActual = fpsmode.juego;

        string[] fuentesAdicionales;
        SpriteFont[] fuentes;

        private enum fpsmode { eventoEleccion, texto, juego,menuItem }

        private bool exeStick;
        private double controlTime;
        /// <summary>
        /// When true, the A-button prompt is hidden even though something is overlapped.
        /// </summary>
        bool noDibujaA;
        /// <summary>
        /// Height in pixels of the text box body, recomputed by preparaMenjase for every page.
        /// </summary>
        int tamañoTexto;
        bool mostrarcara;
        string idioma;
        private Rectangle Area;
        /// <summary>
        /// Polygon vertices from the area spec. When present they replace Area for containment
        /// tests, but Area still bounds the camera.
        /// </summary>
        private Vector2[] AreaColision;
        bool[] fondosRepetidos;
        /// <summary>
        /// Per-background flag saying whether the layer is tiled, and the rectangle the tiles must
        /// cover.
        /// </summary>
        Rectangle[] repFondos;
        private IPnj[] personajes;
        /// <summary>
        /// One option list per eventosCosas file. Each list maps a target name to its wheel
        /// actions.
        /// </summary>
        ListaOpciones[] eventList;

        /// <summary>
        /// Stick shown with the current text box, picked by an "img/..." value from an event.
        /// </summary>
        stickStack ImagenBoton;

        /// <summary>
        /// camaraX and camaraY are the pixel offsets of the view's top-left corner inside Area.
        /// jugador indexes the character under player control. control is the wheel slot read from
        /// the stick, where 0 means none and 1 to 8 are the slots.
        /// </summary>
        int camaraX = 0;
        int camaraY = 0;
        int jugador = 0;
        int control = 0;
        int controlPrevio = 0;
        int sustitucionTemporal = 0;
        int sustitucionTemporalCount = 0;
        /// <summary>
        /// Index of the stick currently standing in for another during a timed swap, or -1 when
        /// none is running. recuerdo is the index of the stick it replaced.
        /// </summary>
        int marcadorSustitucion = -1;
        int recuerdo;
        /// <summary>
        /// Index into enPantalla of the target the cursor currently marks.
        /// </summary>
        int objetoMarcado = 0;

        Texture2D cara;
        Texture2D pixelblanco;
        Texture2D botonA;
        Texture2D rueda;
        Texture2D marca;

        Texture2D fondoItems;
        Texture2D punteroCursorItem;

        Texture2D[] caras;
        Texture2D[] fondos;
        Texture2D[] dibujosEventos;

        Texture2D[] mascarasEspeciales;

        SoundEffect[] sonidos;
        SoundEffect giroRueda;

        /// <summary>
        /// Parallel name arrays for the loaded assets. ordenCaras and ordenSonidos keep the whole
        /// "folder,file" entry, so lookups must name a face or sound by that full string.
        /// </summary>
        string[] ordenSonidos;
        string[] ordenCaras;
        string[] ordenEventos;
        /// <summary>
        /// Wheel labels for the current target. Index i of the Spanish and English arrays describe
        /// the same action.
        /// </summary>
        string[] opcionesDisponibles;
        string[] opcionesDisponiblesIngles;

        /// <summary>
        /// True once mensaje and tamañoTexto match the current page of listadoTextos.
        /// </summary>
        bool preparada = false;

        stickStack[] sticks;
        Cosa[] cosas;
        

        ListadoEventos[] eventos;

        /// <summary>
        /// Pad state from the previous update. A button counts as pressed only when it is down now
        /// and was up here.
        /// </summary>
        GamePadState previo;
        /// <summary>
        /// listadoTextos holds the text pages of the current message, split on '#'. punteroTexto is
        /// the page on screen, and order is the last "target|action" string sent to the events.
        /// </summary>
        string[] listadoTextos;
        int punteroTexto;
        string order;
        /// <summary>
        /// Names of the things the active character overlaps this frame. When there are none it
        /// holds a single "", so index 0 is always valid.
        /// </summary>
        string[] enPantalla = {""};//a esto lo voy a denominar donde estoy parado

        SpriteFont Font,MovilFont,redFont;
        string mensaje,mensajeRelacion;
        /// <summary>
        /// ejecutarDespues holds effects of the last triggered event, which run once the mode is
        /// back to juego. ejecutarDespuesAuto collects auto-event effects and is non-null only
        /// while those checks run.
        /// </summary>
        string[] ejecutarDespues;
        List<string> ejecutarDespuesAuto = new List<string>();
        public bool terminado
        {
            get { return true; }
        }
        public Rectangle[] cosasColisionables
        {
            // A new array is built on every read. The first pass copies each matching Area to the
            // same index in temp and leaves default rectangles elsewhere. The second pass packs
            // the non-default entries into an array of length cuenta. Null is returned instead of
            // an empty array.
            get
            {
                if (cosas != null)
                {
                    Rectangle[] temp = new Rectangle[cosas.Length];
                    int cuenta = 0;
                    for (int i = 0; i < cosas.Length; i++)
                        if (cosas[i].colisionable && cosas[i].Polygon==null)
                        {
                            temp[i] = cosas[i].Area;
                            cuenta++;
                        }
                         
                    
                    if (cuenta == 0)
                        return null;
                    else
                    {
                        Rectangle[] @return = new Rectangle[cuenta];
                        cuenta = 0;
                        Rectangle transparente=new Rectangle();
                        for (int i = 0; i < temp.Length; i++)
                            if (temp[i] != transparente)
                            {
                                @return[cuenta] = temp[i];
                                cuenta++;
                            }

                        return @return;
                    }

                }
                else
                    return null;
            }
        }
        public Rectangle[] heroesColisionables
        {
            // Collision rectangles of all characters, in personajes order, handed to each zombi's
            // Update.
            get
            {
                Rectangle[] temp = new Rectangle[personajes.Length];
                for (int i = 0; i < temp.Length; i++)
                    temp[i] = personajes[i].Colision();
                return temp;
            }
        }

        
        public Vector2[][] otrasCosasColisionables//modificada la rutina que colisiona polígonos pero ahora debe de ser plana esta declaración porque aquí hay varios polígonos en una definición agarrada en un array
        {
            // Gathers the polygons of collidable cosas that have a Polygon, plus the collision
            // points of each collidable zombi. Returns null when neither gives any.
            get
            {
                List<Vector2[]> temporal = new List<Vector2[]>();
                if (cosas != null)
                {
                    for (int i = 0; i < cosas.Length; i++)
                        if (cosas[i].colisionable && cosas[i].Polygon != null)
                            temporal.Add(cosas[i].Polygon);
                }
                if (zombis != null)
                {
                    for (int i = 0; i < zombis.Length; i++)
                        if (zombis[i].colisionable)
                            temporal.Add(zombis[i].puntosDefinicionColision);
                }
                if (temporal.Count == 0) return null;

                return temporal.ToArray();
            }
        }

        /// <summary>
        /// Builds the whole scene from content. nombre picks the scene table, puerta picks the
        /// entry positions, and Data decides which conditional event files and time-of-day masks
        /// apply. Most parsing uses int.Parse and direct indexing, so a malformed table entry
        /// throws. Auto events run before the first update.
        /// </summary>
        public Portopia(string nombre, string puerta, ContentManager Content, DataBase Data, string Idioma,PlayerIndex mando,GestionClima BKlima)
        {
            redFont = Content.Load<SpriteFont>("fuentes/cuentaatras");
            colorFade2 = 1.0f;
            //leo el archivo que define las categorias para el inventario
            string[][] CararegistroItems = Content.Load<string[][]>("datos/portopia/registro");
            categorias = CararegistroItems[0][0].Split('|');//son fijos
            if (CararegistroItems.Length > 1)//si se ha declarado algo de fuentes adicionales
            {
                fuentesAdicionales = CararegistroItems[1][0].Split('|');
                fuentes = new SpriteFont[fuentesAdicionales.Length];
                for (int i = 0; i < fuentesAdicionales.Length; i++)
                    fuentes[i] = Content.Load<SpriteFont>("fuentes/" + fuentesAdicionales[i]);
            }
            
            //creo el array bidimensional donde se guardara el inventario
            inventario = new List<int>[categorias.Length];
            for (int i = 0; i < inventario.Length; i++)
                inventario[i] = new List<int>();

            //leo el archivo que define el comportamiento de los objetos
            string[][] PaquetedataItems = Content.Load<string[][]>("datos/Portopia/ListadoItemsMapa");
            //inicializo el array que contiene los objetos
            datosObjeto = new ObjetoMapa[PaquetedataItems.Length];
            for (int i = 0; i < datosObjeto.Length; i++)
                datosObjeto[i] = new ObjetoMapa(PaquetedataItems[i], Content);
            

            enPantalla = new string[] { "" };
            Font = Content.Load<SpriteFont>("fuentes/fuentePortopia");
            MovilFont = Content.Load<SpriteFont>("fuentes/fuenteMovil");

            mensaje = "";
            idioma = Idioma;
            
            // Scene table layout: [0] cosas, [1] sticks, [2] faces, [3] event files, [4] sounds,
            // [5] device data, [6] weather. A first entry of "none" in sections 0 to 4 leaves that
            // array null.
            string[][] paquetedata = Content.Load<string[][]>("datos/Portopia/escenarios/" + nombre);
            

            pixelblanco = Content.Load<Texture2D>("graficos/fx/pixelblanco");
            botonA = Content.Load<Texture2D>("graficos/fx/botonGordo");
            rueda = Content.Load<Texture2D>("graficos/fx/rueda");
            marca = Content.Load<Texture2D>("graficos/fx/marca");
            giroRueda = Content.Load<SoundEffect>("audios/mecanicas/giroRueda");
            fondoItems=Content.Load<Texture2D>("graficos/fx/fondoItems");

            punteroCursorItem = Content.Load<Texture2D>("graficos/fx/punteroCursorItem");
            // Each face entry "folder,file" loads graficos/folder/file.
            if (!paquetedata[2][0].Equals("none"))//cargo las caras para poder hacer dialogos
            {
                caras = new Texture2D[paquetedata[2].Length];
                ordenCaras = new string[paquetedata[2].Length];
                string[] temp;
                for (int i = 0; i < caras.Length; i++)
                {
                    temp = paquetedata[2][i].Split(',');
                    caras[i] = Content.Load<Texture2D>("graficos/" + temp[0] + "/" + temp[1]);
                    ordenCaras[i] = paquetedata[2][i];
                }
            }
            // Sound entries follow the same "folder,file" form under audios. ejecutaSonido later
            // compares against the whole entry.
            if (!paquetedata[4][0].Equals("none"))//cargo y/o inicializo los sonidos a todos los objetos que puedan ser usados en la pantalla
            {
                sonidos = new SoundEffect[paquetedata[4].Length];
                ordenSonidos = new string[paquetedata[4].Length];
                string[] temp;
                for (int i = 0; i < paquetedata[4].Length; i++)
                {
                    temp = paquetedata[4][i].Split(',');
                    sonidos[i] = Content.Load<SoundEffect>("audios/" + temp[0] + "/" + temp[1]);
                    ordenSonidos[i] = paquetedata[4][i];
                }
            }
            if (!paquetedata[1][0].Equals("none"))//cargo y/o inicializo los sticks con los que trabajaré
            {
                sticks = new stickStack[paquetedata[1].Length];
                for (int i = 0; i < paquetedata[1].Length; i++)
                    sticks[i] = new stickStack(Content, paquetedata[1][i],idioma);
            }
            if (!paquetedata[0][0].Equals("none"))
            {
                cosas = new Cosa[paquetedata[0].Length];
                for (int i = 0; i < paquetedata[0].Length; i++)
                    cosas[i] = new Cosa(paquetedata[0][i]);
            }
            // Each entry reads "file#condition#condition...". The file is loaded only when every
            // condition validates against Data now, so later changes within this scene do not add
            // or drop event files.
            if (!paquetedata[3][0].Equals("none",StringComparison.OrdinalIgnoreCase)) 
            {
                List<ListadoEventos> Ar = new List<ListadoEventos>();
                for (int i = 0; i < paquetedata[3].Length; i++)
                {
                    string[] temp = paquetedata[3][i].Split('#');
                    bool count = true;
                    if (temp.Length > 1)
                    {
                        for (int j = 1; j < temp.Length; j++)
                            if (!new Condicion(temp[j]).validar(Data)) count = false;
                    }
                    if(count) Ar.Add(new ListadoEventos(Content.Load<string[][]>("datos/eventos/" + temp[0])));

                }
                eventos = Ar.ToArray();
            }  
            
            //leo los datos dispositivos y cargo: area, personajes, fondos y estado inicial de cada personaje

            string[] Areaybiri = paquetedata[5][0].Split('@');
            string[] segAdicAreaYbiri = Areaybiri[0].Split(',');
            string[] seg_16AreaYbiri = null;
            if (Areaybiri.Length > 1) seg_16AreaYbiri = Areaybiri[1].Split('|');
            

            string[] fondosObj = paquetedata[5][2].Split('|');
            string[] BirilosObj = paquetedata[5][1].Split('|');
            string[] escenaObj = paquetedata[5][3].Split('|');
            string[] retornoObj = paquetedata[5][4].Split('|');
            // The icon names double as option names: buscarDibujoPorNombre finds an option's icon
            // by matching these entries.
            ordenEventos = retornoObj;

            this.Area = new Rectangle(int.Parse(segAdicAreaYbiri[0]),int.Parse(segAdicAreaYbiri[1]),int.Parse(segAdicAreaYbiri[2]),int.Parse(segAdicAreaYbiri[3]));

            if (seg_16AreaYbiri != null)
            {
                AreaColision = new Vector2[seg_16AreaYbiri.Length];
                for (int i = 0; i < seg_16AreaYbiri.Length; i++)
                {
                    string[] coordenada = seg_16AreaYbiri[i].Split(',');
                    AreaColision[i] = new Vector2(int.Parse(coordenada[0]),int.Parse(coordenada[1]));
                }
            }

            //carga de personajes
            crearPersonajes(BirilosObj,Content,int.Parse(paquetedata[5][5]));

            // An optional seventh device entry gives a countdown length and an effect name,
            // separated by '#'.
            if (paquetedata[5].Length > 6)
            {
                string[] temp = paquetedata[5][6].Split('#');
                tiempoContador = double.Parse(temp[0]);
                efectoFinal = temp[1];
            }
           

            fondos = new Texture2D[fondosObj.Length];
            fondosRepetidos = new bool[fondosObj.Length];
            repFondos = new Rectangle[fondosObj.Length];

            for (int i=0;i<fondosObj.Length;i++)
            {
                // A background entry is "file", "file@none" or "file@x,y,w,h". Any '@' part makes
                // the layer tiled, and "none" tiles it over Area.
                string[] nanosdatoFondo = fondosObj[i].Split('@');
                fondos[i] = Content.Load<Texture2D>("graficos/fondos/" + nanosdatoFondo[0]);
                fondosRepetidos[i] = nanosdatoFondo.Length > 1;
                if (fondosRepetidos[i])
                {
                    if (nanosdatoFondo[1].Equals("none", StringComparison.OrdinalIgnoreCase))
                        repFondos[i] = Area;
                    else
                    {
                        string[] calculo = nanosdatoFondo[1].Split(',');
                        repFondos[i] = new Rectangle(int.Parse(calculo[0]),int.Parse(calculo[1]),int.Parse(calculo[2]),int.Parse(calculo[3]));
                    }
                }
            }

            // Option lists and wheel icons are loaded together. dibujosEventos exists only when
            // option files were declared.
            if (escenaObj[0] != "none")//cargo los eventos desde las cosas
            {
                eventList = new ListaOpciones[escenaObj.Length];

                for (int i=0;i<escenaObj.Length;i++)
                { 
                    eventList[i] = new ListaOpciones(Content.Load<string[][]>("datos/Portopia/eventosCosas/" + escenaObj[i]));
                }

                dibujosEventos = new Texture2D[ordenEventos.Length];
                for (int i = 0; i < dibujosEventos.Length; i++)
                {
                    dibujosEventos[i] = Content.Load<Texture2D>("graficos/elementosPortopia/" + ordenEventos[i]);
                }

            }


            // The weather name picked by GestionClima also names an optional sky background.
            // climaADevolver packs it with the darkness colour as "name|R,G,B,A" and is appended
            // to dialogue transitions.
            string fondo = BKlima.determinarClima(Data, paquetedata[6]);
            asignarFondosClima(fondo, Content);
            MaskColor = GestionClima.oscuridad(fondo);
            climaADevolver = fondo + "|" +MaskColor.R+","+MaskColor.G+","+MaskColor.B+","+MaskColor.A;

            // Section 6 entry 2 is a '|' list of "mask:from:to" or "mask:hour". Only masks whose
            // hour condition holds while the scene is built are loaded.
            if (paquetedata[6].Length > 2)
            {
                string[] mascaraEspecial = paquetedata[6][2].Split('|');
                List<Texture2D> comprobarnombre = new List<Texture2D>();
                for (int i = 0; i < mascaraEspecial.Length; i++)
                {
                    string dev = cumpleCondicionHoraria(mascaraEspecial[i].Split(':'), Data);
                    if (!dev.Equals("none"))
                        comprobarnombre.Add(Content.Load<Texture2D>("graficos/mascaras/" + dev));
                }
                mascarasEspeciales = comprobarnombre.ToArray();
            }
            else
                mascarasEspeciales = null;
            
            
            string[][] entradas = Content.Load<string[][]>("datos/Portopia/entradas");
            // Rows of entradas are [door, "pos|pos|..."]. The j-th position goes to the j-th
            // character, and every row matching puerta is applied in order.
            for (int i = 0; i < entradas.Length; i++)
                if (entradas[i][0].Equals(puerta))
                {
                    string[] posiciones = entradas[i][1].Split('|');
                    for (int j=0;j<personajes.Length;j++)
                        personajes[j].obtenerPosicion(posiciones[j]);
                    
                }
                    

            tamañoTexto = (int)(Font.LineSpacing + Font.MeasureString(new StringBuilder(" ")).Y);
            // Seeding previo keeps a button still held from the previous scene from counting as a
            // fresh press.
            previo = GamePad.GetState(mando);
            modojuegoActual = fpsmode.juego;

            // Auto events run once here. Their queued effects are executed at once, and the list
            // is set back to null so retornaAuto only appends during these checks.
            comprobarEventoAuto(Data);
            ejecutaTodo(ejecutarDespuesAuto.ToArray());
            ejecutarDespuesAuto = null;
            // Camera starts on the first character, who is also registered as active in the saved
            // data.
            AjusteCamaraX((int)personajes[0].Posicion().X);
            AjusteCamaraY((int)personajes[0].Posicion().Y);
            Data.datos.asignarPersonajeActivo(personajes[0].Nombre());
        }

        public string update(GameTime time, DataBase data,PlayerIndex mando)
        {
            // A "refresh" value in the shared data makes the scene re-seed the pad state and rerun
            // auto events once. The marker is reset to "none" so it triggers only once.
            if (data.interdata.Equals("refresh"))
            {
                previo = GamePad.GetState(mando);
                ejecutarDespuesAuto = new List<string>();
                comprobarEventoAuto(data);
                ejecutaTodo(ejecutarDespuesAuto.ToArray());
                ejecutarDespuesAuto = null;
                data.interdata = "none";
            }
            //// fade in, fade out jeje
            if (colorFade2 > 0) colorFade2 -= 0.02f;

            //update de personajes
            if (eventosProgramados != null)
            {
                for (int i = 0; i < eventosProgramados.Length; i++)
                    eventosProgramados[i].update(time, data);
            }
            
            //actualiza personajes en el caso de ser programados
            if (zombis != null)
            {
                for (int i = 0; i < zombis.Length; i++)
                {
                    // Each zombi receives all character rectangles and whether its ID ends any
                    // name overlapped this frame.
                    zombis[i].Update(mando, time, heroesColisionables, enLista(zombis[i].ID.ToString()));
                    if (zombis[i].colisionador)
                        comprobarLacolision(zombis[i].rectangleColision);
                    if (zombis[i].lanzadorEvento)
                        zombis[i].ejecutarAccion(cosas, zombis);
                }
            }

            //comprobacion de animacion en pause
            if (marcadorSustitucion > -1)
                comprobarAnimacion();

            // Deferred effects wait until text and menus are closed. The field is cleared before
            // running them, and the result of ejecutaTodo ends this update early, so a scene
            // change leaves at once.
            if (modojuegoActual == fpsmode.juego)
                if (ejecutarDespues != null)
                {
                    string[] temp = ejecutarDespues;
                    ejecutarDespues = null;
                    return ejecutaTodo(temp);
                }
            // puntero de personaje activo!
            cambioJugadorActivo(mando,data);
            //comprobacion de botones
            bool[] botonesTemporales = botons(mando);
            
            if(!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250)
                {
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
                
            }
            bool[] direccionesTemporales = MetodosEstaticos.dir(mando, previo,permitirTeclado);

            previo = GamePad.GetState(mando);
            //actualice mantenimiento de stick animados
            if (cosas != null)
                for (int i = 0; i < cosas.Length; i++)
                    cosas[i].actualizaPosicion(sticks,data);

            if (sticks != null)
            {
                for (int i = 0; i < sticks.Length; i++)
                    sticks[i].update(time);
            }

            // Exactly one mode handler runs per frame. A handler that changes modojuegoActual
            // takes effect on the next update.
            if (modojuegoActual == fpsmode.texto)
                actualizaTexto(botonesTemporales);

            else if (modojuegoActual == fpsmode.eventoEleccion)
                actualizarEleccionEvento(botonesTemporales, direccionesTemporales,mando,data);

            else if (modojuegoActual==fpsmode.menuItem)
                actualizarMenuItem(botonesTemporales,direccionesTemporales,data);
            else if (modojuegoActual == fpsmode.juego)
                actualizarJuego(botonesTemporales, obtenerDestino(mando), time, data);


            // Any direction reported this frame restarts the 250 ms wait before
            // MetodosEstaticos.dir sees permitirTeclado again.
            if (direccionesTemporales[0] || direccionesTemporales[1] || direccionesTemporales[2] || direccionesTemporales[3])
                permitirTeclado = false;

            // The camera follows the top-left of the active character's collision rectangle.
            AjusteCamaraX(personajes[jugador].Colision().X);
            AjusteCamaraY(personajes[jugador].Colision().Y);
            return "none";
        }

        /// <summary>
        /// The layerDepth values set draw order only if the caller began the batch with depth
        /// sorting. Backgrounds sit near 0, the darkness mask at 0.75, masks at 0.78, menus between
        /// 0.85 and 0.99, and the fades at 1 and 1.5.
        /// </summary>
        public void dibujar(SpriteBatch pantalla)
        {
            if (colorFade2 > 0) pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 720), null,new Color(0,0,0,colorFade2), 0, Vector2.Zero, SpriteEffects.None, 1);
            // mayor and altoMayor are the widest and tallest background sizes. A layer of that
            // size scrolls one pixel per camera pixel.
            int mayor = 0;
            int altoMayor = 0;
            for (int i = 0; i < fondos.Length; i++)
                if (fondos[i].Width > mayor)
                    mayor = fondos[i].Width;
            for (int i = 0; i < fondos.Length; i++)
                if (fondos[i].Height > altoMayor)
                    altoMayor = fondos[i].Height;
            if (fondoCielo != null)
                pantalla.Draw(fondoCielo, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 720), null, MaskColor, 0, Vector2.Zero, SpriteEffects.None, 0.75f);
            for(int i=0;i<personajes.Length;i++)
                personajes[i].dibujar(pantalla,camaraX,camaraY);

                    for (int i = 0; i < fondos.Length; i++)
                    {
                        int x = 0;
                        int y = 0;
                        // Parallax: a layer wider than the screen scrolls in proportion to its
                        // extra width. For example, with the widest layer at 2560, camaraX at 640
                        // and this layer 1920 wide, x = (640 × 640) / 1280 = 320. The division
                        // runs only when this layer exceeds 1280, which makes mayor - 1280
                        // positive.
                        if(fondos[i].Width>1280) x = ((fondos[i].Width - 1280) * camaraX) / (mayor - 1280);
                        if (fondos[i].Height > 720) y = ((fondos[i].Height - 720) * camaraY) / (altoMayor - 720);
                        if (fondosRepetidos[i])
                        {
                            int a = 0;
                            int b=0;
                            // The layer is tiled from the repFondos origin, row by row: a moves
                            // forward by one tile each pass and, once a row is covered, returns
                            // to 0 while b moves down one tile, so the whole area is filled.
                            while(a<repFondos[i].Width && b<repFondos[i].Height)
                            {
                                // Example: covering a width of 1000 with 400-pixel tiles gives k =
                                // 0, 400 and 800. After the third tile a reaches 1200, so it wraps
                                // to 0 and b moves down one tile height.
                                int k = 0;
                                int l=b;
                                if (a < repFondos[i].Width)
                                {
                                    k = a;
                                    a += fondos[i].Width;
                                }
                                if(a>=repFondos[i].Width)
                                {
                                    a=0;
                                    b += fondos[i].Height;
                                }
                                // The depth grows with the background's index, so later entries in
                                // the list draw just in front of earlier ones.
                                pantalla.Draw(fondos[i], new Vector2(repFondos[i].X + k - x, repFondos[i].Y + l - y), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.000001f * (i + 2));
                            }
                        }
                        else
                            pantalla.Draw(fondos[i], new Vector2(0 - x, 0 - y), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.000001f * (i + 2));
                    }

            if (modojuegoActual == fpsmode.juego)
            {
                // The A prompt appears only while a target is overlapped and actualizarJuego found
                // options for it.
                if (enPantalla[objetoMarcado]!="" && !noDibujaA)
                    pantalla.Draw(botonA, new Vector2(640 - botonA.Width / 2, 75), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            }
            else if(modojuegoActual==fpsmode.texto)
            {
                dibujarMensaje(pantalla);
                if(ImagenBoton!=null)
                    ImagenBoton.dibujar(pantalla);
            }
            else if(modojuegoActual== fpsmode.eventoEleccion)
            {
                dibujarEventoEleccion(pantalla);
            }
            else if(modojuegoActual==fpsmode.menuItem)
            {
                dibujarMovil(pantalla);
            }
            // grafo adicinales no incluidos en los personajes
            if (sticks != null)
            {
                for (int i = 0; i < sticks.Length; i++)
                    sticks[i].dibujar92(pantalla, camaraX, camaraY);
            }

            if (ColorFade > 0)
            {
                // Slightly taller than the 720-pixel screen. Depth 1.5 keeps it above everything
                // else while it fades.
                pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 725), null,
                                    new Color(0, 0, 0, ColorFade), 0, Vector2.Zero,
                                                    SpriteEffects.None, 1.5f);
                
                ColorFade -= 0.05f;
            }

            // Masks draw above the darkness overlay (0.75) but below the menus.
            if (mascarasEspeciales != null)
            {
                for (int i = 0; i < mascarasEspeciales.Length; i++)
                    pantalla.Draw(mascarasEspeciales[i], Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.78f);
            }
        }

    
        
        /// <summary>
        /// Index 0 is A, 1 is X, 2 is Y, 3 is B and 4 is the right shoulder. Each is true only on
        /// the frame the button goes down.
        /// </summary>
        private bool[] botons(PlayerIndex mando)
        {
            GamePadState actual = GamePad.GetState(mando);
            bool[] botonesCogidos = {
                                        actual.IsButtonDown(Buttons.A) && !previo.IsButtonDown(Buttons.A),
                                        actual.IsButtonDown(Buttons.X) && !previo.IsButtonDown(Buttons.X),
                                        actual.IsButtonDown(Buttons.Y) && !previo.IsButtonDown(Buttons.Y),
                                        actual.IsButtonDown(Buttons.B) && !previo.IsButtonDown(Buttons.B),
                                        actual.IsButtonDown(Buttons.RightShoulder) && !previo.IsButtonDown(Buttons.RightShoulder)
                                    };

            return botonesCogidos;
        }

        private bool[] direcciones(PlayerIndex mando, GameTime time)
        {
            controlTime += time.ElapsedGameTime.TotalMilliseconds;
            if (controlTime > 500)
            {
                controlTime = 0;
                exeStick = true;
            }

            GamePadState actual = GamePad.GetState(mando);
            bool[] direccionesCogidas = {
                                        actual.IsButtonDown(Buttons.DPadUp) && !previo.IsButtonDown(Buttons.DPadUp) ||actual.ThumbSticks.Left.Y>0 && exeStick,
                                        actual.IsButtonDown(Buttons.DPadDown) && !previo.IsButtonDown(Buttons.DPadDown) || actual.ThumbSticks.Left.Y < 0 && exeStick,
                                        actual.IsButtonDown(Buttons.DPadLeft) && !previo.IsButtonDown(Buttons.DPadLeft) || actual.ThumbSticks.Left.X< 0 && exeStick,
                                        actual.IsButtonDown(Buttons.DPadRight) && !previo.IsButtonDown(Buttons.DPadRight)||actual.ThumbSticks.Left.X>0 && exeStick,
                                        false
                                    };

            if (actual.ThumbSticks.Left != Vector2.Zero)
                exeStick = false;
            
            return direccionesCogidas;
        }
        
        /// <summary>
        /// The literal "none-" means the event has no text. Otherwise the '#'-separated pages open
        /// in texto mode. The effects replace any pending ejecutarDespues and run after the text
        /// closes. The button-image value is also returned, and when it starts with "img/" it
        /// selects the stick drawn beside the text.
        /// </summary>
        private string retornaEfecto(Evento evento, DataBase data)
        {
            if(evento.Mensaje(idioma)!="none-")
            {
                punteroTexto = 0;
                listadoTextos = evento.Mensaje(idioma).Split('#');
                modojuegoActual = fpsmode.texto;
                preparaMenjase();
                preparada = true;
            }

            ejecutarDespues = evento.cumpleEfectos(data);

            string dev=evento.imageboton();
            if (dev.StartsWith("img/"))
                asignarImagenBoton(dev);
            return dev;
        }

        /// <summary>
        /// Same flow as retornaEfecto, but the event's own conditions are checked first and its
        /// effects are appended to ejecutarDespuesAuto. That list must be non-null, which holds
        /// only inside the constructor and the refresh block.
        /// </summary>
        private string retornaAuto(Evento evento, DataBase data)
        {
            if (evento.cumple(data))
            {
                if (evento.Mensaje(idioma) != "none-")
                {
                    punteroTexto = 0;
                    listadoTextos = evento.Mensaje(idioma).Split('#');
                    modojuegoActual = fpsmode.texto;
                    preparaMenjase();
                    preparada = true;
                }
                string[] temporal = evento.cumpleEfectos(data);
                for (int i = 0; i < temporal.Length; i++)
                    ejecutarDespuesAuto.Add(temporal[i]);

                string dev = evento.imageboton();
                if (dev.StartsWith("img/"))
                    asignarImagenBoton(dev);
                return dev;
            }
            else
                return "none";
        }

        /// <summary>
        /// Events are searched in file order, then event order. The first one whose local condition
        /// equals the order (ignoring case) and whose conditions pass wins. With no match, the
        /// action is swapped for "generico" once. For example, "puerta|abrir" is retried as
        /// "puerta|generico", and a miss there returns "none".
        /// </summary>
        private string retornoEvento(string orden, DataBase data)//esto es lo que debe llamarse cuando hago click en un objetivo y que y que realiza el efecto si es que le pertoca en este caso a hacer efecto
        {
            if (eventos != null)
            for (int i=0;i<eventos.Length;i++) 
                for (int j = 0; j < eventos[i].Eventos.Length; j++)
                {
                    if (eventos[i].Eventos[j].CondicionLocal.Equals(orden, StringComparison.OrdinalIgnoreCase))
                    {
                        if (eventos[i].Eventos[j].cumple(data))
                        {
                            return retornaEfecto(eventos[i].Eventos[j], data);
                        }
                    }
                }
            //si la acción no es concreta se redirige a la generica
            if (orden.EndsWith("|generico", StringComparison.OrdinalIgnoreCase))
                return "none";
            return retornoEvento(orden.Split('|')[0]+"|generico",data);
        }

        /// <summary>
        /// Matches only the local condition string. The event's own conditions are not checked
        /// before its effect runs. eventos must be non-null.
        /// </summary>
        private string retornoEventoAuto(string orden, DataBase data)
        {
            for (int i = 0; i < eventos.Length; i++)
                for (int j = 0; j < eventos[i].Eventos.Length; j++)
                {
                    if (eventos[i].Eventos[j].CondicionLocal.Equals(orden, StringComparison.OrdinalIgnoreCase))
                    {
                            return retornaEfecto(eventos[i].Eventos[j], data);
                    }
                }           
            return "none";
        }
        /// <summary>
        /// Runs effects in order and stops at the first one whose result leaves the scene,
        /// returning that result. A leading '+' or '@' is stripped, "menu" becomes "menu/menu", and
        /// the listed prefixes pass through unchanged. For example, "fx/a", "ext/sala" and "fx/b"
        /// play a and return "Portopia/sala", and b never runs.
        /// </summary>
        private string ejecutaTodo(string[] efectos)
        {
            for (int i = 0; i < efectos.Length; i++)
            {
                string dev = ejecutaEvento(efectos[i]);
                if (dev.StartsWith("+"))
                    return dev.TrimStart('+');
                else if (dev.StartsWith("@"))
                    return dev.TrimStart('@');
                else if (dev.Equals("menu"))
                    return "menu/menu";
                else if (dev.StartsWith("pcd"))
                    return dev;
                else if (dev.StartsWith("secpan"))
                    return dev;
                else if (dev.StartsWith("horda"))
                    return dev;
                else if (dev.StartsWith("botica"))
                    return dev;
                else if (dev.StartsWith("amp"))
                    return dev;
                else if (dev.StartsWith("ama"))
                    return dev;
                else if (dev.StartsWith("gyw"))
                    return dev;
                else if (dev.StartsWith("fld"))
                    return dev;
                else if (dev.StartsWith("cred"))
                    return dev;
                else if (dev.StartsWith("manual"))
                    return dev;
                else if (dev.StartsWith("lgm"))
                    return dev;
                else if (dev.StartsWith("demo"))
                    return dev;
            }
            return "none";
        }

        /// <summary>
        /// The part before the first '/' picks the effect. "ext/name" becomes a scene change to
        /// Portopia/name, and "dlc/name" becomes a dialogue request carrying the weather string.
        /// "cim/a=b" swaps two sticks, and "cid/a=b" or "cid/a=b=n" starts a timed swap. Unknown
        /// prefixes yield "none".
        /// </summary>
        private string ejecutaEvento(string evento)//ejecuta el evento proporcionado!
        {
            switch (evento.Split('/')[0])
            {
                case "men":
                    return "menu";
                case "img":
                    dibujarOnoStick(evento.Split('/'));
                    return "none";
                case "none":
                    return "none";
                case "fx":
                    ejecutaSonido(evento.Split('/')[1]);
                    return "none";
                case "stick":
                    ejecutaImagen(evento.Split('/')[1]);
                    return "none";
                case "rln":
                    mensajeRelacion = evento.Split('/')[1];
                    return "none";
                case "ext":
                    return "@Portopia/" + evento.Split('/')[1];
                case "dlc":
                    return "+dialogo/" + evento.Split('/')[1]+"#"+climaADevolver;
                case "cim":
                    string[] seleccion = evento.Split('/')[1].Split('=');
                    Sustituir(seleccion[0], seleccion[1]);
                    return "none";
                case "cid":
                    string[] temporal = evento.Split('/')[1].Split('=');
                    if (temporal.Length == 2)
                        SustitucionAnimacionBegin(temporal[0], temporal[1]);
                    if(temporal.Length>2)
                        SustitucionAnimacionBegin(temporal[0], temporal[1],int.Parse(temporal[2]));
                    return "none";
                case "pcd":
                    return evento;
                case "secpan":
                    return evento;
                case "horda":
                    return evento;
                case "botica":
                    return evento;
                case "gyw":
                    return evento;
                case "fld":
                    return evento;
                case "cred":
                    return evento;
                case "manual":
                    return evento;
                case "lgm":
                    return evento;
                case "demo":
                    return evento;

                default:
                    return "none";
            }
        }

        /// <summary>
        /// The name must equal the full "folder,file" entry. Every matching entry plays on its own
        /// new instance.
        /// </summary>
        private void ejecutaSonido(string sonido)
        {
            for (int i = 0; i < sonidos.Length; i++)
            {
                if (sonido.Equals(ordenSonidos[i], StringComparison.OrdinalIgnoreCase))
                    sonidos[i].CreateInstance().Play();
            }
        }

        /// <summary>
        /// The argument is "stick.part". borrar is called with the part on every stick whose name
        /// matches exactly, including case.
        /// </summary>
        private void ejecutaImagen(string imagen)
        {
            string[] temp = imagen.Split('.');
            for(int i=0;i<sticks.Length;i++)
            {
                if (sticks[i].nombre.Equals(temp[0]))
                    sticks[i].borrar(temp[1]);
            }

        }

        /// <summary>
        /// The full "img/..." value is compared with stick names, so the last matching stick
        /// becomes ImagenBoton and gets borrar("dibujado").
        /// </summary>
        private void asignarImagenBoton(string nombre)
        {
            for(int i=0;i<sticks.Length;i++)
            {
                if (sticks[i].nombre.Equals(nombre))
                {
                    ImagenBoton = sticks[i];
                    ImagenBoton.borrar("dibujado");
                }
                    
            }
        }

        /// <summary>
        /// A page is "face|text" or plain text. A face narrows the 1000-pixel wrap width by its
        /// width plus 20. The height is one space's height times the line count, so three lines
        /// give 3 × MeasureString(" ").Y. With a face, the height is raised to at least the face
        /// height plus 50.
        /// </summary>
        private void preparaMenjase()
        {
            tamañoTexto = 0;
            mostrarcara = false;
            int variable = 0;
            float max = 1000;
            string[] temp = listadoTextos[punteroTexto].Split('|');
            if (temp.Length > 1)
            {
                cara = devuelveCara(temp[0]);
                max -= cara.Width + 20;
                mensaje = MetodosEstaticos.WrapText(Font, temp[1], max);
                mostrarcara = true;
            }
            else
                mensaje = MetodosEstaticos.WrapText(Font, temp[0], max);
                
            char[] caracteres = mensaje.ToCharArray();
            for (int i = 0; i < caracteres.Length; i++)
                if (caracteres[i].Equals('\n') || caracteres[i].Equals('\r'))
                    variable++;
            tamañoTexto = (int)(Font.MeasureString(" ").Y * (variable + 1));

            if (mostrarcara)
                if (tamañoTexto < cara.Height + 50) tamañoTexto = cara.Height + 50;
            preparada = true;
        }

        /// <summary>
        /// ordenCaras holds the full "folder,file" entry, so the name before '|' in a page must
        /// match it, ignoring case. Returns null when nothing matches.
        /// </summary>
        private Texture2D devuelveCara(string nombre)
        {
            for (int i = 0; i < ordenCaras.Length; i++)
            {
                if (ordenCaras[i].Equals(nombre, StringComparison.OrdinalIgnoreCase))
                    return caras[i];
            }
            return null;
        }

        /// <summary>
        /// The panel starts at y 60 and is tamañoTexto + 26 tall, framed by four 5-pixel white
        /// bars. The text is drawn twice in black, offset by (+2,+2) and (-2,-2), under a white
        /// copy, which gives it an outline.
        /// </summary>
        private void dibujarMensaje(SpriteBatch Pantalla)
        {
            Rectangle[] bordes = new Rectangle[4];

            Rectangle principal = new Rectangle(100, 60, 1100,tamañoTexto +26);

            bordes[0] = new Rectangle(100, 58, 1100, 5);
            bordes[1] = new Rectangle(98, 62, 5, tamañoTexto + 24);
            bordes[2] = new Rectangle(1198, 62, 5, tamañoTexto + 24);
            bordes[3] = new Rectangle(100, tamañoTexto + 81, 1100, 5);

            Pantalla.Draw(pixelblanco, principal, null, new Color(0,0.2f,1,0.8f), 0, Vector2.Zero, SpriteEffects.None, 0.86f);

            for (int i = 0; i < bordes.Length; i++)
                Pantalla.Draw(pixelblanco, bordes[i], null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
            
            float pos = 130;

            if (mostrarcara)
            {
                Pantalla.Draw(cara, new Rectangle(120, 90, cara.Width, cara.Height),null,Color.White,0,Vector2.Zero,SpriteEffects.None,0.91f);
                pos += cara.Width + 10;
            }

                Pantalla.DrawString(Font, mensaje, new Vector2(pos + 2, 72), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                Pantalla.DrawString(Font, mensaje, new Vector2(pos - 2, 68), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                Pantalla.DrawString(Font, mensaje, new Vector2(pos, 70), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.92f);

        }

        /// <summary>
        /// The target label is right-aligned to the screen centre: its box spans from 630 - width
        /// to 650 and the text ends at x 640. The cursor is placed in world space and then shifted
        /// by the camera.
        /// </summary>
        private void dibujarEventoEleccion(SpriteBatch Pantalla)
        {
            if (!alkilado)
                dibujarRueda(control,Pantalla, new Vector2(440, 160));
            else
            {
                string texto = textoAenseñar();
                if (!texto.Equals("none-"))
                {
                    Vector2 tamañoTexto = Font.MeasureString(texto);
                    Pantalla.Draw(pixelblanco, new Rectangle(640 - ((int)tamañoTexto.X + 10), 125, (int)(tamañoTexto.X+20),60), null, new Color(0, 0, 0, 0.65f), 0, Vector2.Zero, SpriteEffects.None, 0.89f);
                    Pantalla.DrawString(Font, texto, new Vector2(640 - (int)tamañoTexto.X, 130), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.892f);
                    Pantalla.Draw(punteroCursorItem, new Vector2(colocaCursor().X-camaraX, colocaCursor().Y-camaraY),null,Color.White,0,Vector2.Zero,1,SpriteEffects.None,0.98f);
                }
            }
        }

        /// <summary>
        /// B always returns to free play. In target-picking, up and down cycle the marked target,
        /// and A fetches its options: none returns to play, one runs at once, and several switch to
        /// the wheel. The wheel re-reads the options every frame, so their conditions are
        /// re-evaluated. A runs the action under the stick, and "xphone" or "items" opens the
        /// inventory instead.
        /// </summary>
        private void actualizarEleccionEvento(bool[] botones,bool[] dir,PlayerIndex mando,DataBase data)
        {
            if (botones[3])
            {
                modojuegoActual = fpsmode.juego;
                opcionesDisponibles = null;
            }
            else
            {
                if (alkilado)
                {
                    NavegarObjetomarcado(dir);

                    if (botones[0])
                    {
                        alkilado = false;
                        string[][] temporal = obtenerlasOpciones(enPantalla[objetoMarcado],data);
                        if(temporal==null)
                    {
                            modojuegoActual = fpsmode.juego;
                            return;
                        }
                        opcionesDisponibles = temporal[0];
                        opcionesDisponiblesIngles = temporal[1];

                        if (opcionesDisponibles.Length == 1)
                        {
                            order = enPantalla[objetoMarcado] + "|" + opcionesDisponibles[0];
                            retornoEvento(order, data);
                            if (modojuegoActual != fpsmode.texto)
                                modojuegoActual = fpsmode.juego;
                            opcionesDisponibles = null;
                        }
                    }
                }else{
                    
                        controlPrevio = control;
                        string[][] temporal = obtenerlasOpciones(enPantalla[objetoMarcado],data);
                        if(temporal==null)
                        {
                            modojuegoActual = fpsmode.juego;
                            return;
                        }
                        opcionesDisponibles = temporal[0];
                        opcionesDisponiblesIngles = temporal[1];
                        if (opcionesDisponibles.Length == 1)
                        {
                            order = enPantalla[objetoMarcado] + "|" + opcionesDisponibles[0];
                            retornoEvento(order, data);
                            if (modojuegoActual != fpsmode.texto)
                                modojuegoActual = fpsmode.juego;
                            return;
                        }
                    string seleccionado="";
                        // control is re-read every frame. Releasing the stick gives 0, so the
                        // stick must stay pushed while A is pressed.
                        control = stickToTabla(mando);
                       if(control>0)
                    if(control<=opcionesDisponibles.Length)
                            seleccionado = opcionesDisponibles[control - 1];

                    if(botones[0] && seleccionado!="")
                    {
                        if (seleccionado.Equals("xphone") || seleccionado.Equals("items"))
                        {
                            InicializarInventario(data);
                            modojuegoActual = fpsmode.menuItem;
                        }
                        else
                        {
                            order = enPantalla[objetoMarcado] + "|" + seleccionado;
                            retornoEvento(order, data);
                            if (modojuegoActual != fpsmode.texto)
                                modojuegoActual = fpsmode.juego;
                        }
                        
                    }



                }
            }
        }

        /// <summary>
        /// Rebuilds the overlapped-name list every frame from non-collidable cosas and from
        /// receptorEvento zombis. It then decides whether B or A opens the choice mode and moves
        /// every character. With two or more targets, A starts with target picking (alkilado true).
        /// With exactly one, A goes straight to the wheel.
        /// </summary>
        private void actualizarJuego(bool[] botones, Vector2 destino, GameTime time, DataBase data)
        {
            objetoMarcado = 0;
            alkilado = true;
            noDibujaA = true;

            string[] caja = new string[10];

            int contador;
            # region comprobacion de cuantos objetos hay en mi zona de pantalla en el frame que estoy cargando
            enPantalla = new string[] { "" };
            contador = 0;
            if (cosas != null)
                for (int i = 0; i < cosas.Length; i++)
                    if (!cosas[i].colisionable)
                    {
                        if (cosas[i].devuelto(personajes[jugador].Colision(), idioma,sticks) != "")
                        {
                            caja[contador] = cosas[i].nombre;
                            contador++;
                        }
                    }
            if (zombis != null)
            {
                for (int i = 0; i < zombis.Length; i++)
                {
                    if (zombis[i].receptorEvento)
                    {
                        string temp = zombis[i].Dentro(personajes[jugador].Colision(), idioma);
                        if (temp != "")
                        {
                            caja[contador] = temp;
                            contador++;
                        }
                    }
                }
            }

            if (contador != 0)
            {
                enPantalla = new string[contador];
                for (int i = 0; i < enPantalla.Length; i++)
                    enPantalla[i] = caja[i];
            }
            #endregion

            // B opens a wheel for the fixed target name "menu". Because the A check below also
            // runs, A pressed in the same frame overwrites alkilado.
            if (botones[3])
            {
                enPantalla = new string[] { "menu" };
                alkilado = false;
                objetoMarcado = 0;
                control = 0;
                controlPrevio = 0;
                opcionesDisponibles = null;
                modojuegoActual = fpsmode.eventoEleccion;
            }

            if (eventList != null)
            {
                // Counts the overlapped names that have at least one action whose conditions pass,
                // re-evaluating the option lists every frame.
                int opcionesencontradas = opcionesObtenidas(data);
                if (opcionesencontradas > 0)
                {
                    noDibujaA = false;
                    if (botones[0])
                    {
                        if (opcionesencontradas > 1)
                            alkilado = true;
                        else
                            alkilado = false;
                        objetoMarcado = 0;
                        control = 0;
                        controlPrevio = 0;
                        opcionesDisponibles = null;
                        modojuegoActual = fpsmode.eventoEleccion;
                    }
                }
                else
                    noDibujaA = true;
            }

            //Actualizado POV
            for (int i=0;i<personajes.Length;i++)
                if(i==jugador)
                    personajes[i].Update(time, destino);
                else
                {
                    if (destinosMarcaos)
                        personajes[i].Update(time);
                    else
                        personajes[i].Update(time, obtenerDestino(personajes[jugador].Posicion(), i));
                }
                    

            // The entry auto event fires only on the frame the first overlapped name becomes
            // something new and non-empty.
            if (enPantalla[0] != "" && previoEnPantalla!=enPantalla[0])
                comprobarEventoEntradaAuto(data);
            previoEnPantalla = enPantalla[0];

        }

        /// <summary>
        /// Up and down move through the current category with a four-row window. For example, with
        /// six items and the cursor on the fourth row, one more press down sets punteroItem to 4
        /// and marcadorPosicion to 1, so items 1 to 4 show. Left and right jump to the nearest
        /// non-empty category in that direction, and the cursor is reset even when the category
        /// does not change.
        /// </summary>
        private void actualizarMenuItem(bool[] botones, bool[] dir, DataBase data)
        {
            if (inventario != null)
            {
                if (dir[0])//arriba
                {
                    if (punteroItem > 0)
                    {
                        punteroItem--;
                        if (marcadorPuntero > 0)
                            marcadorPuntero--;
                        else if (marcadorPosicion > 0)
                            marcadorPosicion--;
                    }
                }
                else if (dir[1])//abajo
                {
                    if (punteroItem < inventario[eleccioncategoria].Count - 1)
                    {
                        punteroItem++;
                        if (marcadorPuntero < 3)
                            marcadorPuntero++;
                        else if(marcadorPosicion < inventario[eleccioncategoria].Count - 1)
                            marcadorPosicion++;
                    }
                }
                else if (dir[2])//izquierda
                {
                    if (categorias.Length>1)
                    if (eleccioncategoria > 0)
                    {
                            for (int i = eleccioncategoria - 1; i > -1; i--)
                            {
                                if (inventario[i].Count > 0)
                                {
                                    eleccioncategoria = i;
                                    break;
                                }
                            }
                    }
                        cambiarGrupoItems();
                }
                else if (dir[3])//derecha
                {
                    if (categorias.Length>1)
                    if (eleccioncategoria < categorias.Length-1)
                    {
                            for (int i = 1; i < categorias.Length- 1 && eleccioncategoria + i < categorias.Length; i++)
                            {
                                if (inventario[eleccioncategoria+i].Count > 0)
                                {
                                    eleccioncategoria += i;
                                    break;
                                }
                            }
                    }
                        cambiarGrupoItems();
                }
            }
            // Using an item sends "target|itemName" through the same event lookup as a wheel
            // action, including the "generico" fallback.
            if (botones[0])
            {
                if (inventario[eleccioncategoria].Count > 0)
                {
                    objetoDevuelto = datosObjeto[inventario[eleccioncategoria].ToArray()[punteroItem]].nombre;
                    order = enPantalla[objetoMarcado] + "|" + objetoDevuelto;
                    retornoEvento(order,data);
                    if (modojuegoActual != fpsmode.texto)
                        modojuegoActual = fpsmode.juego;
                    return;
                }             
            }
            if (botones[3])
            {
                modojuegoActual = fpsmode.eventoEleccion;
            }
        }

        /// <summary>
        /// Tries the full step, then only the vertical part, then only the horizontal part, and
        /// otherwise stays put, so a character slides along walls. For example, a step of (3,2)
        /// blocked on the right comes out as (0,2) when that is free.
        /// </summary>
        private Vector2 obtenerDestino(PlayerIndex mando)
        {
            Vector2 pos = personajes[jugador].Posicion();
            Vector2 trazado = personajes[jugador].avance(mando);

            int x = (int)trazado.X;
            int y = (int)trazado.Y;
            
            Vector2 temporal = new Vector2(pos.X + x, pos.Y + y);
            if (comprobarLacolision(personajes[jugador].posibleColision(temporal)))
                return temporal;
            else
            {
                Vector2 verde = new Vector2(pos.X, pos.Y + y);
                if (comprobarLacolision(personajes[jugador].posibleColision(verde)))
                    return verde;
                else
                {
                    Vector2 azul = new Vector2(pos.X + x, pos.Y);
                    if (comprobarLacolision(personajes[jugador].posibleColision(azul)))
                        return azul;
                    else
                        return pos;
                }
            }
        }

        /// <summary>
        /// A follower moves 4 pixels horizontally only while it is more than 400 pixels from the
        /// leader in X. It drifts 1 pixel vertically toward the leader only on those frames. For
        /// example, a leader at X 1000 and a follower at 500 give 1000 &gt; 900, so x = +4.
        /// </summary>
        private Vector2 obtenerDestino(Vector2 Lugar,int personaje)
        {
            Vector2 comparativoColision = new Vector2(personajes[personaje].Posicion().X, personajes[personaje].Posicion().Y);
            Vector2 AIMpersonaje = comparativoColision;

            int x = 0;
            int y = 0;
            if (Lugar.X < comparativoColision.X - 400) x -= 4;
            if (Lugar.X > comparativoColision.X + 400) x += 4;

            if (x != 0)
            {
                if (Lugar.Y < comparativoColision.Y)
                    y--;
                if (Lugar.Y > comparativoColision.Y)
                    y++;
            }

            Vector2 temporal = new Vector2(AIMpersonaje.X + x, AIMpersonaje.Y + y);
            if (comprobarLacolision(personajes[personaje].posibleColision(temporal)))
                return temporal;
            else
            {
                Vector2 verde = new Vector2(AIMpersonaje.X + x, AIMpersonaje.Y);
                if (comprobarLacolision(personajes[personaje].posibleColision(verde)))
                    return verde;
                else
                {
                    Vector2 azul = new Vector2(AIMpersonaje.X, AIMpersonaje.Y + y);
                    if (comprobarLacolision(personajes[personaje].posibleColision(azul)))
                        return azul;
                    else
                        return AIMpersonaje;
                }
            }

        }

        /// <summary>
        /// A advances one page. The next page is measured on the following frame because preparada
        /// is cleared. Passing the last page returns to free play and clears the order.
        /// </summary>
        private void actualizaTexto(bool[] botones)
        {
            if(!preparada)
                preparaMenjase();
            if(botones[0])
            {
                punteroTexto++;
                preparada = false;
            }
            if (punteroTexto > listadoTextos.Length - 1)
            {
                punteroTexto = 0;
                mostrarcara = false;
                preparada = false;
                modojuegoActual = fpsmode.juego;
                order = "";
                
            }
        }

        /// <summary>
        /// The right and left shoulders step to the next or previous character without wrapping,
        /// and iniciar is called on the newly active one. The active name is written to the data
        /// every frame.
        /// </summary>
        private void cambioJugadorActivo(PlayerIndex mando,DataBase Data)
        {
            if (GamePad.GetState(mando).IsButtonDown(Buttons.RightShoulder) && !previo.IsButtonDown(Buttons.RightShoulder))
                if(jugador<personajes.Length-1)
                {
                    jugador++;
                    personajes[jugador].iniciar();
                }
            if (GamePad.GetState(mando).IsButtonDown(Buttons.LeftShoulder) && !previo.IsButtonDown(Buttons.LeftShoulder))
                if(jugador>0)
                {
                    jugador--;
                    personajes[jugador].iniciar();
                }
            Data.datos.asignarPersonajeActivo(personajes[jugador].Nombre());
        }

        private bool dentroDeArea(Rectangle futurePos)
        {
            if (AreaColision != null)
                return Calculo.dentroDeTangentes(AreaColision, futurePos);
            else
                return Area.Contains(futurePos);
        }


        /// <summary>
        /// True means the rectangle is a free destination. It must lie inside the area, and it must
        /// not touch any collidable rectangle or polygon. Any touch returns false at once.
        /// </summary>
        private bool comprobarLacolision(Rectangle futurePos)
        {
            bool predeterminado=dentroDeArea(futurePos);
            if (cosasColisionables != null)
            {
                for(int i=0;i<cosasColisionables.Length;i++)
                {
                    if (futurePos.Intersects(cosasColisionables[i]))
                        return false;
                }
            }
            if (otrasCosasColisionables != null)
            {
                for (int i = 0; i < otrasCosasColisionables.Length; i++)
                    if (Calculo.entraEnZona(otrasCosasColisionables[i], futurePos))
                        return false;
            }
             return predeterminado;
        }

        /// <summary>
        /// When the area is wider than the screen, the view is centred on the position and clamped
        /// to [0, Area.Width - 1280]. For example, a width of 2000 and a position of 1500 give 1500
        /// &gt; 1360, so camaraX is 720. Area.X is not used.
        /// </summary>
        private void AjusteCamaraX(int posCamara)
        {
            if (Area.Width > 1280)
            {
                if (posCamara < 640)
                    camaraX = 0;
                else if (posCamara > Area.Width - 640)
                    camaraX = Area.Width - 1280;
                else
                    camaraX = posCamara - 640;
            }
            else
                camaraX = 0;
        }

        /// <summary>
        /// Same clamp vertically, with a 720-pixel screen and a half-height of 360.
        /// </summary>
        private void AjusteCamaraY(int posCamara)
        {
            if (Area.Height > 720)
            {
                if (posCamara < 360)
                    camaraY = 0;
                else if (posCamara > Area.Height - 360)
                    camaraY = Area.Height - 720;
                else
                    camaraY = posCamara - 360;
            }
            else
                camaraY = 0;
        }

        /// <summary>
        /// The first option list that knows the name decides. The result is [Spanish actions,
        /// English actions], filtered by their conditions, or null when no list knows the name or
        /// every action fails.
        /// </summary>
        private string[][] obtenerlasOpciones(string dato, DataBase data)
        {
            if (eventList != null)
            for (int i = 0; i < eventList.Length; i++)
            {
                DatoOpciones temp = eventList[i].devolverPorNombre(dato, data);
                if (temp != null)
                    return conversionDesdedato(temp,data);
            }


            return null;

        }

        private float posicionThumbstick(Vector2 thumbstick)
        {
            return (float)Math.Atan2(thumbstick.Y, thumbstick.X);
        }

        /// <summary>
        /// 255 marks a centred stick. Otherwise the angle is scaled to eighths of a turn and
        /// truncated toward zero. For example, straight up gives atan2 = π/2, and 8 · (π/2) / (2π)
        /// = 2.
        /// </summary>
        private int posicionNumero(Vector2 thumbstick)
        {
            if (thumbstick == Vector2.Zero)
                return 255;
            else
                return (int)(8 * posicionThumbstick(thumbstick) / (2 * Math.PI));
        }

        /// <summary>
        /// Maps those eighths to wheel slots. Up (2) gives slot 1, right (0) slot 3, down (-2) slot
        /// 5 and left (4) slot 7. Values not listed give 0, meaning no selection.
        /// </summary>
        private int devolverPosicionParaTabla(int numero)
        {
            int variable = 0;
            switch (numero)
            {
                case 255:
                    variable = 0;//incial
                    break;
                case 2:
                    variable = 1;//derecha
                    break;
                case 1:
                    variable = 2;
                    break;
                case 0:
                    variable = 3;//abajo
                    break;
                case -1:
                    variable = 4;
                    break;
                case -2:
                    variable = 5;//izquierda
                    break;
                case -3:
                    variable = 6;
                    break;
                case 4:
                    variable = 7;//arriba
                    break;
                case 3:
                    variable = 8;
                    break;
            }
            return variable;
        }

        private int stickToTabla(PlayerIndex mando)
        {
            return devolverPosicionParaTabla(posicionNumero(GamePad.GetState(mando).ThumbSticks.Left));
        }

        /// <summary>
        /// Eight icon positions clockwise from the top, with index i used for slot i + 1. For
        /// example, pos (440,160), area 400 and side 100 give (590,160), (690,210), (740,310),
        /// (690,410), (590,460), (490,410), (440,310) and (490,210).
        /// </summary>
        private Vector2[] posicionItem(Vector2 pos, int area, int lado)
        {
            Vector2[] @return = new Vector2[8];

            //de arribad a derecha
            @return[0] = new Vector2(pos.X + area / 2 - lado / 2, pos.Y);
            @return[1] = new Vector2(@return[0].X + lado, @return[0].Y + lado / 2);
            @return[2] = new Vector2(@return[1].X + lado / 2, @return[1].Y + lado);
            @return[3] = new Vector2(@return[2].X - lado / 2, @return[2].Y + lado);
            @return[4] = new Vector2(@return[3].X - lado, @return[3].Y + lado / 2);
            @return[5] = new Vector2(@return[4].X - lado, @return[4].Y - lado / 2);
            @return[6] = new Vector2(@return[5].X - lado / 2, @return[5].Y - lado);
            @return[7] = new Vector2(@return[6].X + lado / 2, @return[6].Y - lado);
            return @return;
        }

        /// <summary>
        /// Option names must equal an icon entry from the device table, ignoring case. Otherwise
        /// null is returned.
        /// </summary>
        private Texture2D buscarDibujoPorNombre(string nombre)
        {
            for (int i = 0; i < ordenEventos.Length; i++)
                if (ordenEventos[i].Equals(nombre, StringComparison.OrdinalIgnoreCase))
                    return dibujosEventos[i];
            return null;
        }

        /// <summary>
        /// The highlight and the selected label, centred 200 pixels into the wheel, appear only
        /// when control names an existing option. All option icons sit above the wheel image (0.87
        /// against 0.86).
        /// </summary>
        private void dibujarRueda(int thumbstick, SpriteBatch Pantalla, Vector2 pos)
        {
            if (opcionesDisponibles != null)
            {
                if (thumbstick > 0 && thumbstick < opcionesDisponibles.Length + 1)
                {
                    Pantalla.Draw(marca, posicionItem(pos, 400, 100)[thumbstick - 1], null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.9f);
                    string texto = "";
                    if (idioma.Equals("esp", StringComparison.OrdinalIgnoreCase))
                        texto = opcionesDisponibles[thumbstick - 1];
                    else
                        texto = opcionesDisponiblesIngles[thumbstick - 1];
                    Pantalla.DrawString(Font, texto, new Vector2(pos.X + 200 - Font.MeasureString(texto).X / 2, pos.Y + 200 - Font.MeasureString(texto).Y / 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.96f);
                }

                for (int i = 0; i < opcionesDisponibles.Length; i++)
                {
                    Pantalla.Draw(buscarDibujoPorNombre(opcionesDisponibles[i]), posicionItem(pos, 400, 100)[i], null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.87f);
                }
                Pantalla.Draw(rueda, pos, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.86f);
            }
        }

        /// <summary>
        /// Every event whose local condition is exactly "auto" (case-sensitive) is tried. When
        /// several of them carry text, the later one's pages replace the earlier one's.
        /// </summary>
        private void comprobarEventoAuto(DataBase data)
        {
            if (eventos != null)
            {
                for (int i = 0; i < eventos.Length; i++)
                {
                    for (int j = 0; j < eventos[i].Eventos.Length; j++)
                        if (eventos[i].Eventos[j].CondicionLocal.Equals("auto"))
                            retornaAuto(eventos[i].Eventos[j], data);
                }
            }
        }

        private bool comprobarEventoEntradaAuto(DataBase data)
        {
            if (eventList != null && eventos != null)
            {
                for (int i = 0; i < eventList.Length; i++)
                {
                    // The entry order is built from the first overlapped name followed by "|auto".
                    order = enPantalla[0] + "|auto";
                    if(retornoEventoAuto(order,data)!=null)
                    {
                        noDibujaA = true;
                        return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Action i is kept when it has no conditions or all of them validate. The Spanish and
        /// English entries stay at matching indices. For example, with three actions where the
        /// middle one fails, both arrays come out as actions 0 and 2.
        /// </summary>
        private string[][] conversionDesdedato(DatoOpciones dato, DataBase data)
        {
            string[] dimesionalIzq = new string[dato.accionesEspañol.Length];
            string[] dimesionalDer = new string[dato.accionesIngles.Length];
            int contador = 0;
            for (int i = 0; i < dato.accionesEspañol.Length; i++)
            {
                bool comprobador = true;
                if (dato.condiciones == null || dato.condiciones[i]==null)
                    comprobador = true;
                else
                {
                    for (int j = 0; j < dato.condiciones[i].Length; j++)
                    {
                        if (!dato.condiciones[i][j].validar(data))
                            comprobador = false;
                    }
                }
                if (comprobador)
                {
                    dimesionalIzq[contador] = dato.accionesEspañol[i];
                    dimesionalDer[contador] = dato.accionesIngles[i];
                    contador++;
                }              
            }
            if (contador == 0)
                return null;
            else
            {
                string[][] @return = new string[2][];
                @return[0] = new string[contador];
                @return[1] = new string[contador];
                for (int j = 0; j < contador; j++)
                {
                    @return[0][j] = dimesionalIzq[j];
                    @return[1][j] = dimesionalDer[j];
                }
                return @return;
            }
        }

        private void Sustituir(string Name, string change)
        {
            int nombre = buscarPorNombre(Name);
            int cambio = buscarPorNombre(change);
            sticks[nombre].Sustituir(sticks[cambio]);
        }

        private void Sustituir(int Name, int change)
        {
            sticks[Name].Sustituir(sticks[change]);
        }

        /// <summary>
        /// Case-insensitive name match. Returns 0 when nothing matches, so an unknown name resolves
        /// to the first stick.
        /// </summary>
        private int buscarPorNombre(string nombre)
        {
            for (int i = 0; i < sticks.Length; i++)
                if (sticks[i].nombre.Equals(nombre, StringComparison.OrdinalIgnoreCase))
                    return i;
            return 0;
        }

        /// <summary>
        /// Swaps in the replacement and records both indices. comprobarAnimacion restores the swap
        /// after the replacement finishes more than repeticiones times: with 2, it restores after
        /// the third finish.
        /// </summary>
        private void SustitucionAnimacionBegin(string Name, string change,int repeticiones)
        {
            int nombre = buscarPorNombre(Name);
            int cambio = buscarPorNombre(change);
            recuerdo = nombre;
            sticks[nombre].Sustituir(sticks[cambio]);
            sustitucionTemporal = repeticiones;
            sustitucionTemporalCount = 0;
            marcadorSustitucion = cambio;
        }

        /// <summary>
        /// Restarts the replacement's animation before swapping. Because the limit is 0, the
        /// original comes back after the first finish.
        /// </summary>
        private void SustitucionAnimacionBegin(string Name, string change)
        {
            int nombre = buscarPorNombre(Name);
            int cambio = buscarPorNombre(change);
            recuerdo = nombre;
            sticks[cambio].inicializarAnimacion();
            sticks[nombre].Sustituir(sticks[cambio]);
            sustitucionTemporal = 0;
            sustitucionTemporalCount = 0;
            marcadorSustitucion = cambio;
        }

        /// <summary>
        /// Each finish restarts the replacement. Once the limit is exceeded, Sustituir is called
        /// with the two indices reversed and the swap state is cleared.
        /// </summary>
        private void comprobarAnimacion()
        {
            if (sticks[marcadorSustitucion].Terminado)
            {
                sustitucionTemporalCount++;
                sticks[marcadorSustitucion].inicializarAnimacion();
                if (sustitucionTemporalCount > sustitucionTemporal)
                {
                    Sustituir(marcadorSustitucion, recuerdo);
                    marcadorSustitucion = -1;
                    sustitucionTemporal = 0;
                    sustitucionTemporalCount = 0;
                }
            }
        }

        void FadeToClear()
        {
            ColorFade = 1.0f;
        }

        /// <summary>
        /// Rebuilds every category list from ownership in the data, adding each owned id once. The
        /// selection then moves to the first non-empty category after index 0, so category 0 stays
        /// selected only when none of the later ones has items.
        /// </summary>
        private void InicializarInventario(DataBase data)
        {
                  inventario = new List<int>[categorias.Length];
                  for (int i = 0; i < inventario.Length; i++)
                     inventario[i] = new List<int>();
              for (int i=0;i<datosObjeto.Length;i++)
              {
                  if (datosObjeto[i].poseido(data))
                  {
                      if (!inventario[MetodosEstaticos.devolverPosicionTabla(categorias, datosObjeto[i].tipo)].Contains(i))
                        inventario[MetodosEstaticos.devolverPosicionTabla(categorias, datosObjeto[i].tipo)].Add(i);
                  }
              }
              eleccioncategoria = 0;
              marcadorPosicion = 0;
              marcadorPuntero = 0;
              punteroItem = 0;

              if (eleccioncategoria < categorias.Length - 1)
              {
                  for (int i = 1; i < categorias.Length; i++)
                  {
                      if (inventario[eleccioncategoria + i].Count > 0)
                      {
                          eleccioncategoria += i;
                          break;
                      }
                  }
              }
        }

        /// <summary>
        /// An item may name one of the extra fonts, falling back to MovilFont. It is drawn
        /// highlighted when it is the item under punteroItem.
        /// </summary>
        private void DibujarCasillero(int dat, SpriteBatch Pantalla, int pos)
        {
            SpriteFont fonte = null;
            if (datosObjeto[dat].fuente != null) fonte = obtenerFuente(datosObjeto[dat].fuente); //cuanso declara una fuente especial para el objeto
            if (fonte == null) fonte = MovilFont;

              datosObjeto[dat].dibujar(Pantalla, pixelblanco,fonte, idioma.Equals("esp", StringComparison.OrdinalIgnoreCase), dat == inventario[eleccioncategoria].ToArray()[punteroItem], pos);
        }

        /// <summary>
        /// Draws at most four rows starting at marcadorPosicion. For example, three items draw rows
        /// 0 to 2, and six items with marcadorPosicion 2 draw items 2 to 5.
        /// </summary>
        private void dibujarMovil(SpriteBatch pantalla)
        {
            pantalla.DrawString(MovilFont, categorias[eleccioncategoria].ToUpperInvariant(), new Vector2(640 - MovilFont.MeasureString(categorias[eleccioncategoria].ToUpperInvariant()).X / 2, 175), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.99f);
            pantalla.Draw(fondoItems, new Vector2(340, 160), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.85f);
            int cuenta = 4;
            if(inventario!=null)
            {
               if(inventario[eleccioncategoria]!=null)
                {
                    if (cuenta > inventario[eleccioncategoria].Count)
                        cuenta = inventario[eleccioncategoria].Count;
                    else
                        cuenta = marcadorPosicion + 4;

                    for (int i = marcadorPosicion; i < cuenta; i++)
                    {
                        DibujarCasillero(inventario[eleccioncategoria][i], pantalla, i - marcadorPosicion);
                    }
                }
            }
                else
                {
                    string textoItem="";
                    if (idioma.Equals("esp", StringComparison.OrdinalIgnoreCase))
                        textoItem = "no tienes objetos";
                    else
                        textoItem = "no elements to show";

                    pantalla.DrawString(MovilFont, textoItem, new Vector2(640 - MovilFont.MeasureString(textoItem).X / 2, 260), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0.99f);
                }
        }

        private SpriteFont obtenerFuente(string fuente)
        {
            for (int i = 0; i < fuentes.Length; i++)
                if (fuentesAdicionales[i].Equals(fuente, StringComparison.OrdinalIgnoreCase))
                    return fuentes[i];
            return null;
        }

        private void cambiarGrupoItems()
        {
            marcadorPosicion = 0;
            marcadorPuntero = 0;
            punteroItem = 0;
        }

        /// <summary>
        /// Counts the overlapped names that yield at least one action after their conditions are
        /// checked.
        /// </summary>
        private int opcionesObtenidas(DataBase data)
        {
            int variable = 0;
            for (int i = 0; i < enPantalla.Length; i++)
                if (enPantalla[i]!="" && obtenerlasOpciones(enPantalla[i], data) != null) 
                variable++;
            return variable;
        }

        /// <summary>
        /// The file is checked on disk, as an .xnb under the content root, before loading, so a
        /// weather name without a sky image leaves fondoCielo null.
        /// </summary>
        private void asignarFondosClima(string fondo,ContentManager content)
        {
            if (System.IO.File.Exists(content.RootDirectory + "/graficos/fondos/" + fondo + ".xnb"))
            {
                fondoCielo = content.Load<Texture2D>("graficos/fondos/" + fondo);
            }
            else
                fondoCielo = null;
        }
        /// <summary>
        /// Suffix test against every overlapped name this frame.
        /// </summary>
        private bool enLista(string ID)
        {
            for (int i = 0; i < enPantalla.Length; i++)
                if (enPantalla[i].EndsWith(ID))
                    return true;
            return false;
        }

        /// <summary>
        /// A first entry of "robot" builds a single PruebaISO. Otherwise each entry becomes a
        /// PortoPJ that uses the scene's frame rate.
        /// </summary>
        private void crearPersonajes(string[] personjes, ContentManager content,int framerate)
        {
            if (personjes[0].Equals("robot"))
                this.personajes = new IPnj[] { new PruebaISO(content)};
            else
            {
                personajes = new IPnj[personjes.Length];
                for (int i = 0; i < personajes.Length; i++)
                    personajes[i] = new PortoPJ(personjes[i], content,framerate);
            }
        }

        /// <summary>
        /// Down moves to the previous target and up to the next, wrapping at both ends. For
        /// example, with three targets, up on index 2 goes to 0.
        /// </summary>
        private void NavegarObjetomarcado(bool[] dir)
        {
            if (dir[1])//abajo
            {
                if(objetoMarcado>0)
                    objetoMarcado--;
                    else
                    objetoMarcado=enPantalla.Length-1;
                   
            }
            if (dir[0])//arriba
            {
                if(objetoMarcado<enPantalla.Length-1)
                    objetoMarcado++;

                else
                    objetoMarcado = 0;
            }

        }

        /// <summary>
        /// Only cosas are searched, and the first object named like the marked target wins. The
        /// cursor sits left of that object's area, offset down by half of (area height minus half
        /// the cursor height). For example, an area at (300,200) 80 high with a 32×32 cursor gives
        /// (268,232).
        /// </summary>
        private Vector2 colocaCursor()
        {
            Vector2 posicion = Vector2.Zero;
            int alto = 0;
            for (int i = 0; i < cosas.Length; i++)
                if (cosas[i].nombre.Equals(enPantalla[objetoMarcado]))
                {
                    posicion = new Vector2(cosas[i].AreaPosicion.X, cosas[i].AreaPosicion.Y);
                    alto = cosas[i].AreaPosicion.Height - punteroCursorItem.Height / 2;
                    break;
                }
               return new Vector2(posicion.X-punteroCursorItem.Width,posicion.Y+alto/2);
        }

        private void dibujarOnoStick(string[] dato)
        {
            // The effect reads "img/stick.part". borrar is called with the part on every stick
            // whose name matches, ignoring case.
            string[] partes = dato[1].Split('.');
            for (int i = 0; i < sticks.Length; i++)
                if (partes[0].Equals(sticks[i].nombre, StringComparison.OrdinalIgnoreCase))
                    sticks[i].borrar(partes[1]);
        }

        /// <summary>
        /// Returns the mask name when the saved hour matches, otherwise "none". For example, with
        /// "mask:22:4", hour 23 fails the first test but passes the wrap test because 22 &gt; 4 and
        /// 23 ≥ 22, while hour 10 fails both.
        /// </summary>
        private string cumpleCondicionHoraria(string[] calculo,DataBase data)
        {
            string @return = "none";
            int hora = data.datos.obtenerVariable("hora");
            int horaUno;
            // "name:from:to" matches when from <= hour <= to. When from > to the range is taken as
            // wrapping past midnight.
            if (calculo.Length==3) //es un intervalo de horas
            {
              horaUno = int.Parse(calculo[1]);
              int horaDos = int.Parse(calculo[2]);
              if (hora >= horaUno && hora <= horaDos)
                {
                   @return=calculo[0];
                }
                  else if (horaUno > horaDos && (hora >= horaUno || hora <= horaDos))
                  {
                     @return = calculo[0]; 
                }
            }
            else
             {
                      horaUno = int.Parse(calculo[1]);
                      if (hora == horaUno)
                      {
                           @return = calculo[0];
                         }
             }
            return @return;
        }

        /// <summary>
        /// Only cosas are searched. "none-" tells dibujarEventoEleccion to draw no label and no
        /// cursor.
        /// </summary>
        private string textoAenseñar()
        {
            for(int i=0;i<cosas.Length;i++)
                if(cosas[i].nombre.Equals(enPantalla[objetoMarcado]))
                {
                    if (idioma.Equals("esp"))
                        return cosas[i].nombreEspañol;
                    else
                        return cosas[i].nombreIngles;
                }
            return "none-";
        }

        private void dibujarContadorFinal(DataBase data,SpriteBatch Pantalla)
        {
            if(data.datos.obtenerContador("cuentaatras")>0 && data.datos.obtenerContador("cuentaatras")< data.datos.obtenerContador("cuentaatras"))
            {
                StringBuilder rawTime = new StringBuilder();
                double diferencia = tiempoContador- data.datos.obtenerContador("cuentaatras");
                int minutos = 0;
                int segundos= (int)diferencia/1000;
                if(segundos>60)
                {
                    minutos = segundos / 60;
                    segundos %= segundos / minutos;
                }
                if(minutos>0)
                    rawTime.Append(minutos.ToString()+":");
                if (segundos > 9)
                    rawTime.Append(segundos.ToString());
                else
                    rawTime.Append("0" + segundos.ToString());
                Pantalla.DrawString(redFont, rawTime.ToString(), new Vector2(80, 80), Color.Red, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            }
        }
    }
}
