/*
 * Runs the per-frame decision logic for one fighter, whether it is moved by a gamepad or by its
 * own AI. Each update advances timers and re-rolls random offsets. It then picks a destination by
 * personality, lets asignarAccion start, queue or end an order, and computes the new position from
 * the stick, the AI destination or a push. The result goes back as a SendIA with the animation
 * name. An order owns the shared fields cargaanimacion, lockEncarado, repeticionesNec,
 * realizandoaccion and permitemovimiento from its start until its repetitions run out. IAorders
 * turns one text row into an order with a trigger check, animation, duration and turbo cost.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace Modos.ZalreLix
{
    /// <summary>
    /// Clase principal de la IA, donde se decide como y cuando se adapta la acción a realizar.
    /// </summary>
    class ParametrosIA : IAinterface
    {
        #region Atributos
        /// <summary>
        /// Sentido en el que el personaje IA desplaza su destino aleatorio.
        /// </summary>
        bool avanceLoco;
        /// <summary>
        /// Para comprobar si el personaje IA dispone o no del suficiente turbo para realizar determinada orden.
        /// </summary>
        private bool preparadoTurbo;
        /// <summary>
        /// Acción reservada para acciones interrumpidas por haber sufrido un ataque.
        /// </summary>
        private IAorders espera;
        /// <summary>
        /// Variable de control de accion en espera.
        /// </summary>
        private bool alaEspera;
        /// <summary>
        /// Variable de reserva para accion en espera.
        /// </summary>
        private int reservaEspera;
        /// <summary>
        /// Comprobador de enemigos cercanos.
        /// </summary>
        Vector2 enemigoCerca;
        /// <summary>
        /// Con este control booleano el personaje IA jugador solo realizara una vez x la acción de su defunción.
        /// </summary>
        bool yatehasmuerto;
        /// <summary>
        /// Variable de controlo del movimiento del personaje IA.
        /// </summary>
        private bool moviendose;
        /// <summary>
        /// Set by setAceleracion and read by the next update, which returns a single "colision"
        /// command and clears it, so one push reports one collision.
        /// </summary>
        private bool generalanzado;
        /// <summary>
        /// setAltura is the pending height added by setAceleracion and setZ, and altura is how much
        /// elevar has climbed toward it; once altura reaches setAltura both go back to zero.
        /// </summary>
        private int altura, setAltura;
        #endregion
        #region Propiedades
        /// <summary>
        /// Devuelve si el personaje IA dispone o no del suficiente turbo para realizar determinada orden.
        /// </summary>
        public bool PreparadoTurbo
        {
            get
            {
                // Reset to false at the start of each asignarAccion and then set from
                // comprobacionPosibleTurbo for each priority order checked, so it reflects the
                // last one examined before the method returned.
                return preparadoTurbo;
            }
        }
        /// <summary>
        /// Devuelve si el personaje IA está o no moviendose.
        /// </summary>
        public bool Moviendose
        {
            get
            {
                // Cleared at the start of every update and set again only when a horizontal step
                // or a push is computed.
                return moviendose;
            }
        }
        /// <summary>
        /// Milliseconds accumulated since the last shift of the zumbado map destination; the shift
        /// happens once this exceeds 5000, and then it restarts from zero.
        /// </summary>
        float cambiDestino = 0;
        /// <summary>
        /// While true, the drogado personality stops pursuing and goes back to destinoMapa;
        /// AfeccionLimite toggles it.
        /// </summary>
        private bool afectadoPorLimite = false;
        /// <summary>
        /// Cover rectangles already struck during the current push, so each cover gets one impact
        /// and one facing flip; update replaces the list once the fighter is neither thrown nor
        /// accelerating.
        /// </summary>
        private List<Rectangle> reboteados = new List<Rectangle>();
        /// <summary>
        /// Starts as "none"; a push sets it to the flipped facing when it hits cover, or to the
        /// current facing when it would leave the area.
        /// </summary>
        public string rebotado
        {
            get;set;
        }
        /// <summary>
        /// "none" means the facing is free; when an order starts it copies encarado, so movement
        /// during the order cannot turn the fighter until the order ends.
        /// </summary>
        string lockEncarado = "none";
        string encaradocerrado = "i";
        /// <summary>
        /// Height above the ground, raised by elevar and setZ and lowered every update by
        /// descender, which never lets it go below zero.
        /// </summary>
        int ejeZ = 0;
        public int Z { get { return ejeZ; } }
        /// <summary>
        /// Current pursuit assignment; prosecucionVacia, built the same way, is the value compared
        /// with Equals to tell whether any pursuit has been assigned.
        /// </summary>
        private prosecutor estadoProsecuccion = new prosecutor(0);
        private prosecutor prosecucionVacia = new prosecutor(0);
        /// <summary>
        /// Animation repetitions the running order or stun needs before it ends; -1 when nothing is
        /// running.
        /// </summary>
        private int repeticionesNec = -1;
        /// <summary>
        /// Base animation built from a state name plus the facing letter, for example "quieto" +
        /// "i" or "moverse" + "d".
        /// </summary>
        private string animacion = "quieto";
        /// <summary>
        /// Animation of the running order or stun, or "none"; ostiado and asignarAnimacion give it
        /// precedence over the base animation.
        /// </summary>
        private string cargaanimacion = "none";
        /// <summary>
        /// ID of the enemy picked by buscarEnAltura, or -1 when none is held; it also decides which
        /// way the AI faces while moving.
        /// </summary>
        private int blancoAsignado = -1;
        /// <summary>
        /// Push speed spent by desplazamientoDisparado, which drops it by 2 each call; elevar also
        /// uses it as its climb step.
        /// </summary>
        public int aceleracion
        {
            get;set;
        }
        public string encarado  
        {
            get;set;
        }
        public string setAnimacionParado
        {
            get;set;
        }
        public string ostiado
        {
            get
            {
                // The running animation wins whenever one is loaded, otherwise the base idle or
                // moving animation is reported.
                if (cargaanimacion != "none") return cargaanimacion; else return animacion;
            }
        }
        public bool Realizado
        {
            get
            {
                // True when no order is running, and also while stunned, because aturdido sets
                // bloqueado together with realizandoaccion.
                return !realizandoaccion || bloqueado;
            }
        }
        public bool quieto
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Key of this fighter in the luchadores dictionary; every lookup of its own entry depends
        /// on it, and reasignar changes it.
        /// </summary>
        int id;
        /// <summary>
        /// pensar counts idle frames before non-priority orders are checked; ajustePensar is
        /// re-rolled by transfPos.
        /// </summary>
        int pensar, ajustePensar;
        /// <summary>
        /// Random 0 to 1499 ms added to the 1000 ms interval between re-rolls of the offsets.
        /// </summary>
        int ajustetemp;
        /// <summary>
        /// One entry per row after the first of listadoOrdenes; asignarAccion returns indexes into
        /// it.
        /// </summary>
        IAorders[] ordenes;
        /// <summary>
        /// Penalty passed to the "speed" score lookup when the step size is computed.
        /// </summary>
        int penalizadorAccion = 0;
        /// <summary>
        /// Running time in milliseconds.
        /// </summary>
        float temporizador = 0;
        /// <summary>
        /// Milliseconds since the last call to transfPos from update.
        /// </summary>
        float tiemposuerte = 0;
        /// <summary>
        /// destinoFinal is the point the next step heads for; destinoMapa is the fallback point
        /// taken from the start positions, which zumbado keeps shifting.
        /// </summary>
        Vector2 destinoFinal, destinoMapa;
        /// <summary>
        /// Random offsets added to pursuit points so that several pursuers of one enemy spread out;
        /// their ranges come from transfPos.
        /// </summary>
        Vector2 variacion1, variacion2, variacion3;
        /// <summary>
        /// False while a running order forbids moving or while stunned; then no step is computed.
        /// </summary>
        bool permitemovimiento;
        /// <summary>
        /// True from the start of an order or stun until asignarAccion sees the repetitions exceed
        /// repeticionesNec.
        /// </summary>
        bool realizandoaccion;
        /// <summary>
        /// Set only by aturdido and cleared when the running action ends.
        /// </summary>
        bool bloqueado;
        /// <summary>
        /// Parsed from the first cell of the order list; it selects the start position, the
        /// destination method and the penalty at which normal orders stop.
        /// </summary>
        enum personalidad
        {
            temerario, cobarde, defensivo, drogado, zumbado
        }
        personalidad caracter;
        #endregion
        #region Constructores
        /// <summary>
        /// Genera la IA a partir de las posiciones iniciales y el listado de ordenes.
        /// </summary>
        public ParametrosIA(Vector2[] posInicio, string[][] listadoOrdenes, int ID, Random suerte)
        {
            // Offsets are rolled first so they already exist when the first destination is
            // computed.
            transfPos(suerte);
            id = ID;
            rebotado = "none";
            encarado = "i";
            // The first row holds the personality, so there is one order fewer than rows; for
            // example 4 rows give 3 orders. An empty list would give a negative size and throw.
            ordenes = new IAorders[listadoOrdenes.Length - 1];
            for (int i = 1; i < listadoOrdenes.Length; i++)
            {
                ordenes[i-1] = new IAorders(listadoOrdenes[i]);
            }
            // Parsed ignoring case; a name that is not one of the five values throws.
            caracter = (personalidad)Enum.Parse(typeof(personalidad), listadoOrdenes[0][0], true);
            // Picks destinoMapa from posInicio by personality, so posInicio needs at least three
            // entries for temerario and drogado.
            AsignarDestino(posInicio);
            permitemovimiento = true;
            setAnimacionParado = "quieto";
        }
        #endregion
        #region Metodos
        /// <summary>
        /// Actualiza las accion del personaje IA.
        /// </summary>
        /// <param name="repeticiones"> Se usa para comprobar cuanto tiempo se ha estado realizando la acción.</param>
        /// <param name="luchadores"> Listado de todos los luchadores.</param>
        /// <param name="coberturas"> listado de todas las coberturas.</param>
        /// <param name="actual"> Personaje IA que se está actualizando.</param>
        /// <param name="area"> area del escenario actual.</param>
        /// <param name="mando"> control de uso.</param>
        /// <param name="botones"> lista de botones activos.</param>
        /// <returns> Devuelve comando de control del personaje.</returns>
        public SendIA update(int repeticiones, ref Dictionary<int, IKombatiente> luchadores, ref Atrezzo[] coberturas, IKombatiente actual,Rectangle area, PlayerIndex mando, bool[] botones, Random transformacion, GameTime time)
        {
            bool jugador = false;
            // Only a fighter whose own entry is on the "fantasma" side counts here; the flag is
            // passed as atravesar, so such a gamepad fighter ignores cover.
            if (luchadores.ContainsKey(id))if (luchadores[id].bando.Equals("fantasma")) jugador = true;
            cambiDestino += (float)time.ElapsedGameTime.TotalMilliseconds;
            tiemposuerte += (float)time.ElapsedGameTime.TotalMilliseconds;
            // For example, with ajustetemp at 300 the offsets are re-rolled once more than 1300 ms
            // have passed.
            if (tiemposuerte > 1000 + ajustetemp)
            {
                transfPos(transformacion);
                tiemposuerte = 0;
            }
            // The destination is refreshed before the order and the step are chosen, so this
            // frame's movement uses it.
            AsignarDestino(ref luchadores, area);
            moviendose = false;
            // Index of the order started this frame, or -1 when none starts, which includes frames
            // where an order is still running.
            int act = asignarAccion(mando, repeticiones, botones, ref luchadores, ref coberturas, actual);
            Vector2 desplazamientos = Vector2.Zero;
            // elevar runs only while a height is pending, but descender runs every frame, so a
            // rising fighter climbs by aceleracion and falls by the gravity steps in the same
            // frame.
            if (setAltura > 0) elevar(aceleracion);
            descender(0);
            // A thrown or still accelerating fighter moves by push; otherwise the struck-cover
            // list is emptied so a later push can hit the same covers again.
            if (actual.arrojado || actual.aceleracion>0)
            {
                desplazamientos = desplazamientoDisparado(ref coberturas, actual, area);
            }
            else
            {
                if (reboteados.Count > 0) reboteados = new List<Rectangle>();
                // actual.jugador selects stick control; every other fighter follows its AI
                // destination.
                if (actual.jugador)
                    desplazamientos = desplazamiento(ref coberturas, actual, area, mando, jugador);
                else
                    desplazamientos = desplazamiento(ref coberturas, actual, area, luchadores);
            }
            // A pending push takes precedence over any order started this frame, although that
            // order's state has already been set.
            if (generalanzado)
            {
                generalanzado = false;
                return new SendIA(desplazamientos, "colision", asignarAnimacion(), tipoAccion.colision);
            }
            else if (act < 0)
                return new SendIA(desplazamientos, "none", asignarAnimacion(), (string)null);
            else
                return new SendIA(desplazamientos, ordenes[act].nombre, asignarAnimacion(), ordenes[act].acto);
        }
        /// <summary>
        /// Calcula el desplazamiento del personaje obtenido por teclado.
        /// </summary>
        /// <param name="coberturas"> Listado de coberturas del escenario.</param>
        /// <param name="actual"> personaje que se está actualizando.</param>
        /// <param name="area"> Area del escenario.</param>
        /// <param name="mando"> Mando de control.</param>
        /// <param name="atravesar"> Comprueba si el personaje IA puede atravesar los cuadros de colision.</param>
        /// <returns> Devuelve el desplazamiento solicitado.</returns>
        public Vector2 desplazamiento(ref Atrezzo[] coberturas,IKombatiente actual, Rectangle area, PlayerIndex mando, bool atravesar)
        {
            Vector2 actualposition = actual.pos;
            if (permitemovimiento)
            {
                // Idle animation is set first and replaced with the moving one only when the stick
                // is deflected.
                animacion = setAnimacionParado+ encarado;
                destinoFinal = new Vector2(actualposition.X, actualposition.Y);
                // destinoFinal is placed one unit from the current position in the stick's
                // direction; stick Y is inverted because screen Y grows downward, and only its
                // sign matters, so any deflection gives a full step.
                if (GamePad.GetState(mando).ThumbSticks.Left.Y < 0)
                    destinoFinal.Y += 1;
                else if (GamePad.GetState(mando).ThumbSticks.Left.Y > 0)
                    destinoFinal.Y -= 1;
                if (GamePad.GetState(mando).ThumbSticks.Left.X > 0)
                    destinoFinal.X += 1;
                else if (GamePad.GetState(mando).ThumbSticks.Left.X < 0)
                    destinoFinal.X -= 1;
                // With the stick centred the position comes back unchanged.
                if (!actualposition.Equals(destinoFinal))
                {
                    int Speed, MovX, MovY;
                    // Step size per frame, for example a speed score of 4 plus a desplazamiento
                    // score of 2 gives 6 pixels on each axis.
                    Speed = actual.ficha.obtenerPuntuacion("speed", penalizadorAccion) + actual.ficha.obtenerPuntuacion("desplazamiento", 0);
                    MovX = 0;
                    MovY = 0;
                    // Only horizontal input changes the facing; vertical movement leaves encarado
                    // as it was.
                    if (destinoFinal.X > actualposition.X)
                    {
                        moviendose = true;
                        encarado = "d";
                        MovX = Speed;
                    }
                    if (destinoFinal.X < actualposition.X)
                    {
                        moviendose = true;
                        encarado = "i";
                        MovX = Speed * -1;
                    }
                    if (destinoFinal.Y > actualposition.Y)
                    {
                        MovY = Speed;
                    }
                    if (destinoFinal.Y < actualposition.Y)
                    {
                        MovY = Speed * -1;
                    }
                    // The lock keeps the facing from the order's start while an order that allows
                    // moving runs.
                    if (lockEncarado != "none") encarado = lockEncarado;
                    animacion = "moverse" + encarado;
                    // For each standing cover, a blocked combined step is retried one axis at a
                    // time and only the blocked axis is zeroed, so the fighter slides along walls.
                    // For example, a (6, 6) step into a wall on the right becomes (0, 6).
                    if (coberturas!=null && !atravesar)
                    {
                        foreach (Atrezzo i in coberturas)
                        {
                            if (i.totalmenteDestruido == false)
                            {
                                if (MovX != 0 || MovY != 0)
                                {
                                    if (posiciontemporal(actual.colision, MovX, MovY).Intersects(i.colision))
                                    {
                                        if (MovX != 0)
                                            if (posiciontemporalX(actual.colision, MovX).Intersects(i.colision))
                                                MovX = 0;
                                        if (MovY != 0)
                                            if (posiciontemporalY(actual.colision, MovY).Intersects(i.colision))
                                                MovY = 0;
                                    }
                                }
                                else
                                {
                                    // Once both axes are zero no other cover can change the
                                    // result, so the loop stops.
                                    break;
                                }
                            }
                        }
                    }
                    if (MovX != 0 || MovY != 0)
                    {
                        // Same per-axis rule against the stage: the collision box must stay
                        // entirely inside area.
                        if (!area.Contains(posiciontemporal(actual.colision, MovX, MovY)))
                        {
                            if (MovX != 0)
                                if (!area.Contains(posiciontemporalX(actual.colision, MovX)))
                                    MovX = 0;
                            if (MovY != 0)
                                if (!area.Contains(posiciontemporalY(actual.colision, MovY)))
                                    MovY = 0;
                        }
                    }
                    // The result is the new absolute position, the step added to the current
                    // position.
                    return new Vector2(MovX, MovY) + actualposition;
                }
            }
            return actualposition;
        }
        /// <summary>
        /// Calcula el desplazamiento del personaje obtenido por la IA.
        /// </summary>
        /// <param name="coberturas"> Listado de coberturas del escenario.</param>
        /// <param name="actual"> personaje que se está actualizando.</param>
        /// <param name="area"> Area del escenario.</param>
        /// <param name="luchadores"> Listado de luchadores.</param>
        /// <returns> Devuelve el desplazamiento solicitado.</returns>
        public Vector2 desplazamiento(ref Atrezzo[] coberturas, IKombatiente actual, Rectangle area, Dictionary<int, IKombatiente> luchadores)
        {
            Vector2 actualposition = actual.pos;
            if (permitemovimiento)
            {
                // Idle animation is set first and replaced with the moving one below when a step
                // is computed.
                animacion = setAnimacionParado + encarado;
                // A step is computed when the fighter is not at destinoFinal, or when destinoFinal
                // lies left or right of the area.
                if (!actualposition.Equals(destinoFinal) || destinoFinal.X > area.Right || destinoFinal.X < area.Left)
                {
                    int Speed, MovX, MovY;
                    Speed = actual.ficha.obtenerPuntuacion("speed", penalizadorAccion ) + actual.ficha.obtenerPuntuacion("desplazamiento", 0);
                    MovX = 0;
                    MovY = 0;
                    if (destinoFinal.X > actualposition.X)
                    {
                        moviendose = true;
                        encarado = "d";
                        MovX = Speed;
                    }
                    if (destinoFinal.X < actualposition.X)
                    {
                        moviendose = true;
                        encarado = "i";
                        MovX = Speed * -1;
                    }
                    if (destinoFinal.Y > actualposition.Y)
                    {
                        MovY = Speed;
                    }
                    if (destinoFinal.Y < actualposition.Y)
                    {
                        MovY = Speed * -1;
                    }
                    // The facing turns toward the assigned target and then toward the pursuit
                    // target, so the pursuit target decides when both exist.
                    if (blancoAsignado != -1 && luchadores.ContainsKey(blancoAsignado))
                    {
                        if (luchadores[blancoAsignado].pos.X < actual.pos.X) encarado = "i"; else if (luchadores[blancoAsignado].pos.X > actual.pos.X) encarado = "d";
                    }
                    if (estadoProsecuccion.id != -1 && luchadores.ContainsKey(estadoProsecuccion.id))
                    {
                        if (luchadores[estadoProsecuccion.id].pos.X < actual.pos.X) encarado = "i"; else if (luchadores[estadoProsecuccion.id].pos.X > actual.pos.X) encarado = "d";
                    }
                    // A coward with an enemy in range moves destinoFinal away; the step is already
                    // computed, so this only affects the next frame.
                    if (!enemigoCerca.Equals(Vector2.Zero) && caracter==personalidad.cobarde)huir(area);
                    if (lockEncarado != "none")
                    {
                        encarado = lockEncarado;
                    }
                    animacion = "moverse" + encarado;
                    // Same cover and area checks as for stick movement, with no exception for
                    // crossing cover.
                    if (coberturas != null)
                    {
                        foreach (Atrezzo i in coberturas)
                        {
                            if (i.totalmenteDestruido == false)
                            {
                                if (MovX != 0 || MovY != 0)
                                {
                                    if (posiciontemporal(actual.colision, MovX, MovY).Intersects(i.colision))
                                    {
                                        if (MovX != 0)
                                            if (posiciontemporalX(actual.colision, MovX).Intersects(i.colision))
                                                MovX = 0;
                                        if (MovY != 0)
                                            if (posiciontemporalY(actual.colision, MovY).Intersects(i.colision))
                                                MovY = 0;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (MovX != 0 || MovY != 0)
                    {
                        if (!area.Contains(posiciontemporal(actual.colision, MovX, MovY)))
                        {
                            if (MovX != 0)
                                if (!area.Contains(posiciontemporalX(actual.colision, MovX)))
                                    MovX = 0;
                            if (MovY != 0)
                                if (!area.Contains(posiciontemporalY(actual.colision, MovY)))
                                    MovY = 0;
                        }
                    }
                    // Steps are clamped so the last one lands on the destination. For example, at
                    // X 100 with destination 103 and speed 6, 106 would pass 103, so MovX becomes
                    // 3.
                    if (MovX > 0) if (actualposition.X<destinoFinal.X && actualposition.X + MovX >= destinoFinal.X) MovX = (int)(destinoFinal.X - actualposition.X);
                    if (MovX < 0) if (actualposition.X > destinoFinal.X && actualposition.X + MovX <= destinoFinal.X) MovX = (int)(actualposition.X - destinoFinal.X) * -1;
                    if (MovY > 0) if (actualposition.Y<destinoFinal.Y && actualposition.Y+MovY >= destinoFinal.Y)MovY = (int)(destinoFinal.Y - actualposition.Y);
                    if (MovY < 0) if (actualposition.Y > destinoFinal.Y && actualposition.Y + MovY <= destinoFinal.Y) MovY = (int)(actualposition.Y - destinoFinal.Y) * -1;
                    // Returns the absolute position, as for stick movement.
                    return new Vector2(MovX, MovY) + actualposition;
                }
            }
            return actualposition;
        }
        /// <summary>
        /// Calcula el desplazamiento del personaje cuando es sometido a algún empuje.
        /// </summary>
        /// <param name="coberturas"> Listado de coberturas del escenario.</param>
        /// <param name="actual"> Personaje que se está actualizando.</param>
        /// <param name="area"> Area del escenario.</param>
        /// <returns> Devuelve el desplazamiento solicitado.</returns>
        public Vector2 desplazamientoDisparado(ref Atrezzo[] coberturas, IKombatiente actual, Rectangle area)
        {
            Vector2 actualposition = actual.pos;
            // A loaded animation starting with "i" or "d" replaces the base animation while the
            // push lasts.
            if (!cargaanimacion.Equals("none")&& ( cargaanimacion.StartsWith("i")|| cargaanimacion.StartsWith("d"))) animacion = cargaanimacion;
            int velocidad, MovX, MovY;
            velocidad = aceleracion;
            MovX = 0;
            MovY = 0;
            // The push goes the way the fighter faces; any facing other than "i" goes right.
            if (encarado.Equals("i"))
            {
                MovX -= velocidad;
                moviendose = true;
            }
            else
            {
                MovX += velocidad;
                moviendose = true;
            }
            // Each call spends 2 of the push speed, so a push starting at 8 moves 8, 6, 4 and 2
            // pixels on successive calls.
            aceleracion -= 2;
            if (coberturas != null)
            {
                foreach (Atrezzo i in coberturas)
                {
                    if (i.totalmenteDestruido == false)
                    {
                        // Any contact stops the whole step; only the first contact with a given
                        // cover flips rebotado and passes the already reduced speed to
                        // recibirImpacto.
                        if (posiciontemporal(actual.colision, MovX, MovY).Intersects(i.colision))
                        {
                            MovX = 0;
                            MovY = 0;
                            if (!(reboteados.Contains(i.colision)))
                            {
                                rebotado = voltear(encarado);
                                reboteados.Add(i.colision);
                                i.recibirImpacto(aceleracion);
                            }
                        }
                    }
                }
            }
            // Leaving the stage also stops the step, but rebotado takes the current facing instead
            // of the flipped one.
            if (!area.Contains(posiciontemporal(actual.colision, MovX, MovY)))
            {
                MovX = 0;
                MovY = 0;
                rebotado = encarado;
            }
            return new Vector2(MovX, MovY) + actualposition;
        }
        #endregion
        #region Métodos interiores.
        /// <summary>
        /// Obtiene la colision temporal del personaje en X.
        /// </summary>
        /// <param name="angle"> Cuadro de colision activa.</param>
        /// <param name="MoverX"> Posición de desplazamiento.</param>
        /// <returns> Devuelve el cuadro de colisión en función al desplazamiento.</returns>
        private Rectangle posiciontemporalX(Rectangle angle,int MoverX)
        {
            // Returns the collision box shifted by the step without changing it, used to probe the
            // horizontal axis alone.
            return new Rectangle(MoverX + angle.X, angle.Y, angle.Width, angle.Height);
        }
        /// <summary>
        /// Obtiene la colision temporal del personaje en Y.
        /// </summary>
        /// <param name="angle"> Cuadro de colision activa.</param>
        /// <param name="Movery"> Posición de desplazamiento.</param>
        /// <returns> Devuelve el cuadro de colisión en función al desplazamiento.</returns>
        private Rectangle posiciontemporalY(Rectangle angle, int Movery)
        {
            // Same probe for the vertical axis alone.
            return new Rectangle(angle.X, Movery + angle.Y, angle.Width, angle.Height);
        }
        /// <summary>
        /// Obtiene la colision temporal del personaje.
        /// </summary>
        /// <param name="angle"> Cuadro de colision activa.</param>
        /// <param name="moverx"> Posición de desplazamiento en X.</param>
        /// <param name="Movery"> Posición de desplazamiento en Y.</param>
        /// <returns> Devuelve el cuadro de colisión en función al desplazamiento.</returns>
        private Rectangle posiciontemporal(Rectangle angle,int moverx,int Movery)
        {
            // Probe of the combined step; when it collides, the single-axis probes decide which
            // axis to zero.
            return new Rectangle(angle.X + moverx, Movery + angle.Y, angle.Width, angle.Height);
        }
        /// <summary>
        /// Actualiza el destino del personaje según su personalidad.
        /// </summary>
        /// <param name="luchadores"> Listado de luchadores.</param>
        /// <param name="area"> Area del escenario.</param>
        private void AsignarDestino(ref Dictionary<int,IKombatiente> luchadores, Rectangle area)
        {
            // Only cowards scan for enemies within 350 pixels horizontally; for the other
            // personalities enemigoCerca keeps its previous value, which starts as zero.
            if (caracter == personalidad.cobarde) enemigoCerca = buscarDistancia(350,ref luchadores);
            // Cowards, defensive and zumbado fighters line up with a target's height, temerario
            // pursues, and drogado pursues until afectadoPorLimite sends it back to its map point.
            switch (caracter)
            {
                case personalidad.cobarde:
                    buscarEnAltura(ref luchadores);
                    break;
                case personalidad.defensivo:
                    buscarEnAltura(ref luchadores);
                    break;
                case personalidad.temerario:
                    buscarCaminoOfensivo(ref luchadores);
                    break;
                case personalidad.drogado:
                    if (!afectadoPorLimite) buscarCaminoOfensivo(ref luchadores);
                    else
                    {
                        // The map point is restored first, and buscarEnAltura then replaces only
                        // its Y with the target's.
                        destinoFinal = destinoMapa;
                        buscarEnAltura(ref luchadores);
                    }
                    break;
                case personalidad.zumbado:
                    buscarEnAltura(ref luchadores);
                    // Every 5000 ms the map point moves by lanzarDado(200) horizontally and
                    // lanzarDado(80) - 40 vertically, forward or back depending on avanceLoco;
                    // this uses the fighter's own entry, so id must be in luchadores.
                    if (cambiDestino > 5000)
                    {
                        if (avanceLoco) destinoMapa += new Vector2(luchadores[id].lanzarDado(200),luchadores[id].lanzarDado(80) - 40);
                        else destinoMapa -= new Vector2(luchadores[id].lanzarDado(200), luchadores[id].lanzarDado(80) - 40);
                        cambiDestino = 0;
                    }
                    break;
            }
        }
        /// <summary>
        /// Asigna el destino al personaje actual.
        /// </summary>
        /// <param name="destinos"> Posiciones finales a las que puede ir.</param>
        private void AsignarDestino(Vector2[] destinos)
        {
            // Start positions by personality: cobarde uses index 0, defensivo and zumbado index 1,
            // temerario and drogado index 2.
            switch (caracter)
            {
                case personalidad.cobarde:
                    destinoMapa = destinos[0];
                    break;
                case personalidad.defensivo:
                    destinoMapa = destinos[1];
                    break;
                case personalidad.temerario:
                    destinoMapa = destinos[2];
                    break;
                case personalidad.drogado:
                    destinoMapa = destinos[2];
                    break;
                case personalidad.zumbado:
                    destinoMapa = destinos[1];
                    break;
            }
            // destinoFinal starts as a copy of the map point.
            destinoFinal = new Vector2(destinoMapa.X, destinoMapa.Y);
        }
        /// <summary>
        /// Comprueba cuando se puede almacenar una acción, así comprobando si se ha realizado o no, durante cuanto tiempo y a que accion se le ha asignado
        /// y comprobando si hay alguna acción preferente activa entre las acciones, devolviendo una u otra dependiendo de cuando el personaje realiza
        /// o puede realizar una accion.
        /// </summary>
        /// <param name="mando"> Mando de control. </param>
        /// <param name="repeticiones"> Repeticiones de la animación.</param>
        /// <param name="Botones"> Listado de botones activos.</param>
        /// <param name="luchadores"> Listado de luchadores.</param>
        /// <param name="coberturas"> Listado de coberturas.</param>
        /// <param name="actual"> Personaje que se está actualizando.</param>
        /// <returns> Devuelve la orden realizada o en preparación.</returns>
        private int asignarAccion(PlayerIndex mando, int repeticiones, bool[] Botones, ref Dictionary<int,IKombatiente> luchadores, ref Atrezzo[] coberturas, IKombatiente actual)
        {
            preparadoTurbo = false;
            // Above each personality's penalty limit (8, 3, 6, 6, 4) normal orders stop starting;
            // priority orders and player-controlled fighters are not held back by it.
            bool activo = true;
            switch (caracter)
            {
                case personalidad.cobarde:
                    if (actual.penalizacionAtaque > 8) activo = false;
                    break;
                case personalidad.defensivo:
                    if (actual.penalizacionAtaque > 3) activo = false;
                    break;
                case personalidad.temerario:
                    if (actual.penalizacionAtaque > 6) activo = false;
                    break;
                case personalidad.drogado:
                    if (actual.penalizacionAtaque > 6) activo = false;
                    break;
                case personalidad.zumbado:
                    if (actual.penalizacionAtaque > 4) activo = false;
                    break;
            }
            // A queued priority order starts as soon as the fighter is neither thrown nor busy,
            // with the same state changes as a direct start.
            if (alaEspera && !actual.arrojado && !realizandoaccion)
            {
                alaEspera = false;
                cargaanimacion = espera.animacion;
                lockEncarado = encarado;
                repeticionesNec = espera.repeticiones;
                realizandoaccion = true;
                permitemovimiento = espera.permiteMoverse;
                pensar = 0;
                return reservaEspera;
            }
            else
            {
                // Priority orders are checked every frame, even during another action or a throw.
                // Turbo is charged as soon as the condition passes, even when the order is only
                // queued; the loop continues afterwards, so a later matching order replaces the
                // queued one.
                for (int i = 0; i < ordenes.Length; i++)
                {
                    if (ordenes[i].prioridad)
                    {
                        preparadoTurbo = ordenes[i].comprobacionPosibleTurbo(actual.turbo);
                        // The condition check receives a fresh lanzarDado(100) roll each time.
                        if (ordenes[i].cp.comprobar(Botones, mando, actual, ref luchadores,actual.lanzarDado(100)))
                        {
                            ordenes[i].bajarTurbo(ref luchadores, actual.ID);
                            if (actual.arrojado || realizandoaccion)
                            {
                                espera = ordenes[i];
                                reservaEspera = i;
                                alaEspera = true;
                            }else
                            {
                                cargaanimacion = ordenes[i].animacion;
                                lockEncarado = encarado;
                                repeticionesNec = ordenes[i].repeticiones;
                                realizandoaccion = true;
                                permitemovimiento = ordenes[i].permiteMoverse;
                                pensar = 0;
                                return i;
                            }
                            
                        }
                    }
                }
                // While thrown, no order ends and no normal order starts.
                if (!actual.arrojado)
                {
                    if (realizandoaccion)
                    {
                        // The action ends once repetitions exceed the needed count, for example on
                        // the third with repeticionesNec 2; it then frees movement, facing and the
                        // stun flag.
                        if (repeticiones > repeticionesNec)
                        {
                            cargaanimacion = "none";
                            lockEncarado = "none";
                            repeticionesNec = -1;
                            realizandoaccion = false;
                            permitemovimiento = true;
                            bloqueado = false;
                            return -1;
                        }
                    }
                    else
                    {
                        // Thinking delay: with intelligence 8, pensar must exceed 4, so the first
                        // check comes on the fifth idle frame. pensar is not reset when nothing
                        // matches, so after the delay the orders are checked every frame; players
                        // skip the delay.
                        if (activo || actual.jugador)
                        {
                            pensar++;
                            if (pensar > 12 - actual.obtenerInteligencia || actual.jugador)
                            {
                                // The first matching order in row order wins, so the row order
                                // sets precedence among normal orders.
                                for (int i = 0; i < ordenes.Length; i++)
                                {
                                    if (!ordenes[i].prioridad && ordenes[i].cp.comprobar(Botones, mando, actual, ref luchadores, actual.lanzarDado(100)))
                                    {
                                        cargaanimacion = ordenes[i].animacion;
                                        lockEncarado = encarado;
                                        repeticionesNec = ordenes[i].repeticiones;
                                        realizandoaccion = true;
                                        permitemovimiento = ordenes[i].permiteMoverse;
                                        pensar = 0;
                                        return i;
                                    }
                                }
                            }
                        }
                    }
                }
                return -1;
            }
        }
        /// <summary>
        /// Asigna la animación adecuada.
        /// </summary>
        /// <returns> Devuelve la animación a cargar.</returns>
        private string asignarAnimacion()
        {
            // With movement blocked the name is facing + loaded animation, for example "i" +
            // "mareado" gives "imareado"; otherwise the loaded animation is appended to the base
            // one.
            if (!cargaanimacion.Equals("none"))
            {
               if (!permitemovimiento)
                {
                    return encarado + cargaanimacion;
                }
                else return animacion + cargaanimacion;
            }
            else return animacion;
        }
        /// <summary>
        /// A stun counts as a running action with movement blocked; "marear" lasts until
        /// repetitions exceed 4, "aturdido" 0 and "arrojado" -1. Any other string still blocks the
        /// fighter but keeps the previous loaded animation and count.
        /// </summary>
        public void aturdido(string estado)
        {
            bloqueado = true;
            permitemovimiento = false;
            realizandoaccion = true;
            switch (estado)
            {
                case "marear":
                    cargaanimacion = "mareado";
                    repeticionesNec = 4;
                    break;
                case "aturdido":
                    cargaanimacion = "aturdido";
                    repeticionesNec=0;
                    break;
                case "arrojado":
                    cargaanimacion = "arrojado";
                    repeticionesNec=-1;
                    break;
            }
        }
        /// <summary>
        /// A push with no height that will be reported as a collision on the next update.
        /// </summary>
        public void setAceleracion(int speed)
        {
            aceleracion = speed;
            generalanzado = true;
        }
        /// <summary>
        /// Adds height to the pending climb and restarts the climb count; lanzado true suppresses
        /// the collision command.
        /// </summary>
        public void setAceleracion(int speed,int height,bool lanzado)
        {
            if (!lanzado) generalanzado = true;
            aceleracion = speed;
            setAltura += height;
            altura = 0;
        }
        /// <summary>
        /// Climbs by avance per call until the count reaches the target, then clears both. For
        /// example, with a target of 30 and a step of 12, the count goes 12, 24, 36 and the next
        /// call resets it.
        /// </summary>
        public void elevar(int avance)
        {
            if (altura < setAltura)
            {
                altura += avance;
                ejeZ += avance;
            }
            else
            {
                setAltura = 0;
                altura = 0;
            }
        }
        /// <summary>
        /// The checks cascade on the already reduced height: from 25 it drops to 15, then 9, then
        /// 6. From 2 it drops to -1 and is clamped to 0.
        /// </summary>
        public void descender(int avance)
        {
            if (ejeZ > 0)
            {
                if (ejeZ > 20) ejeZ -= 10 + avance;
                if (ejeZ > 10) ejeZ -= 6 + avance;
                if (ejeZ > 0) ejeZ -= 3 + avance;
                if (ejeZ < 0) ejeZ = 0;
            }
        }
        /// <summary>
        /// Anything other than "i" turns into "i".
        /// </summary>
        private string voltear(string dato)
        {
            if (dato.Equals("i"))
                return "d";
            else
                return "i";
        }
        /// <summary>
        /// Clears only the loaded animation; the running action and its flags stay as they are.
        /// </summary>
        public void reinicializar()
        {
            cargaanimacion = "none";
        }

        /// <summary>
        /// Lifts the fighter at once and also raises the pending height that elevar climbs toward.
        /// </summary>
        public void setZ(int zeta)
        {
            setAltura += zeta;
            ejeZ += zeta;
        }
        /// <summary>
        /// The next pursuit update places the destination from this assignment.
        /// </summary>
        public void cambiarEstadoProsecutor(prosecutor estadoProsecutor)
        {
            estadoProsecuccion = estadoProsecutor;
        }
        /// <summary>
        /// Random.Next(n) gives 0 to n-1, so variacion1 spans X -50..49 and Y -25..24, variacion2
        /// spans X -70..129 and Y -50..24, and variacion3 spans X 0..199 and Y -75..74.
        /// </summary>
        public void transfPos(Random suerte)
        {
            variacion1 = new Vector2(suerte.Next(100) - 50, suerte.Next(50) - 25);
            variacion2 = new Vector2(suerte.Next(200) - 70, suerte.Next(75) - 50);
            variacion3 = new Vector2(suerte.Next(200), suerte.Next(150) - 75);
            ajustetemp =suerte.Next(1500);
            ajustePensar = suerte.Next(30);
        }
        public void girar(string donde)
        {
            encarado = donde;
        }
        /// <summary>
        /// The new value must be this fighter's key in luchadores, because every own-entry lookup
        /// uses it.
        /// </summary>
        public void reasignar(int asignacion)
        {
            id = asignacion;
        }
        /// <summary>
        /// Only the first call checks anything; it returns the name of the first order whose
        /// condition reports a death, and every later call returns "none".
        /// </summary>
        public string accionMuerte()
        {
            if (!yatehasmuerto)
            {
                yatehasmuerto = true;
                foreach (IAorders I in ordenes)
                {
                    if (I.cp.comprobarMuerte()) return I.nombre;
                }
            }
            return "none";
        }
        private void buscarCaminoOfensivo(ref Dictionary<int, IKombatiente> luchadores)
        {
            // enemigoCerca holds the near enemy's ID in X, and that enemy hands out the pursuit
            // role.
            if (!enemigoCerca.Equals(Vector2.Zero))
            {
                estadoProsecuccion = luchadores[(int)enemigoCerca.X].adjudicarPerseguidores(id);
            }
            else if (luchadores.ContainsKey(id))
            {
                // With no pursuit yet, it asks enemies in dictionary order, skipping its own side
                // and "fantasma", and keeps the first assignment that differs from the empty one.
                if (estadoProsecuccion.Equals(prosecucionVacia))
                {
                    foreach (IKombatiente entrada in luchadores.Values)
                    {
                        if (!entrada.bando.Equals(luchadores[id].bando) && !entrada.bando.Equals("fantasma"))
                        {
                            prosecutor next = (entrada.adjudicarPerseguidores(id));
                            if (!next.Equals(estadoProsecuccion))
                            {
                                estadoProsecuccion = next;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // The destination is placed around a living enemy by role: support 280 above
                    // or below, attacker 100 to the left, flanker 190 to the right, each plus an
                    // offset. For example, an attacker with enemy (500, 300) and offset (10, -5)
                    // heads for (410, 295).
                    if (luchadores.ContainsKey(estadoProsecuccion.id) && luchadores[estadoProsecuccion.id].vivo)
                    {
                        Vector2 enemigo = luchadores[estadoProsecuccion.id].pos;
                        switch (estadoProsecuccion.tipo)
                        {
                            case tipoPerseguidor.apoyoalto:
                                destinoFinal = new Vector2(enemigo.X, enemigo.Y - 280) + variacion2;
                                break;
                            case tipoPerseguidor.apoyobajo:
                                destinoFinal = new Vector2(enemigo.X, enemigo.Y + 280) + variacion2;
                                break;
                            case tipoPerseguidor.atacante:
                                destinoFinal = new Vector2(enemigo.X - 100, enemigo.Y) + variacion1;
                                break;
                            case tipoPerseguidor.flanqueador:
                                destinoFinal = new Vector2(enemigo.X + 190, enemigo.Y) + variacion3;
                                break;
                        }
                    }
                    else
                    {
                        // A dead or vanished enemy clears the pursuit and sends the fighter back
                        // to its map point.
                        estadoProsecuccion = prosecucionVacia;
                        destinoFinal = destinoMapa;
                    }
                }
            }
        }
        private void buscarEnAltura(ref Dictionary<int, IKombatiente> luchadores)
        {
            if (blancoAsignado == -1)
            {
                foreach (IKombatiente entrada in luchadores.Values)
                {
                    IKombatiente target = entrada;
                    // The first free enemy in dictionary order becomes the target, and only it is
                    // marked as assigned.
                    if (!target.bando.Equals(luchadores[id].bando) && !target.bando.Equals("fantasma") && target.blancoYaAsignado==false)
                    {
                        blancoAsignado = target.ID;
                        target.blancoYaAsignado = true;
                        break;
                    }
                }
                // For cowards this pass keeps the last enemy in dictionary order and marks every
                // enemy it passes as assigned.
                foreach (IKombatiente entrada in luchadores.Values)
                {
                    IKombatiente target = entrada;
                    if (caracter==personalidad.cobarde && !target.bando.Equals(luchadores[id].bando) && !target.bando.Equals("fantasma"))
                    {
                        blancoAsignado = target.ID;
                        target.blancoYaAsignado = true;
                    }
                }
            }
            else
            {
                // Only the Y of the destination follows the target, so the fighter lines up with
                // it vertically and keeps its horizontal destination.
                if (luchadores.ContainsKey(blancoAsignado) && luchadores[blancoAsignado].vivo)
                {
                    Vector2 posicionBlanco = luchadores[blancoAsignado].pos;
                    destinoFinal = new Vector2(destinoFinal.X, posicionBlanco.Y);
                }
                else
                {
                    // A lost target is released, and the map point is restored until a new one is
                    // picked.
                    blancoAsignado = -1;
                    destinoFinal = destinoMapa;
                }
            }
        }
        /// <summary>
        /// Returns (enemy ID, side) for the first enemy in dictionary order within dist pixels
        /// horizontally, with side 1 to the right and 2 to the left; an enemy at the same X is not
        /// counted, and Zero means none.
        /// </summary>
        private Vector2 buscarDistancia(int dist,ref Dictionary<int, IKombatiente> luchadores)
        {
            foreach (IKombatiente entrada in luchadores.Values)
            {
                if (!entrada.bando.Equals(luchadores[id].bando) && !entrada.bando.Equals("fantasma"))
                {
                    if (entrada.pos.X > luchadores[id].pos.X)if (entrada.pos.X - luchadores[id].pos.X < dist) return new Vector2(entrada.ID, 1);
                    if (entrada.pos.X < luchadores[id].pos.X)if (luchadores[id].pos.X - entrada.pos.X < dist) return new Vector2(entrada.ID, 2);
                }
            }
            return Vector2.Zero;
        }
        private void huir(Rectangle area)
        {
            Vector2 enemigo = enemigoCerca;
            // Side 0 is the empty result and does nothing.
            switch ((int)(enemigo.Y))
            {
                case 0:
                    break;
                case 1://Enemigo a la derecha.
                    // The destination moves 50 pixels away each frame; when that would cross the
                    // edge the fighter only turns. For example, a destination at X 40 with an
                    // enemy on the right would reach -10, so it faces "d".
                    if (destinoFinal.X - 50 > 0) destinoFinal = new Vector2(destinoFinal.X - 50, destinoFinal.Y);
                    else encarado = "d";
                    break;
                case 2://Enemigo a la izquierda.
                    if (destinoFinal.X + 50 < area.Right) destinoFinal = new Vector2(destinoFinal.X + 50, destinoFinal.Y); else encarado = "i";
                    break;

            }
        }
        private void AfeccionLimite(ref Dictionary<int, IKombatiente> luchadores, Rectangle area)
        {
            if (luchadores.ContainsKey(id))
            {
                // The flag turns on below 1% of area.Right and off again only past half of it. For
                // example, with Right 2000 it turns on below 20 and off above 1000.
                if (luchadores[id].pos.X < area.Right / 100 && !afectadoPorLimite)
                {
                    afectadoPorLimite = true;
                }
                else if (luchadores[id].pos.X > area.Right - area.Right / 2 && afectadoPorLimite)
                {
                    afectadoPorLimite = false;
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Row layout: [0] name, [1] condition text, [2] animation, [3] tipoAccion name, matched
    /// case-sensitively, [4] repetitions, optional [5] "si" to allow moving, and optional [6] turbo
    /// cost with [7] receiver. Once [6] is given, [7] must be present.
    /// </summary>
    public struct IAorders
    {
        public bool prioridad;
        public tipoAccion acto;
        public string nombre;
        public string animacion;
        public ComprobarIA cp;
        public int repeticiones;
        public bool permiteMoverse;
        int costeTurbo;
        string receptorTurbo;
        public IAorders(string[] ordenes)
        {
            acto = (tipoAccion)Enum.Parse(typeof(tipoAccion), ordenes[3], false);
            nombre = ordenes[0];
            animacion = ordenes[2];
            cp = new ComprobarIA(ordenes[1]);
            repeticiones = int.Parse(ordenes[4]);
            if (ordenes.Length > 5)
                permiteMoverse = ordenes[5].Equals("si");
            else
                permiteMoverse = true;
            // Conditions starting with "BL" make the order a priority order, checked every frame
            // ahead of the rest.
            if (ordenes[1].StartsWith("BL"))
                prioridad = true;
            else
                prioridad = false;
            if (ordenes.Length > 6)
            {
                costeTurbo = int.Parse(ordenes[6]);
                receptorTurbo = ordenes[7];
            }else
            {
                costeTurbo = 0;
                receptorTurbo = "none";
            }
        }
        /// <summary>
        /// "normal" charges the acting fighter, "jugador" charges every player-controlled fighter,
        /// and any other receiver charges nothing.
        /// </summary>
        public void bajarTurbo(ref Dictionary<int,IKombatiente> combatientes, int actual)
        {
            if (receptorTurbo.Equals("normal"))
            {
                if (combatientes.ContainsKey(actual)) combatientes[actual].turbo -= costeTurbo;
            }
            else if (receptorTurbo.Equals("jugador"))
            {
                foreach (IKombatiente I in combatientes.Values)
                {
                    if (I.jugador) I.turbo -= costeTurbo;
                }
            }
        }
        public bool comprobacionPosibleTurbo(int turbo)
        {
            // True when the turbo covers the cost, so an order with cost 0 always passes.
            return (turbo >= costeTurbo);
        }
    }
}
