/*
 * Runs one horde-style combat screen: it builds the level, fighters and waves from content tables
 * and then drives them each frame until the fight reports a result string. The constructor loads
 * the static data. The first update calls then show a loading screen while a thread-pool call
 * builds the starting fighters and the HUD. After that, update moves the fighters, corpses, cover
 * props, timed events, game-over handling and waves. Each new wave is prepared in the background
 * by CargarNuevosLuchadores, and actualizarHorda spawns it one soldier at a time. dibujar mirrors
 * the two phases, drawing either the loading screen or the battle with parallax backgrounds and a
 * camera that follows the active player.
 */
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Modos;

namespace Modos.ZalreLix
{
    public class KombateHorda : IModo
    {
        private float tiempoclarificacion = 0;
        private Texture2D botonX;
        private string[] mensajesEsp;
        private string[] mensajesIng;
        private Texture2D pixelblanco;
        /// <summary>
        /// Milliseconds of help-message time shown so far; it stops growing once it reaches
        /// muestraMensajeTotal.
        /// </summary>
        private float mensajesMostrar;
        private float muestraMensajeTotal;
        private bool español;
        private bool mostrarMensajesPantalla = true;
        private EventoMuerte[] eventosFinales;
        private float colorGameOver;
        /// <summary>
        /// -1 means no game over is running; from 0 upward it counts the milliseconds since the
        /// game over began.
        /// </summary>
        private float contadorGameOver = -1;
        private string DatoFinal;
        private Texture2D gameOverDibu;

        /// <summary>
        /// relojes, cuentas and efectos are parallel lists, one entry per timed event whose
        /// condition held at construction: elapsed time, trigger time in milliseconds, and effect
        /// text.
        /// </summary>
        private List<float> relojes = new List<float>();
        private List<int> cuentas = new List<int>();
        private List<string> efectos = new List<string>();
        private string combate;
        private string recuperar;
        Random azar = new Random(DateTime.Now.Millisecond);
        private bool HaCargadoOleada;
        private bool ahoracargaKekos;
        private IHud interfaz;
        private StringBuilder cargaMensaje = new StringBuilder("loading");
        private bool cargando = true;
        private float tiempoCarga;
        bool inverted;
        private string[] frases;
        private string frase;
        private GifCarga anidibujo;
        private bool iniciado;
        private bool cargasA;
        private bool cargasB;
        private SpriteFont loading;
        private SpriteFont msgloading;
        private SpriteFont mensajitos;
        private float timeControl = 0;
        string[][] altered;
        string[][] listaperks;
        string[][] datosCombate;
        string[][] datahordas;
        Vector2 [][] temporaldestiny;
        float oleadaReceiber;
        float colorcontrol;
        private DataBase datab;
        private bool compartirTurbo = true;
        private SoundEffect[] musica;
        private SoundEffectInstance cancion;
        private string efectosFinales;
        private float contadorefectoFinal = -1;
        /// <summary>
        /// Grows by 0.000001 for each corpse, so every corpse gets its own layer depth.
        /// </summary>
        private float pequeñoajuste = 0.000001f;
        /// <summary>
        /// Counts deaths of fighters on the horde side in the current wave, including any
        /// horde-side fighter placed at the start; actualizarHorda compares it with the wave size.
        /// </summary>
        private int exterminados;
        private int numeroHorda;
        /// <summary>
        /// Index of the next soldier to spawn within the current wave.
        /// </summary>
        private int punterohorda;
        private int punteromusica;
        /// <summary>
        /// Milliseconds since the last soldier of the current wave spawned.
        /// </summary>
        private float hordatime;
        /// <summary>
        /// hordes[w] holds the parsed soldier entries of wave w, and aguardandoHorda[w] the
        /// fighters prebuilt for them; both are filled one wave at a time by
        /// CargarNuevosLuchadores.
        /// </summary>
        private hordasoldier[][] hordes;
        private Dictionary<int, IKombatiente> combatientes = new Dictionary<int, IKombatiente>();
        private IKombatiente[][] aguardandoHorda;
        private string bandoHorda;
        private float camaraX;
        private float camaraY;
        /// <summary>
        /// Dictionary key of the fighter the pad controls; the camera and turbo sharing follow it.
        /// </summary>
        private int jugadorActivo;
        /// <summary>
        /// Next free fighter ID. IDs are handed out in increasing order and only go back to 0 in
        /// Reiniciar.
        /// </summary>
        private int luchadoresTotales;
        private Texture2D[] fondos;
        private Texture2D[] mensajesoleada;
        private Texture2D mascara;
        private string idioma;
        private PlayerIndex mando;
        /// <summary>
        /// For each background, whether it is tiled, and the rectangle it is tiled over.
        /// </summary>
        private bool[] fondosRepetidos;
        private Rectangle[] repFondos;
        private GamePadState previo;
        private Rectangle area;
        private List<Cadaver> cadaveres = new List<Cadaver>();
        private ElementDome dome;
        private Atrezzo[] coberturas;
        private ContentManager content;

