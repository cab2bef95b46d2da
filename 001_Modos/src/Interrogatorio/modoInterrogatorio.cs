/*
 * Runs one scripted dialogue scene loaded from content. A constructor parses a header string into
 * a tint colour, loads the scene's lines and a data asset listing stickers, faces, option
 * pictures, sounds and symbols, and wraps each line in an Interrogatorio. update is called every
 * frame: it reads edge-triggered input, switches on the mode of the current line, and moves the
 * 1-based pointer puntero through ejecutarNormal, ejecutarEleccion, the choice wheel or the timed
 * choice. Reaching a line stores its effect strings in efectosRealizados; ejecutaLosEfectos later
 * uses them to start banners, sounds or symbol rows, or hands a command string back to the caller,
 * while "none" keeps the scene running. preparamensaje must run after every pointer change,
 * because dibujar draws the text, wrap and box height it builds, along with the stickers, banners,
 * symbol rows, wheel and clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using System.IO;
using Modos;

namespace Modos.Interrogatorio
{
    public class modoInterrogatorio : IModo
    {
        //ZONA DE VARIABLES
        #region Variables: Control
        private string mensaje = "";
        /// <summary>
        /// 1-based number of the current line: line n lives in dialogos[n-1], so every lookup
        /// subtracts one. After the last advance it can go past dialogos.Length, and update and
        /// dibujar both test for that.
        /// </summary>
        private int puntero;
        //Tiempo
        private double contadorFinal;
        //Graficos textbox
        private SpriteFont Font;
        /// <summary>
        /// Font used only for the countdown that dibujarReloj writes.
        /// </summary>
        private SpriteFont digitalFont;
        /// <summary>
        /// Pixel height of the wrapped message, set by preparamensaje; dibujarMensaje sizes the
        /// blue box and places its bottom bar from it.
        /// </summary>
        private int tamañoTexto;
        /// <summary>
        /// True while the current message began with a "face|" prefix and cara holds that face.
        /// </summary>
        private bool mostrarcara;
        //Final Quest
        private bool esFiniquitable;
        /// <summary>
        /// Step counter for the mission banners: reset to 0 when a banner starts, raised and
        /// lowered by one per step in actualizarMensajesMision, and turned into per-strip
        /// brightness in dibujarMensajesMision.
        /// </summary>
        private float color;
        /// <summary>
        /// Milliseconds gathered since the last banner step, or during the hold once color has
        /// passed 100.
        /// </summary>
        private float controlTiempo;
        /// <summary>
        /// Once set, actualizarMensajesMision only lowers color.
        /// </summary>
        private bool findeCiclo;
        /// <summary>
        /// iniciarQuest and acabarQuest are set by the effects "mis/iniciarMision" and
        /// "mis/acabarMision" and choose which banner texture is drawn; both can be drawn at once.
        /// </summary>
        private bool iniciarQuest;
        private bool acabarQuest;
        //efectosRealizados
        private string[] efectosRealizados;
        
        //caritas
        private string[] caraDuras;
        //Pegatinas
        private string[] simbolos;
        //Efectos de sonido
        private string[] sonidos;
        //Efectos Globales
        private string clima;
        /// <summary>
        /// Colour drawn over a 1280 by 720 rectangle on every dibujar call; it comes from the
        /// header string, or is fully transparent when the header is "none".
        /// </summary>
        private Color filtro;

        //Elementos Temporales
        private float valorColorSimbolos;
        /// <summary>
        /// Milliseconds the symbol rows have stayed fully visible; after 1800 the fade-out starts.
        /// </summary>
        private float tiempoSimbolos;
        /// <summary>
        /// Texts queued by "rln/" effects, one row each; dibujarValores draws them and
        /// updateaSimbolos clears them when the fade-out ends.
        /// </summary>
        private string[] simbolosADibujo;
        /// <summary>
        /// Names from data section 2, parallel to opcionesDibujos: busqueda returns the picture at
        /// the same index as the matching name.
        /// </summary>
        private string[] nombreOpciones;

        /// <summary>
        /// True while the symbol rows are fading out.
        /// </summary>
        private bool vuelta;

        //Elementos de Imagenes
        private Texture2D[] opcionesDibujos;    //las cargas los dibujos como elementos

        /// <summary>
        /// "esp" selects the Spanish text of each line; any other value selects the English text.
        /// </summary>
        private string idioma;
        //Graficos
        private Texture2D pixelblanco;
        /// <summary>
        /// Face texture of the current message, null when the message has no face prefix;
        /// ejecutarNormal and ejecutarEleccion clear it before each line change.
        /// </summary>
        private Texture2D cara;
        /// <summary>
        /// Black with alpha taken from alphaMask; rebuilt at the top of each dibujar call and drawn
        /// over the screen on fade lines.
        /// </summary>
        private Color mascara;
        //extras
        private Texture2D tablonMisionIni;
        /// <summary>
        /// The two banner textures are loaded only when "&lt;nombre&gt;ini.xnb" and
        /// "&lt;nombre&gt;end.xnb" exist under the content root; otherwise they stay null.
        /// </summary>
        private Texture2D tablonMisionEnd;
        /// <summary>
        /// Background and marker textures handed to each EleccionRueda.
        /// </summary>
        private Texture2D circuloFondo;
        private Texture2D circuloPequeño;
        /// <summary>
        /// Face textures, parallel to caraDuras.
        /// </summary>
        private Texture2D[] caretos;
        /// <summary>
        /// Symbol textures, parallel to simbolos and looked up through simbolico.
        /// </summary>
        private Texture2D[] simbolitos;
        private Texture2D[] simbolitosActivos;
        /// <summary>
        /// Picture store for the choice modes; a choice line's text is the key.
        /// </summary>
        private AlmacenImagenes interfaces;
        /// <summary>
        /// Picture store for imagen lines, created only when data section 5 names one.
        /// </summary>
        private AlmacenImagenes imagenesmixtas;
        //variables
        private float alphaMask = 0f;
        //variables de la rueda
        private EleccionRueda ruedaActual;
        //Variables de los dialogos
        private Interrogatorio[] dialogos;
        //Variables de control del input
        private GamePadState previo;
        /// <summary>
        /// Previous-frame keyboard state (previo is the gamepad one): a press counts only when the
        /// key is down now and was up in this state, so holding a key counts once.
        /// </summary>
        private KeyboardState kprevio;
        //control de dibujos por pantalla
        private List<stickStack> dibujos = new List<stickStack>();
        //control reproducciones sonido
        private SoundEffect[] audios;
        #endregion

        #region Propiedades

        /// <summary>
        /// Always returns true, whatever the state of the dialogue.
        /// </summary>
        public bool terminado
        {
            get { return true; }
        }

        #endregion

        #region Constructores
        /// <summary>
        /// Loads the scene named nombre. appData is the header ("none", "clima|r,g,b,a" or
        /// "x|clima|r,g,b,a"), Idioma is the language code, and data is the game state that decides
        /// which stickers and lines are active. Content comes from
        /// "datos/interrogatorios/&lt;nombre&gt;" (one string array per line) and
        /// "&lt;nombre&gt;dat" (sections 0 to 5). Every asset path built below must exist, or
        /// ContentManager.Load throws.
        /// </summary>
        public modoInterrogatorio(PlayerIndex mando, KeyboardState toState, ContentManager content, String nombre,String Idioma,string appData, DataBase data)
        {
            // The end of the constructor replaces this with Keyboard.GetState().
            kprevio = toState;
            interfaces = new AlmacenImagenes(content, "elecciones");
            mascara = new Color(0, 0, 0, 0);
            //codigo para la cabezera
            if (!appData.Equals("none"))
            {
                // Header with two parts, "clima|r,g,b,a". Example: "A|0,0,0,128" gives clima "A"
                // and a black tint with alpha 128. At least four components are needed and each
                // must parse as a byte from 0 to 255, or the constructor throws. Any other part
                // count leaves filtro all zero and clima null.
                if (appData.Split(Convert.ToChar("|")).Length == 2)
                {
                    string[] partes = appData.Split(Convert.ToChar("|"));
                    clima = partes[0];
                    string[] colores = partes[1].Split(Convert.ToChar(","));
                    byte[] c = new byte[4];
                    for (int i = 0; i < 4; i++) c[i] = byte.Parse(colores[i]);
                    filtro = new Color((int)c[0], (int)c[1], (int)c[2], (int)c[3]);
                }
                else if (appData.Split(Convert.ToChar("|")).Length == 3)
                {
                    string[] partes = appData.Split(Convert.ToChar("|"));
                    // Three parts: the first is ignored, the second is clima and the third is the
                    // colour.
                    clima = partes[1];
                    string[] colores = partes[2].Split(Convert.ToChar(","));
                    byte[] c = new byte[4];
                    for (int i = 0; i < 4; i++) c[i] = byte.Parse(colores[i]);
                    filtro = new Color((int)c[0], (int)c[1], (int)c[2], (int)c[3]);
                }
            }
            else
            {
                filtro = new Color(0, 0, 0, 0);
                clima = "";
            }

            // The ini and end banners are optional; File.Exists checks for the compiled asset, so
            // a scene without banners loads without a Load error.
            if(File.Exists(content.RootDirectory+"/graficos/fx/"+nombre+"ini.xnb")) tablonMisionIni = content.Load<Texture2D>("graficos/fx/"+nombre+"ini");
            if(File.Exists(content.RootDirectory+"/graficos/fx/"+nombre+"end.xnb")) tablonMisionEnd = content.Load<Texture2D>("graficos/fx/"+nombre+"end");
            //codigo para el interrogatorio
            idioma = Idioma;
            Font = content.Load<SpriteFont>("fuentes/modoInterrogatorio");
            digitalFont = content.Load<SpriteFont>("fuentes/modoInterrogatorioDigital");
            // One string array per dialogue line; each becomes an Interrogatorio below.
            string[][] info = content.Load<string[][]>("datos/interrogatorios/"+nombre);
            // Data asset sections: [0] stickers, [1] faces, [2] option pictures, [3] sounds, [4]
            // symbols, [5] end flag and picture store. Sections 1 to 5 are tested for length and
            // null, and 2 to 5 may also start with "none"; section 0 is read without those tests.
            string[][] datosInt = content.Load<string[][]>("datos/interrogatorios/" + nombre + "dat");
            //prepara el arrya para que sepa que personajes se cargan
            if (datosInt.Length > 1 && datosInt[1] != null)
            {
                // Face entries have the form "folder,file". The whole entry stays in caraDuras as
                // the key that a message's "face|" prefix must match exactly.
                this.caraDuras = new string[datosInt[1].Length];
                caretos = new Texture2D[datosInt[1].Length];
                for (int i = 0; i < this.caraDuras.Length; i++)
                {
                    caraDuras[i] = datosInt[1][i];
                    string[] datos = caraDuras[i].Split(Convert.ToChar(","));
                    caretos[i] = content.Load<Texture2D>("graficos/" + datos[0] + "/" + datos[1]);
                }
            }
            //prepara el array para que sepa que elementos portopia se cargan
            if (datosInt.Length > 2 && datosInt[2] != null && datosInt[2][0] != "none")
            {
                this.nombreOpciones = new string[datosInt[2].Length];
                this.opcionesDibujos = new Texture2D[datosInt[2].Length];
                for (int i = 0; i < this.opcionesDibujos.Length; i++)
                {
                    nombreOpciones[i] = datosInt[2][i];
                    opcionesDibujos[i] = content.Load<Texture2D>("graficos/elementosPortopia/" + datosInt[2][i]);
                }
            }
            //prepara el array para que sepa que sonidos se cargan
            if (datosInt.Length > 3 && datosInt[3] != null && datosInt[3][0] != "none")
            {
                this.sonidos = new string[datosInt[3].Length];
                this.audios = new SoundEffect[datosInt[3].Length];
                for (int i = 0; i < this.sonidos.Length; i++)
                {
                    // Sound entries are also "folder,file". ejecutarSonido compares the whole
                    // entry, so the effect that plays one reads "fx/folder,file".
                    sonidos[i] = datosInt[3][i];
                    string[] datos = sonidos[i].Split(Convert.ToChar(","));
                    audios[i] = content.Load<SoundEffect>("audios/" + datos[0] + "/" + datos[1]);
                }
            }
            //prepara el array para que sepa que simbolos se cargan
            if (datosInt.Length > 4 && datosInt[4] != null && datosInt[4][0] != "none")
            {
                this.simbolos = new string[datosInt[4].Length];
                this.simbolitos = new Texture2D[datosInt[4].Length];
                for (int i = 0; i < this.simbolos.Length; i++)
                {
                    simbolos[i] = datosInt[4][i];
                    simbolitos[i] = content.Load<Texture2D>("graficos/simbolos/" + simbolos[i]);
                }
            }
            //Detecta si el textbox es, o no, finiquitable
            if (datosInt.Length > 5 && datosInt[5] != null && datosInt[5][0] != "none")
                esFiniquitable = datosInt[5][0].Equals("fin", StringComparison.CurrentCultureIgnoreCase);
            //Prepara el almacen de gráficos alternativos
            if (datosInt.Length > 5 && datosInt[5] != null && datosInt[5].Length > 1 && datosInt[5][1] != "none")
                imagenesmixtas = new AlmacenImagenes(content, datosInt[5][1]);
            //codigo para los dibujos
            if (!datosInt[0][0].Equals("none"))
            {
                // Each entry is a sticker name, optionally followed by "?conditions". A
                // conditional sticker is loaded only when Condicion.cumpleTodas accepts its
                // conditions against data here, during construction.
                dibujos = new List<stickStack>();
                for (int i = 0; i < datosInt[0].Length; i++)
                {
                    string[] personaje = datosInt[0][i].Split('?');
                    if(personaje.Length==1)dibujos.Add(new stickStack(content, personaje[0],idioma));
                    else
                    {
                        if (Condicion.cumpleTodas(personaje[1], data))
                            dibujos.Add(new stickStack(content, personaje[0], idioma));
                    }
                }
            }
            //codigo para los dialogos
            dialogos = new Interrogatorio[info.Length];
            for (int i = 0; i < info.Length; i++)
            {
                dialogos[i] = new Interrogatorio(info[i], this.Font, data);
            }
            //Codigo para los graficos
            pixelblanco = content.Load<Texture2D>("graficos/fx/pixelblanco");
            circuloFondo = content.Load<Texture2D>("graficos/fx/rueda");
            circuloPequeño = content.Load<Texture2D>("graficos/fx/marca");
            //Coidgo locuro
            puntero = 1;
            preparamensaje();
            // Snapshot the input, so a button already held when the scene opens is not read as a
            // fresh press on the first update.
            previo = GamePad.GetState(mando);
            kprevio = Keyboard.GetState();
        }
        /// <summary>
        /// Same loading as the constructor above, without the keyboard-state parameter; both end
        /// with the same live input snapshot.
        /// </summary>
        public modoInterrogatorio(PlayerIndex mando, ContentManager content, String nombre, String Idioma, string appData, DataBase data)
        {
            interfaces = new AlmacenImagenes(content, "elecciones");
            mascara = new Color(0, 0, 0, 0);
            //codigo para la cabezera
            if (!appData.Equals("none"))
            {
                if (appData.Split(Convert.ToChar("|")).Length == 2)
                {
                    string[] partes = appData.Split(Convert.ToChar("|"));
                    clima = partes[0];
                    string[] colores = partes[1].Split(Convert.ToChar(","));
                    byte[] c = new byte[4];
                    for (int i = 0; i < 4; i++) c[i] = byte.Parse(colores[i]);
                    filtro = new Color((int)c[0], (int)c[1], (int)c[2], (int)c[3]);
                }
                else if (appData.Split(Convert.ToChar("|")).Length == 3)
                {
                    string[] partes = appData.Split(Convert.ToChar("|"));
                    clima = partes[1];
                    string[] colores = partes[2].Split(Convert.ToChar(","));
                    byte[] c = new byte[4];
                    for (int i = 0; i < 4; i++) c[i] = byte.Parse(colores[i]);
                    filtro = new Color((int)c[0], (int)c[1], (int)c[2], (int)c[3]);
                }
            }
            else
            {
                filtro = new Color(0, 0, 0, 0);
                clima = "";
            }
            if (File.Exists(content.RootDirectory + "/graficos/fx/" + nombre + "ini.xnb")) tablonMisionIni = content.Load<Texture2D>("graficos/fx/" + nombre + "ini");
            if (File.Exists(content.RootDirectory + "/graficos/fx/" + nombre + "end.xnb")) tablonMisionEnd = content.Load<Texture2D>("graficos/fx/" + nombre + "end");
            //codigo para el interrogatorio
            idioma = Idioma;
            Font = content.Load<SpriteFont>("fuentes/modoInterrogatorio");
            digitalFont = content.Load<SpriteFont>("fuentes/modoInterrogatorioDigital");
            string[][] info = content.Load<string[][]>("datos/interrogatorios/" + nombre);
            string[][] datosInt = content.Load<string[][]>("datos/interrogatorios/" + nombre + "dat");
            //prepara el arrya para que sepa que personajes se cargan
            if (datosInt.Length > 1 && datosInt[1] != null)
            {
                this.caraDuras = new string[datosInt[1].Length];
                caretos = new Texture2D[datosInt[1].Length];
                for (int i = 0; i < this.caraDuras.Length; i++)
                {
                    caraDuras[i] = datosInt[1][i];
                    string[] datos = caraDuras[i].Split(Convert.ToChar(","));
                    caretos[i] = content.Load<Texture2D>("graficos/" + datos[0] + "/" + datos[1]);
                }
            }
            //prepara el array para que sepa que elementos portopia se cargan
            if (datosInt.Length > 2 && datosInt[2] != null && datosInt[2][0] != "none")
            {
                this.nombreOpciones = new string[datosInt[2].Length];
                this.opcionesDibujos = new Texture2D[datosInt[2].Length];
                for (int i = 0; i < this.opcionesDibujos.Length; i++)
                {
                    nombreOpciones[i] = datosInt[2][i];
                    opcionesDibujos[i] = content.Load<Texture2D>("graficos/elementosPortopia/" + datosInt[2][i]);
                }
            }
            //prepara el array para que sepa que sonidos se cargan
            if (datosInt.Length > 3 && datosInt[3] != null && datosInt[3][0] != "none")
            {
                this.sonidos = new string[datosInt[3].Length];
                this.audios = new SoundEffect[datosInt[3].Length];
                for (int i = 0; i < this.sonidos.Length; i++)
                {
                    sonidos[i] = datosInt[3][i];
                    string[] datos = sonidos[i].Split(Convert.ToChar(","));
                    audios[i] = content.Load<SoundEffect>("audios/" + datos[0] + "/" + datos[1]);
                }
            }
            //prepara el array para que sepa que simbolos se cargan
            if (datosInt.Length > 4 && datosInt[4] != null && datosInt[4][0] != "none")
            {
                this.simbolos = new string[datosInt[4].Length];
                this.simbolitos = new Texture2D[datosInt[4].Length];
                for (int i = 0; i < this.simbolos.Length; i++)
                {
                    simbolos[i] = datosInt[4][i];
                    simbolitos[i] = content.Load<Texture2D>("graficos/simbolos/" + simbolos[i]);
                }
            }
            //prepara la información de finalización del modo
            if (datosInt.Length > 5 && datosInt[5] != null && datosInt[5][0] != "none")
                esFiniquitable = datosInt[5][0].Equals("fin", StringComparison.CurrentCultureIgnoreCase);
            //Prepara el almacen de gráficos alternativos
            if (datosInt.Length > 5 && datosInt[5] != null && datosInt[5].Length > 1 && datosInt[5][1] != "none")
                imagenesmixtas = new AlmacenImagenes(content, datosInt[5][1]);
            //codigo para los dibujos
            if (!datosInt[0][0].Equals("none"))
            {
                dibujos = new List<stickStack>();
                for (int i = 0; i < datosInt[0].Length; i++)
                {
                    string[] personaje = datosInt[0][i].Split('?');
                    if (personaje.Length == 1) dibujos.Add(new stickStack(content, personaje[0], idioma));
                    else
                    {
                        if (Condicion.cumpleTodas(personaje[1], data))
                            dibujos.Add(new stickStack(content, personaje[0], idioma));
                    }
                }
            }
            //codigo para los dialogos
            dialogos = new Interrogatorio[info.Length];
            for (int i = 0; i < info.Length; i++)
            {
                dialogos[i] = new Interrogatorio(info[i], this.Font, data);
            }
            //Codigo para los graficos
            pixelblanco = content.Load<Texture2D>("graficos/fx/pixelblanco");
            circuloFondo = content.Load<Texture2D>("graficos/fx/rueda");
            circuloPequeño = content.Load<Texture2D>("graficos/fx/marca");
            //Codigo locuro
            puntero = 1;
            preparamensaje();
            previo = GamePad.GetState(mando);
            kprevio = Keyboard.GetState();
        }
        #endregion
        //ZONA DE METODOS
        #region Metodos: Control
        public String update(GameTime time, DataBase data, PlayerIndex mando)
        {
            // Returns "none" while the scene runs, or the first command string an effect produces
            // (see ejecutaLosEfectos), which the caller acts on. The timed-choice countdown
            // contadorFinal, in milliseconds, is also driven from here.
            string act = "none";
            if (esFiniquitable)
            {
                if (GamePad.GetState(mando).IsButtonDown(Buttons.Back) && !previo.IsButtonDown(Buttons.Back))
                {
                    puntero = dialogos.Length - 1;
                    ejecutarNormal(data);
                    act = EjecutarEfectoActual();
                    if (act != "none") return act;
                }
                if (Keyboard.GetState().IsKeyDown(Keys.Escape) && !kprevio.IsKeyDown(Keys.Escape))
                {
                    puntero = dialogos.Length - 1;
                    ejecutarNormal(data);
                    act = EjecutarEfectoActual();
                    if (act != "none") return act;
                }
                // The symbol rows fade in and out only in scenes flagged as finishable; elsewhere
                // valorColorSimbolos is never raised.
                updateaSimbolos(time);
            }
            // Banner counters advance every frame, whatever the line's mode.
            actualizarMensajesMision(time);
            // botons compares against the previous states, so those must be refreshed after this
            // call and before the next frame, as the two lines after the sticker update do.
            bool[] t = MetodosEstaticos.botons(mando, previo, kprevio,data);
            for (int i = 0; i < this.dibujos.Count; i++) dibujos[i].update(time);
            previo = GamePad.GetState(mando);
            kprevio = Keyboard.GetState();
            // The current line's mode decides which presses matter and how the pointer moves.
            switch (dialogos[puntero - 1].modo)
            {
                case modoEleccionInterrogatorio.normal:
                    if (dialogos.Length == 1)
                    {
                        if (t[0] || t[8])
                        {
                            ejecutarNormal(data);
                            return EjecutarEfectoActual();
                        }
                    }
                    else if (t[0] || t[8])
                    {
                        act = EjecutarEfectoActual();
                        if (act != "none") return act;
                        ejecutarNormal(data);
                    }
                    break;
                // Handled exactly like a normal line.
                case modoEleccionInterrogatorio.algo:
                    if (dialogos.Length == 1)
                    {
                        if (t[0] || t[8])
                        {
                            ejecutarNormal(data);
                            return EjecutarEfectoActual();
                        }
                    }
                    else if (t[0] || t[8])
                    {
                        act = EjecutarEfectoActual();
                        if (act != "none") return act;
                        ejecutarNormal(data);
                    }
                    break;
                case modoEleccionInterrogatorio.eleccion:
                    // opcion turns the press into an index into destino; only indices below
                    // destino.Length are accepted.
                    if (botonPulsado(t,dialogos[puntero-1].destino.Length))
                            ejecutarEleccion(data, opcion(t));
                    break;
                case modoEleccionInterrogatorio.eleccionRueda:
                    // The wheel is built when none exists. enviar moves the pointer to the chosen
                    // line, lays it out and discards the wheel only when the wheel returns a line
                    // number above 0.
                    actualizarRueda(data, mando);
                    enviar(ruedaActual.update(t), data);
                    break;
                case modoEleccionInterrogatorio.eleccionTemporal:
                    // Entering a timed choice (first time, or after an earlier timeout): start the
                    // countdown at 2.5 seconds.
                    if (contadorFinal <= 0) contadorFinal = 2500;
                    // Counts down, then applies either a pressed option or, when time runs out,
                    // the default one.
                    seAcabaelTiempo(time, data, t);
                    break;
                case modoEleccionInterrogatorio.animacionPura:
                    // Moves on when t[0] or t[3] is pressed or when comprobarAnimaciones reports
                    // the stickers done, running pending effects first as a normal line does.
                    if (comprobarAnimaciones(puntero - 1, t))
                    {
                        act = EjecutarEfectoActual();
                        if (act != "none") return act;
                        ejecutarNormal(data);
                    }
                    break;
                case modoEleccionInterrogatorio.fundido:
                    // Fade line: alphaMask drops by 0.05 per update, so from 1 it reaches 0 in
                    // about 20 updates; then the pointer advances and alphaMask goes back to 1. A
                    // fade line reached while alphaMask is 0 advances on its first update.
                    if (alphaMask > 0) alphaMask -= 0.05f;
                    else
                    {
                        this.ejecutarNormal(data);
                        alphaMask = 1f;
                    }
                    break;
                case modoEleccionInterrogatorio.ejecutarIntro:
                    // Intro lines: t[0] or t[8] advance as on a normal line, and t[3] jumps to the
                    // end the same way Back and Escape do.
                    if (t[0] || t[8])
                    {
                        act = EjecutarEfectoActual();
                        if (act != "none") return act;
                        ejecutarNormal(data);
                    }
                    if (t[3])
                    {
                        puntero = dialogos.Length - 1;
                        ejecutarNormal(data);
                        act = EjecutarEfectoActual();
                        if (act != "none") return act;
                    }
                    break;
                // Picture lines behave like normal lines here; only dibujar treats them
                // differently.
                case modoEleccionInterrogatorio.imagen:
                    if (dialogos.Length == 1)
                    {
                        if (t[0] || t[8])
                        {
                            ejecutarNormal(data);
                            return EjecutarEfectoActual();
                        }
                    }
                    else if (t[0] || t[8])
                    {
                        act = EjecutarEfectoActual();
                        if (act != "none") return act;
                        ejecutarNormal(data);
                    }
                    break;
            }
            // When the last advance went past the end, the pointer is put back on the last line
            // and ejecutarNormal runs again from there.
            if (puntero > dialogos.Length)
            {
                puntero = dialogos.Length;
                ejecutarNormal(data);
            }
            return "none";
        }
        /// <summary>
        /// Draws the current line's stickers, then one of three things: a picture for imagen lines,
        /// a choice-panel picture for eleccion and eleccionTemporal, or the text box for other
        /// modes. Banners, symbol rows, wheel and clock follow. Choice modes show no text; the
        /// line's text in the active language is the panel's name. The tint, and on fade lines the
        /// black mask, cover a 1280 by 720 rectangle.
        /// </summary>
        public void dibujar(SpriteBatch pantalla)
        {
            mascara = new Color(0, 0, 0, alphaMask);
            if (puntero > dialogos.Length)
            {
                dibujarDialogo(this.dialogos.Length - 1, pantalla);
            }
            else
            {
                dibujarDialogo(this.puntero, pantalla);
                Texture2D aux;
                // Picture lines use their text in the active language as the key into
                // imagenesmixtas, and the picture is drawn at the top-left.
                if (dialogos[puntero - 1].modo == modoEleccionInterrogatorio.imagen)
                {
                    aux=null;
                    if (this.idioma.Equals("esp")) aux = this.imagenesmixtas.obtenerTextura(this.dialogos[puntero - 1].textoespañol);
                    else aux = this.imagenesmixtas.obtenerTextura(this.dialogos[puntero - 1].textoIngles);
                    pantalla.Draw(aux, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                }
                else
                {
                    if (dialogos[puntero - 1].modo != modoEleccionInterrogatorio.eleccion &&
                        dialogos[puntero - 1].modo != modoEleccionInterrogatorio.eleccionTemporal)
                    {
                        // A message equal to "none-" in any case hides the text box.
                        if (!mensaje.Equals("none-", StringComparison.CurrentCultureIgnoreCase))
                            if (dialogos[puntero - 1].modo == modoEleccionInterrogatorio.ejecutarIntro)
                                this.dibujarMensajeBajo(pantalla);
                            else
                                dibujarMensaje(pantalla);
                    }
                    else
                    {
                        aux=null;
                        if (this.idioma.Equals("esp")) aux = this.interfaces.obtenerTextura(this.dialogos[puntero-1].textoespañol);
                        else aux = this.interfaces.obtenerTextura(this.dialogos[puntero - 1].textoIngles);
                        // Centred on x 640: a panel 400 wide goes at x 440, y 410.
                        pantalla.Draw(aux, new Vector2(640-aux.Width/2, 410), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    }
                }
                //codigo para los findelinea
                dibujarMensajesMision(pantalla);
                dibujarValores(pantalla);
                if (ruedaActual != null) ruedaActual.dibujar(pantalla);
                // The clock shows only while the countdown is positive; the -500 written after a
                // choice hides it.
                if (contadorFinal > 0)
                {
                    dibujarReloj(pantalla);
                }
            }
            pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 720),
                    null, filtro, 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
            if ((puntero < dialogos.Length - 2) && dialogos[puntero - 1].modo == modoEleccionInterrogatorio.fundido)
                pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 720),
                    null, mascara, 0f, Vector2.Zero, SpriteEffects.None, 0.85f);
        }
        /// <summary>
        /// Top text box: a translucent blue rectangle from x 100 to 1200, starting at y 60 and
        /// tamañoTexto + 26 high, framed by four white bars 5 pixels thick. Example: tamañoTexto 90
        /// gives a box from y 60 to 176 with its bottom bar at y 171.
        /// </summary>
        private void dibujarMensaje(SpriteBatch Pantalla)
        {
            Rectangle[] borde=new Rectangle[4];
            Rectangle centro = new Rectangle(100, 60, 1100, tamañoTexto + 26);
            borde[0]=new Rectangle(100, 58, 1100, 5);
            borde[1] = new Rectangle(98, 62, 5, tamañoTexto + 24);
            borde[2] = new Rectangle(1198, 62, 5, tamañoTexto + 24);
            borde[3] = new Rectangle(100, tamañoTexto + 81, 1100, 5);
            Pantalla.Draw(pixelblanco, centro, null, new Color(0f, 0.2f, 1f, 0.8f), 0f, Vector2.Zero, SpriteEffects.None, 0.006f);
            for(int i=0;i<borde.Length;i++)
                Pantalla.Draw(pixelblanco, borde[i], null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.007f);

            // Text starts at x 130, or to the right of the face plus 10 pixels when a face is
            // shown.
            float acceso=130f;
            if(mostrarcara && cara!=null)
            {
                Pantalla.Draw(cara, new Rectangle(120, 90, cara.Width, cara.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.008f);
                acceso += cara.Width+10;
            }
            // Two black copies, shifted 2 pixels each way, are drawn at a lower layer depth than
            // the white text to outline it.
            Pantalla.DrawString(Font, mensaje, new Vector2(acceso+2, 70+2), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
            Pantalla.DrawString(Font, mensaje, new Vector2(acceso-2, 70-2), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
            Pantalla.DrawString(Font, mensaje, new Vector2(acceso, 70), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.009f);

        }
        /// <summary>
        /// Message layout for intro lines: no box, with the white text starting at x 217 and y 570.
        /// A face, when present, stays at the same top-left spot dibujarMensaje uses.
        /// </summary>
        private void dibujarMensajeBajo(SpriteBatch Pantalla)
        {
            float acceso=217f;
            if (mostrarcara && cara != null)
            {
                Pantalla.Draw(cara, new Rectangle(120, 90, cara.Width, cara.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.008f);
                acceso += cara.Width + 10;
            }
            Pantalla.DrawString(Font, mensaje, new Vector2(acceso + 2, 772), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
            Pantalla.DrawString(Font, mensaje, new Vector2(acceso - 2, 568), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.008f);
            Pantalla.DrawString(Font, mensaje, new Vector2(acceso, 570), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.009f);
        }
        /// <summary>
        /// Builds mensaje, tamañoTexto, cara and mostrarcara from the current line, so it must run
        /// after every pointer change. Text of the form "face|words" shows the face whose caraDuras
        /// entry equals "face"; text without '|' is wrapped whole.
        /// </summary>
        private void preparamensaje()
        {
            int numero = this.puntero-1;
            if (numero > this.dialogos.Length) numero = this.dialogos.Length-1;
            if (this.idioma.Equals("esp",StringComparison.CurrentCultureIgnoreCase)) this.mensaje = this.dialogos[numero].textoespañol;
            else this.mensaje = this.dialogos[numero].textoIngles;
            this.tamañoTexto = 0;
            this.mostrarcara = false;
            int saltos = 0;
            // Wrap width is 1000 pixels, or 800 for intro lines, minus the face width and 20 when
            // a face is shown: a face 120 wide leaves 860.
            float ancho = 1000f;
            if(this.dialogos[numero].modo == modoEleccionInterrogatorio.ejecutarIntro) 
                ancho=800f;
            string[] frases=mensaje.Split('|');
            if(frases.Length>1)
            {
                cara = devuelveCara(frases[0]);
                ancho -= cara.Width + 20;
                mensaje=MetodosEstaticos.WrapText(this.Font, frases[1], ancho);
                mostrarcara = true;
            }
            else mensaje=MetodosEstaticos.WrapText(this.Font, frases[0], ancho);
            // Box height comes from the line breaks left after wrapping, counting each '\n' or
            // '\r' once, times the height of " ". Example: two breaks with a 30-pixel line give
            // 90.
            char[] letra = mensaje.ToCharArray();
            for(int i=0;i<letra.Length;i++)
            {
                if (letra[i].Equals('\n') || letra[i].Equals('\r'))
                    saltos++;
            }
            this.tamañoTexto = (int)(this.Font.MeasureString(" ").Y * (saltos + 1));
            // With a face, the box is at least the face height plus 50, so a 100-pixel face gives
            // at least 150.
            if (mostrarcara)
                if (this.tamañoTexto < cara.Height + 50) this.tamañoTexto = cara.Height + 50;
        }
        private void ejecutarNormal(DataBase data)
        {
            if (dialogos.Length == 1)
                efectosRealizados = dialogos[0].cumpleEfectos(data);
            inicializarSticks();
            mostrarcara=false;
            cara=null;
            if (dialogos[puntero - 1].destino[0] == 0) puntero++;
            else puntero = dialogos[puntero - 1].destino[0];
            // Past the end, no text or effects are built and the caller handles the pointer.
            if (puntero > dialogos.Length)return;
            while (!dialogos[puntero-1].cumple(data))
            {
                puntero++;
            }
            preparamensaje();
            efectosRealizados = dialogos[puntero - 1].cumpleEfectos(data);
        }
        /// <summary>
        /// Jumps to destino[destiny], a 1-based line number, then skips failing lines, builds the
        /// message and stores effects as ejecutarNormal does. destiny must be a valid index: update
        /// checks it with botonPulsado, and the timeout path passes 3.
        /// </summary>
        private void ejecutarEleccion(DataBase data, int destiny)
        {
            inicializarSticks();
            mostrarcara = false;
            cara = null;
            puntero = dialogos[puntero - 1].destino[destiny];
            while (!dialogos[puntero - 1].cumple(data))
            {
                puntero++;
            }
            preparamensaje();
            efectosRealizados = dialogos[puntero - 1].cumpleEfectos(data);
        }
        /// <summary>
        /// Applies the stored effects in array order. "mis/..." entries start a banner, "fx/name"
        /// plays a sound and "rln/text" queues a symbol row; after these the loop continues. The
        /// first command entry ends the loop and is returned: "ext/x" becomes "Portopia/x", "dlc/x"
        /// becomes "dialogo/x", and "salida" or entries starting with messenger, pcd, horda,
        /// botica, amp, ama, gyw, cred, manual, lgm or demo come back unchanged. Later entries are
        /// not applied, and the array is kept. Example: ["fx/a,b","ext/sala","rln/x"] plays the
        /// sound and returns "Portopia/sala".
        /// </summary>
        private string ejecutaLosEfectos()
        {
            String ahora;
            if (efectosRealizados != null)
            {
                for (int i = 0; i < efectosRealizados.Length; i++)
                {
                    ahora = efectosRealizados[i];
                    if (ahora != null)
                        switch (ahora)
                        {
                            case "mis/iniciarMision":
                                // Restart the banner ramp from dark.
                                this.color = 0.0f;
                                this.iniciarQuest = true;
                                break;
                            case "mis/acabarMision":
                                this.color = 0.0f;
                                this.acabarQuest = true;
                                break;
                        }
                    if (efectosRealizados[i].StartsWith("fx/"))
                        ejecutarSonido(efectosRealizados[i].Split(Convert.ToChar("/"))[1]);
                    if (efectosRealizados[i].StartsWith("rln/"))
                        ajustarRelaciones(efectosRealizados[i].Split(Convert.ToChar("/"))[1]);
                    if (efectosRealizados[i].Equals("salida")) return "salida";
                    if (efectosRealizados[i].StartsWith("messenger")) return efectosRealizados[i];
                    // Only the text between the first and second '/' is kept, so "ext/a/b" gives
                    // "Portopia/a".
                    if (efectosRealizados[i].StartsWith("ext")) 
                        return ("Portopia/" + efectosRealizados[i].Split(Convert.ToChar("/"))[1]);
                    if (efectosRealizados[i].StartsWith("pcd")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("dlc"))
                        return ("dialogo/" + efectosRealizados[i].Split(Convert.ToChar("/"))[1]);
                    if (efectosRealizados[i].StartsWith("horda")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("botica")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("amp")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("ama")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("gyw")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("cred")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("manual")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("lgm")) return efectosRealizados[i];
                    if (efectosRealizados[i].StartsWith("demo")) return efectosRealizados[i];
                }
            }
            // Cleared only when a pass ends with no command, so those effects are not applied
            // twice.
            this.efectosRealizados = null;
            return "none";
        }
        /// <summary>
        /// Maps the pressed flags to an option index: t[1] to 0, t[3] to 1, t[2] to 2 and t[0] to
        /// 3. Checks run in the order shown, so t[0] wins when several are down; -1 means none is
        /// down.
        /// </summary>
        private int opcion(bool[] botones)
        {
            if (botones[0]) return 3;
            if (botones[1]) return 0;
            if (botones[2]) return 2;
            if (botones[3]) return 1;
            return -1;
        }
        /// <summary>
        /// True only for an index from 0 to opciones-1. Example: with two destinations, t[1] and
        /// t[3] are accepted, while t[2] (2) and t[0] (3) are not.
        /// </summary>
        private bool botonPulsado(bool[] botones, int opciones)
        {
            int pulsado = opcion(botones);
            if (pulsado > -1 && pulsado < opciones) return true;
            return false;
        }
        /// <summary>
        /// Exact, case-sensitive match on the whole face entry; null when nothing matches.
        /// </summary>
        private Texture2D devuelveCara(string cara)
        {
            for (int i = 0; i < caraDuras.Length; i++)
            {
                if (caraDuras[i].Equals(cara)) return caretos[i];
            }
            return null;
        }
        /// <summary>
        /// Each banner is drawn as 300 vertical strips, each texture.Width/50 pixels wide, placed
        /// left to right from x 600 at y 300. Strip i gets brightness and alpha 0.05 × (color − i),
        /// or 0 while color is below i, so the banner lights up from the left as color rises.
        /// Example: with color 10, strip 0 gets 0.5, strip 4 gets 0.3, and strips from 10 on get 0.
        /// </summary>
        private void dibujarMensajesMision(SpriteBatch pantalla)
        {
            int i;
            float efflast;
            int resolucion; 
            Rectangle picoinamela;
            if (this.iniciarQuest)
            {
                for (i = 0; i < 300; i++)
                {
                    efflast = 0;
                    resolucion = tablonMisionIni.Width/50;
                    picoinamela = new Rectangle(resolucion * (i-1), 0,resolucion, tablonMisionIni.Height);
                    if(this.color<i)
                        efflast = 0f;
                    else
                        efflast = 0.05f * (color - i);
                    pantalla.Draw(this.tablonMisionIni, new Vector2(600+resolucion*i, 300), 
                        picoinamela,
                        new Color(efflast, efflast, efflast, efflast), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.05f);
                }
            }
            if (this.acabarQuest)
            {
                for (i = 0; i < 300; i++)
                {
                    efflast = 0;
                    resolucion = tablonMisionEnd.Width / 50;
                    picoinamela = new Rectangle(resolucion * (i - 1), 0, resolucion, tablonMisionEnd.Height);
                    if (this.color < i)
                        efflast = 0f;
                    else
                        efflast = 0.05f * (color - i);
                    pantalla.Draw(this.tablonMisionEnd, new Vector2(600+resolucion*i, 300),
                        picoinamela,
                        new Color(efflast, efflast, efflast, efflast), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.05f);
                }
            }
        }
        /// <summary>
        /// Three phases share controlTiempo. While a banner flag is set, color rises by one each
        /// time more than 66 ms have gathered. Once color passes 100, time keeps gathering until it
        /// exceeds 800 ms and findeCiclo is set. After that, color falls by one every 66 ms. At 60
        /// frames per second a step takes four frames, about 67 ms, so the rise to 101 lasts
        /// roughly 6.7 seconds.
        /// </summary>
        private void actualizarMensajesMision(GameTime time)
        {
            if (this.findeCiclo)
            {
                this.controlTiempo += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (this.controlTiempo > 66f)
                {
                    this.color += -1;
                    this.controlTiempo = 0;
                }
            }
            else if (this.color > 100)
            {
                this.controlTiempo += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (this.controlTiempo > 800f)
                {
                    this.findeCiclo = true;
                }
            }
            else if (this.iniciarQuest || this.acabarQuest)
            {
                this.controlTiempo += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (this.controlTiempo > 66f)
                {
                    this.color += 1;
                    this.controlTiempo = 0;
                }
            }
        }
        /// <summary>
        /// Exact match on a symbol name; null when the name is not listed, which dibujarElemento
        /// treats as having no picture.
        /// </summary>
        private Texture2D simbolico(string texto)
        {
            for (int i = 0; i < simbolos.Length; i++)
            {
                if (texto.Equals(simbolos[i])) return simbolitos[i];
            }
            return null;
        }
        /// <summary>
        /// Case-insensitive match against the sound entries; each match plays on a new instance, so
        /// overlapping effects do not cut each other off.
        /// </summary>
        private void ejecutarSonido(string sonido)
        {
            for (int i = 0; i < sonidos.Length; i++)
                if (sonidos[i].Equals(sonido, StringComparison.CurrentCultureIgnoreCase))
                    audios[i].CreateInstance().Play();
        }
        /// <summary>
        /// Appends one row by copying into an array one slot longer. Example: ["a"] plus "b" gives
        /// ["a","b"].
        /// </summary>
        private void ajustarRelaciones(string texto)
        {
            string[] aux;
            if (this.simbolosADibujo == null) this.simbolosADibujo = new string[] { texto };
            else
            {
                aux = new string[this.simbolosADibujo.Length];
                for (int i = 0; i < aux.Length; i++)
                    aux[i] = this.simbolosADibujo[i];
               this.simbolosADibujo = new string[this.simbolosADibujo.Length + 1];
                for (int i = 0; i < aux.Length; i++)
                    this.simbolosADibujo[i] = aux[i]; 
                this.simbolosADibujo[simbolosADibujo.Length-1] = texto;
            }
        }
        /// <summary>
        /// Draws one row of a "rln/" text, which needs at least five space-separated words. When
        /// the third word names a symbol, its picture is drawn and only words four and five follow
        /// it, shifted right by the picture width plus 25; otherwise all five words are written.
        /// Row 0 has its picture at y 600 and its text at y 615, and each later row sits 60 pixels
        /// higher. Text colour and shadow alpha follow valorColorSimbolos, so the row fades with
        /// it.
        /// </summary>
        private void dibujarElemento(SpriteBatch pantalla, string texto, int numero)
        {
            Color complex=new Color(valorColorSimbolos, valorColorSimbolos, valorColorSimbolos, valorColorSimbolos);
            StringBuilder write = new StringBuilder();
            string[] val=texto.Split(' ');
            Texture2D pegs=simbolico(val[2]);
            int plus = 0;
            if (pegs != null)
            {
                write.Append(val[3]+" "+val[4]);
                plus += pegs.Width+25;
            }
            else
                write.Append(val[0] + " " + val[1] + " " + val[2] + " " + val[3] + " " + val[4]);
            if (pegs!=null)
             pantalla.Draw(pegs,
                new Vector2(260, 600 - 60 * numero),
                null,
                complex, 0f, Vector2.Zero,
                1f, SpriteEffects.None, 0.05f);
            pantalla.DrawString(this.Font, write.ToString(), new Vector2(260+plus, 615-60*numero), complex, 
                0f, Vector2.Zero, 1f, SpriteEffects.None, 0.05f);
            pantalla.DrawString(this.Font, write.ToString(), new Vector2(260 + plus-2, 615 - 60 * numero-2), 
                new Color(0,0,0,(int)complex.A), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.04f);
            pantalla.DrawString(this.Font, write.ToString(), new Vector2(260 + plus+2, 615 - 60 * numero+2), 
                new Color(0,0,0,(int)complex.A), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.04f);
        }
        /// <summary>
        /// Each queued row is drawn with its index as the row number, so later rows stack higher.
        /// </summary>
        private void dibujarValores(SpriteBatch pantalla)
        {
            if (simbolosADibujo != null)
            {
                for (int i = 0; i < this.simbolosADibujo.Length; i++) dibujarElemento(pantalla, simbolosADibujo[i], i);
            }
        }
        /// <summary>
        /// Fade cycle of the symbol rows: valorColorSimbolos rises by 0.02 per update to 1 (about
        /// 50 updates), the rows hold for 1800 ms, then it falls by 0.02 to 0 and the list is
        /// cleared. A row queued during the hold or the fade-out joins the cycle already running.
        /// </summary>
        private void updateaSimbolos(GameTime time)
        {
            if (vuelta)
            {
                if (this.valorColorSimbolos > 0) this.valorColorSimbolos -= 0.02f;
                else
                {
                    vuelta = false;
                    this.simbolosADibujo = null;
                }
            }
            else
            { 
                if(simbolosADibujo!=null)
                {
                if (this.valorColorSimbolos < 1) this.valorColorSimbolos += 0.02f;
                else
                {
                    tiempoSimbolos += (float)time.ElapsedGameTime.TotalMilliseconds;
                    if (this.tiempoSimbolos > 1800f)
                    {
                        this.tiempoSimbolos = 0f;
                        this.vuelta = true;
                    }
                }
                }
            }
        }
        /// <summary>
        /// numero is 1-based. For each sticker name on the line, the first stickStack with that
        /// nombre is drawn at slot i, the name's position in the list; a name with no loaded
        /// sticker draws nothing.
        /// </summary>
        private void dibujarDialogo(int numero,SpriteBatch pantalla)
        {
            if (dialogos[numero - 1].Pegatinas != null)
            {
                for (int i = 0; i < dialogos[numero - 1].Pegatinas.Length; i++)
                {
                    for (int j = 0; j < dibujos.Count; j++)
                    {
                        if (dialogos[numero - 1].Pegatinas[i].Equals(dibujos[j].nombre))
                        {
                            dibujos[j].dibujar(pantalla, i);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the wheel's result. Any value above 0 is a 1-based line, taken as it is without
        /// ejecutarNormal's condition skipping, and it ends the wheel; 0 or below keeps the wheel
        /// up.
        /// </summary>
        private void enviar(int resultado, DataBase data)
        {
            if (resultado > 0)
            {
                this.puntero = resultado;
                this.ruedaActual = null;
                preparamensaje();
                efectosRealizados = dialogos[puntero - 1].cumpleEfectos(data);
            }
        }
        /// <summary>
        /// Builds the wheel once per choice line. The options are the line's Spanish text split on
        /// '|', and option i is kept only when condition i holds; its picture comes from busqueda
        /// and its destination from destino[i]. Example: options "A|B|C" with only B failing give
        /// names A and C with destino[0] and destino[2]. The line needs at least as many
        /// ';'-separated conditions as options.
        /// </summary>
        private void actualizarRueda(DataBase data,PlayerIndex Mando)
        {
            if (this.ruedaActual == null)
            {
                string[] abuelo = dialogos[puntero - 1].textoespañol.Split(Convert.ToChar("|"));
                List<Texture2D> opciones = new List<Texture2D>();
                List<string> nombres = new List<string>();
                List<int> destinos = new List<int>();
                bool[] encondition = condicionesCumplidasLista(data);
                for (int i = 0; i < abuelo.Length; i++)
                {
                    if (encondition[i] == true)
                    {
                        nombres.Add(abuelo[i]);
                        opciones.Add(this.busqueda(abuelo[i]));
                        destinos.Add(dialogos[puntero - 1].destino[i]);
                    }
                }
                this.ruedaActual = new EleccionRueda(nombres.ToArray(), opciones.ToArray(), destinos.ToArray(),
                    this.circuloFondo, this.circuloPequeño, Mando, this.idioma, this.Font);
            }
        }
        /// <summary>
        /// One result per ';'-separated condition of the current line, each tested by index with
        /// cumple(data, i).
        /// </summary>
        private bool[] condicionesCumplidasLista(DataBase data)
        {
            bool[] cumplidas=new bool[dialogos[puntero-1].condiciones.Split(';').Length];
            for (int i = 0; i < cumplidas.Length; i++)
                cumplidas[i] = dialogos[puntero - 1].cumple(data, i);
            return cumplidas;

        }
        /// <summary>
        /// Case-insensitive lookup of an option picture; null when the name is not listed.
        /// </summary>
        private Texture2D busqueda(string nombre)
        {
            for (int i = 0; i < this.nombreOpciones.Length; i++)
                if (this.nombreOpciones[i].Equals(nombre,StringComparison.CurrentCultureIgnoreCase)) 
                    return this.opcionesDibujos[i];
            return null;
        }
        /// <summary>
        /// Subtracts the frame time; returns true while the counter is still 0 or above.
        /// </summary>
        private bool AjustarContador(GameTime time)
        {
            this.contadorFinal -= time.ElapsedGameTime.TotalMilliseconds;
            if (contadorFinal < 0)
                return false;
            else return true;
        }
        /// <summary>
        /// A valid press within the time picks its option. Once time runs out, the option for a
        /// lone t[0] is taken, which is index 3, so timed lines need at least four destinations.
        /// </summary>
        private void seAcabaelTiempo(GameTime time,DataBase data,bool[] botones)
        {
            if (AjustarContador(time))
            {
                if (botonPulsado(botones, dialogos[puntero - 1].destino.Length))
                {
                    // A choice in time also sets the sentinel, so the clock stops showing.
                    this.contadorFinal = -500;
                    ejecutarEleccion(data, opcion(botones));
                }
            }
            else
            {
                // -500 marks the countdown as finished, so the clock is hidden and the next timed
                // line starts again at 2500.
                this.contadorFinal = -500;
                ejecutarEleccion(data, opcion(new bool[] { true,false,false,false }));
            }
        }
        private void dibujarReloj(SpriteBatch Pantalla)
        {
            string sec = secs(contadorFinal);
            Pantalla.DrawString(digitalFont, sec, 
                new Vector2(250, 250),
                Color.Red,0f,Vector2.Zero,1f,SpriteEffects.None,0.95f);
        }
        /// <summary>
        /// Formats milliseconds as "0" plus whole seconds, a colon, and two-digit hundredths.
        /// Example: 2345.6 gives "02:34" and 1050 gives "01:05".
        /// </summary>
        private string secs(double milisegundos)
        {
            int seg = (int)(milisegundos / 1000);
            string tiempo = 0 + seg.ToString();
            string cent = "";
            double frac = milisegundos % 1000;
            double fra2 = frac / 10;
            int fra3 = (int)fra2;
            if (fra3 < 1) cent = "00";
            else if (fra3 < 10) cent = "0" + fra3.ToString();
            else cent = fra3.ToString();
            return tiempo + ":" + cent;
        }
        /// <summary>
        /// numero is 0-based here. t[0] or t[3] ends the animation line at once; otherwise the
        /// result is true only when every loaded sticker named by the line reports enMovimiento.
        /// Pegatinas must be non-null for animation lines.
        /// </summary>
        private bool comprobarAnimaciones(int numero, bool[] botones)
        {
            if (botones[0] || botones[3]) return true;
            else
            {
                bool finalizado = true;
                for (int i = 0; i < this.dialogos[numero].Pegatinas.Length; i++)
                {
                    for (int j = 0; j < this.dibujos.Count; j++)
                    {
                        if (this.dialogos[numero].Pegatinas[i].Equals(this.dibujos[j].nombre))
                        {
                            if (!this.dibujos[j].enMovimiento) finalizado = false;
                        }
                    }
                }
                return finalizado;
            }
        }
        /// <summary>
        /// Restarts every sticker's animation; called before each line change so the new line's
        /// stickers start fresh.
        /// </summary>
        private void inicializarSticks()
        {
            for (int i = 0; i < dibujos.Count; i++) dibujos[i].inicializarAnimacion();
        }
        /// <summary>
        /// Runs the effects stored when the current line was reached; null means nothing is
        /// pending, which gives "none".
        /// </summary>
        private string EjecutarEfectoActual()
        {
            if (efectosRealizados == null) return "none";
            else return ejecutaLosEfectos();
        }
        #endregion
    }
}
