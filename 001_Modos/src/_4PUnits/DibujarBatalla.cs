/*
 * Animates and draws one round of a battle between four units, two per side, for a gamepad player.
 * Update is called once a frame with both armies and the resolved turn. It builds queues of
 * command strings (unit swaps, then specials, then two exchanges of blows) and plays them one at a
 * time. Each command is a small state machine stepped by conatdorInterno and timed by
 * temporizadorAlpha, and Update returns true once the round has played out. Figure state sits in
 * jagged arrays indexed by slot and figure, rebuilt when a slot takes a new unit, and Dibujar
 * draws from them. X fast-forwards the current command and B resolves all that is left.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Modos._4PUnits
{
    /// <summary>
    /// Slots run left to right as 0 our attacker, 1 our defender, 2 their defender and 3 their
    /// attacker. Slots 0 and 1 are the left side, drawn mirrored and advancing with growing X,
    /// while 2 and 3 advance with falling X, which is why so many methods branch on slot &gt; 1.
    /// </summary>
    class DibujarBatalla
    {
//que dibujar

    private bool[] dibujarEspecial = new bool[4];//solo en 4P
    /// <summary>
    /// Number of textures in the playing special's sequence, and the step counter that
    /// realizarSpecial moves on about twelve times a second; the special ends once the counter
    /// passes the maximum.
    /// </summary>
    private int frameSpecialsMax;//4p
    private int frameSpecials;//4p

    /// <summary>
    /// Lookup of special definitions by name, read by both the animated and the instant special
    /// paths.
    /// </summary>
    private ListarSpecial Especiales;
        private SpriteFont font;

        /// <summary>
        /// The round's two exchanges as "type|attackerSlot|targetSlot" strings, for example
        /// "atac|0|2"; rebuilt by asignarAccionesreales whenever the slot units may have changed.
        /// </summary>
        string[] acciones;
        /// <summary>
        /// Swap commands "cambio|slot|unitName", played before anything else; null when the round
        /// has none.
        /// </summary>
        string[] cambios;//4p
        /// <summary>
        /// Special commands "special|name+slot", played after the swaps and before the exchanges;
        /// null when there are none.
        /// </summary>
        string[] especiales;//4p

        /// <summary>
        /// Index of the playing command within whichever list is active (cambios, then especiales,
        /// then acciones); set back to 0 each time play moves to another list.
        /// </summary>
        int cuentaAcciones;

        /// <summary>
        /// Battle power of each side as the armies report it this frame.
        /// </summary>
        int BPbuenos, BPBadguys;
        /// <summary>
        /// Shown battle power, stepped one point per Update toward the real value so the number
        /// counts up or down on screen; snapped to the real value when a round opens.
        /// </summary>
        int realBPbuenos, realBPBadguys;

        /// <summary>
        /// Figures the attacking and the counterattacking side fell in the current exchange. -1
        /// means not yet computed, so matarcosas is asked only once per exchange; both return to -1
        /// when the soul effect ends.
        /// </summary>
        int bajasata;
        int bajasdef;

        /// <summary>
        /// Base X of each slot's front figure; also the left edge of the special frame over that
        /// slot and the line that charges and arrows aim for.
        /// </summary>
        int[] posicionesIniciales = { 225, 440, 675, 905 };
        /// <summary>
        /// Y of the first row of every formation; each further row sits 20 px lower.
        /// </summary>
        int posicionAlta = 440;

//Dibujos previos

        Vector2 posicionBattlepowerElrich;
        Vector2 posicionBattlePowerMalos;

        Vector2 posicionCartasElrich;
        Vector2 posicionCartasMalos;

        Vector2 posicionMuertosElrich;
        Vector2 posicionMuertosMalos;

        Vector2 numeroElrich;
        Vector2 numeroMalos;

        /// <summary>
        /// Units shown in the four slots, refreshed from the armies at the start of each Update and
        /// replaced in place by cambioRapido.
        /// </summary>
        Unidad[] enPantalla;

//Las imagenes
        Texture2D alma;
        /// <summary>
        /// Battle power panel textures, taken from items[1] and items[2]; items[0] is the soul
        /// sprite.
        /// </summary>
        Texture2D BPelrich;
        Texture2D BPmalo;
        /// <summary>
        /// Texture of the playing special, drawn over each highlighted slot; null when no special
        /// is playing.
        /// </summary>
        Texture2D frameSpecial;//solo en la 4p

        PlayerIndex control;
        /// <summary>
        /// Pad state from the previous Update, so botons reports a button only on the frame it goes
        /// down.
        /// </summary>
        GamePadState previo;


        //animacion

        //Variables privadas

        private double[][] contadorPrivado = new double[4][];
        /// <summary>
        /// Random speed per figure, 0 to 9, added to animation rate, marching, return speed and
        /// arrow speed so a formation does not move in lockstep.
        /// </summary>
        private int[][] cadencia = new int[4][];
        private int[][] frameactual = new int[4][];
        private Vector2[][] posiciones = new Vector2[4][];
        /// <summary>
        /// Home position of each figure; volver, aproximar and MegaVolver bring figures back here.
        /// </summary>
        private Vector2[][] posicionesIni = new Vector2[4][];
        /// <summary>
        /// Current position of each figure's arrow, copied from the figure when a volley starts.
        /// </summary>
        private Vector2[][] posicionesTiros = new Vector2[4][];
        /// <summary>
        /// X at which each arrow stops climbing and starts to fall.
        /// </summary>
        private int[][] vertices = new int[4][];
        /// <summary>
        /// Y each arrow climbs toward before its turn; zero when no arrow is flying.
        /// </summary>
        private int[][] inercia = new int[4][];
        /// <summary>
        /// Slowdown per arrow, grown by one each flight step up to 30 and taken off the horizontal
        /// speed.
        /// </summary>
        private int[][] inerciaReal = new int[4][];


        /// <summary>
        /// A figure shown as dying; repoblar and refuerzos bring it back.
        /// </summary>
        private bool[][] muerto = new bool[4][];
        /// <summary>
        /// A figure beyond the unit's troop count: not drawn, not moved and not counted as
        /// standing.
        /// </summary>
        private bool[][] inexistente = new bool[4][];
        private bool[][] dibujaProyectiles = new bool[4][];

        /// <summary>
        /// Animation name per figure ("quieto", "moverse", "atacar", "defender", "morir"), passed
        /// to devuelveDibu and the weapon offset tables. Animar resets it every frame to "quieto"
        /// or "morir", and the sequence methods called after it override that.
        /// </summary>
        private string[][] animacion = new string[4][];

        /// <summary>
        /// The playing command split on '|': its type first, then its arguments.
        /// </summary>
        private string[] comandos;
        /// <summary>
        /// Phase of the playing command's state machine; each sequence method moves it on, and
        /// Update sets it back to 0 when a command ends.
        /// </summary>
        private int conatdorInterno;
        private int contadorAlmas;
        /// <summary>
        /// Figures felled so far in the current exchange, which the matar overloads compare with
        /// the target count; cleared between the two halves of a counter and when a command ends.
        /// </summary>
        private int muertes;
        /// <summary>
        /// Milliseconds spent in the current phase; the sequences compare it with fixed marks such
        /// as 600, 900, 1600 and 300.
        /// </summary>
        private double temporizadorAlpha;
        /// <summary>
        /// Milliseconds since souls were released; past 2000 the soul effect stops.
        /// </summary>
        private double temporizadorAlmas;


        //random

        System.Random azar = new System.Random();

        /// <summary>
        /// Start points of rising souls, one per revived figure; 72 entries, filled again from
        /// index 0 after each effect ends.
        /// </summary>
        Vector2[] almas = new Vector2[72];
        /// <summary>
        /// Per slot, whether refuerzos has already revived that slot's figures and is now walking
        /// them home.
        /// </summary>
        bool[] concreteUnitsReinforcemente = new bool[4];
        /// <summary>
        /// Flipped by every intercambiarOstias call, so the shoving movement happens on alternate
        /// calls only.
        /// </summary>
        bool ralentizarAvance;
        /// <summary>
        /// Set once repoblar has run for this round, so the next Updates wait for everyone to walk
        /// home before the first command starts.
        /// </summary>
        bool resucitado;

        /// <summary>
        /// Per slot: nobody standing and reinforcements pending. comprobarTropasPantalla sets and
        /// clears it.
        /// </summary>
        bool[] agotado = new bool[4];
        /// <summary>
        /// While set, souls are drawn and the 2000 ms soul timer runs.
        /// </summary>
        bool lanzarAlmas;

        /// <summary>
        /// Set when the first arrow of a volley lands, so the volley's losses are dealt once;
        /// cleared in the following arrow phase.
        /// </summary>
        bool asesinarFlechas;

        /// <summary>
        /// Set by the B skip; the next Update clears the round state and returns true.
        /// </summary>
        bool getOut;//salida rapida y que no pete xD

        /// <summary>
        /// True while the command queue is playing; false during the walk home that opens each
        /// round.
        /// </summary>
        public bool iniciar;
        //cosas publicas *****************

        public DibujarBatalla(Unidad[] liza, int random, PlayerIndex mando, Texture2D[] items, SpriteFont battle, ListarSpecial especiales)
        {
            // liza holds the four slot units in slot order and sizes every per-figure array;
            // items[0..2] are the soul sprite and the two battle power panels.
            Especiales = especiales;

            // -1 marks that no exchange losses have been computed yet.
            bajasata = -1;
            bajasdef = -1;//reset

            font = battle;

            posicionBattlepowerElrich = new Vector2(160, 78);
            posicionBattlePowerMalos = new Vector2(764, 78);
            numeroElrich = new Vector2(300, 140);
            numeroMalos = new Vector2(860, 140);
            BPelrich = items[1];
            BPmalo = items[2];

            control = mando;
            // Reading the pad now keeps a button already held when the battle opens from counting
            // as a fresh press.
            previo = GamePad.GetState(control);

            alma = items[0];

            // Seeded from the random argument; every random choice in the battle draws from this
            // generator.
            azar = new System.Random(random);

            enPantalla = liza;

            acciones = null;

            iniciar = false;
            resucitado = false;
            cuentaAcciones = 0;

            //Bucle animacion
            for (int i = 0; i < 4; i++)
            {
                // Each slot gets one entry per figure of its formation (numeroFormacion), so a
                // single figure index reaches its position, animation and state.
                contadorPrivado[i] = new double[liza[i].numeroFormacion];
                posiciones[i] = new Vector2[liza[i].numeroFormacion];
                posicionesIni[i] = new Vector2[liza[i].numeroFormacion];
                animacion[i] = new string[liza[i].numeroFormacion];
                cadencia[i] = new int[liza[i].numeroFormacion];
                frameactual[i] = new int[liza[i].numeroFormacion];
                muerto[i] = new bool[liza[i].numeroFormacion];
                inexistente[i] = new bool[liza[i].numeroFormacion];
                dibujaProyectiles[i] = new bool[liza[i].numeroFormacion];
                posicionesTiros[i] = new Vector2[liza[i].numeroFormacion];

                vertices[i] = new int[liza[i].numeroFormacion];
                inercia[i] = new int[liza[i].numeroFormacion];
                inerciaReal[i] = new int[liza[i].numeroFormacion];

                asignaPosiciones(i);

            }//Inicializacion de las variables dinámicas

            for (int i = 0; i < cadencia.Length; i++)
            {
                // Next(10) yields 0 to 9.
                for (int j = 0; j < cadencia[i].Length; j++)
                    cadencia[i][j] = azar.Next(10);
            }//damos un deleite

            for (int i = 0; i < animacion.Length; i++)
            {
                for (int j = 0; j < animacion[i].Length; j++)
                {
                    animacion[i][j] = "quieto";

                }
            }//un cierto estado el principio

            for (int i = 0; i < posiciones.Length; i++)
            {
                for (int p = 0; p < posiciones[i].Length; p++)
                {

                    //posicionesIniciales
                    int modificador = 0;
                    // Figures fill columns of six rows, each next figure 10 px further out, plus
                    // an extra 10 px after each full column. For p = 7 in slot 3: modificador = 70
                    // + 10 = 80 and fila = 1, so (985, 460); in slot 0 the offset is negated,
                    // giving (145, 460).
                    modificador = p * 10;
                    int fila = p;
                    if (p > 5)
                    {
                        modificador += 10;
                        fila -= 6;
                    }
                    if (p > 11)
                    {
                        modificador += 10;
                        fila -= 6;
                    }

                    int modificadorInicial = fila * 20;

                    // Left-side formations extend leftward, away from the centre.
                    if (i < 2)
                        modificador *= -1;

                    posiciones[i][p] = new Vector2(posicionesIniciales[i] + modificador, posicionAlta + modificadorInicial);

                }
            }//posiciones de cada soldado

            for (int i = 0; i < posicionesIni.Length; i++)
            {
                for (int p = 0; p < posicionesIni[i].Length; p++)
                {
                    // Home positions are copied from the laid-out formation; later movement
                    // changes only posiciones.
                    posicionesIni[i][p] = new Vector2(posiciones[i][p].X, posiciones[i][p].Y);
                }
            }//posiciones iniciales de cada soldado
        }

        /// <summary>
        /// Steps the round by one frame and returns true when it has ended. aliado and enemigo go
        /// on by reference to the swap and special steps, which set their slot units;
        /// comandosOrdenes supplies the round's swaps and specials.
        /// </summary>
        public bool Update(GameTime time, ref Ejercito aliado, ref Ejercito enemigo, turnoResuelto comandosOrdenes)
        {
            BPBadguys = enemigo.BP;
            BPbuenos = aliado.BP;

            // One point per frame: if the real value drops from 120 to 100, the display gets there
            // 20 frames later.
            if (realBPBadguys > BPBadguys)
                realBPBadguys--;

            else if (realBPBadguys < BPBadguys)
                realBPBadguys++;

            if (realBPbuenos > BPbuenos)
                realBPbuenos--;

            else if (realBPbuenos < BPbuenos)
                realBPbuenos++;

            // Slot order is fixed here; the other side's defender comes before its attacker, so
            // index 3 is the far right.
            enPantalla = new Unidad[4] { aliado.atacante, aliado.defensor, enemigo.defensor, enemigo.atacante };

            bool[] presses = botons();

            // Stored after botons so the next frame compares against this one.
            previo = GamePad.GetState(control);


            // The frame after a B press: everything was resolved last frame, so the round ends
            // here.
            if (getOut)
            {
                getOut = false;
                iniciar = false;
                resucitado = false;
                cuentaAcciones = 0;
                return true;
            }

            // Souls fly for 2000 ms. When the effect ends, the loss counts return to -1 so the
            // next sequence asks for them again, the soul counter restarts at 0 and the start
            // points are cleared.
            if (lanzarAlmas)
            {
                temporizadorAlmas += time.ElapsedGameTime.TotalMilliseconds;
                if (temporizadorAlmas > 2000)
                {

                    bajasata = -1;
                    bajasdef = -1;//reset

                    contadorAlmas = 0;
                    temporizadorAlmas = 0;
                    lanzarAlmas = false;
                    almas = new Vector2[72];//ahora si a borrar

                }
            }


            // Runs before the sequences so their animation choices this frame override the idle
            // and dying defaults Animar leaves.
            Animar(time);





            // The B press resolves all remaining commands at once, snaps everyone home and clears
            // any flying arrows. It returns false here; the next frame returns true via getOut.
            // Before the commands play, this round's lists are built first, so the skip resolves them.
            if (presses[3])//hay que tener cuidado con los movimientos
            {
                if (!iniciar)
                {
                    asignarAcciones(comandosOrdenes);
                    asignarAccionesreales(ref aliado, ref enemigo);
                }
                megaMatar(ref aliado, ref enemigo, comandosOrdenes);
                MegaVolver();
                Animar(time);
                // Arrows go back to their shooters' homes and stop drawing.
                for (int i = 0; i < posicionesTiros.Length; i++)
                {
                    for (int a = 0; a < posicionesTiros[i].Length; a++)
                    {
                        posicionesTiros[i][a] = posicionesIni[i][a];
                        dibujaProyectiles[i][a] = false;
                    }
                }
                getOut = true;
                return false;
            }

            if (iniciar)
            {

                // Swaps play first. After the last one the exchanges are rebuilt from the new
                // units, and the first special (or, with none, the first exchange) is loaded.
                // Returning false hands the next list a fresh frame.
                if (cambios != null)
                {
                    if (acabarSecuencia(time, presses[1], ref aliado, ref enemigo, comandosOrdenes))//el bird... hunks
                    {
                        temporizadorAlpha = 0;
                        conatdorInterno = 0;
                        muertes = 0;
                        cuentaAcciones++;
                        // Past the last swap: with two swaps, cuentaAcciones has reached 2.
                        if (cuentaAcciones > cambios.Length - 1)
                        {
                            //reasignar las batallas
                            asignarAccionesreales(ref aliado, ref enemigo);
                            if (especiales == null)
                                ejecutarOrden(acciones[0]);
                            else
                                ejecutarOrden(especiales[0]);
                            cambios = null;
                            cuentaAcciones = 0;
                            return false;
                        }

                        ejecutarOrden(cambios[cuentaAcciones]);
                    }

                }//hacer cambios de ejércitos

                else if (especiales != null)
                {
                    // Specials play in order. After the last, the exchanges are rebuilt from the
                    // units now in the slots and the first one is loaded.
                    if (acabarSecuencia(time, presses[1], ref aliado, ref enemigo, comandosOrdenes))//el bird... hunks
                    {
                        temporizadorAlpha = 0;
                        conatdorInterno = 0;
                        muertes = 0;
                        cuentaAcciones++;
                        if (cuentaAcciones > especiales.Length - 1)
                        {
                            //reasignar las batallas
                            asignarAccionesreales(ref aliado, ref enemigo);
                            ejecutarOrden(acciones[0]);
                            especiales = null;
                            cuentaAcciones = 0;
                            return false;
                        }
                        ejecutarOrden(especiales[cuentaAcciones]);
                    }

                }//Aquí hacemos los specials en secuencia


                // The regular action list, once no swap or special is left to play. The round ends
                // after its last entry.
                else if (acabarSecuencia(time, presses[1], ref aliado, ref enemigo, comandosOrdenes))//el bird... hunks
                {
                    temporizadorAlpha = 0;
                    conatdorInterno = 0;
                    muertes = 0;
                    cuentaAcciones++;
                    if (cuentaAcciones > acciones.Length - 1)
                    {
                        //reasignar las batallas

                        iniciar = false;
                        resucitado = false;
                        cuentaAcciones = 0;
                        return true;
                    }

                    ejecutarOrden(acciones[cuentaAcciones]);
                }//Ejecutamos los eventos de 1 en 1



            }

            else
            {

                // Second stage of the opening: figures walk home with volver. Only when all have
                // arrived is the action list built and the first command of the first non-empty
                // list loaded.
                if (resucitado)
                {
                    if (volver())
                    {

                        if (cambios != null)
                        {
                            // cuentaAcciones is 0 here, so this loads the first swap.
                            asignarAccionesreales(ref aliado, ref enemigo);//reasignamos los turnos
                            ejecutarOrden(cambios[cuentaAcciones]);
                            iniciar = true;

                        }
                        else if (especiales != null)
                        {
                            asignarAccionesreales(ref aliado, ref enemigo);//reasignamos los turnos
                            ejecutarOrden(especiales[cuentaAcciones]);
                            iniciar = true;
                        }
                        else
                        {

                            asignarAccionesreales(ref aliado, ref enemigo);//reasignamos los turnos
                            ejecutarOrden(acciones[cuentaAcciones]);
                            iniciar = true;
                        }
                    }

                }//una vez se vuelven, lanzamos la ordens
                else
                {
                    // First frame of a round: the battle power display jumps to the real values,
                    // the queues are built and dead figures are revived off screen, which starts
                    // the walk home.
                    realBPBadguys = BPBadguys;
                    realBPbuenos = BPbuenos;
                    cambios = null;//por si acaso queda la secuencias anterior
                    asignarAcciones(comandosOrdenes);
                    repoblar();
                    resucitado = true;
                }//y por lo tanto, comenzamos por volver

            }

            return false;
        }

        /// <summary>
        /// Draws the battle power panels and numbers, every existing figure with its weapon and
        /// shield, rising souls, flying arrows and any special frame. Layer depths go to
        /// SpriteBatch; how they order sprites depends on the sort mode the caller began the batch
        /// with.
        /// </summary>
        public void Dibujar(SpriteBatch pantalla, InterfaceCartas barajas)
        {
            // Panels at depth 0.02 and their numbers at 0.03.
            pantalla.Draw(BPelrich, posicionBattlepowerElrich, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.02f);
            pantalla.Draw(BPmalo, posicionBattlePowerMalos, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.02f);

            pantalla.DrawString(font, realBPbuenos.ToString(), numeroElrich, Color.White,
            0, Vector2.Zero, 1, SpriteEffects.None, 0.03f);

            pantalla.DrawString(font, realBPBadguys.ToString(), numeroMalos, Color.White,
            0, Vector2.Zero, 1, SpriteEffects.None, 0.03f);
            //textos

            //Dibujamos los soldados en si
            for (int i = 0; i < contadorPrivado.Length; i++)
            {
                // Left slots are mirrored so both sides face the centre.
                SpriteEffects efect = SpriteEffects.FlipHorizontally;
                if (i > 1)
                    efect = SpriteEffects.None;

                for (int j = 0; j < contadorPrivado[i].Length; j++)
                {
                    if (!inexistente[i][j])
                    {
                        // Sprite sheets hold four frames side by side, and the frame index picks
                        // one quarter. Depth is the feet line over 100000, so lower-standing
                        // figures get a larger depth: a 64 px sprite at Y 460 gets 0.00524.
                        Texture2D basis = enPantalla[i].devuelveDibu(animacion[i][j]);
                        int anchura = basis.Width / 4;
                        int altura = basis.Height;
                        pantalla.Draw(basis, new Rectangle((int)posiciones[i][j].X, (int)posiciones[i][j].Y, anchura, altura),
                            new Rectangle(frameactual[i][j] * anchura, 0, anchura, altura), Color.White, 0, Vector2.Zero, efect, 
                            (posiciones[i][j].Y + altura) / 100000);

                        if (enPantalla[i].arma.arma != null)
                        {
                            Texture2D weapon = enPantalla[i].arma.arma;
                            int frame = 0;
                            // The weapon holds frame 0 except while the figure attacks, when it
                            // follows the body's frame.
                            if (animacion[i][j].Equals("atacar"))
                                frame = frameactual[i][j];

                            // Rotation pivot at the bottom centre of one weapon frame.
                            Vector2 eje = new Vector2(weapon.Width / 4 / 2, weapon.Height);//calculamos el eje de giro de la pija

                            Vector2 coordenadas = enPantalla[i].arma.coordenadas.devolverPosicionArma(animacion[i][j], frameactual[i][j]);//Modificador del Sprite
                            Vector2 destino = posiciones[i][j] + coordenadas;//destino en la pantalla

                            float rotacion = enPantalla[i].arma.coordenadas.devolverRotacionArma(animacion[i][j], frameactual[i][j]);//angulo de rotacion

                            // Offset tables are written for the right side. For mirrored slots the
                            // angle is negated and the offset is measured from the sprite's other
                            // edge, X = pos + anchura - offset, so with anchura 64 and offset 20
                            // the weapon sits at pos + 44.
                            if (i < 2)
                            {
                                rotacion *= -1;
                                destino.X += anchura - coordenadas.X*2;
                            }

                            // The weapon's depth is 0.00001 below the body's, and the shield's is
                            // 0.00001 above it.
                            pantalla.Draw(weapon, new Rectangle((int)destino.X, (int)destino.Y, weapon.Width / 4, weapon.Height), new Rectangle(frame * weapon.Width / 4, 0, weapon.Width / 4, weapon.Height), Color.White, rotacion, eje, efect, (posiciones[i][j].Y + altura) / 100000 - 0.00001f);

                            if (enPantalla[i].arma.escudo != null)
                            {
                                Texture2D shield = enPantalla[i].arma.escudo;
                                // The shield turns about its centre and is a single frame, drawn
                                // whole.
                                Vector2 eje2 = new Vector2(shield.Width / 2, shield.Height/2);//calculamos el eje de giro de la pija

                                Vector2 coordenadas2 = enPantalla[i].arma.coordenadas.devolverPosicionEscudo(animacion[i][j], frameactual[i][j]);//Modificador del Sprite
                                Vector2 destino2 = posiciones[i][j] + coordenadas2;//destino en la pantalla

                                float rotacion2 = enPantalla[i].arma.coordenadas.devolverRotacionEscudo(animacion[i][j], frameactual[i][j]);
                                //angulo de rotacion
                                if (i < 2)
                                {
                                    rotacion2 *= -1;
                                    destino2.X += anchura - coordenadas2.X*2;
                                }

                                pantalla.Draw(shield, new Rectangle((int)destino2.X, (int)destino2.Y, shield.Width, shield.Height), null, Color.White, rotacion2, eje2, efect, (posiciones[i][j].Y + altura) / 100000 + 0.00001f);
                            }//Solo dibujamos el escudo, si tenemos uno.
                        }//si tenemos un arma

                    }
                }
            }
            //aquí voy a dibujar las almas


            if (lanzarAlmas)
            {
                // All 72 entries are drawn, with the sprite frame taken from slot 0's first
                // figure.
                for (int i = 0; i < 72; i++)
                {
                    int anchura = alma.Width / 4;
                    int altura = alma.Height;

                    // Souls move while being drawn: each draw shifts X by -5 to 4 and raises them
                    // 5 to 19 px, so their speed follows the draw rate.
                    almas[i].X += azar.Next(-5, 5);
                    almas[i].Y -= azar.Next(5, 20);

                    pantalla.Draw(alma, almas[i], new Rectangle(frameactual[0][0] * anchura, 0, anchura, altura),
                        Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.005f);
                }
            }//Lanzamos almas
             //Dibujamos las flechas

            for (int i = 0; i < posicionesTiros.Length; i++)
            {
                SpriteEffects efect = SpriteEffects.FlipHorizontally;
                if (i > 1)
                    efect = SpriteEffects.None;

                for (int j = 0; j < posicionesTiros[i].Length; j++)
                {
                    if (dibujaProyectiles[i][j])
                    {
                        // Arrows aim at their apex point (vertice, inercia) until they pass it.
                        // After that they aim 80 px beyond the first figure of slot 0 (right-side
                        // shooters) or slot 3 (left-side), which sets the tilt while falling.
                        Vector2 delante = default(Vector2);
                        if (i > 1)
                        {
                            if (posicionesTiros[i][j].X > vertices[i][j])
                                delante = new Vector2(vertices[i][j], inercia[i][j]);
                            else
                                delante = new Vector2(posiciones[0][0].X - 80, posiciones[0][0].Y + 60);
                        }
                        else
                        {
                            if (posicionesTiros[i][j].X < vertices[i][j])
                                delante = new Vector2(vertices[i][j], inercia[i][j]);
                            else
                                delante = new Vector2(posiciones[3][0].X + 80, posiciones[3][0].Y + 60);

                        }
                        // Atan2(dx, -dy) gives 0 for an arrow heading straight up and π/2 for one
                        // heading right, so the arrow texture is taken as pointing up.
                        Vector2 deltaXY = delante - posicionesTiros[i][j];

                        //Magia
                        float toRotation = (float)Math.Atan2(deltaXY.X, -deltaXY.Y);


                        Texture2D basis2 = enPantalla[i].devuelveDibu("proyectil");
                        int anchura2 = basis2.Width;
                        int altura2 = basis2.Height;

                        // Arrows are drawn at 1.5 times their size, at depth (Y + height)/1000.
                        pantalla.Draw(basis2, new Rectangle((int)posicionesTiros[i][j].X, (int)posicionesTiros[i][j].Y,
                            (int)(anchura2 * 1.5f), (int)(altura2 * 1.5f)),
                            new Rectangle(0, 0, anchura2, altura2), Color.White, toRotation, Vector2.Zero, efect, (posicionesTiros[i][j].Y + altura2) / 1000);
                    }
                }
            }//Dibujamos los proyectiles

            if(dibujarEspecial!=null)
            {
                for (int i = 0; i < dibujarEspecial.Length; i++)
                {
                    // Each highlighted slot gets the special texture stretched over a 225 by 600
                    // box starting at its base X.
                    if(dibujarEspecial[i]&&frameSpecial!=null)
                    pantalla.Draw(frameSpecial, new Rectangle(posicionesIniciales[i],0,225,600), null, Color.White,
                    0, Vector2.Zero, SpriteEffects.None, 0.05f);
                }
            }
        }//*************************
        /// <summary>
        /// Moves each figure's four-frame cycle on by elapsed time, then resets every animation
        /// name to "quieto" or "morir" from muerto. Sequence methods called after it this frame
        /// overwrite those defaults.
        /// </summary>
        void Animar(GameTime time)
        {

            for (int i = 0; i < contadorPrivado.Length; i++)
            {
                for (int j = 0; j < contadorPrivado[i].Length; j++)
                {
                    // A dying figure stops on its last frame, 3, and stays down.
                    if (animacion[i][j].Equals("morir") && frameactual[i][j] == 3)
                    { }
                    else
                    {
                        contadorPrivado[i][j] += time.ElapsedGameTime.TotalMilliseconds;
                        // Frame time is 1000/FPS ms in integer division. Cadencia 4 gives FPS 9
                        // and a new frame after 111 ms; an idle figure halves FPS to 4 and changes
                        // every 250 ms.
                        int FPS = 5 + cadencia[i][j];
                        if (animacion[i][j] == "quieto")
                            FPS /= 2;

                        if (contadorPrivado[i][j] > 1000 / FPS)
                        {
                            contadorPrivado[i][j] = 0;
                            frameactual[i][j]++;

                            frameactual[i][j] = frameactual[i][j] % 4;
                        }
                    }
                }
            }



            for (int i = 0; i < cadencia.Length; i++)
            {
                for (int j = 0; j < cadencia[i].Length; j++)
                {
                    if (!muerto[i][j])
                        animacion[i][j] = "quieto";
                    else animacion[i][j] = "morir";

                }
            }






        }//animaciones de los soldados hijoputa

        //Funciones chungas*********************** 3º de batalla



        void ejecutarOrden(string orden)
        {
            // Splits a command such as "atac|0|2" into comandos for acabarSecuencia to read.
            comandos = orden.Split('|');
        }//Simplemente le metes el string del turno actual y ejecuta la orden

        /// <summary>
        /// Plays one frame of the current command and returns true when it has finished. With x
        /// (the X button) down, the command's losses, swap or special apply at once and everyone
        /// snaps home. comandos[1] and [2] are attacker and target slot, except for swaps (slot,
        /// unit name) and specials (name+slot).
        /// </summary>
        bool acabarSecuencia(GameTime time, bool x, ref Ejercito aliado, ref Ejercito enemigo, turnoResuelto resolucion)//la función básica
        {
            if (x)
            {
                // Counters deal both halves: the target first, then muertes is cleared and the
                // attacker takes the counter's losses.
                switch (comandos[0])
                {
                    case "atac":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        break;
                    case "catac":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        muertes = 0;
                        matar(int.Parse(comandos[1]), matarcosas(int.Parse(comandos[2]), int.Parse(comandos[1]),resolucion));
                        break;
                    case "dcatac":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        muertes = 0;
                        matar(int.Parse(comandos[1]), matarcosas(int.Parse(comandos[2]), int.Parse(comandos[1]),resolucion));
                        break;
                    case "dist":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        break;
                    case "dir":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        break;
                    case "cambio":
                        cambioRapido(ref aliado, ref enemigo, int.Parse(comandos[1]), comandos[2]);
                        break;
                    case "special":
                        realizarSpecialRapido(comandos[1],ref aliado,ref enemigo);
                        break;
                }
                // Cleared so the next command counts its deaths from zero.
                muertes = 0;
                MegaVolver();
                return true;
            }//Ejecutamos el turno rapidamente
            else
            {

                switch (comandos[0])
                {
                    case "atac":
                        return atacar(int.Parse(comandos[1]), int.Parse(comandos[2]),time,resolucion);
                    case "catac":
                        return contrAtacar(int.Parse(comandos[1]), int.Parse(comandos[2]),time,resolucion);
                    case "dcatac":
                        return contrAtacarBOOM(int.Parse(comandos[1]), int.Parse(comandos[2]), time, resolucion);
                    case "dist":
                        return lluviaFlechas(int.Parse(comandos[1]), int.Parse(comandos[2]), time,resolucion);
                    case "dir":
                        return directo(int.Parse(comandos[1]), int.Parse(comandos[2]), time,resolucion);
                    case "cambio":
                        return cambioLento(ref aliado, ref enemigo, int.Parse(comandos[1]), comandos[2]);
                    case "special":
                        return realizarSpecial(comandos[1], ref aliado, ref enemigo,time);
                }
                // An unknown command type ends at once.
                return true;
            }//Ejecutamos el turno mediante secuencias largas

        }//Esta función es la creme
        /// <summary>
        /// Melee exchange in phases: 0 charges once any reinforcements are in, 1 brawls for 1600 ms
        /// while the target loses figures, 2 and above walk home. Returns true at the end of the
        /// walk, or at once when either unit has no troops.
        /// </summary>
        bool atacar(int atacante, int defensor, GameTime time, turnoResuelto resolucion)//1-secuencia básica
        {
            // Losses are asked for once per exchange; the -1 guard keeps later frames from asking
            // again.
            if (bajasata < 0)
                bajasata = matarcosas(atacante, defensor, resolucion);

            // A unit with no troops left has nothing to draw, so the sequence is skipped.
            if (enPantalla[atacante].cantidad < 1 || enPantalla[defensor].cantidad < 1)
                return true;

            else if (conatdorInterno == 0)
            {
                // Waits while a side with nobody standing brings in reinforcements.
                if (!comprobarTropasPantalla(atacante, defensor))
                    return false;
                else
                {
                    cargar(atacante, defensor);
                    return false;
                }
            }//primero cargan
            else if (conatdorInterno == 1)
            {
                // With one side wiped out the brawl is cut short: the phase moves on after this
                // frame.
                if (UnidadesEnPie(atacante) == 0 || UnidadesEnPie(defensor) == 0)
                    conatdorInterno++;
                // Deaths trickle in during the first 1500 ms, and any still owed are dealt after
                // that.
                matar(defensor, (int)temporizadorAlpha, bajasata);
                bool medioTiempo = (temporizadorAlpha > 900);

                intercambiarOstias(atacante, defensor, medioTiempo);
                temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;

                // The push-back weakens after 900 ms; past 1600 ms the brawl ends and the death
                // counter restarts for the next step.
                if (temporizadorAlpha > 1600)
                {
                    muertes = 0;
                    conatdorInterno++;
                }

                return false;
            }//luego se estan ostiando un rato
            else if (conatdorInterno > 1)
            {

                return volver();
            }
            else return false;//y luego vuelven
        }
        /// <summary>
        /// Melee followed by a counter. Phases 0 and 1 match atacar; phase 2 is a second 1600 ms
        /// brawl in which the target strikes back and the attacker loses bajasdef figures; then
        /// everyone walks home.
        /// </summary>
        bool contrAtacar(int atacante, int defensor, GameTime time, turnoResuelto resolucion)//2-secuencia contraataque
        {
            if (bajasata < 0)
                bajasata = matarcosas(atacante, defensor, resolucion);

            if (bajasdef < 0)
                bajasdef = matarcosas(defensor, atacante, resolucion);

            if (enPantalla[atacante].cantidad < 1 || enPantalla[defensor].cantidad < 1)
                return true;

            else if (conatdorInterno == 0)
            {
                if (!comprobarTropasPantalla(atacante, defensor))
                    return false;
                else
                {
                    cargar(atacante, defensor);
                    return false;
                }
            }//primero cargan
            else
            {
                if (conatdorInterno == 1)
                {
                    if (temporizadorAlpha <= 1600)
                    {
                        matar(defensor, (int)temporizadorAlpha, bajasata);
                        bool medioTiempo = (temporizadorAlpha > 900);
                        intercambiarOstias(atacante, defensor, medioTiempo);
                        temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;
                    }



                    // After 1600 ms the counter starts only once both sides have figures up again.
                    // Until then the attacker's standing figures step 1 px toward smaller X each
                    // frame while reinforcements come in.
                    if (temporizadorAlpha > 1600)
                    {
                        if (comprobarTropasPantalla(atacante, defensor))
                        {
                            muertes = 0;
                            temporizadorAlpha = 0;
                            conatdorInterno++;
                        }//todos muertos
                        else
                        {
                            for (int i = 0; i < posiciones[atacante].Length; i++)
                            {
                                if (!muerto[atacante][i] && !inexistente[atacante][i])
                                {
                                    posiciones[atacante][i].X -= 1;
                                    animacion[atacante][i] = "moverse";
                                }

                            }
                        }//solo se caen los nuevos que entran
                    }


                    return false;
                }//luego se estan ostiando un rato, activamos el contraAtaque, para no  joder el movimiento a los vivos
                else if (conatdorInterno == 2)
                {
                    // Roles swap: the attacker now loses figures, with the timer started again
                    // from 0 by the phase change.
                    matar(atacante, (int)temporizadorAlpha, bajasdef);
                    bool medioTiempo = (temporizadorAlpha > 900);
                    // The contra overload makes every standing figure of the original attacker
                    // defend, whatever the distance.
                    intercambiarOstias(defensor, atacante, medioTiempo, true);
                    temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;

                    if (temporizadorAlpha > 1600)
                        conatdorInterno++;

                    return false;
                }//finalizamos la ostia
                else if (conatdorInterno > 2)
                {

                    return volver();
                }
                else
                    return false;//y luego vuelven
            }
        }

        /// <summary>
        /// Counter by a unit with the directo perk: the first brawl runs as in contrAtacar, and the
        /// counter is an instant strike played through directo.
        /// </summary>
        bool contrAtacarBOOM(int atacante, int defensor, GameTime time, turnoResuelto resolucion)//2-secuencia contraataque
        {
            if (bajasata < 0)
                bajasata = matarcosas(atacante, defensor, resolucion);

            if (bajasdef < 0)
                bajasdef = matarcosas(defensor, atacante, resolucion);

            if (enPantalla[atacante].cantidad < 1 || enPantalla[defensor].cantidad < 1)
                return true;

            else if (conatdorInterno == 0)
            {
                if (!comprobarTropasPantalla(atacante, defensor))
                    return false;
                else
                {
                    cargar(atacante, defensor);
                    return false;
                }
            }//primero cargan
            else if (conatdorInterno == 1)
            {

                if (temporizadorAlpha <= 1600)
                {
                    matar(defensor, (int)temporizadorAlpha, bajasata);
                    bool medioTiempo = (temporizadorAlpha > 900);
                    intercambiarOstias(atacante, defensor, medioTiempo);
                    temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;
                }



                if (temporizadorAlpha > 1600)
                {
                    if (comprobarTropasPantalla(atacante, defensor))
                    {
                        muertes = 0;
                        temporizadorAlpha = 0;
                        conatdorInterno++;
                    }//todos muertos
                    else
                    {
                        for (int i = 0; i < posiciones[atacante].Length; i++)
                        {
                            if (!muerto[atacante][i] && !inexistente[atacante][i])
                            {
                                posiciones[atacante][i].X -= 1;
                                animacion[atacante][i] = "moverse";
                            }

                        }
                    }//solo se caen los nuevos que entran
                }


                return false;
            }//luego se estan ostiando un rato, activamos el contraAtaque, para no  joder el movimiento a los vivos
            else if (conatdorInterno == 2)
            {
                // Roles are swapped: the defender fires at the attacker. Its losses land at once,
                // as in directo's phase 1 (later calls find them dealt), and directo then runs its
                // phase 2, since conatdorInterno is already 2.
                matar(atacante, bajasdef);
                return directo(defensor, atacante, time,resolucion);
            }
            else if (conatdorInterno > 2)
            {

                return volver();
            }
            else
                return false;//y luego vuelven
        }


        /// <summary>
        /// Moves every standing figure one step home and returns true once all are there; dead and
        /// non-existent figures are set to "morir". The step is 10 + cadencia/2, from 10 to 14 px.
        /// </summary>
        bool volver()
        {
            bool x = true;
            for (int i = 0; i < posiciones.Length; i++)
            {
                for (int j = 0; j < posiciones[i].Length; j++)
                {
                    if (!muerto[i][j] && !inexistente[i][j])
                    {

                        int check = 10 + cadencia[i][j] / 2;
                        if (aproximar(i, j, check))
                        {
                            animacion[i][j] = "quieto";
                        }
                        else
                        {
                            animacion[i][j] = "moverse";
                            x = false;
                        }
                    }
                    else animacion[i][j] = "morir";
                }
            }

            return x;

        }//vuelven a sus posiciones
        //----------------y aqui todos las subfunciones

        bool aproximar(int A, int B, int ritmo)
        {
            // Returns true only when the figure was already home at the call; otherwise X and Y
            // step by ritmo toward home and snap once within ritmo + 1. With ritmo 12 from X 100
            // to home 130 it goes 112, 124, then snaps to 130, and returns true on the next call.
            if (posiciones[A][B].Equals(posicionesIni[A][B]))
                return true;

            if (posiciones[A][B].X < posicionesIni[A][B].X - ritmo - 1)
                posiciones[A][B].X += ritmo;
            else if (posiciones[A][B].X > posicionesIni[A][B].X + ritmo + 1)
                posiciones[A][B].X -= ritmo;
            else
                posiciones[A][B].X = posicionesIni[A][B].X;


            if (posiciones[A][B].Y < posicionesIni[A][B].Y - ritmo - 1)
                posiciones[A][B].Y += ritmo;
            else if (posiciones[A][B].Y > posicionesIni[A][B].Y + ritmo + 1)
                posiciones[A][B].Y -= ritmo;

            else
                posiciones[A][B].Y = posicionesIni[A][B].Y;


            return false;
        }

        /// <summary>
        /// One frame of a melee brawl. Attacking figures advance and switch to "atacar" once within
        /// reach of the target figure in their row. Targets in reach play "defender" and are pushed
        /// back. Movement happens only on alternate calls, and mitadTime caps the push at 1 px.
        /// </summary>
        void intercambiarOstias(int atacante, int defensor, bool mitadTime)
        {

            // Reach is 85 px for a right-side attacker and 105 px for a left-side one, plus 100 px
            // when the unit carries a weapon.
            int situar = 85;
            int situar2 = 105;
            if (enPantalla[atacante].arma.arma != null)
            {
                situar += 100;
                situar2 += 100;
            }

            bool comprobar = false;
            if (!ralentizarAvance)
            {
                comprobar = true;//General
            }
            else
                ralentizarAvance = false;

            for (int i = 0; i < posiciones[atacante].Length; i++)
            {
                if (!muerto[atacante][i] && !inexistente[atacante][i])
                {
                    bool defensa = false;

                    if (atacante > 1)
                    {
                        // Ultra is the figure's row, so 7 maps to 1 and 13 to 1; reach is tested
                        // against the target figure standing in that row.
                        int Ultra = i;
                        if (i > 5)
                            Ultra -= 6;
                        if (i > 11)
                            Ultra -= 6;
                        if (posiciones[atacante][i].X < posiciones[defensor][Ultra].X + situar)
                        {
                            animacion[atacante][i] = "atacar";
                            defensa = true;
                        }
                        else
                            animacion[atacante][i] = "moverse";
                    }
                    else if (atacante < 2)
                    {
                        int Ultra = i;
                        if (i > 5)
                            Ultra -= 6;
                        if (i > 11)
                            Ultra -= 6;
                        if (posiciones[atacante][i].X > posiciones[defensor][Ultra].X - situar2)
                        {
                            animacion[atacante][i] = "atacar";
                            defensa = true;
                        }
                        else
                            animacion[atacante][i] = "moverse";
                    }

                    if (comprobar)
                    {
                        // Figures not yet in contact close in faster the further back their
                        // column: 1, 2 and 3 px per move for the first, second and third column.
                        // Figures in contact creep 1 px.
                        int moveX = 1;
                        if (i > 5)
                        {
                            moveX = 2;
                        }
                        if (i > 11)
                        {
                            moveX = 3;
                        }
                        if (defensa)
                            moveX = 1;

                        if (atacante > 1)
                            posiciones[atacante][i].X -= moveX;

                        else posiciones[atacante][i].X += moveX;

                    }//hacemos forcejeos mientras combatimos
                }



            }//aliados

            // Target figure i checks whether the attacking figure with the same index (or the
            // attacker's last figure when it has fewer) has come within reach of the target figure
            // in i's row.
            for (int i = 0; i < animacion[defensor].Length; i++)
            {
                if (!muerto[defensor][i] && !inexistente[defensor][i])
                {
                    bool defensa = false;

                    if (atacante > 1)
                    {
                        int x = i;
                        if (i > posiciones[atacante].Length - 1)
                            x = posiciones[atacante].Length - 1;

                        int Ultra = i;
                        if (i > 5)
                            Ultra -= 6;
                        if (i > 11)
                            Ultra -= 6;

                        if (posiciones[atacante][x].X < posiciones[defensor][Ultra].X + situar)
                        {
                            animacion[defensor][i] = "defender";
                            defensa = true;
                        }
                        else
                            animacion[defensor][i] = "quieto";
                    }
                    else if (atacante < 2)
                    {
                        int x = i;
                        if (i > posiciones[atacante].Length - 1)
                            x = posiciones[atacante].Length - 1;


                        int Ultra = i;
                        if (i > 5)
                            Ultra -= 6;
                        if (i > 11)
                            Ultra -= 6;

                        if (posiciones[atacante][x].X > posiciones[defensor][Ultra].X - situar2)
                        {
                            animacion[defensor][i] = "defender";
                            defensa = true;
                        }
                        else
                            animacion[defensor][i] = "quieto";
                    }

                    if (comprobar && defensa)
                    {
                        // Push-back is 2 to 3 px for figures 0 and 1, 1 to 2 px for 2 and 3, 0 to
                        // 1 px beyond, 1 px after half time, and none past index 11. Pushes go the
                        // same way the attacker advances.
                        int moveX = azar.Next(2) + 2;
                        if (i > 1)
                            moveX = azar.Next(2) + 1;

                        if (i > 3)
                            moveX = azar.Next(2);
                        if (mitadTime)
                            moveX = 1;

                        if (i > 11)
                            moveX = 0;

                        if (atacante > 1)
                            posiciones[defensor][i].X -= moveX;

                        else posiciones[defensor][i].X += moveX;
                    }//hacemos forcejeos mientras combatimos
                }
            }//defensores

            if (comprobar)
                ralentizarAvance = true;
        }
        /// <summary>
        /// Variant for the counter phase: attackers behave as in the other overload, while every
        /// standing target figure defends and is pushed, regardless of distance.
        /// </summary>
        void intercambiarOstias(int atacante, int defensor, bool mitadTime, bool contra)
        {

            int situar = 85;
            int situar2 = 105;
            if (enPantalla[atacante].arma.arma != null)
            {
                situar += 100;
                situar2 += 100;
            }

            bool comprobar = false;
            if (!ralentizarAvance)
            {
                comprobar = true;//General
            }
            else
                ralentizarAvance = false;

            for (int i = 0; i < posiciones[atacante].Length; i++)
            {
                if (!muerto[atacante][i] && !inexistente[atacante][i])
                {
                    bool defensa = false;

                    if (atacante > 1)
                    {
                        int Ultra = i;
                        if (i > 5)
                            Ultra -= 6;
                        if (i > 11)
                            Ultra -= 6;
                        if (posiciones[atacante][i].X < posiciones[defensor][Ultra].X + situar)
                        {
                            animacion[atacante][i] = "atacar";
                            defensa = true;
                        }
                        else
                            animacion[atacante][i] = "moverse";
                    }
                    else if (atacante < 2)
                    {
                        int Ultra = i;
                        if (i > 5)
                            Ultra -= 6;
                        if (i > 11)
                            Ultra -= 6;
                        if (posiciones[atacante][i].X > posiciones[defensor][Ultra].X - situar2)
                        {
                            animacion[atacante][i] = "atacar";
                            defensa = true;
                        }
                        else
                            animacion[atacante][i] = "moverse";
                    }

                    if (comprobar)
                    {
                        int moveX = 1;
                        if (i > 5)
                        {
                            moveX = 2;
                        }
                        if (i > 11)
                        {
                            moveX = 3;
                        }
                        if (defensa)
                            moveX = 1;

                        if (atacante > 1)
                            posiciones[atacante][i].X -= moveX;

                        else posiciones[atacante][i].X += moveX;

                    }//hacemos forcejeos mientras combatimos
                }



            }//aliados

            for (int i = 0; i < animacion[defensor].Length; i++)
            {
                if (!muerto[defensor][i] && !inexistente[defensor][i])
                {
                    bool defensa = false;

                    if (atacante > 1)
                    {

                        int x = i;
                        if (i > posiciones[atacante].Length - 1)
                            x = posiciones[atacante].Length - 1;

                        int Ultra = i;
                        if (i > 5)
                            Ultra -= 6;
                        if (i > 11)
                            Ultra -= 6;

                        animacion[defensor][i] = "defender";
                        defensa = true;
                    }
                    else if (atacante < 2)
                    {

                        int x = i;
                        if (i > posiciones[atacante].Length - 1)
                            x = posiciones[atacante].Length - 1;

                        int Ultra = i;
                        if (i > 5)
                            Ultra -= 9;
                        if (i > 11)
                            Ultra -= 9;

                        animacion[defensor][i] = "defender";
                        defensa = true;
                    }

                    if (comprobar && defensa)
                    {
                        int moveX = azar.Next(2) + 2;
                        if (i > 1)
                            moveX = azar.Next(2) + 1;

                        if (i > 3)
                            moveX = azar.Next(2);
                        if (mitadTime)
                            moveX = 1;

                        if (i > 11)
                            moveX = 0;

                        if (atacante > 1)
                            posiciones[defensor][i].X -= moveX;

                        else posiciones[defensor][i].X += moveX;
                    }//hacemos forcejeos mientras combatimos
                }
            }//defensores

            if (comprobar)
                ralentizarAvance = true;
        }

        /// <summary>
        /// One frame of a charge: standing attackers run 10 px toward the enemy. The phase moves on
        /// once the first figure not dead comes within 15 px (115 with a weapon) of the target
        /// slot's base X; slot 0 charging slot 2 unarmed stops past X 660.
        /// </summary>
        void cargar(int atacante, int defensor)
        {
            int situar = 15;
            if (enPantalla[atacante].arma.arma != null)
            {
                situar += 100;
            }


            for (int i = 0; i < posiciones[atacante].Length; i++)
            {
                if (!muerto[atacante][i] && !inexistente[atacante][i])
                {
                    int mover = 10;
                    if (atacante > 1)
                        mover *= -1;
                    posiciones[atacante][i].X += mover;
                    animacion[atacante][i] = "moverse";
                }
                else
                {
                    animacion[atacante][i] = "morir";
                }
            }

            // corte is the first figure not dead, stopping at the last index when all are dead.
            int corte = 0;
            while (corte < muerto[atacante].Length - 1 && muerto[atacante][corte])
                corte++;

            if (atacante > 1)
            {
                // On arrival the phase moves on and the charging figures rise 3 px.
                if (posiciones[atacante][corte].X < posicionesIniciales[defensor] + situar)
                {
                    conatdorInterno++;
                    for (int i = 0; i < posiciones[atacante].Length; i++)
                    {
                        if (!muerto[atacante][i])
                        {
                            posiciones[atacante][i].Y -= 3;
                        }
                    }
                }
            }
            else if (posiciones[atacante][corte].X > posicionesIniciales[defensor] - situar)
            {
                conatdorInterno++;
                for (int i = 0; i < posiciones[atacante].Length; i++)
                {
                    if (!muerto[atacante][i])
                    {
                        posiciones[atacante][i].Y -= 3;
                    }
                }
            }



        }

        void matarPorPrueba(int defensor, int tiempo)
        {
            if (tiempo % 100 == 0)
            {
                for (int i = 0; i < muerto[defensor].Length; i++)
                {
                    if (!muerto[defensor][i])
                    {
                        if (azar.Next(10) < 1)
                        {
                            muerto[defensor][i] = true;
                            break;
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Fells up to numero figures of a slot over time, with muertes as the running count.
        /// Before 1500 ms, only when the elapsed time is a whole multiple of 300 ms, each standing
        /// figure has a 1 in 10 chance to fall. From 1500 ms on, whatever is still owed is dealt in
        /// one call.
        /// </summary>
        void matar(int defensor, int tiempo, int numero)
        {
            if (muertes < numero)
            {
                if (tiempo < 1500)
                {
                    if (tiempo % 300 == 0)
                    {
                        for (int i = 0; i < muerto[defensor].Length; i++)
                        {
                            if (!muerto[defensor][i] && !inexistente[defensor][i])
                            {
                                if (azar.Next(10) < 1)
                                {
                                    muerto[defensor][i] = true;
                                    muertes++;
                                    if (!(muertes < numero))
                                        break;
                                }

                            }
                        }
                    }
                }
                else
                {
                    // More owed than standing means every entry is marked dead. With 5 owed, 2
                    // dealt and 2 standing, 3 > 2, so all fall.
                    if (numero - muertes > UnidadesEnPie(defensor))
                    {
                        for (int i = 0; i < muerto[defensor].Length; i++)
                            muerto[defensor][i] = true;
                    }
                    else
                    {
                        // Otherwise a wrapping scan starting at index 1 fells figures at 1 in 10
                        // each until the count is met.
                        int i = 0;
                        while (muertes < numero)
                        {
                            i++;
                            if (i > muerto[defensor].Length - 1)
                                i = 0;
                            if (!muerto[defensor][i])
                            {
                                if (azar.Next(10) < 1)
                                {
                                    muerto[defensor][i] = true;
                                    muertes++;
                                }

                            }
                        }
                    }
                }

            }
        }
        void matar(int defensor, int tiempo, int numero, int expectime)
        {
            if (muertes < numero)
            {
                if (tiempo < expectime - 200)
                {
                    if (tiempo % 300 == 0)
                    {
                        for (int i = 0; i < muerto[defensor].Length; i++)
                        {
                            if (muertes < numero)
                            {
                                if (!muerto[defensor][i] && !inexistente[defensor][i])
                                {
                                    if (azar.Next(10) < 1)
                                    {
                                        muerto[defensor][i] = true;
                                        muertes++;
                                        if (!(muertes < numero))
                                            break;
                                    }

                                }
                            }
                        }
                    }
                }
                else
                {
                    if (numero - muertes > UnidadesEnPie(defensor))
                    {
                        for (int i = 0; i < muerto[defensor].Length; i++)
                            muerto[defensor][i] = true;
                    }
                    else
                    {
                        int i = 0;
                        while (muertes < numero)
                        {
                            i++;
                            if (i > muerto[defensor].Length - 1)
                                i = 0;
                            if (!muerto[defensor][i])
                            {
                                if (azar.Next(10) < 1)
                                {
                                    muerto[defensor][i] = true;
                                    muertes++;
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same settle-up as the late branch above, dealt in one call; used by instant strikes,
        /// fast-forwarding, arrow landings and specials.
        /// </summary>
        void matar(int defensor, int numero)
        {
            if (numero - muertes > UnidadesEnPie(defensor))
            {
                for (int i = 0; i < muerto[defensor].Length; i++)
                    muerto[defensor][i] = true;
            }
            else
            {
                int i = 0;
                while (muertes < numero)
                {
                    i++;
                    if (i > muerto[defensor].Length - 1)
                        i = 0;
                    if (!muerto[defensor][i])
                    {
                        if (azar.Next(10) < 1)
                        {
                            muerto[defensor][i] = true;
                            muertes++;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Prepares every slot for a round. Each dead figure leaves a soul where it lay, comes back
        /// and is placed off screen beyond its side (right at 1300 + 30j, left at -200 - 30j) to
        /// walk home. Figures past the unit's troop count are marked non-existent, and the soul
        /// effect starts.
        /// </summary>
        void repoblar()
        {
            for (int i = 0; i < posiciones.Length; i++)
            {
                int x = 0;
                for (int j = 0; j < posiciones[i].Length; j++)
                {
                    // When both slots of a side hold the same unit, by Equals, each slot shows
                    // half its troops: 10 troops give 5 figures per slot.
                    int t = enPantalla[i].cantidad;

                    bool des;
                    if (i > 1)
                    {
                        des = enPantalla[2].Equals(enPantalla[3]);
                    }
                    else
                    {
                        des = enPantalla[0].Equals(enPantalla[1]);
                    }
                    if (des)
                        t /= 2;


                    if (muerto[i][j])
                    {
                        almas[contadorAlmas] = posiciones[i][j];
                        contadorAlmas++;
                        muerto[i][j] = false;
                        if (i > 1)
                            posiciones[i][j] = new Vector2(1300 + (j * 30), posicionesIni[i][j].Y);
                        else posiciones[i][j] = new Vector2(-200 - (j * 30), posicionesIni[i][j].Y);
                    }

                    // x counts figures from 1, so with t = 5 figures 0 to 4 stay and index 5
                    // onward become non-existent.
                    x++;

                    if (x > t)
                        inexistente[i][j] = true;

                }
            }

            lanzarAlmas = true;
        }

        /// <summary>
        /// Counts figures that are neither dead nor non-existent.
        /// </summary>
        int UnidadesEnPie(int index)
        {
            int x = 0;
            for (int i = 0; i < posiciones[index].Length; i++)
            {
                if (!muerto[index][i] && !inexistente[index][i])
                    x++;
            }
            return x;
        }


        /// <summary>
        /// Brings a wiped-out slot back in two stages. The first call revives and places its
        /// figures off screen as repoblar does, and returns false. Later calls walk them home and
        /// return true once all have arrived, clearing the slot's flag.
        /// </summary>
        bool refuerzos(int i)
        {

            int x = 0;
            if (!concreteUnitsReinforcemente[i])
            {

                for (int j = 0; j < posiciones[i].Length; j++)
                {
                    int t = enPantalla[i].cantidad;

                    bool des;
                    if (i > 1)
                    {
                        des = enPantalla[2].Equals(enPantalla[3]);
                    }
                    else
                    {
                        des = enPantalla[0].Equals(enPantalla[1]);
                    }
                    if (des)
                        t /= 2;
                    if (muerto[i][j])
                    {
                        almas[contadorAlmas] = posiciones[i][j];
                        contadorAlmas++;
                        muerto[i][j] = false;
                        if (i > 1)
                            posiciones[i][j] = new Vector2(1300 + (j * 30), posicionesIni[i][j].Y);
                        else posiciones[i][j] = new Vector2(-200 - (j * 30), posicionesIni[i][j].Y);
                    }

                    x++;

                    if (x > t)
                        inexistente[i][j] = true;

                }

                lanzarAlmas = true;
                concreteUnitsReinforcemente[i] = true;
                return false;
            }
            else
            {
                bool todo = true;
                for (int j = 0; j < posiciones[i].Length; j++)
                {
                    if (!muerto[i][j] && !inexistente[i][j])
                    {

                        int check = 10 + cadencia[i][j] / 2;
                        if (aproximar(i, j, check))
                        {
                            animacion[i][j] = "quieto";
                        }
                        else
                        {
                            animacion[i][j] = "moverse";
                            todo = false;
                        }
                    }
                    else animacion[i][j] = "morir";
                }

                if (todo)
                {
                    concreteUnitsReinforcemente[i] = false;
                }

                return todo;


            }




        }//reaparece los que han muerto asquerosamente

        /// <summary>
        /// Returns true when both slots have figures standing. A slot found empty is marked
        /// agotado, and refuerzos runs for it on each call until its figures are home; both slots
        /// can reinforce in the same frame.
        /// </summary>
        bool comprobarTropasPantalla(int atacante, int defensor)
        {

            bool pillar = true;
            if (!agotado[atacante])
            {
                if (UnidadesEnPie(atacante) == 0)
                {
                    agotado[atacante] = true;
                }
            }
            if (!agotado[defensor])
            {
                if (UnidadesEnPie(defensor) == 0)
                {
                    agotado[defensor] = true;
                }
            }


            if (agotado[atacante])
            {
                if (refuerzos(atacante))
                {
                    agotado[atacante] = false;
                }
                else
                    pillar = false;
            }
            if (agotado[defensor])
            {
                if (refuerzos(defensor))
                {
                    agotado[defensor] = false;
                }
                else
                    pillar = false;
            }
            return pillar;
        }

        /// <summary>
        /// Ranged volley. Phase 0 aims for 600 ms, counted only while no reinforcements are
        /// pending, then launches; phase 1 flies the arrows until all land, dealing losses on the
        /// first landing; phase 2 pauses 300 ms; then everyone walks home.
        /// </summary>
        bool lluviaFlechas(int atacante, int defensor, GameTime time, turnoResuelto resolucion)
        {
            if (bajasata < 0)
                bajasata = matarcosas(atacante, defensor, resolucion);

            if (conatdorInterno == 0)
            {
                for (int i = 0; i < animacion[atacante].Length; i++)
                {
                    if (!muerto[atacante][i] && !inexistente[atacante][i])
                        animacion[atacante][i] = "atacar";
                }//se colocan en posicion de ataque
                // The apex lies midway between the two slots' base X: slots 0 and 3 give 225 +
                // (905 - 225)/2 = 565 from either side.
                int proyectil = 0;
                bool des = (atacante > 1);
                if (!des)
                    proyectil = posicionesIniciales[atacante] + (posicionesIniciales[defensor] - posicionesIniciales[atacante]) / 2;
                else
                    proyectil = posicionesIniciales[defensor] + (posicionesIniciales[atacante] - posicionesIniciales[defensor]) / 2;

                if (enPantalla[atacante].cantidad == 0 || enPantalla[defensor].cantidad == 0)
                    return true;
                else
                {
                    if (comprobarTropasPantalla(atacante, defensor))
                    {
                        temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;
                    }

                    if (temporizadorAlpha > 600)
                    {
                        iniciaDescargaFlechas(atacante, proyectil);
                        temporizadorAlpha = 0;
                        conatdorInterno++;
                    }
                    return false;
                }
            }
            else if (conatdorInterno == 1)
            {
                if (flechasEnVuelo(atacante, defensor, bajasata))
                {
                    conatdorInterno++;
                }

                return false;
            }//comenzamos el vuelar de las flechas
            else if (conatdorInterno == 2)
            {
                // Clearing the flag lets the next volley deal its losses.
                asesinarFlechas = false;
                temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;
                if (temporizadorAlpha > 300)
                    conatdorInterno++;

                return false;
            }//momento para reposicionar
            else return volver();
        }

        /// <summary>
        /// Instant strike: the same 600 ms aim as lluviaFlechas, then all losses at once, a 300 ms
        /// pause and the walk home. No projectile is drawn.
        /// </summary>
        bool directo(int atacante, int defensor, GameTime time, turnoResuelto resolucion)
        {
            if (bajasata < 0)
                bajasata = matarcosas(atacante, defensor, resolucion);

            if (conatdorInterno == 0)
            {
                for (int i = 0; i < animacion[atacante].Length; i++)
                {
                    if (!muerto[atacante][i] && !inexistente[atacante][i])
                        animacion[atacante][i] = "atacar";
                }//se colocan en posicion de ataque
                int proyectil = 0;
                bool des = (atacante > 1);
                if (!des)
                    proyectil = posicionesIniciales[atacante] + (posicionesIniciales[defensor] - posicionesIniciales[atacante]) / 2;
                else
                    proyectil = posicionesIniciales[defensor] + (posicionesIniciales[atacante] - posicionesIniciales[defensor]) / 2;

                if (enPantalla[atacante].cantidad == 0 || enPantalla[defensor].cantidad == 0)
                    return true;
                else
                {
                    if (comprobarTropasPantalla(atacante, defensor))
                    {
                        temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;
                    }

                    if (temporizadorAlpha > 600)
                    {
                        temporizadorAlpha = 0;
                        conatdorInterno++;
                    }
                    return false;
                }
            }
            else if (conatdorInterno == 1)
            {
                // Losses land in one call, and the phase moves on next frame.
                matar(defensor, bajasata);
                conatdorInterno++;

                return false;
            }//comenzamos el matar
            else if (conatdorInterno == 2)
            {
                temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;
                if (temporizadorAlpha > 300)
                    conatdorInterno++;

                return false;
            }//momento para reposicionar
            else return volver();
        }

        /// <summary>
        /// Starts each arrow at its shooter's current position.
        /// </summary>
        void asignaPosiciones(int index)
        {
            for (int j = 0; j < posiciones[index].Length; j++)
            {
                posicionesTiros[index][j] = new Vector2(posiciones[index][j].X, posiciones[index][j].Y);
            }
        }//rellenamos por primera vez los valores de position de tiro

        /// <summary>
        /// Arms an arrow for every standing figure of the slot, unless the first arrow is still
        /// flying. Each arrow climbs toward a Y of 250 to 318 and turns down at an X 9 to 20 px
        /// below the midpoint: for 565 that is 545 to 556.
        /// </summary>
        void iniciaDescargaFlechas(int atacante, int vertice)
        {
            asignaPosiciones(atacante);
            if (!dibujaProyectiles[atacante][0])
            {
                for (int i = 0; i < dibujaProyectiles[atacante].Length; i++)
                {
                    if (!muerto[atacante][i] && !inexistente[atacante][i])
                    {
                        dibujaProyectiles[atacante][i] = true;
                        inercia[atacante][i] = 250 + azar.Next(69);
                        inerciaReal[atacante][i] = 0;
                        vertices[atacante][i] = vertice + (azar.Next(12) - 20);
                    }
                }
            }



        }//iniciamos el dibujo de las flechas

        /// <summary>
        /// Moves every flying arrow one step and returns true once none is left in flight. The
        /// horizontal step is cadencia + 35 - inerciaReal, so with cadencia 4 an arrow covers 39
        /// px, then 38, down to 9 px a step after 30 steps.
        /// </summary>
        bool flechasEnVuelo(int atacar, int defensor, int bajas)
        {

            int x = 0;
            for (int i = 0; i < dibujaProyectiles[atacar].Length; i++)
            {
                if (!dibujaProyectiles[atacar][i])
                    x++;
                else
                {
                    if (atacar > 1)
                    {
                        // Before its apex X an arrow climbs 4 px a step while still below its apex
                        // height; past it, it drops 4 px a step.
                        posicionesTiros[atacar][i].X -= cadencia[atacar][i] + 35 - inerciaReal[atacar][i];
                        if (posicionesTiros[atacar][i].X > vertices[atacar][i])
                        {
                            if (posicionesTiros[atacar][i].Y > inercia[atacar][i])
                                posicionesTiros[atacar][i].Y -= 4;
                            //hacia arriba
                        }
                        else
                        {
                            posicionesTiros[atacar][i].Y += 4;
                            //hacianabajo
                        }

                        // The target figure with the same index raises its guard once the arrow is
                        // within 40 px of the target slot's base X.
                        if (i < animacion[defensor].Length && !muerto[defensor][i] && !inexistente[defensor][i])
                            if (posicionesTiros[atacar][i].X < posicionesIniciales[defensor] + 40)
                                animacion[defensor][i] = "defender";

                        // The arrow lands on crossing the target's base X less the shooter's
                        // cadencia, and the first landing of the volley deals all its losses.
                        if (posicionesTiros[atacar][i].X < posicionesIniciales[defensor] - cadencia[atacar][i])
                        {
                            dibujaProyectiles[atacar][i] = false;
                            inercia[atacar][i] = 0;
                            vertices[atacar][i] = 0;

                            if (i < animacion[defensor].Length && !muerto[defensor][i] && !inexistente[defensor][i])
                                animacion[defensor][i] = "defender";

                            if (!asesinarFlechas)
                            {
                                matar(defensor, bajas);
                                asesinarFlechas = true;
                            }
                        }


                    }
                    else
                    {
                        // Mirror of the branch above for left-side shooters, moving toward larger
                        // X.
                        posicionesTiros[atacar][i].X += cadencia[atacar][i] + 35 - inerciaReal[atacar][i];

                        if (posicionesTiros[atacar][i].X < vertices[atacar][i])
                        {
                            if (posicionesTiros[atacar][i].Y > inercia[atacar][i])
                                posicionesTiros[atacar][i].Y -= 4;//hacia arriba

                        }
                        else
                        {
                            posicionesTiros[atacar][i].Y += 4;//hacianabajo

                        }

                        if (i < animacion[defensor].Length && !muerto[defensor][i] && !inexistente[defensor][i])
                            if (posicionesTiros[atacar][i].X > posicionesIniciales[defensor] - 40)
                                animacion[defensor][i] = "defender";

                        if (posicionesTiros[atacar][i].X > posicionesIniciales[defensor] - cadencia[atacar][i])
                        {
                            dibujaProyectiles[atacar][i] = false;
                            inercia[atacar][i] = 0;
                            vertices[atacar][i] = 0;
                            inerciaReal[atacar][i] = 0;

                            if (i < animacion[defensor].Length && !muerto[defensor][i] && !inexistente[defensor][i])
                                animacion[defensor][i] = "defender";

                            if (!asesinarFlechas)
                            {
                                matar(defensor, bajas);
                                asesinarFlechas = true;
                            }
                        }
                    }

                    // Slowdown stops growing at 30.
                    if (inerciaReal[atacar][i] < 30)
                        inerciaReal[atacar][i]++;
                }

            }

            // x counts arrows no longer flying; true when that covers every figure.
            if (x > dibujaProyectiles[atacar].Length - 1)
                return true;
            else return false;
        }//las aniquilamos

        /// <summary>
        /// Buttons that went down this frame: 0 A, 1 X, 2 Y, 3 B, 4 right shoulder. Update reads X
        /// to fast-forward and B to skip.
        /// </summary>
        bool[] botons()
        {
            GamePadState actual = GamePad.GetState(control);

            bool[] cosas = new bool[5];

            cosas[0] = actual.IsButtonDown(Buttons.A) && !previo.IsButtonDown(Buttons.A);
            cosas[1] = actual.IsButtonDown(Buttons.X) && !previo.IsButtonDown(Buttons.X);
            cosas[2] = actual.IsButtonDown(Buttons.Y) && !previo.IsButtonDown(Buttons.Y);
            cosas[3] = actual.IsButtonDown(Buttons.B) && !previo.IsButtonDown(Buttons.B);
            cosas[4] = actual.IsButtonDown(Buttons.RightShoulder) && !previo.IsButtonDown(Buttons.RightShoulder);

            return cosas;
        }

        /// <summary>
        /// Snaps every standing figure home and idle in one call, for instant resolution.
        /// </summary>
        void MegaVolver()
        {
            for (int i = 0; i < posiciones.Length; i++)
            {
                for (int j = 0; j < posiciones[i].Length; j++)
                {
                    if (!muerto[i][j] && !inexistente[i][j])
                    {
                        animacion[i][j] = "quieto";
                        posiciones[i][j] = posicionesIni[i][j];
                    }
                }
            }
        }//se pira directamente a su posicion

        /// <summary>
        /// Applies the losses and swaps of every command from the current one to the end of the
        /// action list, without animation. Swaps left come first; i then runs on through the
        /// action list, rebuilt from the new units after the last swap, as in the played round.
        /// </summary>
        void megaMatar(ref Ejercito aliado, ref Ejercito enemigo, turnoResuelto resolucion)
        {
            // x is the number of pending swaps: i walks them first, then acciones from i - x. With
            // 1 swap, 2 exchanges and cuentaAcciones 0, i = 0 plays the swap and rebuilds
            // acciones, then i = 1 and 2 play acciones[0] and [1].
            int x = cambios != null ? cambios.Length : 0;
            for (int i = cuentaAcciones; i < acciones.Length + x; i++)
            {
                if (i < x)
                    ejecutarOrden(cambios[i]);//se ejecutan los cambios sin mas
                else ejecutarOrden(acciones[i - x]);

                switch (comandos[0])
                {
                    case "atac":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        break;
                    case "catac":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        muertes = 0;
                        matar(int.Parse(comandos[1]), matarcosas(int.Parse(comandos[2]), int.Parse(comandos[1]),resolucion));
                        break;
                    case "dcatac":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        muertes = 0;
                        matar(int.Parse(comandos[1]), matarcosas(int.Parse(comandos[2]), int.Parse(comandos[1]),resolucion));
                        break;
                    case "dist":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        break;
                    case "dir":
                        matar(int.Parse(comandos[2]), matarcosas(int.Parse(comandos[1]), int.Parse(comandos[2]),resolucion));
                        break;
                    case "cambio":
                        cambioRapido(ref aliado, ref enemigo, int.Parse(comandos[1]), comandos[2]);
                        break;
                    case "special":
                        realizarSpecialRapido(comandos[1], ref aliado, ref enemigo);
                        break;
                }
                muertes = 0;
                // Right after the last swap the exchanges are recomputed for the new units.
                if (i == x - 1)
                    asignarAccionesreales(ref aliado, ref enemigo);
            }
        }//el killer si es necesario

        /// <summary>
        /// Puts the named army unit into a slot, rebuilds every per-figure array for its formation
        /// size, draws fresh cadencias and lays the formation out as the constructor does. Sets the
        /// new unit's carga flag.
        /// </summary>
        void cambioRapido(ref Ejercito aliado, ref Ejercito enemigo, int cambio, string nombrecambio)
        {
            Unidad cambiado = null;
            switch (cambio)
            {
                case 0:
                    aliado.atacante = devuelveAdecuada(nombrecambio, aliado);
                    cambiado = aliado.atacante;
                    break;
                case 1:
                    aliado.defensor = devuelveAdecuada(nombrecambio, aliado);
                    cambiado = aliado.defensor;
                    break;
                case 2:
                    enemigo.defensor = devuelveAdecuada(nombrecambio, enemigo);
                    cambiado = enemigo.defensor;
                    break;
                case 3:
                    enemigo.atacante = devuelveAdecuada(nombrecambio, enemigo);
                    cambiado = enemigo.atacante;
                    break;
            }
            int index = cambio;
            // The slot shows the new unit at once, so a skip that plays on in this frame fights with it.
            enPantalla[index] = cambiado;

            //resetProd
            contadorPrivado[index] = new double[cambiado.numeroFormacion];
            posiciones[index] = new Vector2[cambiado.numeroFormacion];
            posicionesIni[index] = new Vector2[cambiado.numeroFormacion];
            animacion[index] = new string[cambiado.numeroFormacion];
            cadencia[index] = new int[cambiado.numeroFormacion];
            frameactual[index] = new int[cambiado.numeroFormacion];
            muerto[index] = new bool[cambiado.numeroFormacion];
            inexistente[index] = new bool[cambiado.numeroFormacion];
            dibujaProyectiles[index] = new bool[cambiado.numeroFormacion];
            posicionesTiros[index] = new Vector2[cambiado.numeroFormacion];
            vertices[index] = new int[cambiado.numeroFormacion];
            inercia[index] = new int[cambiado.numeroFormacion];
            inerciaReal[index] = new int[cambiado.numeroFormacion];


            asignaPosiciones(index);

            for (int j = 0; j < cadencia[index].Length; j++)
                cadencia[index][j] = azar.Next(10);
            //damos un deleite

            for (int j = 0; j < animacion[index].Length; j++)
            {
                animacion[index][j] = "quieto";
            }

            // Same layout as the constructor: six-row columns 10 px apart with an extra 10 px gap,
            // mirrored on the left.
            for (int p = 0; p < posiciones[index].Length; p++)
            {
                //posicionesIniciales
                int modificador = 0;
                modificador = p * 10;
                int fila = p;
                if (p > 5)
                {
                    modificador += 10;
                    fila -= 6;
                }
                if (p > 11)
                {
                    modificador += 10;
                    fila -= 6;
                }

                int modificadorInicial = fila * 20;

                if (index < 2)
                    modificador *= -1;

                posiciones[index][p] = new Vector2(posicionesIniciales[index] + modificador, posicionAlta + modificadorInicial);

            }
            //posiciones de cada soldado
            for (int i = 0; i < posicionesIni[index].Length; i++)
            {
                posicionesIni[index][i] = new Vector2(posiciones[index][i].X, posiciones[index][i].Y);
            }

            cambiado.carga = true;
        }//preparamos el cambio
        /// <summary>
        /// Animated swap: phase 0 marches the old figures off their edge, phase 1 installs the new
        /// unit and moves its formation 1000 px further out, and phase 2 walks it home with volver.
        /// </summary>
        bool cambioLento(ref Ejercito aliado, ref Ejercito enemigo, int cambio, string nombrecambio)
        {
            if (conatdorInterno == 0)
            {
                if (marchar(cambio))
                    conatdorInterno++;
                return false;
            }//hacemos los pasos de marcha
            else if (conatdorInterno == 1)
            {
                cambioRapido(ref aliado, ref enemigo, cambio, nombrecambio);

                // A new slot 3 figure with home X 905 starts at 1905.
                for (int i = 0; i < posiciones[cambio].Length; i++)
                {//Bucle animacion
                    if (cambio > 1)
                        posiciones[cambio][i].X += 1000;
                    else posiciones[cambio][i].X -= 1000;
                }
                conatdorInterno++;
                return false;
            }//cambiamos la nueva medianía
            else return volver();//y nos marchamos

        }

        /// <summary>
        /// The first unit of the army whose Nombre equals the name, or null when none does.
        /// </summary>
        Unidad devuelveAdecuada(string alpha, Ejercito bravo)
        {
            for (int i = 0; i < bravo.Unidades.Length; i++)
            {
                if (alpha.Equals(bravo.Unidades[i].Nombre))
                    return bravo.Unidades[i];
            }

            return null;
        }

        /// <summary>
        /// Moves every figure of the slot 15 + cadencia px (15 to 24) outward; true once all are at
        /// or past 1280 on the right or -200 on the left.
        /// </summary>
        bool marchar(int cambio)
        {
            bool x = true;
            for (int i = 0; i < posiciones[cambio].Length; i++)
            {
                animacion[cambio][i] = "moverse";
                if (cambio > 1)
                {
                    posiciones[cambio][i].X += (15 + cadencia[cambio][i]);
                    if (posiciones[cambio][i].X < 1280)
                        x = false;
                }
                else
                {
                    posiciones[cambio][i].X -= (15 + cadencia[cambio][i]);
                    if (posiciones[cambio][i].X > -200)
                        x = false;
                }
            }

            return x;
        }//pasos de la velocidad

        /// <summary>
        /// Builds the swap and special queues from the resolved turn. Entries of "none" are left
        /// out, so each queue holds 0 to 2 commands and is null when empty.
        /// </summary>
        void asignarAcciones(turnoResuelto resolucion)
        {
            int contador = 0;
            if (resolucion.cambio1 != "none")
                contador++;
            if (resolucion.cambio2 != "none")
                contador++;

            if (contador == 0)
            {
                cambios = null;
            }
            else
            {
                cambios = new string[contador];
                int j = 0;
                if (resolucion.cambio1 != "none")
                {
                    cambios[j] = devuelvecambio(resolucion.cambio1);
                    j++;
                }

                if (resolucion.cambio2 != "none")
                {
                    cambios[j] = devuelvecambio(resolucion.cambio2);
                    j++;
                }
            }//primero recogemos los cambios, inicializando el array y asignando sus datos

            int contador2 = 0;
            if (resolucion.special1 != "none")
                contador2++;
            if (resolucion.special2 != "none")
                contador2++;

            if (contador2 == 0)
            {
                especiales = null;
            }
            else
            {
                especiales = new string[contador2];
                int j = 0;
                if (resolucion.special1 != "none")
                {
                    especiales[j] = "special|" + resolucion.special1;
                    j++;
                }

                if (resolucion.special2 != "none")
                {
                    especiales[j] = "special|" + resolucion.special2;
                    j++;
                }
            }
        }//aqui asignamos los comandos que escribira el ejercito

        /// <summary>
        /// Turns "1+Name" into "cambio|1|Name".
        /// </summary>
        string devuelvecambio(string cambio)
        {
            string[] t = cambio.Split('+');
            return "cambio|" + t[0] + "|" + t[1];
        }
        /// <summary>
        /// Exactly two exchanges, ours first: our attacker against their side, then their attacker
        /// against ours.
        /// </summary>
        void asignarAccionesreales(ref Ejercito aliado, ref Ejercito enemigo)
        {
            acciones = new string[2];

            acciones[0] = asignarAccionIndividual(aliado.atacante, enemigo.defensor, true);
            acciones[1] = asignarAccionIndividual(enemigo.atacante, aliado.defensor, false);
        }

        /// <summary>
        /// Picks the exchange type by perk, first match winning. An attacker with "distancia"
        /// shoots at the opposing attacker (0 to 3 or 3 to 0). A target with "contraataque" gives
        /// "catac", or "dcatac" when it also has "directo". An attacker with "directo" gives "dir";
        /// otherwise "atac". Melee pairs are 0 to 2 for us and 3 to 1 for them.
        /// </summary>
        string asignarAccionIndividual(Unidad aliado, Unidad defensor, bool nuestro)
        {
            int x;
            int y;
            if (aliado.comprobarPerk("distancia"))
            {
                x = 0;
                y = 3;
                if (!nuestro)
                {
                    x = 3;
                    y = 0;
                }
                return "dist|" + x.ToString() + "|" + y.ToString();
            }

            else if (defensor.comprobarPerk("contraataque"))
            {
                x = 0;
                y = 2;
                if (!nuestro)
                {
                    x = 3;
                    y = 1;
                }

                if (defensor.comprobarPerk("directo"))
                    return "dcatac|" + x.ToString() + "|" + y.ToString();
                else
                    return "catac|" + x.ToString() + "|" + y.ToString();
            }
            else if (aliado.comprobarPerk("directo"))
            {
                x = 0;
                y = 2;
                if (!nuestro)
                {
                    x = 3;
                    y = 1;
                }
                return "dir|" + x.ToString() + "|" + y.ToString();
            }
            else
            {
                x = 0;
                y = 2;
                if (!nuestro)
                {
                    x = 3;
                    y = 1;
                }
                return "atac|" + x.ToString() + "|" + y.ToString();
            }
        }//calculamos el turno de cada uno

        /// <summary>
        /// Passes both slot entries by reference to ResolverTurno.matarAotros with whether the
        /// attacker stands on the right, and returns 5, the figure count the animation then fells.
        /// </summary>
        int matarcosas(int atacante, int defensor, turnoResuelto resolucion)
        {
            int x = ResolverTurno.matarAotros(ref enPantalla[atacante], ref enPantalla[defensor], resolucion,(atacante>1));
            return 5;
        }//matamos

        /// <summary>
        /// Animated special. Phase 0 clears the slot highlights, applies the effects at once
        /// through realizarSpecialRapido, which sets the highlights, and loads the texture
        /// sequence. After that a step counter moves on just over every 83 ms, and the special ends
        /// once it passes the sequence length: six textures end on the seventh step.
        /// </summary>
        bool realizarSpecial(string realizar,ref Ejercito aliado, ref Ejercito enemigo, GameTime time)
        {
            string[] partir = realizar.Split('+');
            int numerito = int.Parse(partir[1]);
            bool izquierda = (numerito < 2);
            special current = Especiales.devuelveSpecial(partir[0]);
            if (conatdorInterno == 0)
            {
                for (int i = 0; i < dibujarEspecial.Length; i++)
                    dibujarEspecial[i] = false;

                realizarSpecialRapido(realizar, ref aliado, ref enemigo);
                conatdorInterno++;

                frameSpecials = 0;
                frameSpecialsMax = current.secuencia.Length;
                this.frameSpecial = current.secuencia[0];
                return false;
            }
            else
            {
                if (conatdorInterno == 1)
                {
                    temporizadorAlpha += time.ElapsedGameTime.TotalMilliseconds;
                    if (temporizadorAlpha > 1000 / 12)
                    {
                        frameSpecials++;
                        temporizadorAlpha = 0;
                    }
                }
                if (frameSpecials > frameSpecialsMax)
                {
                    for (int i = 0; i < dibujarEspecial.Length; i++)
                        dibujarEspecial[i] = false;
                    frameSpecial = null;
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// Applies a "name+slot" special at once, each effect to each listed target. "mismo" is the
        /// caster's own slot; the aliado and enemigo targets are read from the caster's side, so
        /// for a right-side caster the two armies swap roles.
        /// </summary>
        void realizarSpecialRapido(string realizar, ref Ejercito aliado, ref Ejercito enemigo)
        {
            string[] partir = realizar.Split('+');
            int numerito = int.Parse(partir[1]);
            bool izquierda = (numerito < 2);
            special current = Especiales.devuelveSpecial(partir[0]);
            for (int i = 0; i < current.efectos.Length; i++)
            {
                for (int j = 0; j < current.afectados.Length; j++)
                {
                    Unidad basis = null;
                    switch (current.afectados[j])
                    {
                        case "mismo":
                            switch (numerito)
                            {
                                case 0:
                                    basis = aliado.atacante;
                                    break;
                                case 1:
                                    basis = aliado.defensor;
                                    break;
                                case 2:
                                    basis = enemigo.defensor;
                                    break;
                                case 3:
                                    basis = enemigo.atacante;
                                    break;
                            }
                            break;
                        case "aliadoAtacante"://el aliado hacia nosotros, no el defensor
                            if (izquierda)
                                basis = aliado.atacante;
                            else
                                basis = enemigo.atacante;
                            break;
                        case "aliadoDefensor":
                            if (izquierda)
                                basis = aliado.defensor;
                            else
                                basis = enemigo.defensor;
                            break;
                        case "enemigoAtacante":
                            if (izquierda)
                                basis = enemigo.atacante;
                            else
                                basis = aliado.atacante;
                            break;
                        case "enemigoDefensor":
                            if (izquierda)
                                basis = enemigo.defensor;
                            else
                                basis = aliado.defensor;

                            break;
                    }

                    // The target's slot is found by Equals against each slot unit and highlighted.
                    // If both slots of a side hold the same unit, both light up and v ends on the
                    // higher index.
                    int v = 0;
                    //creme2
                    if (basis.Equals(aliado.atacante))
                    {
                        dibujarEspecial[0] = true;
                        v = 0;
                    }
                    if (basis.Equals(aliado.defensor))
                    {
                        dibujarEspecial[1] = true;
                        v = 1;
                    }
                    if (basis.Equals(enemigo.defensor))
                    {
                        dibujarEspecial[2] = true;
                        v = 2;
                    }
                    if (basis.Equals(enemigo.atacante))
                    {
                        dibujarEspecial[3] = true;
                        v = 3;

                    }

                    // "*N" effects deal N less the target's armour value at index 3. If anything
                    // is left, N/10 figures fall at once and cantidad drops by the remainder:
                    // "*40" against armour 15 leaves 25, fells 4 figures and takes 25 troops.
                    if (current.efectos[i].StartsWith("*"))
                    {
                        int x = int.Parse(current.efectos[i].TrimStart('*'));

                        int ps = x - basis.armadura.tiposDañoPrincipal[3];

                        if (ps > 0)
                        {
                            matar(v, x / 10);
                            basis.cantidad -= ps;
                        }
                    }
                }
            }


        }
        /// <summary>
        /// After the round: slots whose unit has no troops left, or is marked huida and has run
        /// outward (10..19 px per call) off the field, pass to the other unit of its side, and empty
        /// slots refilled in the army are set up again.
        /// </summary>
        public void retirarHuidos(Ejercito aliado,Ejercito enemigo, GameTime time)
        {
            // Animar runs first so the flee animation set below lasts to the draw.
            Animar(time);
            for(int i=0;i<enPantalla.Length;i++)
            {
                if(enPantalla[i]!=null)
                { 
                // An empty slot takes over the side's other unit, so both slots then hold the same
                // unit.
                if(enPantalla[i].cantidad<1)
                    {
                        switch(i)
                        {
                            case 0:
                                aliado.atacante = aliado.defensor;
                                break;
                            case 1:
                                aliado.defensor = aliado.atacante;
                                break;
                            case 2:
                                enemigo.defensor = enemigo.atacante;
                                break;
                            case 3:
                                enemigo.atacante = enemigo.defensor;
                                break;
                        }
                    }
                    else if(enPantalla[i].huida)
                    {
                        // check stays true only when every figure is past -100 on the left or 1380
                        // on the right.
                        bool check = true;
                        for(int j=0;j<posiciones[i].Length;j++)
                        {
                            animacion[i][j] = "moverse";
                            int salir = 10 + cadencia[i][j];
                           if(i<2)
                                salir *= -1;
                            posiciones[i][j].X += salir;
                            if(i<2)
                           {
                            if (posiciones[i][j].X > -100)
                                check = false;
                           }
                            else if (posiciones[i][j].X < 1380)
                                check = false;
                        }
                        if(check)
                        {
                            switch (i)
                            {
                                case 0:
                                    aliado.atacante = aliado.defensor;
                                    break;
                                case 1:
                                    aliado.defensor = aliado.atacante;
                                    break;
                                case 2:
                                    enemigo.defensor = enemigo.atacante;
                                    break;
                                case 3:
                                    enemigo.atacante = enemigo.defensor;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // A slot with no unit is rebuilt through cambioRapido from the unit the army
                    // now holds there, when it holds one.
                    switch(i)
                    {
                        case 0:
                            if (aliado.atacante != null)
                                cambioRapido(ref aliado, ref enemigo, i, aliado.atacante.Nombre);
                            break;
                        case 1:
                            if (aliado.defensor != null)
                                cambioRapido(ref aliado, ref enemigo, i, aliado.defensor.Nombre);
                            break;
                        case 2:
                            if (enemigo.defensor != null)
                            cambioRapido(ref aliado, ref enemigo, i, enemigo.defensor.Nombre);
                            break;
                        case 3:
                            if (enemigo.atacante!=null)
                            cambioRapido(ref aliado, ref enemigo, i, enemigo.atacante.Nombre);
                            break;
                    }
                }
            }
        }
    }
}
