/*
 * Runs the card-play phase of a battle turn in an XNA game. The constructor loads card textures,
 * named layout rectangles and message tables from content. Each frame, update reads a gamepad,
 * moves a cursor and lets the player carry cards between the table, hand, special, attack, defence
 * and discipline rows. dibujarInterfaz draws the same state, shifted up by avanceVentana so the
 * whole panel slides in and out. The name of the region under the cursor, found through
 * devuelvePosicion and localizarCursor, decides what each button does. When the turn ends, update
 * copies the piles into a turnoResuelto and returns it once the panel has slid away; the next
 * update call then runs empezarTurno to reset for a new turn.
 */
using System;

using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace Modos._4PUnits
{
    /// <summary>
    /// Keeps all card-phase state for one battle. Each Carta array is a row of fixed slots in which
    /// null means an empty slot. At most one card at a time is held in enCursor while it moves from
    /// one row to another.
    /// </summary>
    public class InterfaceCartas
    {
        /// <summary>
        /// While true, the next update deals fresh table cards to both sides and clears this flag;
        /// empezarTurno sets it again.
        /// </summary>
        public bool iniciaTurno = true;

        /// <summary>
        /// The value "none-" means no popup is open. Any other text makes update wait for a button
        /// press, and makes dibujarInterfaz draw the message box and hide the cursor and help
        /// labels.
        /// </summary>
        private string mensaje = "none-";
        private ListarSpecial Especiales;

        private bool mostrarcara;

        /// <summary>
        /// Vertical offset in pixels that is subtracted from draw positions. At 720 the panel is
        /// fully above the screen and at 0 it is fully shown. update moves it 15 px per frame, so a
        /// full slide takes 48 frames.
        /// </summary>
        private int avanceVentana = 720;
        /// <summary>
        /// Pixel height of the wrapped popup text; preparaMensajeTexto sets it and dibujarMensaje
        /// sizes the box from it.
        /// </summary>
        private int tamañoTexto;

        private string[][] mensajes;
        private string idioma;
        private SpriteFont font;

        /// <summary>
        /// Gamepad state from the previous frame, so that botons reports only buttons pressed on
        /// this frame; update refreshes it after each read.
        /// </summary>
        private GamePadState previo;
        private bool modoPrueba;

        private Vector2 cursor;

        /// <summary>
        /// Units listed in the unit-picker strip, taken from the allied army.
        /// </summary>
        private Unidad[] mostrando;
        private Baraja jugador;
        private Baraja maquina;

        /// <summary>
        /// Cards dealt to the player's table this turn, as returned by Baraja.repartir;
        /// enJuegoEnemigo holds the enemy's.
        /// </summary>
        private Carta[] enJuegoJugador;
        private Carta[] enJuegoEnemigo;
        private Carta[] enManoJugador;
        private Carta[] enManoEnemigo;
        private Carta[] enEspecialJugador;
//4 Specials como máximo
        private Carta[] enEspecialEnemigo;
//4 Specials
        private Carta[] ataqueJugador;
//4 cartas de tirada
        private Carta[] ataqueMaquina;
        /// <summary>
        /// Attack and defence piles have four slots each; finalizarturno requires both player piles
        /// to hold at least one card.
        /// </summary>
        private Carta[] defensaJugador;
//4 cartas de tirada
        private Carta[] defensaEnemigo;
        private Carta[] cartaDisciplinaAliada;
        private Carta[] cartaDisciplinaEnemiga;


        /// <summary>
        /// Copies of the piles made at turn end and passed to turnoResuelto, so emptying the live
        /// piles afterwards leaves the result unchanged.
        /// </summary>
        private Carta[] defensa1;
        private Carta[] defensa2;
        private Carta[] ataque1;
        private Carta[] ataque2;

        /// <summary>
        /// Set in the constructor from each commander's perk. enemigoDisciplina lets magic cards
        /// count as support in the player's discipline pile.
        /// </summary>
        private bool aliadoDisciplina;
        private bool enemigoDisciplina;

        /// <summary>
        /// The card carried by the cursor. Every pick-up path runs only when this is null, and
        /// every successful drop clears it.
        /// </summary>
        private Carta enCursor;
       
// los espacios que quedan en cada "baraja"
        private int mazo;
        private int mano;
        /// <summary>
        /// descartes, mazo and mano are counts from jugador.ContarCartas, refreshed on each update
        /// by asignarCifras. descartes decides how many face-down cards are drawn on the discard
        /// pile and, above 100, starts a shuffle.
        /// </summary>
        private int descartes;
        private enum ModoDeCartas { animacion, eleccion }

        /// <summary>
        /// For card numbers 1 to 7, row numero-1 lists the offsets where a suit symbol is drawn,
        /// measured on a full-size card.
        /// </summary>
        private Vector2[][] posicionesLogos;

        private Texture2D pixelBlanco;
        private Texture2D puntero;
        private Texture2D fondo;
        private Texture2D cara;
        /// <summary>
        /// texturaCartas and graficosCartas are parallel: index x holds a texture and its file name
        /// without extension, which recuperarDibujo searches.
        /// </summary>
        private Texture2D[] texturaCartas;
        private Texture2D[] boton;
        private Texture2D[] macbaraja;
        private string[] graficosCartas;


        /// <summary>
        /// Current frame (0 to 4) of the end-turn button animation; frameactualbaraja does the same
        /// for the shuffle button.
        /// </summary>
        private int frameactual;
        private int frameactualbaraja;

//controla los resultados de la animación
        private bool iniciaReparto;
        /// <summary>
        /// iniciaReparto is true while three face-down cards slide from the deck to the table;
        /// acaboReparto is set when they arrive, after which the real table cards are drawn and
        /// player actions are accepted.
        /// </summary>
        private bool acaboReparto;

        /// <summary>
        /// When set, the hand or special row is drawn at scale 0.5 over a darkened screen; A then
        /// picks or drops in that row and B closes it.
        /// </summary>
        private bool grandeMano;
        private bool grandeEspecial;

        /// <summary>
        /// acabarTurno starts the end-turn sequence; recoger marks its second half, in which the
        /// panel slides back up.
        /// </summary>
        private bool acabarTurno;
        private bool recoger;

        /// <summary>
        /// Index in aliado.Unidades of the unit highlighted in the picker; it also scrolls the
        /// strip.
        /// </summary>
        private int posicionUnidadActual;

        /// <summary>
        /// Milliseconds gathered since the last animation frame step; it is shared by the end-turn
        /// and shuffle animations.
        /// </summary>
        private double controlAnimacion;

        /// <summary>
        /// Positions of the three help labels, shifted by avanceVentana when drawn; the Spanish and
        /// English arrays use the same indexes.
        /// </summary>
        private Vector2[] posText = new Vector2[] { new Vector2(720, 110), new Vector2(720, 160), new Vector2(720, 210) };
        private string[] textSpanish = new string[] { "Mostrar ayuda", "Mostrar info", "Zoom/Menú" };
        private string[] textenglish = new string[] { "Show help","Show info", "Zoom/Menu"};

        /// <summary>
        /// Repeat timer for stick moves in the unit picker. At 0 a move is accepted; any positive
        /// value counts up and blocks moves until it passes 300 ms.
        /// </summary>
        private double tiempoUnidad;

        /// <summary>
        /// Tint for the carried card: light green over a region that validaCursorLegal accepts,
        /// white elsewhere.
        /// </summary>
        private Color cartaCursor;
        /// <summary>
        /// Region name under the cursor, shown as a label beside the hand. For languages other than
        /// Spanish it is replaced by its English label.
        /// </summary>
        private string respuesta;
        /// <summary>
        /// Unit-swap code sent in turnoResuelto: "none", the prefix "0+" or "1+" while the picker
        /// is open, then that prefix followed by the chosen unit's name.
        /// </summary>
        private string cambio1;
        private string cambio2;
        private string special1;
        private string special2;

        /// <summary>
        /// True while the shuffle button animation plays; the cursor is hidden meanwhile.
        /// </summary>
        private bool barajando;

        /// <summary>
        /// While the unit picker is open, update handles only picker input.
        /// </summary>
        private bool elegirUnidad;

        /// <summary>
        /// The four units in the fight, in the order used by dibujarUnidadesActivas: allied
        /// attacker, allied defender, enemy attacker, enemy defender. memoria keeps the first two
        /// as they were at turn start, so changeUnit can restore the slot it is not replacing.
        /// </summary>
        private Unidad[] units = new Unidad[4];
        private Unidad[] memoria = new Unidad[2];

        public bool turnofinalizado;
        /// <summary>
        /// devuelvePorPosicion, posicionesDevolver and escribeEningles are parallel arrays read
        /// from the positions table: region name, rectangle and English label.
        /// </summary>
        private string[] devuelvePorPosicion;
        /// <summary>
        /// Rectangles of the three face-down cards moved during the deal animation.
        /// </summary>
        private Rectangle[] posicionCartasReparo = new Rectangle[3];

        private string[] specialsValidos;

        private string[] escribeEningles;

        private Rectangle[] posicionesDevolver;
        /// <summary>
        /// Expects enLiza to hold at least four units and both armies to have a Comandante. The
        /// positions table has to be loaded before posicionCartasReparo is filled, because
        /// devuelvePosicion reads it.
        /// </summary>
        public InterfaceCartas(ContentManager Content, Ejercito aliado, Ejercito rival, PlayerIndex mando, string lenguaje, Unidad[] enLiza, ListarSpecial especiales)
        {
            cursor = new Vector2(640, 360);

            special1 = "none";
            special2 = "none";

            Especiales = especiales;

            aliadoDisciplina = aliado.Comandante.poseePerk("disciplinado");
            enemigoDisciplina = rival.Comandante.poseePerk("disciplinado");

            cambio1 = "none";
            cambio2 = "none";

            mostrando = aliado.Unidades;

            // units is an array of its own, so changeUnit can edit it without touching the
            // caller's enLiza.
            for (int x = 0; x < units.Length; x++)
            {
                units[x] = enLiza[x];
            }
            memoria[0] = enLiza[0];
            memoria[1] = enLiza[1];


            macbaraja = new Texture2D[5];
            for(int x=0;x<macbaraja.Length;x++)
            {
                macbaraja[x] = Content.Load<Texture2D>("graficos/cartas/barajar" + (x + 1).ToString());
            }

            mensajes = Content.Load<string[][]>("datos/registrosBatalla/mensajesCartas");
            boton = new Texture2D[5];
            for (int x = 0; x < boton.Length; x++)
            {
                boton[x] = Content.Load<Texture2D>("graficos/cartas/boton" + (x + 1).ToString());
            }

            idioma = lenguaje;

            font = Content.Load<SpriteFont>("font");

            // Starting previo from the current state means that a button already held when the
            // panel is built does not count as a new press.
            previo = GamePad.GetState(mando);

            // Each row is: rectangle as "x,y,width,height", region name, English label. int.Parse
            // throws if a rectangle field is not an integer.
            string[][] assigDevuelve = Content.Load<string[][]>("datos/registrosBatalla/posicionesCartas");

            devuelvePorPosicion = new string[assigDevuelve.Length];
            posicionesDevolver = new Rectangle[assigDevuelve.Length];
            escribeEningles = new string[assigDevuelve.Length];
            for (int x = 0; x < assigDevuelve.Length; x++)
            {
                devuelvePorPosicion[x] = assigDevuelve[x][1];
                escribeEningles[x] = assigDevuelve[x][2];
                string[] transfio = assigDevuelve[x][0].Split(',');
                posicionesDevolver[x] = new Rectangle(int.Parse(transfio[0]), int.Parse(transfio[1]), int.Parse(transfio[2]), int.Parse(transfio[3]));
            }
            // All three deal cards start stacked on the deck ("baza") rectangle.
            for (int x = 0; x < posicionCartasReparo.Length; x++)
            {
                posicionCartasReparo[x] = devuelvePosicion("baza");
            }

            fondo = Content.Load<Texture2D>("graficos/fx/tapete");
            puntero = Content.Load<Texture2D>("graficos/fx/puntero");
            pixelBlanco = Content.Load<Texture2D>("graficos/fx/pixelblanco");
            // Card textures are found by listing the folder, so the file names are the keys for
            // recuperarDibujo.
            string[] texturas = Directory.GetFiles("Content/graficos/cartas");
            texturaCartas = new Texture2D[texturas.Length];
            graficosCartas = new string[texturas.Length];

            for (int x = 0; x < texturas.Length; x++)
            {
                // Takes the third piece after splitting on '/' at most twice, then the piece after
                // the next separator, then drops the extension. For
                // "Content/graficos/cartas\oros.xnb" this gives "cartas\oros.xnb", then
                // "oros.xnb", then "oros".
                string transfo = texturas[x].Split(new char[] { '/' }, 3)[2].Split(new char[] { '\\', '/' })[1].Split('.')[0];

                texturaCartas[x] = Content.Load<Texture2D>("graficos/cartas/" + transfo);
                graficosCartas[x] = transfo;
            }

            // Seven rows, one for each card number 1 to 7; each entry is "x,y".
            string[][] posilogos = Content.Load<string[][]>("datos/registrosBatalla/posiciones");
            posicionesLogos = new Vector2[7][];

            for (int x = 0; x < posicionesLogos.Length; x++)
            {
                posicionesLogos[x] = new Vector2[posilogos[x].Length];

                for (int q = 0; q < posicionesLogos[x].Length; q++)
                {
                    string[] trans = posilogos[x][q].Split(',');
                    posicionesLogos[x][q] = new Vector2(int.Parse(trans[0]), int.Parse(trans[1]));
                }
            }

            jugador = new Baraja();
            maquina = new Baraja();

            // Hand sizes come from each commander's mano value; the special and pile rows always
            // have four slots.
            enManoJugador = new Carta[aliado.Comandante.mano];
            enManoEnemigo = new Carta[rival.Comandante.mano];
            enEspecialEnemigo = new Carta[4];
            enEspecialJugador = new Carta[4];
            ataqueJugador = new Carta[4];
            ataqueMaquina = new Carta[4];
            defensaEnemigo = new Carta[4];
            defensaJugador = new Carta[4];
            cartaDisciplinaAliada = new Carta[4];
            cartaDisciplinaEnemiga = new Carta[4];

            // Fills the card counters before the first frame is drawn.
            asignarCifras();
            posicionUnidadActual = 0;
        }

        /// <summary>
        /// Case-insensitive linear search by file name; it returns null when no loaded file has
        /// that name.
        /// </summary>
        private Texture2D recuperarDibujo(string grafico)
        {
            for (int x = 0; x < graficosCartas.Length; x++)
            {
                if (graficosCartas[x].Equals(grafico, StringComparison.OrdinalIgnoreCase))
                    return texturaCartas[x];
            }
            return null;
        }

        /// <summary>
        /// ContarCartas returns the discard, deck and hand counts in that order, as the assignments
        /// below read them.
        /// </summary>
        private void asignarCifras()
        {

            int[] temporal = jugador.ContarCartas();

            descartes = temporal[0];
            mazo = temporal[1];
            mano = temporal[2];

        }

// para hacer pruebas


        private void repartirCartas()
        {
            // Deals both sides' table cards; only dibujarCartasEjemplo uses it.
            enJuegoJugador = jugador.repartir();
            enJuegoEnemigo = maquina.repartir();
        }

        /// <summary>
        /// Packs a slot row toward index 0 and keeps the cards in order: each empty slot takes the
        /// next card found after it. Example: [null, A, null, B] becomes [A, null, null, B] at x=0,
        /// then [A, B, null, null] at x=1. The row is changed in place.
        /// </summary>
        private void ordenar(Carta[] cartas)
        {
            for (int x = 0; x < cartas.Length; x++)
            {
                if (cartas[x] == null)
                {
                    int siguiente = x + 1;
                    while (siguiente < cartas.Length && cartas[siguiente] == null)
                    {
                        siguiente++;
                        if (siguiente > cartas.Length - 1)
                        {
                            break;
                        }
                    }
                    if (siguiente < cartas.Length)
                    {
                        cartas[x] = cartas[siguiente];
                        cartas[siguiente] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Packs the hand and special rows of both sides.
        /// </summary>
        private void ordenarBarajas()
        {
            ordenar(enEspecialEnemigo);
            ordenar(enEspecialJugador);
            ordenar(enManoEnemigo);
            ordenar(enManoJugador);
        }

        /// <summary>
        /// Puts the carried card into the last empty slot, scanning from the end, and clears
        /// enCursor. If the row is full, nothing changes and the card stays on the cursor. Callers
        /// then run ordenar to move it down: [A, null, null, null] becomes [A, null, null, C], then
        /// [A, C, null, null].
        /// </summary>
        private void añadirCarta(Carta[] cartas)
        {
            for (int x = cartas.Length - 1; x > -1; x--)
            {
                if (cartas[x] == null)
                {
                    cartas[x] = enCursor;
                    enCursor = null;
                    return;
                }
            }
        }

        /// <summary>
        /// Same last-empty-slot rule for a given card, leaving enCursor alone; if the row is full
        /// the card is not stored.
        /// </summary>
        private void añadirCarta(Carta[] cartas, Carta nueva)
        {
            for (int x = cartas.Length - 1; x > -1; x--)
            {
                if (cartas[x] == null)
                {
                    cartas[x] = nueva;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a card from parts: a background, the number texture at two corners, and suit
        /// symbols or a figure. The scale multiplies both the texture size and every offset
        /// measured on a full-size card. Fixed depths 0.1, 0.2 and 0.3 stack the parts.
        /// </summary>
        public void DibujarCarta(SpriteBatch Pantalla, Carta carta, Vector2 posicion, float escalado)
        {
            // posicion is a value copy, so this shift for the slide does not reach the caller.
            posicion.Y = posicion.Y - avanceVentana;

            string paloString = "";

            switch (carta.palo)
            {
                case paloCarta.espadas:
                    paloString = "espadas";
                    break;
                case paloCarta.escudos:
                    paloString = "escudos";
                    break;
                case paloCarta.magia:
                    paloString = "magias";
                    break;
                case paloCarta.oro:
                    paloString = "oros";
                    break;
            }

            Vector2[] localizaciones;
            Texture2D simbolo = null;
            // Numbers 1 to 7 draw one suit symbol per offset in row numero-1. Numbers 8, 9 and 10
            // draw a single figure picture at (47,53), named as the suit plus Sota, Caballo or
            // Rey.
            if (carta.numero < 8)
            {
                localizaciones = posicionesLogos[carta.numero - 1];
                simbolo = recuperarDibujo(paloString);
            }
            else
            {
                localizaciones = new Vector2[] { new Vector2(47, 53) };
                switch (carta.numero)
                {
                    case 8:
                        simbolo = recuperarDibujo(paloString + "Sota");
                        break;
                    case 9:
                        simbolo = recuperarDibujo(paloString + "Caballo");
                        break;
                    case 10:
                        simbolo = recuperarDibujo(paloString + "Rey");
                        break;
                }
            }

            Texture2D fondog = recuperarDibujo("fondoCarta");
            // The number texture is named by the number's digits, for example "10" for card 10.
            Texture2D numer = recuperarDibujo(carta.numero.ToString());

            Pantalla.Draw(fondog, new Vector2((int)posicion.X, (int)posicion.Y), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, 0.1f);
            // Corner offsets (14,16) and (161,211) are scaled; at scale 0.5 they become (7,8) and
            // (80.5,105.5) from the card's top-left.
            Pantalla.Draw(numer, new Vector2((int)posicion.X + 14 * escalado, (int)posicion.Y + 16 * escalado), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, 0.2f);
            Pantalla.Draw(numer, new Vector2((int)posicion.X + 161 * escalado, (int)posicion.Y + 211 * escalado), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, 0.2f);

            for (int x = 0; x < localizaciones.Length; x++)
            {
                Pantalla.Draw(simbolo, new Vector2((int)(posicion.X + localizaciones[x].X * escalado), (int)(posicion.Y + localizaciones[x].Y * escalado)), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, 0.3f);
            }
        }

        /// <summary>
        /// Same drawing with a tint and a base depth: background at altura-0.02, numbers at
        /// altura-0.01, symbols at altura. Used for the carried card, which is drawn at depth 1
        /// over everything else.
        /// </summary>
        private void DibujarCarta(SpriteBatch Pantalla, Carta carta, Vector2 posicion, float escalado, float altura, Color Pintado)
        {
            posicion.Y = posicion.Y - avanceVentana;

            string paloString = "";

            switch (carta.palo)
            {
                case paloCarta.espadas:
                    paloString = "espadas";
                    break;
                case paloCarta.escudos:
                    paloString = "escudos";
                    break;
                case paloCarta.magia:
                    paloString = "magias";
                    break;
                case paloCarta.oro:
                    paloString = "oros";
                    break;
            }

            Vector2[] localizaciones;
            Texture2D simbolo = null;
            if (carta.numero < 8)
            {
                localizaciones = posicionesLogos[carta.numero - 1];
                simbolo = recuperarDibujo(paloString);
            }
            else
            {
                localizaciones = new Vector2[] { new Vector2(47, 53) };
                switch (carta.numero)
                {
                    case 8:
                        simbolo = recuperarDibujo(paloString + "Sota");
                        break;
                    case 9:
                        simbolo = recuperarDibujo(paloString + "Caballo");
                        break;
                    case 10:
                        simbolo = recuperarDibujo(paloString + "Rey");
                        break;
                }
            }

            Texture2D fondog = recuperarDibujo("fondoCarta");
            Texture2D numer = recuperarDibujo(carta.numero.ToString());

            Pantalla.Draw(fondog, new Vector2((int)posicion.X, (int)posicion.Y), null, Pintado, 0f, Vector2.Zero, escalado, SpriteEffects.None, altura - 0.02f);
            Pantalla.Draw(numer, new Vector2((int)posicion.X + 14 * escalado, (int)posicion.Y + 16 * escalado), null, Pintado, 0f, Vector2.Zero, escalado, SpriteEffects.None, altura - 0.01f);
            Pantalla.Draw(numer, new Vector2((int)posicion.X + 161 * escalado, (int)posicion.Y + 211 * escalado), null, Pintado, 0f, Vector2.Zero, escalado, SpriteEffects.None, altura - 0.01f);

            for (int x = 0; x < localizaciones.Length; x++)
            {
                Pantalla.Draw(simbolo, new Vector2((int)(posicion.X + localizaciones[x].X * escalado), (int)(posicion.Y + localizaciones[x].Y * escalado)), null, Pintado, 0f, Vector2.Zero, escalado, SpriteEffects.None, altura);
            }
        }

        /// <summary>
        /// Untinted version with gaps of 0.002 and 0.001, so cards in a stack given depths 0.1
        /// apart each keep their own parts together.
        /// </summary>
        private void DibujarCarta(SpriteBatch Pantalla, Carta carta, Vector2 posicion, float escalado, float altura)
        {            
            posicion.Y = posicion.Y - avanceVentana;

            string paloString = "";

            switch (carta.palo)
            {
                case paloCarta.espadas:
                    paloString = "espadas";
                    break;
                case paloCarta.escudos:
                    paloString = "escudos";
                    break;
                case paloCarta.magia:
                    paloString = "magias";
                    break;
                case paloCarta.oro:
                    paloString = "oros";
                    break;
            }

            Vector2[] localizaciones;
            Texture2D simbolo = null;
            if (carta.numero < 8)
            {
                localizaciones = posicionesLogos[carta.numero - 1];
                simbolo = recuperarDibujo(paloString);
            }
            else
            {
                localizaciones = new Vector2[] { new Vector2(47, 53) };
                switch (carta.numero)
                {
                    case 8:
                        simbolo = recuperarDibujo(paloString + "Sota");
                        break;
                    case 9:
                        simbolo = recuperarDibujo(paloString + "Caballo");
                        break;
                    case 10:
                        simbolo = recuperarDibujo(paloString + "Rey");
                        break;
                }
            }

            Texture2D fondog = recuperarDibujo("fondoCarta");
            Texture2D numer = recuperarDibujo(carta.numero.ToString());

            Pantalla.Draw(fondog, new Vector2((int)posicion.X, (int)posicion.Y), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, altura-0.002f);
            Pantalla.Draw(numer, new Vector2((int)posicion.X + 14 * escalado, (int)posicion.Y + 16 * escalado), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, altura - 0.001f);
            Pantalla.Draw(numer, new Vector2((int)posicion.X + 161 * escalado, (int)posicion.Y + 211 * escalado), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, altura - 0.001f);

            for (int x = 0; x < localizaciones.Length; x++)
            {
                Pantalla.Draw(simbolo, new Vector2((int)(posicion.X + localizaciones[x].X * escalado), (int)(posicion.Y + localizaciones[x].Y * escalado)), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, altura);
            }
        }

        /// <summary>
        /// Draws at a fixed scale of 0.5 and fixed depths; used for the table cards.
        /// </summary>
        private void DibujarCarta(SpriteBatch Pantalla, Carta carta, Vector2 posicion)
        {
            posicion.Y = posicion.Y - avanceVentana;

            float escalado = 0.5f;
            string paloString = "";

            switch (carta.palo)
            {
                case paloCarta.espadas:
                    paloString = "espadas";
                    break;
                case paloCarta.escudos:
                    paloString = "escudos";
                    break;
                case paloCarta.magia:
                    paloString = "magias";
                    break;
                case paloCarta.oro:
                    paloString = "oros";
                    break;
            }

            Vector2[] localizaciones;
            Texture2D simbolo = null;
            if (carta.numero < 8)
            {
                localizaciones = posicionesLogos[carta.numero - 1];
                simbolo = recuperarDibujo(paloString);
            }
            else
            {
                localizaciones = new Vector2[] { new Vector2(47, 53) };
                switch (carta.numero)
                {
                    case 8:
                        simbolo = recuperarDibujo(paloString + "Sota");
                        break;
                    case 9:
                        simbolo = recuperarDibujo(paloString + "Caballo");
                        break;
                    case 10:
                        simbolo = recuperarDibujo(paloString + "Rey");
                        break;
                }
            }

            Texture2D fondog = recuperarDibujo("fondoCarta");
            Texture2D numer = recuperarDibujo(carta.numero.ToString());

            Pantalla.Draw(fondog, new Vector2((int)posicion.X, (int)posicion.Y), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, 0.1f);
            Pantalla.Draw(numer, new Vector2((int)posicion.X + 14 * escalado, (int)posicion.Y + 16 * escalado), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, 0.2f);
            Pantalla.Draw(numer, new Vector2((int)posicion.X + 161 * escalado, (int)posicion.Y + 211 * escalado), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, 0.2f);

            for (int x = 0; x < localizaciones.Length; x++)
            {
                Pantalla.Draw(simbolo, new Vector2((int)(posicion.X + localizaciones[x].X * escalado), (int)(posicion.Y + localizaciones[x].Y * escalado)), null, Color.White, 0f, Vector2.Zero, escalado, SpriteEffects.None, 0.3f);
            }
        }

        /// <summary>
        /// Test drawing of both sides' table cards in two rows 300 px apart; it deals once, on the
        /// first call.
        /// </summary>
        public void dibujarCartasEjemplo(SpriteBatch Pantalla)
        {
            if (!modoPrueba)
            {
                repartirCartas();
                modoPrueba = true;
            }

            for (int x = 0; x < enJuegoJugador.Length; x++)
            {
                DibujarCarta(Pantalla, enJuegoJugador[x], new Vector2(300 + x * 300, 100));
                DibujarCarta(Pantalla, enJuegoEnemigo[x], new Vector2(300 + x * 300, 400));
            }
        }

        /// <summary>
        /// Draws the whole panel for the current frame. Stacking is set through layerDepth, from
        /// 0.04 for the felt up to 1 for the cursor. Most positions subtract avanceVentana so the
        /// panel follows the slide.
        /// </summary>
        public void dibujarInterfaz(SpriteBatch Pantalla)
        {
            //Dibujar fondo
            Pantalla.Draw(fondo, new Rectangle(0, -avanceVentana, 1280, 720), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.04f);

            Texture2D vuelta = recuperarDibujo("cartavuelta");
            
            // Small offsets and angles give the four cards of the deck and discard piles a
            // scattered look.
            Vector2[] posic = new Vector2[] {new Vector2(0,0), new Vector2(5,10), new Vector2(15,15),new Vector2(30,11)};
            float[] angulos = new float[] {0f,0f,0.45f,0.1f};

            // No more than four face-down cards are drawn on the discard pile, however many cards
            // it holds.
            if (descartes > 0)
            {
                int cuantas = descartes;
                if (cuantas > 4)
                    cuantas = 4;
                
                for (int x = 0; x < cuantas; x++)
                {
                    Rectangle xile = new Rectangle(devuelvePosicion("descartes").X + (int)posic[x].X ,devuelvePosicion("baza").Y + (int)posic[x].Y + avanceVentana, devuelvePosicion("descartes").Width, devuelvePosicion("descartes").Height);
                    Pantalla.Draw(vuelta, xile, null, Color.White, angulos[x], Vector2.Zero, SpriteEffects.None,0.05f);
                }

            }
            for (int x = 3; x > -1; x--)
            {
                Rectangle xile = new Rectangle(devuelvePosicion("baza").X + (int)posic[x].X, devuelvePosicion("baza").Y + (int)posic[x].Y + avanceVentana, devuelvePosicion("baza").Width, devuelvePosicion("baza").Height);
                Pantalla.Draw(vuelta, xile, null, Color.White, angulos[x], Vector2.Zero, SpriteEffects.None, 0.05f);
            }
            
            // The face-down cards are drawn only while they are moving to the table.
            if (iniciaReparto)
            {
                for (int x = 0; x < posicionCartasReparo.Length; x++)
                {
                    Pantalla.Draw(vuelta, posicionCartasReparo[x], null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.45f);
                }
            }

            if (acaboReparto)
            {
                dibujarCartasEnMesa(Pantalla);
            }

            // The cursor is hidden during the end-turn sequence, while a popup is open, during a
            // shuffle and after the turn has finished. A carried card replaces the pointer and is
            // drawn at scale 0.25, shifted so it hangs from the cursor point.
            if (!turnofinalizado && !acabarTurno && mensaje == "none-" && !barajando)
            {
                if (enCursor == null)
                    Pantalla.Draw(puntero, new Rectangle((int)(cursor.X - (puntero.Width / 2)), (int)(cursor.Y - (puntero.Height / 2)), puntero.Width, puntero.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
                else
                {
                    DibujarCarta(Pantalla, enCursor, new Vector2(cursor.X - 25, cursor.Y - 70), 0.25f, 1f, cartaCursor);
                }
            }

            
            dibujarCartasCombo(cartaDisciplinaAliada, "disciplina", Pantalla);
            dibujarCartasCombo(ataqueJugador, "atacar", Pantalla);
            dibujarCartasCombo(defensaJugador, "defensa", Pantalla);
            
            if (!grandeMano)
                dibujarCartasTablas(Pantalla, "mano", enManoJugador, 0.25f);
            else
                dibujarCartasTablas(Pantalla, "mano", enManoJugador, 0.5f);
            
            if (!grandeEspecial)
                dibujarCartasTablas(Pantalla, "especial", enEspecialJugador, 0.25f);
            else
                dibujarCartasTablas(Pantalla, "especial", enEspecialJugador, 0.5f);

            // The darkening at depth 0.89 falls between the normal rows and the enlarged row,
            // which dibujarCartasTablas draws at 0.90.
            if (grandeMano || grandeEspecial)
                Pantalla.Draw(pixelBlanco, new Rectangle(0, 0, 1280, 720), null, new Color(0f, 0f, 0f, 0.34f), 0f, Vector2.Zero, SpriteEffects.None, 0.89f);
            else 
            if(respuesta!=null && respuesta != "" && !turnofinalizado && mensaje == "none-")
                {
                // The label goes 60 px right of the hand rectangle and 50 px above it, with two
                // black copies offset by 3 px as an outline.
                int x = devuelvePosicion("mano").X + devuelvePosicion("mano").Width + 60;
                int y = devuelvePosicion("mano").Y - 50;

                // Replaces respuesta with its English label; update sets it again from
                // localizarCursor on each frame, so the replacement does not build up.
                if (!idioma.Equals("esp", StringComparison.OrdinalIgnoreCase))
                {
                    for (int a = 0; a < escribeEningles.Length; a++)
                    {
                        if (respuesta.Equals(devuelvePorPosicion[a], StringComparison.OrdinalIgnoreCase))
                            respuesta = escribeEningles[a];
                    }
                }

                string miniMensaje = respuesta;

                
                    Pantalla.DrawString(font, miniMensaje, new Vector2(x, y), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.85f);
                    Pantalla.DrawString(font, miniMensaje, new Vector2(x - 3, y - 3), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.84f);
                    Pantalla.DrawString(font, miniMensaje, new Vector2(x + 3, y + 3), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.84f);
                
            }
            // Help labels are shown only while no popup is open.
            if (mensaje == "none-")
            {
                string[] text = null;
                if (idioma.Equals("esp", StringComparison.OrdinalIgnoreCase))
                    text = textSpanish;
                else
                    text = textenglish;
                for (int x = 0; x < posText.Length; x++)
                {
                    Vector2 pos = posText[x];
                    pos.Y = pos.Y - avanceVentana;
                    
                        Pantalla.DrawString(font, text[x], pos, Color.White, 0f, Vector2.Zero, 0.65f, SpriteEffects.None, 0.85f);
                        Pantalla.DrawString(font, text[x], new Vector2(pos.X - 3, pos.Y - 3), Color.Black, 0f, Vector2.Zero, 0.65f, SpriteEffects.None, 0.84f);
                        Pantalla.DrawString(font, text[x], new Vector2(pos.X + 3, pos.Y + 3), Color.Black, 0f, Vector2.Zero, 0.65f, SpriteEffects.None, 0.84f);
                    
                }
            }

            // Both buttons follow the slide and show their current animation frames.
            Rectangle temporal = devuelvePosicion("Acabar turno");
            Rectangle temporalbaraja = devuelvePosicion("Barajar");
            temporalbaraja.Y = temporalbaraja.Y - avanceVentana;
            temporal.Y = temporal.Y - avanceVentana;
            Pantalla.Draw(boton[frameactual], temporal, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);
            
            

            if (mensaje != "none-")
                dibujarMensaje(Pantalla);
            Pantalla.Draw(macbaraja[frameactualbaraja], temporalbaraja, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.2f);

            dibujarUnidadesActivas(Pantalla);

            // Unit picker: a strip of 140 px cells over a dark overlay. ive shifts the strip so
            // that the highlighted unit always lands at x=570, inside the fixed yellow frame at
            // 575. Example: with posicionUnidadActual 2, unit 2 is drawn at 570 - 280 + 280 = 570.
            if (elegirUnidad)
            {
                Pantalla.Draw(pixelBlanco, new Rectangle(0, 0, 1280, 720), null, new Color(0, 0, 0, 204), 0f, Vector2.Zero, SpriteEffects.None, 0.96f);
                for (int x = 0; x < mostrando.Length; x++)
                {
                    int ive = 140 * posicionUnidadActual;
                    Rectangle temp = new Rectangle(570 - ive + (x * 140), 310, 140, 100);
                    MetodosEstaticos.dibujarUnidad(mostrando[x], Pantalla, temp, true);
                }
                Rectangle temporal2 = new Rectangle(575, 305, 150, 110);
                Pantalla.Draw(pixelBlanco, temporal2, null, Color.Yellow, 0f, Vector2.Zero, SpriteEffects.None, 0.97f);
            }
        }

        /// <summary>
        /// Moves the cursor by the left stick times 10 px per frame; Y is negated because screen Y
        /// grows downward. The bounds are checked before the step is added, so the cursor can pass
        /// an edge by up to 10 px. Example: X 1275 with full right stick becomes 1285, and further
        /// right moves then stop.
        /// </summary>
        private Vector2 posiciónCursor(PlayerIndex mando)
        {
            float x = cursor.X;
            float y = cursor.Y;

            GamePadState NC = GamePad.GetState(mando);

            if (NC.ThumbSticks.Left.X > 0)
            {
                if (cursor.X < 1280)
                    x += NC.ThumbSticks.Left.X * 10;
            }
            else if (NC.ThumbSticks.Left.X < 0)
            {
                if (cursor.X > 0)
                    x += NC.ThumbSticks.Left.X * 10;
            }
            if (NC.ThumbSticks.Left.Y > 0)
            {
                if (cursor.Y > 0)
                    y += (NC.ThumbSticks.Left.Y * 10) * -1;
            }
            else if (NC.ThumbSticks.Left.Y < 0)
            {
                if (cursor.Y < 720)
                    y += (NC.ThumbSticks.Left.Y * 10) * -1;
            }

            return new Vector2(x, y);
        }

        /// <summary>
        /// Runs once per frame. It returns null until the end-turn sequence completes; on that
        /// frame it returns the turnoResuelto and sets turnofinalizado. The next call resets the
        /// panel through empezarTurno. The first branch that applies handles input: picker, then
        /// popup, then end-turn animation, then normal play.
        /// </summary>
        public turnoResuelto update(GameTime time, PlayerIndex mando, Ejercito aliado, Ejercito Rival, Unidad[] enLiza)
        {
            asignarCifras();
            // A discard count above 100 starts a shuffle on its own.
            if (descartes > 100)
            {
                barajaDelJugador();
            }

            if (!turnofinalizado)
            {
                if (elegirUnidad)
                {
                    // Buttons are read before previo is refreshed, so presses on this frame are
                    // detected.
                    bool[] boton = botons(mando);

                    bool[] resultado = toque(time, mando);
                    previo = GamePad.GetState(mando);

                    if (resultado[0])
                    {
                        if (posicionUnidadActual > 0)
                            posicionUnidadActual--;
                    }
                    else if (resultado[1])
                    {
                        if (posicionUnidadActual < aliado.Unidades.Length - 1)
                            posicionUnidadActual++;
                    }

                    // B closes the picker. A bare "0+" or "1+" is reset to "none", while a code
                    // that already holds a unit name is kept.
                    if (boton[3])
                    {
                        if (cambio1.Equals("0+") || cambio1.Equals("1+"))
                            cambio1 = "none";
                        elegirUnidad = false;
                        posicionUnidadActual = 0;
                    }

                    // A confirms the highlighted unit. The support checks then return any attack
                    // or defence card the new unit no longer allows.
                    if (boton[0])
                    {
                        elegirUnidad = false;
                        changeUnit(aliado.Unidades[posicionUnidadActual]);
                        posicionUnidadActual = 0;
                        validacionApoyoAtaque();
                        validacionApoyoDefensa();
                    }
                }
                else
                {
                    if (mensaje == "none-")
                    {
                        // End of turn: the button animates one frame every 66 ms up to frame 4.
                        // After that, the panel slides up 15 px per frame, and when it reaches 720
                        // the result is built and returned.
                        if (acabarTurno)
                        {
                            if (!recoger)
                            {
                                controlAnimacion += time.ElapsedGameTime.TotalMilliseconds;
                                if (controlAnimacion > 66.0)
                                {
                                    frameactual++;
                                    controlAnimacion = 0;
                                }
                                if (frameactual > 4)
                                {
                                    frameactual = 4;

                                    recoger = true;
                                    // Returning null here ends the frame early; the slide starts
                                    // on the next frame.
                                    return null;
                                }
                            }
                            else
                            {
                                avanceVentana += 15;
                                if (avanceVentana > 720)
                                {
                                    avanceVentana = 720;

                                    turnofinalizado = true;
                                    return resolver();
                                }
                            }
                        }
                        else
                        {
                            // The shuffle button animates one frame every 52 ms and then goes back
                            // to frame 0.
                            if (barajando)
                            {
                                controlAnimacion += time.ElapsedGameTime.TotalMilliseconds;
                                if (controlAnimacion > 52.0)
                                {
                                    frameactualbaraja++;
                                    controlAnimacion = 0;
                                }
                                if (frameactualbaraja > 4)
                                {
                                    barajando = false;
                                    frameactualbaraja = 0;
                                }
                            }

                            bool[] boton = botons(mando);
// ajustando los cursores
                            cursor = posiciónCursor(mando);

                            // Both the buttons and the cursor move are read before previo is
                            // refreshed.
                            previo = GamePad.GetState(mando);

                            string bando = localizarCursor();
                            if (validaCursorLegal(bando))
                                cartaCursor = new Color(0.7f, 1f, 0.7f, 1f);
                            else
                                cartaCursor = Color.White;

                            respuesta = bando;

/////////////////////////////////////// Parte común

                            if (iniciaTurno) // dar cartas al estilo cutre
                            {
                                // Dealing happens on the first frame of a turn, while the panel is
                                // still sliding in.
                                enJuegoJugador = jugador.repartir();
                                enJuegoEnemigo = maquina.repartir();
                                iniciaTurno = false;
                            }
                            // Slide-in: avanceVentana drops 15 per frame from 720; the deal
                            // animation starts when it reaches 0.
                            if (avanceVentana <= 0)
                            {
                                avanceVentana = 0;
                                iniciaReparto = true;
                            }
                            else
                            {
                                if (avanceVentana > 0)
                                    avanceVentana -= 15;
                            }


                            // mostrar cartas en mesa
                            if (iniciaReparto)
                            {
                                
                                // Card 0 moves 15 px left per frame until it reaches the table's
                                // X. Card 1 starts once card 0 is within 250 px of the table and
                                // stops at X+105. Card 2 starts within 120 px and stops at X+210.
                                // When card 2 arrives the deal ends; these are the same 105 px
                                // slots cogerCartaJugador hit-tests.
                                if (posicionCartasReparo[0].X >= devuelvePosicion("mesa").X)
                                    posicionCartasReparo[0].X -= 15;

                                if (posicionCartasReparo[0].X < (devuelvePosicion("mesa").X) + 250 && posicionCartasReparo[1].X >= devuelvePosicion("mesa").X + 105)
                                {
                                    posicionCartasReparo[1].X -= 15;
                                }
                                if (posicionCartasReparo[0].X < (devuelvePosicion("mesa").X) + 120 && posicionCartasReparo[2].X >= devuelvePosicion("mesa").X + 210)
                                {
                                    posicionCartasReparo[2].X -= 15;
                                }
                                if (posicionCartasReparo[2].X <= devuelvePosicion("mesa").X + 210)
                                {
                                    iniciaReparto = false;
                                    acaboReparto = true;
                                }
                            }

                            // In the enlarged view, A picks or drops using the 0.5-scale grid.
                            // Once a card is picked, the view closes so the card can be dropped
                            // somewhere else.
                            if (grandeMano || grandeEspecial)
                            {
                                if (boton[0])
                                {
                                    if (grandeMano)
                                    {
                                        cumuloCartas(enManoJugador, "mano", 0.5f);
                                        if (enCursor != null)
                                            grandeMano = false;
                                    }
                                    else if (grandeEspecial)
                                    {
                                        cumuloCartas(enEspecialJugador, "especial", 0.5f);
                                        if (enCursor != null)
                                            grandeEspecial = false;
                                    }
                                }
                                else if (boton[3])
                                {

                                    grandeMano = false;
                                    grandeEspecial = false;
                                }
                            }

                            else if (acaboReparto)
                            {
                                // identico is true when the cursor is over the hand or special
                                // row.
                                bool identico = (bando == "mano" || bando == "especial");
                                // A acts on the region under the cursor; the case labels must
                                // match region names in the positions table. The "atacar" region
                                // passes "ataque" as the rule name, which is the one cartaApoyo
                                // checks.
                                if (boton[0] && bando != "")
                                {
                                    switch (bando)
                                    {
                                        case "mesa":
                                            cogerCartaJugador();
                                            break;
                                        case "disciplina":
                                            colocarCartasCombo(cartaDisciplinaAliada, "disciplina");
                                            break;
                                        case "defensa":
                                            colocarCartasCombo(defensaJugador, "defensa");
                                            break;
                                        case "atacar":
                                            colocarCartasCombo(ataqueJugador, "ataque");
                                            break;
                                        case "mano":
                                            cumuloCartas(enManoJugador, bando, 0.25f);
                                            break;
                                        case "especial":
                                            cumuloCartas(enEspecialJugador, bando, 0.25f);
                                            break;
                                        case "Acabar turno":
                                            finalizarturno(aliado, Rival);
                                            break;
                                        case "Barajar":
                                            barajaDelJugador();
                                            break;
                                    }
                                }
                                else if (boton[3] && identico && enCursor == null)
                                {
                                    // B enlarges a row only when it holds at least one card and no
                                    // card is being carried.
                                    if (bando.Equals("mano"))
                                    {
                                        bool grandese = false;
                                        for (int x = 0; x < enManoJugador.Length; x++)
                                        {
                                            if (enManoJugador[x] != null)
                                                grandese = true;
                                        }
                                        if (grandese)
                                            grandeMano = true;
                                    }
                                    else if (bando.Equals("especial"))
                                    {
                                        bool grandese = false;
                                        for (int x = 0; x < enEspecialJugador.Length; x++)
                                        {
                                            if (enEspecialJugador[x] != null)
                                                grandese = true;
                                        }
                                        if (grandese)
                                            grandeEspecial = true;
                                    }
                                }

                                else if (boton[3] && bando == "Unidad ofensiva")
                                {
                                    // B over an allied unit opens the picker with that slot's
                                    // prefix: "0+" for the attacker, "1+" for the defender.
                                    cambio1 = "0+";
                                    elegirUnidad = true;
                                }
                                else if (boton[3] && bando == "Unidad defensiva")
                                {
                                    cambio1 = "1+";
                                    elegirUnidad = true;
                                }
                                else if (boton[2] && bando !="")
                                {
                                    // Y opens the help popup for the region, looked up by its name
                                    // in the messages table.
                                    preparaMensajeTexto(bando);
                                }
                            }
                        }
                    }
                    else
                    {
                        // While a popup is open, any press of A, X, Y or B closes it.
                        bool[] boton = botons(mando);
                        previo = GamePad.GetState(mando);
                        bool termina = boton[0] || boton[1] || boton[2] || boton[3];
                        if (termina)
                            mensaje = "none-";
                    }
                }
            }
            else
            {
                // Reached on the call after the result was returned; it resets everything for the
                // next turn.
                empezarTurno(enLiza);
            }

            return null;
        }



        /// <summary>
        /// Returns the first case-insensitive match, or Rectangle.Empty for an unknown name.
        /// </summary>
        private Rectangle devuelvePosicion(string pos)
        {
            for (int x = 0; x < devuelvePorPosicion.Length; x++)
            {
                if (devuelvePorPosicion[x].Equals(pos, StringComparison.OrdinalIgnoreCase))
                    return posicionesDevolver[x];
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Draws the table cards left to right, 105 px apart and skipping nulls; this matches the
        /// cells cogerCartaJugador tests.
        /// </summary>
        private void dibujarCartasEnMesa(SpriteBatch Pantalla)
        {
            int cuantas = 0;
            for (int x = 0; x < enJuegoJugador.Length; x++)
            {
                if (enJuegoJugador[x] != null)
                {
                    int nueve = 105 * cuantas;
                    DibujarCarta(Pantalla, enJuegoJugador[x], new Vector2(devuelvePosicion("mesa").X + nueve, devuelvePosicion("mesa").Y));
                    cuantas++;
                }
            }
        }

        /// <summary>
        /// Edge detection: index 0 is A, 1 X, 2 Y, 3 B, 4 RightShoulder. Each is true only on the
        /// frame the button goes down.
        /// </summary>
        private bool[] botons(PlayerIndex mando)
        {
            GamePadState actual = GamePad.GetState(mando);

            bool[] results = new bool[5];

            results[0] = (actual.IsButtonDown(Buttons.A) && !previo.IsButtonDown(Buttons.A));
            results[1] = (actual.IsButtonDown(Buttons.X) && !previo.IsButtonDown(Buttons.X));
            results[2] = (actual.IsButtonDown(Buttons.Y) && !previo.IsButtonDown(Buttons.Y));
            results[3] = (actual.IsButtonDown(Buttons.B) && !previo.IsButtonDown(Buttons.B));
            results[4] = (actual.IsButtonDown(Buttons.RightShoulder) && !previo.IsButtonDown(Buttons.RightShoulder));

            return results;
        }

        /// <summary>
        /// Returns the first region, in table order, that contains the cursor, so where regions
        /// overlap the earlier row wins; returns "" over no region.
        /// </summary>
        private string localizarCursor()
        {
            for (int x = 0; x < posicionesDevolver.Length; x++)
            {
                if (isIn(cursor, posicionesDevolver[x]))
                {
                    return devuelvePorPosicion[x];
                }
            }

            return "";
        }

        private bool isIn(Vector2 uno, Rectangle dos)
        {
            // Edges count as inside: a point at X+Width or Y+Height is in the rectangle.
            if (uno.X < dos.X || uno.X > dos.X + dos.Width)
                return false;
            else if (uno.Y < dos.Y || uno.Y > dos.Y + dos.Height)
                return false;

            return true;
        }

        /// <summary>
        /// With nothing carried, picks up the card under one of three 100x140 cells 105 px apart;
        /// otherwise drops the carried card into the table row. Because the row is packed after
        /// every change, cell x matches array index x.
        /// </summary>
        private void cogerCartaJugador()
        {
            if (enCursor == null)
            {
                Rectangle temp = devuelvePosicion("mesa");
                Rectangle[] posiciones = new Rectangle[3] { new Rectangle(temp.X, temp.Y, 100, 140), new Rectangle(temp.X + 105, temp.Y, 100, 140), new Rectangle(temp.X + 210, temp.Y, 100, 140) };

                for (int x = 0; x < posiciones.Length; x++)
                {
                    if (isIn(cursor, posiciones[x]))
                    {
                        enCursor = enJuegoJugador[x];
                        enJuegoJugador[x] = null;
                    }
                }

                ordenar(enJuegoJugador);
            }
            else
            {
                añadirCarta(enJuegoJugador);
                ordenar(enJuegoJugador);
            }
        }

        /// <summary>
        /// Picking up takes the card with the highest filled index, that is, the last one placed. A
        /// drop goes into the first free slot only if validarCarta accepts it; a refused card stays
        /// on the cursor.
        /// </summary>
        private void colocarCartasCombo(Carta[] cartas, string cond)
        {
            if (enCursor == null)
            {
                for (int x = cartas.Length - 1; x > -1; x--)
                {
                    if (cartas[x] != null)
                    {
                        enCursor = cartas[x];
                        cartas[x] = null;
                        break;
                    }
                }
            }
            else
            {
                if (validarCarta(cartas, enCursor, cond))
                {
                    for (int x = 0; x < cartas.Length; x++)
                    {
                        if (cartas[x] == null)
                        {
                            cartas[x] = enCursor;
                            enCursor = null;
                            break;
                        }
                    }
                }
            }
        }

        private void dibujarCartasCombo(Carta[] cartas, string posi, SpriteBatch Pantalla)
        {
            if (cartas != null)
            {
                Rectangle posicion = devuelvePosicion(posi);
                int movimiento = 0;
                for (int x = 0; x < cartas.Length; x++)
                {
                    if (cartas[x] != null)
                    {
                        // Each further card is drawn 13 px right and down with depth 0.1*(x+1), so
                        // later cards lie on top.
                        DibujarCarta(Pantalla, cartas[x], new Vector2(posicion.X + movimiento, posicion.Y + movimiento), 0.5f, 0.1f * (x + 1));
                        movimiento += 13;
                    }
                }
            }
        }

        /// <summary>
        /// Lays the row out as two lines: the first half of the slots on top and the rest below, in
        /// 50x70 cells at scale 0.25 or 100x140 cells at scale 0.5. Example with 6 slots: slots 0
        /// to 2 are on top, and slots 3 to 5 are below at X offset (x-3)*ancho. With 5 slots, slots
        /// 0 and 1 are on top and 2 to 4 below.
        /// </summary>
        private void cumuloCartas(Carta[] cartas, string pos, float escala)
        {
            int ancho = 50;
            int alto = 70;
            if (escala > 0.25f)
            {
                ancho = 100; alto = 140;
            }

            if (enCursor == null)
            {
                Rectangle temp = devuelvePosicion(pos);

                Rectangle[] posiciones = new Rectangle[cartas.Length];

                for (int x = 0; x < posiciones.Length; x++)
                {
                    if (x > (posiciones.Length / 2) - 1)
                        posiciones[x] = new Rectangle(temp.X + ((x - posiciones.Length / 2) * ancho), temp.Y + alto, ancho, alto);
                    else
                        posiciones[x] = new Rectangle(temp.X + (x * ancho), temp.Y, ancho, alto);
                }

                for (int x = 0; x < posiciones.Length; x++)
                {
                    if (cartas[x] != null)
                    {
                        if (isIn(cursor, posiciones[x]))
                        {
                            enCursor = cartas[x];
                            cartas[x] = null;
                        }
                    }
                }

                ordenar(cartas);
            }
            else
            {
                añadirCarta(cartas);
                ordenar(cartas);
            }
        }


        /// <summary>
        /// Uses the same two-line grid as cumuloCartas, so the drawn cards sit where the hit tests
        /// look; depth 0.90 puts them above the darkening.
        /// </summary>
        private void dibujarCartasTablas(SpriteBatch Pantalla, string pos, Carta[] cartas, float escala)
        {
            int ancho = 50;
            int alto = 70;
            if (escala > 0.25f)
            {
                ancho = 100; alto = 140;
            }

            Rectangle temp = devuelvePosicion(pos);

            Vector2[] posiciones = new Vector2[cartas.Length];

            for (int x = 0; x < posiciones.Length; x++)
            {
                if (x > (posiciones.Length / 2) - 1)
                    posiciones[x] = new Vector2(temp.X + ((x - posiciones.Length / 2) * ancho), temp.Y + alto);
                else
                    posiciones[x] = new Vector2(temp.X + (x * ancho), temp.Y);


                if (cartas[x] != null)
                    DibujarCarta(Pantalla, cartas[x], posiciones[x], escala, 0.90f);
            }

        }

        /// <summary>
        /// Decides only the tint of the carried card, by a case-insensitive match against the
        /// listed region names.
        /// </summary>
        private bool validaCursorLegal(string alpha)
        {
            if (alpha != null && alpha != "")
            {
                string[] asignaLegal = new string[] { "mano", "atacar", "defensa", "especial", "disciplina", "juego" };
                bool temporal = false;
                for (int x = 0; x < asignaLegal.Length; x++)
                {
                    if (alpha.Equals(asignaLegal[x], StringComparison.OrdinalIgnoreCase))
                        temporal = true;
                }

                return temporal;
            }
            return false;
        }

        /// <summary>
        /// Ends the turn only when both the attack and defence piles hold a card; otherwise it
        /// shows the "no-acaba" popup. establecerTiradas must run before cerrarTurno, which empties
        /// the piles it copies.
        /// </summary>
        private void finalizarturno(Ejercito aliado, Ejercito rival)
        {
            if (!barajaLibre(ataqueJugador) && !barajaLibre(defensaJugador))
            {
                controlAnimacion = 0.0;
                IAEnemiga();
                establecerTiradas(aliado, rival);
                acabarTurno = true;
                cerrarTurno();
            }
            else
            {
                preparaMensajeTexto("no-acaba");
            }
        }

        /// <summary>
        /// Resets the per-turn codes, flags and animation counters, and reloads the four fighting
        /// units and their turn-start copies. avanceVentana is left at 720, so the next update
        /// slides the panel in again.
        /// </summary>
        public void empezarTurno(Unidad[] enLiza)
        {
            special1 = "none";
            special2 = "none";

            cambio1 = "none";
            cambio2 = "none";

            turnofinalizado = false;
            acabarTurno = false;
            iniciaTurno = true;
            controlAnimacion = 0.0;
            frameactual = 0;

            recoger = false;

            for (int x = 0; x < units.Length; x++)
            {
                units[x] = enLiza[x];
            }
            memoria[0] = enLiza[0];
            memoria[1] = enLiza[1];
        }


        /// <summary>
        /// A carried card goes back to the hand if there is room, otherwise it is marked as
        /// discarded. All table and pile cards are then marked as discarded and removed, and
        /// special cards are handled by despejarspecial.
        /// </summary>
        private void cerrarTurno()
        {
            if (enCursor != null)
            {
                int libres = espaciosLibres(enManoJugador);
                if (libres > 0)
                {
                    añadirCarta(enManoJugador);
                    ordenar(enManoJugador);
                }
                else
                    enCursor.modo = modoCarta.descarte;

                enCursor = null;
            }
            limpiar(enJuegoJugador);
            limpiar(enJuegoEnemigo);
            limpiar(ataqueJugador);
            limpiar(ataqueMaquina);
            limpiar(defensaEnemigo);
            limpiar(defensaJugador);
            limpiar(cartaDisciplinaAliada);
            limpiar(cartaDisciplinaEnemiga);

            despejarspecial();
        }

        /// <summary>
        /// Marks each card in the row as discarded and empties its slot.
        /// </summary>
        private void limpiar(Carta[] cartas)
        {
            for (int x = 0; x < cartas.Length; x++)
            {
                if (cartas[x] != null)
                {
                    cartas[x].modo = modoCarta.descarte;
                    cartas[x] = null;
                }
            }
        }

        /// <summary>
        /// True only when every slot is null; a null array counts as not free.
        /// </summary>
        private bool barajaLibre(Carta[] cartas)
        {
            if (cartas == null)
                return false;
            for (int x = 0; x < cartas.Length; x++)
            {
                if (cartas[x] != null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns each player special card to the hand while there is room and marks the rest as
        /// discarded; each special slot is emptied either way.
        /// </summary>
        private void despejarspecial()
        {
            if (enEspecialJugador != null)
            {
                for (int x = 0; x < 4; x++)
                {
                    if (enEspecialJugador[x] != null)
                    {
                        int libres = espaciosLibres(enManoJugador);
                        if (libres > 0)
                        {
                            añadirCarta(enManoJugador, enEspecialJugador[x]);
                            ordenar(enManoJugador);
                        }
                        else
                            enEspecialJugador[x].modo = modoCarta.descarte;
                        enEspecialJugador[x] = null;
                    }
                }
            }
            if (enJuegoEnemigo != null)
            {
                for (int x = 0; x < 4; x++)
                {
                    if (enEspecialEnemigo[x] != null)
                    {
                        int libres = espaciosLibres(enManoEnemigo);
                        if (libres > 0)
                        {
                            añadirCarta(enManoEnemigo, enEspecialEnemigo[x]);
                        }
                        else
                            enEspecialEnemigo[x].modo = modoCarta.descarte;
                        enEspecialEnemigo[x] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Player-only version of the special-row clearing in despejarspecial.
        /// </summary>
        private void despejarEspecialJugador()
        {
            if (enEspecialJugador != null)
            {
                for (int x = 0; x < 4; x++)
                {
                    if (enEspecialJugador[x] != null)
                    {
                        int libres = espaciosLibres(enManoJugador);
                        if (libres > 0)
                        {
                            añadirCarta(enManoJugador, enEspecialJugador[x]);
                            ordenar(enManoJugador);
                        }
                        else
                            enEspecialJugador[x].modo = modoCarta.descarte;
                        enEspecialJugador[x] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Counts empty slots; validarCarta uses the count to tell how many cards a pile already
        /// holds.
        /// </summary>
        private int espaciosLibres(Carta[] cartas)
        {
            int temporal = 0;
            for (int x = 0; x < cartas.Length; x++)
            {
                if (cartas[x] == null)
                    temporal++;
            }

            return temporal;
        }

        private void dibujarMensaje(SpriteBatch Pantalla)
        {
            Rectangle[] limites = new Rectangle[4];

            // The box is 1100 px wide and tamañoTexto+26 tall, with 5 px white borders. Example:
            // with tamañoTexto 60 the box is 86 px tall and the bottom border sits at y=134.
            Rectangle principal = new Rectangle(100, 60, 1100, tamañoTexto + 26);

            limites[0] = new Rectangle(100, 58, 1100, 5);
            limites[1] = new Rectangle(98, 62, 5, tamañoTexto + 24);
            limites[2] = new Rectangle(1198, 62, 5, tamañoTexto + 24);
            limites[3] = new Rectangle(100, tamañoTexto + 74, 1100, 5);

            Pantalla.Draw(pixelBlanco, principal, null, new Color(0f, 0.2f, 1f, 0.7f), 0f, Vector2.Zero, SpriteEffects.None, 0.96f);
            for (int x = 0; x < limites.Length; x++)
                Pantalla.Draw(pixelBlanco, limites[x], null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.97f);
            float avance = 130;
            // Text starts at x=130, or after the face picture plus 10 px when mostrarcara is set.
            if (mostrarcara)
            {
                Pantalla.Draw(cara, new Rectangle(120, 90, cara.Width, cara.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.98f);
                avance += cara.Width + 10;
            }

            Pantalla.DrawString(font, mensaje, new Vector2(avance + 2, 72), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.99f);
            Pantalla.DrawString(font, mensaje, new Vector2(avance - 2, 68), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.99f);
            Pantalla.DrawString(font, mensaje, new Vector2(avance, 70), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
        }



        /// <summary>
        /// Looks up the row whose first column matches the key; columns 1 and 2 hold the Spanish
        /// and English texts, and the last matching row wins. The chosen text is wrapped at 1000
        /// px.
        /// </summary>
        private void preparaMensajeTexto(string mensa)
        {
            string[] temp = new string[2];

            for (int x = 0; x < mensajes.Length; x++)
            {
                if (mensa.Equals(mensajes[x][0], StringComparison.OrdinalIgnoreCase))
                {
                    temp[0] = mensajes[x][1];
                    temp[1] = mensajes[x][2];
                }
            }

            int fineas = 0;
            tamañoTexto = 0;
            mensaje = "";

            if (idioma.Equals("esp", StringComparison.OrdinalIgnoreCase))
                mensaje = temp[0];
            else mensaje = temp[1];

            mensaje = MetodosEstaticos.WrapText(font, mensaje, 1000f);
            foreach (char a in mensaje.ToCharArray())
            {
                if (a.Equals('\n') || a.Equals('\r'))
                    fineas++;
            }

            // Height is the height of one line times the number of line-break characters plus one.
            // Example: two '\n' give three lines.
            tamañoTexto = (int)(font.MeasureString(" ").Y * (fineas + 1));
        }

        /// <summary>
        /// Starts the shuffle button animation and shuffles the player's deck.
        /// </summary>
        private void barajaDelJugador()
        {
            barajando = true;
            jugador.barajar();
        }

        /// <summary>
        /// An empty pile accepts any card. With one card placed, the new card must pass cartaApoyo,
        /// or both it and the first card must be figures (8 and up) of the same suit. With two
        /// placed, cartaApoyo alone decides, and with three placed a fourth card is refused.
        /// </summary>
        private bool validarCarta(Carta[] acumuladas, Carta carta, string cond)
        {
            bool temp = false;
            if (espaciosLibres(acumuladas) == 4)
                return true;
            if (espaciosLibres(acumuladas) == 3)
            {
                if (cartaApoyo(acumuladas, carta, cond))
                {
                    temp = true;
                    return true;
                }
                else
                    return (acumuladas[0].numero > 7 && carta.numero > 7 && acumuladas[0].palo == carta.palo);
            }
            else if (espaciosLibres(acumuladas) == 2)
            {
                if (!temp)
                    return cartaApoyo(acumuladas, carta, cond);
                else
                    return (acumuladas[2].numero > 7 && carta.numero > 7 && carta.palo == acumuladas[2].palo);
            }
            else if (espaciosLibres(acumuladas) == 1)
            {
                if (!temp)
                    return false;
                else return (acumuladas[2].numero > 7 && carta.numero > 7 && carta.palo == acumuladas[2].palo);
            }
            else return false;
        }

        /// <summary>
        /// Returns true for a left stick push while tiempoUnidad is 0; otherwise it advances the
        /// repeat timer and resets it past 300 ms.
        /// </summary>
        private bool izquierdaPasa(GameTime time, PlayerIndex mando)
        {
            GamePadState ACT = GamePad.GetState(mando);

            bool lupini = ACT.IsButtonDown(Buttons.LeftShoulder) && !previo.IsButtonDown(Buttons.LeftShoulder);
            bool lupini2 = ACT.IsButtonDown(Buttons.DPadLeft) && !previo.IsButtonDown(Buttons.DPadLeft);
            if (tiempoUnidad > 0)
                tiempoUnidad += time.ElapsedGameTime.TotalMilliseconds;
            if (tiempoUnidad > 300.0)
                tiempoUnidad = 0;

            if (tiempoUnidad == 0)
                if (ACT.ThumbSticks.Left.X < 0f)
                    return true;

            return false;
        }

        /// <summary>
        /// Right-hand counterpart of izquierdaPasa; RightShoulder and DPadRight presses also count
        /// as a move here.
        /// </summary>
        private bool derechaPasa(GameTime time, PlayerIndex mando)
        {
            GamePadState ACT = GamePad.GetState(mando);

            bool lupini = ACT.IsButtonDown(Buttons.RightShoulder) && !previo.IsButtonDown(Buttons.RightShoulder);
            bool lupini2 = ACT.IsButtonDown(Buttons.DPadRight) && !previo.IsButtonDown(Buttons.DPadRight);
            if (tiempoUnidad > 0)
                tiempoUnidad += time.ElapsedGameTime.TotalMilliseconds;
            if (tiempoUnidad > 300.0)
                tiempoUnidad = 0;

            if (tiempoUnidad == 0)
                if (ACT.ThumbSticks.Left.X > 0f || lupini || lupini2)
                    return true;

            return false;
        }


        /// <summary>
        /// Returns [left, right]. After any move, tiempoUnidad becomes the frame time plus
        /// double.Epsilon, so it is positive even on a zero-length frame and blocks repeats until
        /// it passes 300 ms.
        /// </summary>
        private bool[] toque(GameTime time, PlayerIndex mando)
        {
            bool[] temp = new bool[2];

            temp[0] = izquierdaPasa(time, mando);
            temp[1] = derechaPasa(time, mando);

            if (temp[0] || temp[1])
                tiempoUnidad = time.ElapsedGameTime.TotalMilliseconds + double.Epsilon;

            return temp;
        }

        private void dibujarUnidadesActivas(SpriteBatch pantalla)
        {
// 0: ataque , 1: defensa, 2: atacado, 3: defendido
            for (int x = 0; x < units.Length; x++)
            {
                // Slots 0 to 3 map to the allied attacker, allied defender, enemy attacker and
                // enemy defender regions.
                string cual = "";
                switch (x)
                {
                    case 0:
                        cual = "unidad ofensiva";
                        break;
                    case 1:
                        cual = "unidad defensiva";
                        break;
                    case 2:
                        cual = "unidad atacante enemiga";
                        break;
                    case 3:
                        cual = "unidad defensora enemiga";
                        break;
                }
                int mover = 0;
                SpriteEffects abajo = SpriteEffects.None;
                if (x < 2)
                {
                    abajo = SpriteEffects.FlipHorizontally;
                    mover = -70;
                }
                Rectangle temp = devuelvePosicion(cual);
                // The two allied units are mirrored and shifted 70 px left; temp.Y is lowered on
                // the local copy so the drawing follows the slide.
                Rectangle temp2 = new Rectangle(temp.X + mover, temp.Y -= avanceVentana, temp.Width, temp.Height);

                Texture2D dibujo = units[x].devuelveDibu("quieto");
                // Draws only the first quarter of the sprite sheet, the first frame of the
                // standing animation.
                pantalla.Draw(dibujo, temp2, new Rectangle?(new Rectangle((0) * dibujo.Width / 4, (0) * dibujo.Height, dibujo.Width / 4, dibujo.Height)), Color.White, 0f, Vector2.Zero, abajo, 0.30f);

                // The weapon and shield offsets are scaled by the ratio of the region height to
                // the sprite height.
                float escala1 = (float)temp2.Height / dibujo.Height;
                float escala2 = (float)temp2.Height / dibujo.Height;

                float escalado = escala1 < escala2 ? escala1 : escala2;

                if (units[x].arma.arma != null)
                {
                    Texture2D temporal1 = units[x].arma.arma;

                    Vector2 preliminar = (units[x].arma.coordenadas.devolverPosicionArma("quieto", 0) * escalado);
                    Vector2 posicionguay = new Vector2((float)temp2.X, (float)temp2.Y);

                    Vector2 posiarma = posicionguay + preliminar;

                    float angulo = units[x].arma.coordenadas.devolverRotacionArma("quieto", 0);

                    if (x < 2)
                    {
                        angulo *= -1;
                        // For mirrored units the angle is negated and the X offset is reflected
                        // across the frame width: the offset becomes frameWidth - offset.
                        posiarma.X += ((dibujo.Width / 4) - (preliminar.X * 2));
                    }



                    Rectangle temp3 = new Rectangle((int)posiarma.X, (int)posiarma.Y, (int)((temporal1.Width / 8) * escalado), (int)(temporal1.Height * escalado));
                    pantalla.Draw(temporal1, temp3, new Rectangle?(new Rectangle(0, 0, (temporal1.Width / 4), temporal1.Height)), Color.White, angulo, new Vector2((temporal1.Width / 8), temporal1.Height), abajo, 0.29f);

                    if (units[x].arma.escudo != null)
                    {
                        Texture2D temporal2 = units[x].arma.escudo;

                        Vector2 precedente = units[x].arma.coordenadas.devolverPosicionEscudo("quieto", 0) * escalado;
                        Vector2 posicionguay2 = new Vector2((float)temp2.X, (float)temp2.Y);

                        Vector2 posiescu = posicionguay2 + precedente;

                        float angulo2 = units[x].arma.coordenadas.devolverRotacionEscudo("quieto", 0);
                        if (x < 2)
                        {
                            angulo2 *= -1;
                            posiescu.X += ((dibujo.Width / 4) - (precedente.X * 2));
                        }

                        Rectangle temp4 = new Rectangle((int)posiescu.X, (int)posiescu.Y, (int)(temporal2.Width * escalado), (int)(temporal2.Height * escalado));


                        pantalla.Draw(temporal2, temp4, new Rectangle?(new Rectangle(0, 0, (temporal2.Width), temporal2.Height)), Color.White, angulo2, new Vector2(temporal2.Width / 2, temporal2.Height / 2), abajo, 0.31f);
                    }
                }
            }
        }
        private turnoResuelto resolver()
        {
            turnoResuelto resultante = new turnoResuelto(cambio1, cambio2, special1, special2, ataque1, defensa1, ataque2, defensa2);
            return resultante;
        }

        private void establecerTiradas(Ejercito aliado, Ejercito enemigo)
        {
            validarLosSpecialFinales(aliado, enemigo);

            ataque1 = clonarTirada(ataqueJugador);
            defensa1 = clonarTirada(defensaJugador);

            ataque2 = clonarTirada(ataqueMaquina);
            defensa2 = clonarTirada(defensaEnemigo);
        }

// se supone que con este string, en arena estableceré la unidad, asin la cambiaré
        private void changeUnit(Unidad temp)
        {
            // cambio1 becomes the prefix plus the unit's name. The other allied slot is first
            // restored from memoria, so at most one of the two differs from the turn start. If
            // both again match the turn-start units, the code goes back to "none".
            System.Text.StringBuilder codigo = new System.Text.StringBuilder();
            int quien = 0;
            if (cambio1.Equals("1+"))
                quien = 1;
            codigo.Append(cambio1);
            codigo.Append(temp.Nombre);
            cambio1 = codigo.ToString();

            if (quien == 0)
                units[1] = memoria[1];
            else
                units[0] = memoria[0];

            units[quien] = temp;

            if (units[0].Equals(memoria[0]) && units[1].Equals(memoria[1]))
                cambio1 = "none";
            }


        /// <summary>
        /// A gold card always counts as support. Shields count in defence when the defensive unit
        /// has the shield perk, swords count in attack when the attacker has the cavalry-charge
        /// perk, and magic counts in discipline when the enemy commander is disciplined.
        /// </summary>
        private bool cartaApoyo(Carta[] acumuladas, Carta carta, string cond)
        {
            bool valida = false;
            switch (cond)
            {
                case "defensa":

                    if (units[1].comprobarPerk("escudado"))
                        valida = (carta.palo == paloCarta.escudos);
                    break; ;

                case "ataque":

                    if (units[0].comprobarPerk("carga de caballeria"))
                        valida = (carta.palo == paloCarta.espadas);
                    break;

                case "disciplina":

                    if (enemigoDisciplina)
                        valida = (carta.palo == paloCarta.magia);
                    break;
            }
            if (valida)
                return true;

            return (carta.palo == paloCarta.oro);
        }

        /// <summary>
        /// After a unit change, a shield card in slot 1 of the defence pile goes back to the hand,
        /// or to the table row if the hand is full, when the new defensive unit lacks the shield
        /// perk.
        /// </summary>
        private void validacionApoyoDefensa()
        {
            Carta[] alrecibir = enManoJugador;
            if (espaciosLibres(enManoJugador) < 1)
                alrecibir = enJuegoJugador;

            Carta[] cartas = defensaJugador;
            for (int y = 0; y < cartas.Length; y++)
            {
                if (cartas[1] != null && cartas[1].palo == paloCarta.escudos)
                {
                    if (!(units[1].comprobarPerk("escudado")))
                    {
                        añadirCarta(alrecibir, cartas[1]);
                        cartas[1] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Attack-side counterpart: a sword card in slot 1 goes back when the new attacking unit
        /// lacks the cavalry-charge perk.
        /// </summary>
        private void validacionApoyoAtaque()
        {
            Carta[] alrecibir = enManoJugador;
            if (espaciosLibres(enManoJugador) < 1)
                alrecibir = enJuegoJugador;

            Carta[] cartas = ataqueJugador;
            for (int y = 0; y < cartas.Length; y++)
            {
                if (cartas[1] != null && cartas[1].palo == paloCarta.espadas)
                {
                    if (!(units[0].comprobarPerk("carga de caballeria")))
                    {
                        añadirCarta(alrecibir, cartas[1]);
                        cartas[1] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new array of the same length; null slots stay null and each card is rebuilt
        /// with new Carta from the original.
        /// </summary>
        private Carta[] clonarTirada(Carta[] cartas)
        {
            Carta[] temp = new Carta[cartas.Length];

            for (int x = 0; x < cartas.Length; x++)
            {
                if (cartas[x] == null)
                    temp[x] = null;
                else
                    temp[x] = new Carta(cartas[x]);
            }
            return temp;
        }

        private void validarLosSpecialFinales(Ejercito aliado, Ejercito enemigo)
        {
            // Each result tries the commander first, then the units, and stops at the first answer
            // other than "none"; the numbers passed are the position codes ValidarSpecialTexto
            // receives.
            special1 = Especiales.ValidarSpecialTexto(enEspecialJugador, -1, aliado.Comandante.Perks);
            if (special1.Equals("none"))
                special1 = Especiales.ValidarSpecialTexto(enEspecialJugador, 0, units[0].Perks);
            if (special1.Equals("none"))
                special1 = Especiales.ValidarSpecialTexto(enEspecialJugador, 1, units[1].Perks);
            special2 = Especiales.ValidarSpecialTexto(enEspecialJugador, 5, enemigo.Comandante.Perks);
            if (special2.Equals("none"))
                special2 = Especiales.ValidarSpecialTexto(enEspecialJugador, 2, units[2].Perks);
            if (special2.Equals("none"))
                special2 = Especiales.ValidarSpecialTexto(enEspecialJugador, 3, units[3].Perks);
        }

        /// <summary>
        /// The enemy plays its first table card as attack and its second as defence.
        /// </summary>
        private void IAEnemiga()
        {
            ataqueMaquina[0] = enJuegoEnemigo[0];
            enManoEnemigo[0] = null;
            defensaEnemigo[0] = enJuegoEnemigo[1];
            enManoEnemigo[1] = null;
        }
    }
}