        /// <summary>
        /// Always reports true, whatever the state of the fight.
        /// </summary>
        public bool terminado
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Loads every static asset of the fight named by Combate. The combat table uses these
        /// rows: row 0 lists the starting fighters, row 1 the arena rectangle and an optional mask,
        /// row 2 the backgrounds, row 3 the spawn position lists, row 4 the horde file choice,
        /// horde side and final effects, and row 5 the cover props. Fighters themselves are built
        /// later in finalizaCarga.
        /// </summary>
        public KombateHorda(PlayerIndex Mando, string Idioma, DataBase Data, ContentManager Content, string Combate)
        {
            combate = Combate;
            mando = Mando;
            // Effect text applied by Reiniciar when the player retries after a game over.
            recuperar = Content.Load<string[][]>("datos/combates/retry/" + Combate)[0][0];
            botonX = Content.Load<Texture2D>("graficos/fx/botonx");
            string[][] mensajes = null;
            // The help messages are optional: they load only if the compiled asset exists. Without
            // them mensajesEsp stays null and muestraMensajeTotal stays 0, so dibujarMensaje never
            // enters its loop.
            if (System.IO.File.Exists(Content.RootDirectory + "/datos/combates/mensajes.xnb")) mensajes = Content.Load<string[][]>("datos/combates/mensajes");
            if (mensajes != null)
            {
                mensajesEsp = new string[mensajes.Length];
                mensajesIng = new string[mensajes.Length];
                for (int i = 0; i < mensajes.Length; i++)
                {
                    mensajesEsp[i] = mensajes[i][0];
                    mensajesIng[i] = mensajes[i][1];
                }
                // Each message gets a 10-second slot; with 3 messages the total is 30010 ms.
                muestraMensajeTotal = mensajes.Length * 10000 + 10;
            }
            pixelblanco = Content.Load<Texture2D>("graficos/fx/pixelblanco");
            gameOverDibu = Content.Load<Texture2D>("graficos/fx/gameover");
            string[][] eventosMuerte = Content.Load<string[][]>("datos/combates/eventosmuerte/" + Combate);
            string[][] eventosTiempo = Content.Load<string[][]>("datos/combates/eventostiempo/" + Combate);
            // Row format is condition, effect, milliseconds. Only events whose condition holds now
            // are kept; the others are dropped for the whole fight.
            for (int i = 0; i < eventosTiempo.Length; i++)
            {
                if (Condicion.cumpleTodas(eventosTiempo[i][0], Data))
                {
                    relojes.Add(0);
                    cuentas.Add(int.Parse(eventosTiempo[i][2]));
                    efectos.Add(eventosTiempo[i][1]);
                }
            }
            eventosFinales = new EventoMuerte[eventosMuerte.Length];
            for (int i = 0; i < eventosMuerte.Length; i++) eventosFinales[i] = new EventoMuerte(eventosMuerte[i]);
            mensajesoleada = new Texture2D[9];
            for (int i = 0; i < mensajesoleada.Length; i++)
            {
                mensajesoleada[i] = Content.Load<Texture2D>("graficos/MSGoleadas/contadorhordas" + (i + 1));
            }
            string[][] GifText = Content.Load<string[][]>("datos/combates/gifcarga");
            // Picks one loading animation at random from the listed ones.
            anidibujo = new GifCarga(Content, GifText[azar.Next(GifText.Length)]);
            frases = MetodosEstaticos.converse(Content.Load<string[][]>("datos/combates/frasescarga"));
            datab = Data;
            loading = Content.Load<SpriteFont>("fuentes/cuentaatras");
            msgloading = Content.Load<SpriteFont>("fuentes/msgloading");
            mensajitos = Content.Load<SpriteFont>("fuentes/mensajesAyuda");
            musica = new AlmacenAudios(Content, Combate).obtenerListaReproductora();
            efectosFinales = "none";
            content = Content;
            altered = MetodosEstaticos.cargardirectorio(Content, "datos/fichas/alterados");
            listaperks = MetodosEstaticos.cargardirectorio(Content, "datos/fichas/perks");
            datosCombate = Content.Load<string[][]>("datos/combates/" + Combate);
            // Each entry of row 3 becomes one list of spawn points; fighters pick a list by index.
            temporaldestiny = new Vector2[datosCombate[3].Length][];
            for (int i = 0; i < datosCombate[3].Length; i++) temporaldestiny[i] = MetodosEstaticos.textToVector2array(datosCombate[3][i]);
            bandoHorda = datosCombate[4][1];
            efectosFinales = datosCombate[4][2];
            // The horde entry is "file#condition" options separated by '|'. The first option with
            // no condition, or with a condition that holds, is loaded. If none match, or the entry
            // is "none", datahordas stays null and the fight has no waves.
            if (datosCombate[4][0] != "none")
            {
                string[] buscadahorda = datosCombate[4][0].Split('|');
                for (int x = 0; x < buscadahorda.Length; x++)
                {
                    string[] seccionado = buscadahorda[x].Split('#');
                    if (seccionado.Length == 1)
                    {
                        datahordas = content.Load<string[][]>("datos/peleas/hordas/" + seccionado[0]);
                        break;
                    }
                    else
                    {
                        if (Condicion.cumpleTodas(seccionado[1], Data))
                        {
                            datahordas = content.Load<string[][]>("datos/peleas/hordas/" + seccionado[0]);
                            break;
                        }
                    }
                }
            }
            else datahordas = null;
            // One cover prop per entry of row 5; they all share one image store.
            coberturas = new Atrezzo[datosCombate[5].Length];
            AlmacenImagenes imgstreams = new AlmacenImagenes(content, "coberturas");
            for (int i = 0; i < datosCombate[5].Length; i++)
            {
                coberturas[i] = new Atrezzo(datosCombate[5][i], content, imgstreams);
            }
            area = MetodosEstaticos.textToRectangle(datosCombate[1][0]);
            // The optional second value in row 1 names a mask texture drawn over the arena.
            if (datosCombate[1].Length > 1) mascara = Content.Load<Texture2D>("graficos/fondos/" + datosCombate[1][1]);
            fondos = new Texture2D[datosCombate[2].Length];
            fondosRepetidos = new bool[fondos.Length];
            repFondos = new Rectangle[fondos.Length];
            for (int i = 0; i < datosCombate[2].Length; i++)
            {
                // A background entry is "name", "name@none" or "name@x,y,w,h". Any '@' part makes
                // the layer tiled: "none" tiles it over the arena, and four numbers tile it over
                // that rectangle.
                string[] par2 = datosCombate[2][i].Split('@');
                fondos[i] = Content.Load<Texture2D>("graficos/fondos/" + par2[0]);
                fondosRepetidos[i] = par2.Length > 1;
                if (fondosRepetidos[i])
                {
                    if (par2[1].Equals("none", StringComparison.OrdinalIgnoreCase))
                    {
                        repFondos[i] = area;
                    }
                    else
                    {
                        string [] coordenadas = par2[1].Split(',');
                        repFondos[i] = new Rectangle(int.Parse(coordenadas[0]), int.Parse(coordenadas[1]), int.Parse(coordenadas[2]), int.Parse(coordenadas[3]));
                    }
                }
            }
            dome = new ElementDome(Content);
            // The loading phrase is wrapped to 600 pixels with the loading font.
            frase = MetodosEstaticos.WrapText(msgloading, frases[azar.Next(frases.Length)], 600);
            español = Idioma.Equals("esp");
        }

