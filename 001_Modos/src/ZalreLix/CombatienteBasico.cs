/*
 * Implements a fighter by combining an Awesome stat sheet, sprite graphics and an IA controller
 * that all share one Random. The constructor looks up the fighter's row and animation row in
 * content tables. Each update ticks the sheet's counters, frees dead pursuers and ages the
 * forgiveness window. In the normal state it also regenerates, lets graphics produce a repetition
 * count, asks the IA for destination, animation and action, and returns an Accion or null.
 * recibirImpacto and recibirImpactoArea resolve incoming hits through the attacker's roll against
 * agility and block, then apply damage, stun and knockback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using Microsoft.Xna.Framework.Audio;

namespace Modos.ZalreLix
{
    class CombatienteBasico:IKombatiente
    {
        private string Nombre;
        /// <summary>
        /// Raw turbo value; the turbo property clamps it to 0..13 on every read.
        /// </summary>
        private int _turbo;
        /// <summary>
        /// Count of updates since the last hit received. Once it reaches 50, perdonado is reset to
        /// -1.
        /// </summary>
        private int framesperdon;
        /// <summary>
        /// ID of the last attacker, exposed through Perdonado during the forgiveness window, or -1
        /// afterwards.
        /// </summary>
        private int perdonado;
        public int habilidadesActivas { get { return ficha.perksFuncionando; } }
        public bool imposibleArrojar { get { return noArrojable; } set { noArrojable = value; } }
        /// <summary>
        /// Four pursuer slots holding fighter IDs, where -1 marks a free slot;
        /// actualizarProsecutores keeps the occupied ones packed at the front.
        /// </summary>
        private int[] proseguidores = new int[] { -1, -1, -1, -1 };
        private string Bando;
        private estadoGuerrero estadoTactico;
        private Vector2 destino;
        private int id;
        private int recuperarAtaque;
        private int recuperarVida;
        /// <summary>
        /// Accumulated attack penalty. It is raised by attacks and delayed effects and cleared all
        /// at once by the recovery timer or RecuperarAtaque.
        /// </summary>
        private int penlizacionAtaque = 0;
        private int recuperacionVida = 3000;
        private int recuperacionAtaque = 1600;
        /// <summary>
        /// Repetition count returned by the graphics' first update phase, passed on to the IA.
        /// </summary>
        private int omaly;
        /// <summary>
        /// Every roll in this fighter (hits, dice, attribute increases and the IA's randomness)
        /// draws from this one instance.
        /// </summary>
        private System.Random azar = new System.Random(DateTime.Now.Millisecond);
        private IKekoKombate graficos;
        private IAinterface ordenes;
        private bool noArrojable;
        private bool blancoAsignado;
        private SoundEffectInstance sonido;
        private bool esJugador;
        private Awesome fichaActual;

        public bool preparadoTurbo { get { return ordenes.PreparadoTurbo; } }
        public string mensajejeAtaque { get { return ficha.mensajecansancio(penlizacionAtaque); } }
        public int porcentajeAtaque { get { return ficha.ataqueActual(penlizacionAtaque); } }
        public string textoVida { get { return ficha.vidaToString(); } }
        public int porcentajeVida { get { return ficha.mostrarVida(); } }
        public string nombre { get { return Nombre; } }
        public int penalizacionAtaque { get { return penlizacionAtaque; } }
        public int turbo
        {
            get { if (_turbo < 0)
                    _turbo = 0;
                if (_turbo > 13)
                    _turbo = 13;
                return _turbo; }
            set { _turbo = value; }
        }
        public bool blancoYaAsignado { get { return blancoAsignado; } set { blancoAsignado = value; } }
        public int obtenerInteligencia { get { return ficha.obtenerPuntuacion("overbrained", 0); } }
        public int Perdonado { get { return perdonado; } }
        public SoundEffectInstance tish { get { return sonido; } set { sonido = value; } }
        public string rebotado { get { return ordenes.rebotado; } }
        public int aceleracion { get { return ordenes.aceleracion; } }
        public string encarado { get { return ordenes.encarado; } set { ordenes.encarado = value; } }
        public bool arrojado { get { return ficha.arrojado; } }
        public string bando { get { return Bando; } }
        public estadoGuerrero situacion { get { return estadoTactico; } }
        public int ID { get { return id; } }
        public Vector2 pos { get { return destino; } }
        public bool actuando { get { return ordenes.Realizado; } }
        public bool vivo { get { return ficha.vivo; } }
        public bool jugable { get { return ficha.jugable; } }
        public bool jugador { get { return esJugador; } set { esJugador = value; } }
        public int frameActual { get { return graficos.frameActual; } }
        public Rectangle colision
        {
            get
            {
               // Collision box is a third of the sprite wide and an eighth tall, centred on
               // destino.X with its bottom at destino.Y. Example: ancho 90 and alto 160 give a
               // 30x20 box at (X-15, Y-20).
               return new Rectangle((int)destino.X - graficos.ancho / 3 / 2, (int)destino.Y- graficos.alto / 8, graficos.ancho / 3, graficos.alto / 8);
            }
        }
        public Awesome ficha { get { return fichaActual; } set { fichaActual = value; } }
        public Texture2D cadaver { get { return graficos.muerto; } }
        public CombatienteBasico(string nombre, ContentManager content, Vector2[] posInicio, ref string[][] alterados, string[][] listaperks, int Id, string faccion, Ficha personaje, string ia)
        {
            Nombre = nombre;
            recuperacionAtaque = 1600;
            Bando = faccion;
            estadoTactico = estadoGuerrero.normal;
            destino = posInicio[0];
            id = Id;
            recuperacionVida = 3000;
            ficha = new Awesome(content, personaje, bando, Id, ref alterados, listaperks);
            string[][] listaCombatiente = content.Load<string[][]>("datos/peleas/registroluchadores");
            string[][] listaAnimaciones = content.Load<string[][]>("datos/peleas/registroKekos");
            string[] alterego = null;
            string[] alterAnimEgo = null;
            //buscamos si existe información de este personaje en la lista
            for (int i = 0; i < listaCombatiente.Length; i++)
            {
                // Only the part of the name before '=' is matched, so "guardia=2" looks up
                // "guardia". The next step dereferences alterego, so a matching row must exist.
                if (listaCombatiente[i][0].Equals(nombre.Split('=')[0]))
                {
                    alterego = listaCombatiente[i];
                    break;
                }
            }
            //fin de la obtención de inf. Personaje. Obtención de animacion
            string[] code = alterego[1].Split('#');
            //code: [kombatiente Tipo | nombre]
            for (int i = 0; i < listaAnimaciones.Length; i++)
            {
                if (listaAnimaciones[i][0].Equals(code[1]))
                {
                    alterAnimEgo = listaAnimaciones[i];
                    break;
                }
            }
            //fin de la captura de datos de animaciones
            switch (code[0])
            {
                case "sprite":
                    graficos = new KombatienteSprite(content, alterAnimEgo, code[1]);
                    break;

            }
            ordenes = new ParametrosIA(posInicio, content.Load<string[][]>("datos/fichas/ordenesIA/" + ia), id, azar);
        }
        public Accion update(GameTime time, ref Dictionary<int, IKombatiente> luchadores, ref Atrezzo[] coberturas, Rectangle area, PlayerIndex mando, bool[]botones)
        {
            //conversión de puntuación de velocidad para calcular la velocidad real de moviemiento
             ficha.actualizarContadores((float)time.ElapsedGameTime.TotalMilliseconds);
            // Perks are adjusted against the current clamped turbo before anything else reads the
            // sheet this frame.
            ficha.ajustarPerks(turbo);
            actualizarProsecutores(ref luchadores);
            // Counted in update calls, not time: a hit sets framesperdon to 0, 50 updates later it
            // reaches 50, and the next update clears perdonado.
            if (framesperdon < 50)
                framesperdon++;
            else
                perdonado = -1;
            if (ficha.AnimacionQuieto != ordenes.setAnimacionParado)
                ordenes.setAnimacionParado = ficha.AnimacionQuieto;
            // A thrown fighter stays thrown until the IA's acceleration drops to zero or below.
            if (arrojado)
            {
                if (!(ordenes.aceleracion > 0))
                {//se para de aterrizar.
                    ficha.arrojado = false;
                }
            }
            // Outside the normal state, regeneration, movement and IA decisions are skipped and
            // only the bookkeeping above runs, so no Accion is produced.
            if (estadoTactico == estadoGuerrero.normal)
            {
                contabilizarPuntuaciones(time);
                omaly = graficos.updateFase1(time, ficha.obtenerPuntuacion("speed", 0));//devuelve la baza que se usa para calcular el movimiento
                //decidimos qué hacer en el IA
                //ordenar al "ojo de halcón" calcular un ángulo y una distancia y pues ná
                SendIA decisiones = ordenes.update(omaly, ref luchadores, ref coberturas, this, area,mando,botones, azar,time);
                //después de haber ordenado, ejecutamos órdenes (en caso de que así sea)
                destino = decisiones.destino;
                if (decisiones.animacion != graficos.AnimacionActiva)
                    graficos.cargarAnimacion(decisiones.animacion);
                graficos.updateFase2(destino);//modificado para que la velocidad sea variable con las puntuacinoes

                // actualizarVida runs on both return paths, so health is refreshed once per update
                // whether or not an action is returned.
                if (decisiones.accion != "none")
                {
                    //ejecutamos qué hacer en caso de actuación. Devolvemos acción :D
                    ficha.actualizarVida();
                    return new Accion(id, decisiones.accion, decisiones.clase);
                }
            }
            ficha.actualizarVida();
            return null;
        }
        public void dibujar(SpriteBatch pantalla, int camx, int camy)
        {
            graficos.dibujar(pantalla, camx, camy, ordenes.Z);
        }
        public void contabilizarPuntuaciones(GameTime time)
        {
            // The whole recovery is suspended while the fighter is thrown.
            if (!arrojado)
            {
                if (penlizacionAtaque > 0)
                {
                    recuperarAtaque += time.ElapsedGameTime.Milliseconds;
                    // Example: a recuperacionAtaque score of 400 clears the entire penalty once
                    // more than 1200 ms have accumulated since the last attack. The timer only
                    // runs while a penalty exists.
                    if (recuperarAtaque > recuperacionAtaque - ficha.obtenerPuntuacion("recuperacionAtaque", 0))
                    {
                        recuperarAtaque = 0;
                        penlizacionAtaque = 0;
                    }
                }
                recuperarVida += time.ElapsedGameTime.Milliseconds;
                // Example: a recuperacionVida score of 500 heals nivel plus the regeneracion score
                // each time more than 2500 ms accumulate.
                if (recuperarVida > recuperacionVida - ficha.obtenerPuntuacion("recuperacionVida", 0))
                {
                    ficha.recuperarVida(ficha.nivel + ficha.obtenerPuntuacion("regeneracion", 0));
                    recuperarVida = 0;
                }
            }
        }
        public void actualizarPostAccion(int penAtaque, int recAtaq)
        {
            penlizacionAtaque+=penAtaque;
            recuperarAtaque += recuperarAtaque;
            recuperarAtaque = 0;
        }
        public string recibirImpacto(Ataque ataque, IKombatiente agresor)
        {
            string valorado = "none";
            // The attacker rolls against this fighter. Below 6 or below 6 plus agility is a dodge,
            // and the method returns before any damage, stun or knockback.
            int esquivol = agresor.tirada(this,ataque);
            if (esquivol < 6)
                return "def";
            int agilidad = ficha.obtenerPuntuacion("agility", 0);
            if (esquivol < 6 + agilidad)
                return "def";
            int blq = 0;
            // Attacks with the "pry" perk ignore block entirely.
            if (ataque.perks == null || !ataque.perks.Contains("pry"))
                blq = obtenerBloqueo();
            int daño = 0;
            int fuerza = 0;
                if (!ataque.estadistica.Equals("none"))
                    fuerza = agresor.ficha.obtenerPuntuacion(ataque.estadistica, 0);
                // Example with agility 3 and block 4 (threshold 13): a roll of 12 deals half of
                // base plus strength, 20 deals base plus strength plus 7, 23 deals plus 10 without
                // the critical flag, and 24 or more deals plus 10 with the critical flag.
                if (esquivol < 6 + agilidad + blq)
                {
                    daño = (ataque.daño + fuerza) / 2;
                    valorado = ficha.recibirAtaque(daño, 0, ataque.perforacion,false, ataque.tipo);
                    if (agresor.ficha.obtenerPerk("recuperacionpsicopata"))
                        agresor.ficha.recuperarVida(2);
                    // The attacker gains 1 turbo on a weak hit and 2 on the other tiers; with the
                    // matching perks it also heals 2 or 5, or has its attack penalty cleared.
                    agresor.turbo += 1;
                }
                else if (esquivol > 6 + agilidad + blq + 10)
                {
                    daño = ataque.daño + fuerza + 10;
                    valorado = ficha.recibirAtaque(daño, esquivol - (6 + agilidad + blq), ataque.perforacion, true, ataque.tipo);
                    agresor.turbo += 2;
                }
                else
                {
                    daño = ataque.daño + fuerza + (esquivol - (6 + agilidad +blq));
                    valorado = ficha.recibirAtaque(daño,esquivol - (6 + agilidad + blq) , ataque.perforacion,false, ataque.tipo);
                    if (agresor.ficha.obtenerPerk("recuperacionpsicopata"))
                        agresor.ficha.recuperarVida(5);
                    if (agresor.ficha.obtenerPerk("cansanciopsicopata"))
                        agresor.RecuperarAtaque();
                    agresor.turbo += 2;
                }
            // Only "mareado" and "aturdido" reach the IA as stun states; any other result leaves
            // the IA untouched.
            switch (valorado)
            {
                case "mareado":
                    ordenes.aturdido("marear");
                    break;
                case "aturdido":
                    ordenes.aturdido("aturdido");
                    break;
                case "none":
                    break;
            }
            //calculamos el volteo/arrojamiento
            string lado = "d";
            // With no implied side the knockback side comes from the attacker's facing, and the
            // rule inverts depending on whether the attacker is itself thrown. Otherwise the
            // attack's own side is used.
            if (ataque.ladoimplicito.Equals("none"))
            {
                if (agresor.arrojado)
                {
                    if (agresor.encarado.Equals("i"))
                        lado = "i";
                }
                else
                {
                    if (agresor.encarado.Equals("d"))
                        lado = "i";
                }
            }
            else
                lado = ataque.ladoimplicito;
            // Knockback uses the final damage, so a weak hit still throws the fighter, only less.
            ficha.arrojar(daño, lado, ref ordenes, ataque.inclinacion);
            framesperdon = 0;
            perdonado = agresor.ID;
            // Returns "def" both for dodges and for hits where recibirAtaque reported "none"; any
            // other result returns "none".
            if(valorado.Equals("none"))
                return "def";
            else
                return "none";
        }
        public string recibirImpactoArea(Ataque ataque, IKombatiente agresor,int areafectada)
        {
            string valorado = "none";
            // The area value is added to the attacker's roll, so it raises the chance and tier of
            // the hit.
            int esquivol = agresor.tirada(this,ataque) + areafectada;

            if (esquivol < 6)
                return "def";
            int agilidad = ficha.obtenerPuntuacion("agility", 0);
            if (esquivol < 6 + agilidad)
                return "def";
            // Unlike recibirImpacto, block here is the "ataque" score reduced by the current
            // penalty, not obtenerBloqueo, and no attacker perk or turbo reward follows.
            int blq = ficha.obtenerPuntuacion("ataque", penlizacionAtaque);
            int daño = 0;
            int fuerza = 0;
            if (!ataque.estadistica.Equals("none"))
                fuerza = agresor.ficha.obtenerPuntuacion(ataque.estadistica, 0);
            if (esquivol < 6 + agilidad + blq)
            {
                daño = (ataque.daño + fuerza) / 2;
                // The two perks are exclusive because of the else-if: having "artificiero" halves
                // damage even if "artificiero+" is also present.
                if (ficha.obtenerPerk("artificiero"))
                    daño /= 2;
                else if (ficha.obtenerPerk("artificiero+"))
                    daño /= 4;
                valorado = ficha.recibirAtaque(daño, 0, ataque.perforacion,false, ataque.tipo);
            }
            else if (esquivol > 6+ agilidad + blq + 10)
            {
                daño = ataque.daño + fuerza + 10;
                if (ficha.obtenerPerk("artificiero"))
                    daño /= 2;
                else if (ficha.obtenerPerk("artificiero+"))
                    daño /= 4;
                valorado = ficha.recibirAtaque(daño, esquivol - (6 + agilidad + blq), ataque.perforacion, true, ataque.tipo);
            }
            else
            {
                daño = ataque.daño + fuerza + (esquivol - (6 + agilidad + blq));
                if (ficha.obtenerPerk("artificiero"))
                    daño /= 2;
                else if (ficha.obtenerPerk("artificiero+"))
                    daño /= 4;
                valorado = ficha.recibirAtaque(daño,esquivol - (6 + agilidad + blq) , ataque.perforacion,false, ataque.tipo);
            }
            switch (valorado)
            {
                case "mareado":
                    ordenes.aturdido("marear");
                    break;
                case "aturdido":
                    ordenes.aturdido("aturdido");
                    break;
                case "none":
                    break;
            }
            // Area hits always knock back toward the attack's implied side, without looking at the
            // attacker's facing.
            string lado=ataque.ladoimplicito;
            ficha.arrojar(daño, lado, ref ordenes, ataque.inclinacion);
            framesperdon = 0;
            perdonado = agresor.ID;
            if(valorado.Equals("none"))
                return "def";
            else
                return "none";
        }
        public void rebotar()
        {
            ordenes.rebotado = "none";
        }
        public void causaRetardada(Ataque efecto)
        {
            penlizacionAtaque += efecto.penalizacionAt;
        }
        public Ataque[] ataquesArmaPrincipal()
        {
            return ficha.Arma.ataques;
        }
        public Ataque[] ataquesArmaElegida(int arma)
        {
            return ficha.ArmaElegida(arma).ataques;
        }
        private int Tirada(int limite)
        {
            return azar.Next(limite);
        }
        private int Tirada(int inicio, int limite)
        {
            return azar.Next(inicio, limite);
        }
        public int tirada(IKombatiente defensor,Ataque atk)
        {
            if (atk.afectado.Equals("none"))
                return azar.Next(19) + 1;
            // Otherwise the roll adds the penalised "ataque" score and the affected stat, with
            // that bonus floored at 0.
            int total = ficha.obtenerPuntuacion("ataque",penlizacionAtaque);
            total += ficha.obtenerPuntuacion(atk.afectado, 0);
            if (total < 0)
                total = 0;
            return azar.Next(19) + 1 +total;
        }
        public void finalizar()
        {
            ordenes.reinicializar();
            // After the IA is reset, the animation it names as ostiado is loaded.
            graficos.cargarAnimacion(ordenes.ostiado);
        }
        public void elevar(int zeta)
        {
            ordenes.setZ(zeta);
        }
        public prosecutor adjudicarPerseguidores(int luchador)
        {
            // The first free slot goes to the pursuer, and the returned prosecutor carries this
            // fighter's ID and the slot index. With all four slots taken, prosecutor(0) is
            // returned.
            for (int i = 0; i < 4; i++)
            {
                if (proseguidores[i] == -1)
                {
                    proseguidores[i] = luchador;
                    return new prosecutor(id, i);
                }
            }
            return new prosecutor(0);
        }
        public void cambiarestadoProsecutor(prosecutor nuevoEstado)
        {
            ordenes.cambiarEstadoProsecutor(nuevoEstado);
        }
        public void actualizarProsecutores(ref Dictionary<int, IKombatiente> luchadores)
        {
            bool allocado = false;
            for (int i = 0; i < 4; i++)
            {
                if (proseguidores[i] != -1)
                {
                    // A pursuer is dropped when its ID has left the dictionary or its fighter is
                    // dead.
                    if (!luchadores.Keys.Contains(proseguidores[i]) || !luchadores[proseguidores[i]].vivo)
                    {
                        proseguidores[i] = -1;
                        allocado = true;
                    }
                }
            }
            // Compaction only runs when a slot was freed this call. Example: [5,6,7,-1] with 6
            // dead becomes [5,-1,7,-1], then [5,7,-1,-1], and fighter 7 is told its new slot 1.
            if (allocado)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (proseguidores[i] == -1)
                    {
                        for (int j = i + 1; j < 4; j++)
                        {
                            if (proseguidores[j] != -1)
                            {
                                proseguidores[i] = proseguidores[j];
                                proseguidores[j] = -1;
                                luchadores[proseguidores[i]].cambiarestadoProsecutor(new prosecutor(id, i));
                                break;
                            }
                        }
                    }
                }
            }
        }
        public void lanzarAtaque(Ataque atk)
        {
            penlizacionAtaque += atk.penalizacionAt;
            // Resetting the timer means the penalty's clearing countdown restarts from this
            // attack.
            recuperarAtaque = 0;
        }
        public int lanzarDado(int limite)
        {
            return azar.Next(limite);
        }
        public IKombatiente reasignar(int identificador)
        {
            // The new ID is pushed into the IA and the sheet as well, so all three stay in step.
            id = identificador;
            ordenes.reasignar(identificador);
            ficha.reasignar(identificador);
            return this;
        }
        public string devolverMuerte()
        {
            return ordenes.accionMuerte();
        }
        public void morir()
        {
            ficha.morir();
        }
        private int obtenerBloqueo()
        {
            // Block is the "ataque" plus "agility" scores minus the current penalty, floored at 0.
            int bloqueo = ficha.obtenerPuntuacion("ataque",0)+ficha.obtenerPuntuacion("agility",0);
            bloqueo -= penlizacionAtaque;
            if (bloqueo > 0)
                return bloqueo;
            else
                return 0;
        }
        public bool poseePerk(string perk)
        {
            return ficha.obtenerPerk(perk) || ficha.obtenerPerkactiva(perk);
        }
        public void personalizar()
        {
            // Seven attribute increases, each drawn from 1..3, are passed to the sheet.
            int[] increas = new int[7];
            for (int i = 0; i < increas.Length; i++)
            {
                increas[i] = azar.Next(3)+1;
            }
            ficha.elevarAtributos(increas);
        }
        public void RecuperarAtaque()
        {
            recuperarAtaque = 0;
            penlizacionAtaque = 0;
        }
    }
}