        /// <summary>
        /// Called once per frame. It returns "none" while the fight goes on; any other string is a
        /// result for the caller, coming from game over, a timed event, a death event or the end of
        /// the last wave.
        /// </summary>
        public string update(GameTime time, DataBase data, PlayerIndex Mando)
        {
            // The button edges are computed against the previous pad state before that state is
            // overwritten, so each press is seen once.
            bool[] botones = MetodosEstaticos.botons(Mando, previo);
            previo = GamePad.GetState(Mando);
            // Loading phase: pausing is disabled, the tips toggle responds, the text and animation
            // run, and the background load is started once.
            if (cargando)
            {
                datab.datos.puedepausarse = false;
                if (botones[1]) mostrarMensajesPantalla = !mostrarMensajesPantalla;
                tiempoCarga += (float)time.ElapsedGameTime.TotalMilliseconds;
                timeControl += (float)time.ElapsedGameTime.TotalMilliseconds;
                // Every 300 ms one dot is appended. At four dots the text goes back to "loading"
                // by removing the 4 chars at index 7, so it cycles through 0 to 3 dots.
                if (timeControl > 300)
                {
                    cargaMensaje.Append('.');
                    if (cargaMensaje.ToString().Equals("loading....")) cargaMensaje.Remove(7, 4);
                    timeControl = 0;
                }
                anidibujo.update(time);
                // Every 15 s a new phrase is picked and the animation flips to the other side of
                // the screen.
                if (tiempoCarga > 15000)
                {
                    tiempoCarga = 0;
                    inverted = !inverted;
                    frase = MetodosEstaticos.WrapText(msgloading, frases[azar.Next(frases.Length)], 600);
                }
                // iniciado ensures the loader is queued only once per load; Reiniciar clears it to
                // force a new load.
                if (!iniciado)
                {
                    ThreadPool.QueueUserWorkItem(finalizaCarga);
                    iniciado = true;
                }
            }
            else
            {
                datab.datos.puedepausarse = true;
                // The help-message clock stops once it passes the total, so dibujarMensaje then
                // draws nothing.
                if (mensajesMostrar < muestraMensajeTotal) mensajesMostrar += (float)time.ElapsedGameTime.TotalMilliseconds;
                // During a game over, input is ignored for the first second. After that, button 0
                // restarts and button 3 leaves with the stored result. After 3.5 s the result is
                // returned on its own.
                if (contadorGameOver > -1)
                {
                    contadorGameOver += (float)time.ElapsedGameTime.TotalMilliseconds;
                    if (contadorGameOver > 1000)
                    {
                        if (botones[0]) Reiniciar(data);
                        if (botones[3]) return DatoFinal;
                    }
                    if (contadorGameOver > 3500) return DatoFinal;
                }
                // Timers advance in order. The first one past its count ends the frame and returns
                // its effects' result, so timers after it are not advanced in that frame.
                if (relojes.Count > 0)
                {
                    for (int i = 0; i < relojes.Count; i++)
                    {
                        relojes[i] += (float)time.ElapsedGameTime.TotalMilliseconds;
                        if (relojes[i] > cuentas[i])
                        {
                            return MetodosEstaticos.ejecutaTodo(efectos[i], data);
                        }
                    }
                }
                if (musica != null)
                {
                    // When the current song ends, the next track of the playlist starts at 0.66
                    // volume, wrapping to the first track after the last.
                    if (cancion == null || cancion.State == SoundState.Stopped)
                    {
                        cancion = musica[punteromusica].CreateInstance();
                        cancion.Volume = 0.66f;
                        cancion.Play();
                        punteromusica++;
                        if (punteromusica > musica.Length - 1) punteromusica = 0;
                    }
                }
                string salida = "none";
                List<Accion> acciones = new List<Accion>();
                // The key snapshot lets dead fighters be removed from the dictionary while it is
                // being walked.
                int[] kombatientessActivos = combatientes.Keys.ToArray();
                for (int i = 0; i < kombatientessActivos.Length; i++)
                {
                    if (!combatientes[kombatientessActivos[i]].vivo)
                    {
                        // The depth nudge goes up before each corpse so that every corpse has a
                        // distinct depth.
                        pequeñoajuste += 0.000001f;
                        cadaveres.Add(new Cadaver(combatientes[kombatientessActivos[i]].cadaver, combatientes[kombatientessActivos[i]].pos, pequeñoajuste));

                        if (combatientes[kombatientessActivos[i]].bando.Equals(bandoHorda))exterminados++;
                        // The new player is searched while the dead fighter is still in the
                        // dictionary, because buscarJugadorActivo needs its entry to clear its
                        // flag.
                        if (combatientes[kombatientessActivos[i]].ID == jugadorActivo) buscarJugadorActivo();
                        IKombatiente Fallecido = combatientes[kombatientessActivos[i]];
                        // Death events run only for fighters outside the horde side. They match on
                        // the part of the name before '='.
                        if (!Fallecido.bando.Equals(bandoHorda))
                        {
                            string NombreMuerto = Fallecido.nombre.Split('=')[0];
                            foreach (EventoMuerte evento in eventosFinales)
                            {
                                //condicion del game over primera vez
                                string galarga = evento.efectoGameOver(NombreMuerto, data);
                                string salgalarga = evento.realizar(NombreMuerto, data);
                                // A game-over result only starts the game-over counter and is
                                // stored for later. A result from realizar instead ends the frame
                                // at once and is returned.
                                if (!galarga.Equals("none"))
                                {
                                    contadorGameOver = 0;
                                    DatoFinal = galarga;
                                }
                                if (!salgalarga.Equals("none"))
                                {
                                    return salgalarga;
                                }
                            }
                        }
                        combatientes.Remove(combatientes[kombatientessActivos[i]].ID);
                        // A fighter can leave an element when it dies; the dome adds it right
                        // away.
                        string muerte = Fallecido.devolverMuerte();
                        if (!muerte.Equals("none"))
                        {
                            dome.voidañadirElementoDirectamente(dome.soltarElemento(muerte, Fallecido, tipoAccion.special, ref combatientes));
                        }
                    }
                    else
                    {
                        // Allies of the player copy its turbo before their own update.
                        if (compartirTurbo) compartirElTurbo(combatientes[kombatientessActivos[i]]);
                        Accion accion = combatientes[kombatientessActivos[i]].update(time, ref combatientes, ref coberturas, area, mando, botones);
                        if (accion != null) acciones.Add(accion);
                    }
                }
                if (coberturas != null)
                {
                    foreach (Atrezzo paraaer in coberturas) paraaer.update(time);
                }
                interfaz.update(ref combatientes, jugadorActivo, mando);
                // Waves run only when a horde file was chosen. Their result becomes this frame's
                // return value.
                if (hordes != null)salida = actualizarHorda(time, data);
                dome.update(time, ref combatientes, coberturas, acciones.ToArray(), area);
                // The camera follows the active player's collision box only while that fighter
                // exists. It uses the left edge for X and the bottom for Y.
                if (combatientes.Keys.Contains(jugadorActivo))
                {
                    AjusteCamaraX(combatientes[jugadorActivo].colision.X);
                    AjusteCamaraY(combatientes[jugadorActivo].colision.Bottom);
                }
                return salida;
            }
            return "none";
        }

        /// <summary>
        /// Draws the loading screen while loading, and the battle afterwards. Layering comes from
        /// the depth value passed to each draw call.
        /// </summary>
        public void dibujar(SpriteBatch pantalla)
        {
            if (cargando)
            {
                dibujarcarga(pantalla);
                // The loading text with its dots is drawn at (540, 360).
                pantalla.DrawString(loading, cargaMensaje.ToString(), new Vector2(540, 360), Color.White);
            }
            else
            {
                if(mostrarMensajesPantalla)dibujarMensaje(pantalla);
                interfaz.dibujar(pantalla);
                // The mask covers the whole screen at depth 0.89.
                if(mascara !=null)pantalla.Draw(mascara, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.89f);
                foreach (IKombatiente combatiente in combatientes.Values) combatiente.dibujar(pantalla, (int)camaraX, (int)camaraY);
                if (cadaveres.Count > 0)
                {
                    foreach (Cadaver muerto in cadaveres) muerto.dibujar(pantalla, (int)camaraX, (int)camaraY);
                }
                dome.dibujar(pantalla, (int)camaraX, (int)camaraY);
                dibujarfondos(pantalla);
                if (coberturas != null)
                {
                    foreach (Atrezzo Cubriendo in coberturas) Cubriendo.dibujar(pantalla, (int)camaraX, (int)camaraY);
                }
                dibujarMensjaeOleada(pantalla);
                if (contadorGameOver > -1)
                {
                    // The game-over image fades in by 0.3 alpha per draw call, centred on a
                    // 1280x720 screen.
                    if (colorGameOver < 1) colorGameOver += 0.3f;
                    pantalla.Draw(gameOverDibu, new Vector2(640 - gameOverDibu.Width / 2, 360 - gameOverDibu.Height / 2), null, new Color(1, 1, 1, colorGameOver), 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
                }
            }
        }

        /// <summary>
        /// Builds a fighter from a "name|side|position|AI" string. The position field counts from
        /// 1, so "3" selects temporaldestiny[2]. The fighter is stored under the next free ID.
        /// </summary>
        private void añadirCombatiente(ContentManager content, string[][] alterados, string[][] listaperks, string datos, Vector2[][] posiciones)
        {
            string[] variables = datos.Split('|');
            int laby = int.Parse(variables[2])-1;
            Vector2[] Temporal = posiciones[laby];
            // The template directory is reloaded on every call. If several templates share the
            // name, the last match wins; with no match, encontrada stays default(Ficha).
            string[][] fichasdisponibles = MetodosEstaticos.cargardirectorio(content,"datos/fichas/plantillas");
            Ficha encontrada = default(Ficha);
            for(int i = 0; i < fichasdisponibles.Length; i++)
            {
                if (fichasdisponibles[i][0].Equals(variables[0]))
                {
                    encontrada = new Ficha(fichasdisponibles[i]);
                }
            }
            combatientes.Add(luchadoresTotales, new CombatienteBasico(variables[0], content, Temporal, ref alterados, listaperks, luchadoresTotales, variables[1], encontrada, variables[3]));
            luchadoresTotales++;
        }

        /// <summary>
        /// Adds a prebuilt reserve fighter. reasignar gives it the current free ID, since it was
        /// built with the ID that was free at preload time.
        /// </summary>
        private void añadirCombatiente(IKombatiente basic)
        {
            combatientes.Add(luchadoresTotales, basic.reasignar(luchadoresTotales));
            combatientes[luchadoresTotales].personalizar();
            luchadoresTotales++;
        }

        /// <summary>
        /// Same as the string-based overload, but the position index here counts from 0.
        /// </summary>
        private void añadirCombatiente(ContentManager content, string[][] alterados, string[][] listaperks, string nombre, string bando, int lugares, string IA, Vector2[][] posiciones)
        {
            int laby = lugares;
            Vector2[] Temporal = posiciones[laby];
            string[][] fichasdisponibles = MetodosEstaticos.cargardirectorio(content, "datos/fichas/plantillas");
            Ficha encontrada = default(Ficha);
            for (int i = 0; i < fichasdisponibles.Length; i++)
            {
                if (fichasdisponibles[i][0].Equals(nombre))
                {
                    encontrada = new Ficha(fichasdisponibles[i]);
                }
            }
            combatientes.Add(luchadoresTotales, new CombatienteBasico(nombre, content, Temporal, ref alterados, listaperks, luchadoresTotales, bando, encontrada, IA));
            luchadoresTotales++;
        }

        /// <summary>
        /// Builds a horde fighter without adding it to the fight, tagged with the current free ID.
        /// añadirCombatiente(IKombatiente) later reassigns that ID when it spawns.
        /// </summary>
        private IKombatiente añadirLuchadorReserva(ContentManager content, string[][] alterados, string[][] listaperks, string nombre, string bando, int lugares, string IA, Vector2[][] posiciones)
        {
            int laby = lugares;
            Vector2[] Temporal = posiciones[laby];
            string[][] fichasdisponibles = MetodosEstaticos.cargardirectorio(content, "datos/fichas/plantillas");
            Ficha encontrada = default(Ficha);
            for (int i = 0; i < fichasdisponibles.Length; i++)
            {
                if (fichasdisponibles[i][0].Equals(nombre))
                {
                    encontrada = new Ficha(fichasdisponibles[i]);
                }
            }
            return new CombatienteBasico(nombre, content, Temporal, ref alterados, listaperks, luchadoresTotales, bando, encontrada, IA);
        }

        /// <summary>
        /// Hands control to the next playable fighter, searching the IDs above the current one
        /// first and then wrapping to the lower ones. If none is found, jugadorActivo keeps the old
        /// ID with its player flag cleared.
        /// </summary>
        private void buscarJugadorActivo()
        {
            if (combatientes.Keys.Count > 0)
            {
                if (combatientes.Keys.Contains(jugadorActivo))
                {
                    combatientes[jugadorActivo].jugador = false;
                    for (int i = (jugadorActivo + 1); i < luchadoresTotales; i++)
                    {
                        if (combatientes.ContainsKey(i) && combatientes[i].jugable)
                        {
                            jugadorActivo = i;
                            combatientes[i].jugador = true;
                            return;
                        }
                    }
                    for (int i = 0; i < jugadorActivo; i++)
                    {
                        if (combatientes.ContainsKey(i)&& combatientes[i].jugable)
                        {
                            jugadorActivo = i;
                            combatientes[i].jugador = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the background layers with parallax. Each layer taller or wider than the 1280x720
        /// screen shifts in proportion to how much larger it is, compared with the largest layer.
        /// </summary>
        private void dibujarfondos(SpriteBatch pantalla)
        {
            int maxX = 0;
            int maxY = 0;
            // maxX and maxY are the sizes of the widest and tallest layers, used as the parallax
            // reference.
            for (int i = 0; i < fondos.Length; i++) if (fondos[i].Width > maxX) maxX = fondos[i].Width;
            for (int i = 0; i < fondos.Length; i++) if (fondos[i].Height > maxY) maxY = fondos[i].Height;
            for (int i = 0; i < fondos.Length; i++)
            {
                int diferenciaX = 0;
                int diferenciaY = 0;
                // The multiply runs before the divide in integer math. With maxX 2560, a 1920-wide
                // layer and camaraX 640, the offset is 640*640/1280 = 320, while the widest layer
                // moves the full 640.
                if (fondos[i].Width > 1280) diferenciaX = (fondos[i].Width - 1280) * (int)camaraX / (maxX - 1280);
                if (fondos[i].Height > 720) diferenciaY = (fondos[i].Height - 720) * (int)camaraY / (maxY - 720);
                if (fondosRepetidos[i])
                {
                    int X = 0;
                    int Y = 0;
                    // The layer is tiled row by row: X moves forward by one tile each pass and,
                    // once a row is covered, returns to 0 while Y moves down one tile.
                    while (X < repFondos[i].Width && Y < repFondos[i].Height)
                    {
                        // guardadaX and guardadaY keep the tile's position before X and Y move on.
                        // For a rectangle 1000 wide and tiles 400 wide, the tiles land at X 0, 400
                        // and 800, and the last one runs past the edge.
                        int guardadaX = 0;
                        int guardadaY = Y;
                        if(X < repFondos[i].Width)
                        {
                            guardadaX = X;
                            X+=fondos[i].Width;
                        }
                        if (X >= repFondos[i].Width)
                        {
                            X = 0;
                            Y += fondos[i].Height;
                        }
                        // Layer i is drawn at depth 0.000001*(i+2), so layers with a higher index
                        // get a higher depth.
                        pantalla.Draw(fondos[i], new Vector2(
                            repFondos[i].X +guardadaX - diferenciaX, 
                            repFondos[i].Y +guardadaY - diferenciaY), 
                            null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.000001f * (i + 2));
                    }
                }
                else
                {
                    {
                        // A layer that is not tiled is drawn once from the screen origin, shifted
                        // by its parallax offset.
                        pantalla.Draw(fondos[i], new Vector2(-diferenciaX,-diferenciaY), 
                            null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.000001f * (i + 2));
                    }
                }
            }
        }

        /// <summary>
        /// Centres the camera on the given X, clamped to the arena. With an arena 2000 wide, X 900
        /// gives 260, and X 1500 (past 1360) gives the maximum, 720.
        /// </summary>
        private void AjusteCamaraX(int posCamara)
        {
            if (area.Width > 1280)
            {
                if (posCamara < 640) camaraX = 0;
                else if (posCamara > area.Width - 640) camaraX = area.Width - 1280;
                else camaraX = posCamara - 640;
            }
            else camaraX = 0;
        }
        /// <summary>
        /// Same clamp for Y against a 720-pixel-high screen. Arenas no taller than the screen keep
        /// the camera at 0.
        /// </summary>
        private void AjusteCamaraY(int posCamara)
        {
            if (area.Height > 720) {
                if (posCamara < 360) camaraY = 0;
            else if (posCamara > area.Height - 360) camaraY = area.Height - 720;
            else camaraY = posCamara - 360;
                        }
            else camaraY = 0;
        }

        /// <summary>
        /// Runs the wave state machine. Each wave opens with a 2-second banner, spawns its soldiers
        /// on their timers, and advances when enough horde-side fighters have died. After the last
        /// wave it waits and then returns the final effects' result.
        /// </summary>
        private string actualizarHorda(GameTime time, DataBase data)
        {
            if (numeroHorda < hordes.Length)
            {
                // Banner phase: the alpha goes up 0.1 per update, reaching 1 after 10 updates. No
                // soldiers spawn during it.
                if (oleadaReceiber < 2000)
                {
                    if (colorcontrol < 1) colorcontrol += 0.1f;
                    oleadaReceiber += (float)time.ElapsedGameTime.TotalMilliseconds;
                    return "none";
                }
                else
                {
                    // A wave of n soldiers ends once n horde-side deaths are counted. All wave
                    // counters reset, and the next wave is queued for preloading.
                    if (exterminados > hordes[numeroHorda].Length-1)
                    {
                        numeroHorda++; hordatime = 0; exterminados = 0; punterohorda = 0; oleadaReceiber = 0;colorcontrol = 0;
                        ThreadPool.QueueUserWorkItem(CargarNuevosLuchadores);
                    }
                    else
                    {
                        if (punterohorda < hordes[numeroHorda].Length)
                        {
                            hordatime += (float)time.ElapsedGameTime.TotalMilliseconds;
                            // tiempo is multiplied by 100 to get milliseconds, so a soldier with
                            // tiempo 15 appears 1500 ms after the previous one. The spawn uses the
                            // fighter that CargarNuevosLuchadores prebuilt for that slot.
                            if (hordatime > hordes[numeroHorda][punterohorda].tiempo * 100)
                            {
                                hordatime = 0;
                                hordasoldier temporal = hordes[numeroHorda][punterohorda];
                                añadirCombatiente(aguardandoHorda[numeroHorda][punterohorda]);
                                punterohorda++;
                            }
                        }
                    }
                    return "none";
                }
            }
            else
            {
                // Setting the receiver to 3000 keeps the wave banner hidden once all waves are
                // done.
                oleadaReceiber = 3000;
                contadorefectoFinal += (float)time.ElapsedGameTime.TotalMilliseconds;
                // contadorefectoFinal starts at -1, so the final effects run just over 2.5 s after
                // the last wave is cleared.
                if (contadorefectoFinal > 2500)
                {
                    return MetodosEstaticos.ejecutaTodo(Efecto.realizarEfectos(Efecto.listarEfectos(efectosFinales), data));
                }
                else return "none";
            }
        }

        /// <summary>
        /// Fighters on the active player's side get the player's turbo value.
        /// </summary>
        private void compartirElTurbo(IKombatiente kombatiente)
        {
            if (combatientes.ContainsKey(jugadorActivo))
            {
                if (kombatiente.bando.Equals(combatientes[jugadorActivo].bando)) kombatiente.turbo = combatientes[jugadorActivo].turbo;
            }
        }

        /// <summary>
        /// Runs on a thread pool thread. It sets up the wave arrays, builds the starting fighters
        /// and the HUD, queues the first wave, and only then clears cargando, so update switches
        /// phase only after all of this is done.
        /// </summary>
        private void finalizaCarga(object stateInfo)
        {
            if (cargando)
            {
                // cargasA and cargasB stop these steps from running again until Reiniciar clears
                // them.
                if (!cargasA)
                {
                    if (datahordas != null)
                    {
                        hordes = new hordasoldier[datahordas.Length][];
                        aguardandoHorda = new IKombatiente[datahordas.Length][];
                        for (int i = 0; i < datahordas.Length; i++)
                        {
                            hordes[i] = new hordasoldier[datahordas[i].Length];
                        }
                    }
                    cargasA = true;
                }
                // Starts from an empty fighter set on every load, including after a restart.
                combatientes = new Dictionary<int, IKombatiente>();
                List<string> cambios = new List<string>();
                if (!cargasB)
                {
                    // Each row-0 entry is a '!'-separated list of options. The whole entry may end
                    // in "*" plus more text to mark the player slot.
                    for (int i = 0; i < datosCombate[0].Length; i++)
                    {
                        bool jugador = false;
                        string[] condiciones = datosCombate[0][i].Split('*');
                        // The player ID is set to the ID the next added fighter will get. This
                        // happens even if none of the entry's options ends up being added.
                        if (condiciones.Length > 1)
                        {
                            jugador = true;
                            jugadorActivo = luchadoresTotales;
                        }
                        // Options are "data#condition". The first option with no condition, or
                        // with a condition that holds, is added, and the rest are skipped.
                        string[] opciones = condiciones[0].Split('!');
                        foreach (string o in opciones)
                        {
                            string[] datoadecuado = o.Split('#');
                            // cambios collects fighter names for the HUD, with the player's name
                            // moved to the front.
                            if (datoadecuado.Length == 1)
                            {
                                añadirCombatiente(content, altered, listaperks, datoadecuado[0], temporaldestiny);
                                if (!jugador)
                                {
                                    cambios.Add(datoadecuado[0].Split('|')[0]);
                                }
                                else
                                {
                                    cambios.Insert(0, datoadecuado[0].Split('|')[0]);
                                }
                                break;
                            }
                            else
                            {
                                if (Condicion.cumpleTodas(datoadecuado[1], datab))
                                {
                                    añadirCombatiente(content, altered, listaperks, datoadecuado[0], temporaldestiny);
                                    if (!jugador)
                                    {
                                        cambios.Add(datoadecuado[0].Split('|')[0]);
                                    }
                                    else
                                    {
                                        cambios.Insert(0, datoadecuado[0].Split('|')[0]);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    cargasB = true;
                    punterohorda = 0;
                }
                // The player flag is set only after all starting fighters exist.
                if (combatientes.ContainsKey(jugadorActivo)) combatientes[jugadorActivo].jugador = true;
                interfaz = new HUDMokseteros(content, combatientes, cambios.ToArray());
                interfaz.update(ref combatientes, jugadorActivo, mando);
                // Wave 0 starts preloading now, when the fight has waves. Each later wave is queued
                // when the previous one is cleared.
                if (hordes != null) ThreadPool.QueueUserWorkItem(CargarNuevosLuchadores);
                // Cleared last, so update starts the battle phase only after the HUD and fighters
                // exist.
                cargando = false;
            }
        }
        /// <summary>
        /// Draws the tips toggle hint when help messages exist, the loading animation on the left
        /// or mirrored on the right, and the current phrase.
        /// </summary>
        private void dibujarcarga(SpriteBatch pantalla)
        {
            
            if (mensajesEsp != null)
            {
                
                string cadenita = "";
                if(mostrarMensajesPantalla)
                {
                    cadenita = español ? "Desactivar instrucciones en pantalla" : "Desactivate screen tips";
                }
                else
                {
                    cadenita = español ? "Activar instrucciones en pantalla" : "Activate screen tips";
                }
                pantalla.DrawString(msgloading, cadenita, new Vector2(200, 85), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
                // The button icon sits 225 pixels right of where the hint text would end if drawn
                // from x 0. The hint itself starts at x 200, so the icon ends up 25 pixels past
                // the text.
                pantalla.Draw(botonX, new Vector2(msgloading.MeasureString(cadenita).X + 225, 80), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
            }
            if (!inverted)anidibujo.dibujar(pantalla, new Vector2(200, 100));
            else anidibujo.dibujarGirado(pantalla, new Vector2(750, 100));
            pantalla.DrawString(msgloading, frase, new Vector2(260, 480), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
        }

        private void dibujarMensjaeOleada(SpriteBatch pantalla)
        {
            if (oleadaReceiber < 2000)
            {
                // The banner picks the texture for the current wave, centred on screen, with alpha
                // from colorcontrol.
                Texture2D imagen = mensajesoleada[numeroHorda];
                pantalla.Draw(imagen, new Vector2(640-imagen.Width/2, 360-imagen.Height/2), null, new Color(1, 1, 1, colorcontrol), 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
            }
        }

        /// <summary>
        /// Shows each help message in turn, each for one 10-second slot. At 12500 ms the second
        /// message (index 1) is visible.
        /// </summary>
        private void dibujarMensaje(SpriteBatch pantalla)
        {
            if (mensajesMostrar < muestraMensajeTotal)
            {
                int mensajeUbicacion = 180;
                for (int i = 0; i < mensajesEsp.Length; i++)
                {
                    // Both bounds are strict, so nothing is drawn at an exact multiple of 10000
                    // ms.
                    if (mensajesMostrar > i * 10000 && mensajesMostrar < (i * 10000) + 10000)
                    {
                        string guardado = "";
                        if (español) guardado = MetodosEstaticos.WrapText(mensajitos, mensajesEsp[i], 800);
                        else guardado = MetodosEstaticos.WrapText(mensajitos, mensajesIng[i], 800);
                        Rectangle temporal = new Rectangle(90, mensajeUbicacion, (int)mensajitos.MeasureString(guardado).X + 30, (int)mensajitos.MeasureString(guardado).Y + 16);
                        // A black box at 25% alpha, padded by 30x16 pixels, sits behind the text.
                        pantalla.Draw(pixelblanco, temporal, null, new Color(0, 0, 0, 0.25f), 0, Vector2.Zero, SpriteEffects.None, 0.95f);
                        pantalla.DrawString(mensajitos, guardado, new Vector2(105, mensajeUbicacion + 8), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
                        // Two black copies offset by two pixels up-left and down-right, drawn at
                        // lower depths, give the white text an outline.
                        pantalla.DrawString(mensajitos, guardado, new Vector2(103, mensajeUbicacion + 6), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0.96f);
                        pantalla.DrawString(mensajitos, guardado, new Vector2(107, mensajeUbicacion + 10), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0.97f);
                        mensajeUbicacion += (int)(mensajitos.MeasureString(guardado).Y + 16 + 20);
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the fight: it reloads the combat table, applies the retry effects, rebuilds
        /// corpses and cover props, and resets the wave and game-over counters. It then raises the
        /// loading flags so the next update queues finalizaCarga again.
        /// </summary>
        private void Reiniciar(DataBase data)
        {
            datosCombate = content.Load<string[][]>("datos/combates/" + combate);
            Efecto.realizarEfectos(recuperar, data);
            cadaveres = new List<Cadaver>();
            coberturas = new Atrezzo[datosCombate[5].Length];
            AlmacenImagenes imgstreams = new AlmacenImagenes(content, "coberturas");
            for (int i = 0; i < datosCombate[5].Length; i++)
            {
                coberturas[i] = new Atrezzo(datosCombate[5][i], content, imgstreams);
            }
            timeControl = 0;
            oleadaReceiber = 0;
            contadorGameOver = -1;
            numeroHorda = 0;
            exterminados = 0;
            contadorefectoFinal = -1;
            luchadoresTotales = 0;
            punterohorda = 0;
            cargando = true;
            iniciado = false;
            cargasA = false;
            cargasB = false;
        }

        /// <summary>
        /// Prebuilds every soldier of the current wave on a thread pool thread. After the last wave
        /// numeroHorda equals the wave count, and the guard makes the call do nothing.
        /// </summary>
        private void CargarNuevosLuchadores(object stateInfo)
        {
            if (numeroHorda < hordes.Length)
            {
                aguardandoHorda[numeroHorda] = new IKombatiente[datahordas[numeroHorda].Length];
                for (int i = 0; i < datahordas[numeroHorda].Length; i++)
                {
                    hordes[numeroHorda][i] = new hordasoldier(datahordas[numeroHorda][i]);
                    aguardandoHorda[numeroHorda][i] = añadirLuchadorReserva(content, altered, listaperks, hordes[numeroHorda][i].nombre, bandoHorda, hordes[numeroHorda][i].origen, hordes[numeroHorda][i].AI, temporaldestiny);
                }
            }
        }
    }
}
