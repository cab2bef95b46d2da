/*
 * Defines one scripted rule made of a trigger, a response test and an action. The trigger is a
 * button, a direction or elapsed time. The response test checks sprite overlap or game data.
 * ejecucion is called each frame. When the trigger holds and the response passes, it acts on
 * Follarin sprites or DataBase variables and returns an integer code for the caller. Trigger,
 * response and action all come from text parsed in the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using AlneDor;

namespace Modos.gamewatch
{
    class AccionReaccion
    {
        /// <summary>
        /// Trigger sources are four buttons, four directions, or tiempo, which fires once enough
        /// milliseconds have passed.
        /// </summary>
        private enum Controles
        {
            botona, botonx, botony, botonb,
            izquierda, derecha, arriba, abajo, tiempo
        }

        public enum tipoDeAccion
        {
            crear, dañar, renombrar, destruir,
            texto, puntuar, cambianombre, ir, next, efecto, asignartexto, asignartextoalpha,
            asignartextoauto,
            iraleatorio,
            pagar,
            pagari,
            ingresar,
            recuperar,
            tienda,
            experiencia
        }

        /// <summary>
        /// simple always passes. colision needs a named sprite overlapping the rule's rectangle.
        /// condicion evaluates a condition string against the data.
        /// </summary>
        private enum tipoDeRespuesta
        {
            colision, simple, condicion
        }

        /// <summary>
        /// True only for the call in which the trigger fired.
        /// </summary>
        public bool ejecutado;
        private Random azar;
        private int _controlTiempo;
        private Controles _controlEjecucion;
        private Rectangle Colision;

        private string _datoAcolisionar;
        private tipoDeAccion _accion;
        private tipoDeRespuesta _respuesta;
        private string _efecto;

        public tipoDeAccion Accion
        {
            get { return _accion; }
        }

        public string Efecto
        {
            get { return _efecto; }
        }

        private bool realized;
        private float _tiempotranscurrido;

        public AccionReaccion(string args, string condicion, Rectangle choque, int dificultad)
        {
            // Seeded from the current millisecond, 0 to 999, so rules built in the same
            // millisecond draw the same sequence.
            azar = new Random(DateTime.Now.Millisecond);

            // condicion reads "control#base#step", and the wait is base minus step times
            // dificultad. For example, "tiempo#3000#200" at dificultad 2 waits 2600 ms. Enum names
            // match case-insensitively, and unknown names throw.
            string[] CONDICION = condicion.Split('#');
            _controlTiempo = int.Parse(CONDICION[1]) - (int.Parse(CONDICION[2]) * dificultad);
            _controlEjecucion = (Controles)Enum.Parse(typeof(Controles), CONDICION[0], true);

            string[] ARGUMENTOS = args.Split('|');

            // colision and condicion use "respuesta|target|accion|efecto"; any other first field
            // uses "respuesta|accion|efecto". This comparison is exact, although the parse below
            // ignores case. For condicion, the target slot holds the condition string.
            if (ARGUMENTOS[0].Equals("colision") || ARGUMENTOS[0].Equals("condicion"))
            {
                _respuesta = (tipoDeRespuesta)Enum.Parse(typeof(tipoDeRespuesta), ARGUMENTOS[0], true);
                _datoAcolisionar = ARGUMENTOS[1];
                _accion = (tipoDeAccion)Enum.Parse(typeof(tipoDeAccion), ARGUMENTOS[2], true);
                _efecto = ARGUMENTOS[3];
            }
            else
            {
                _respuesta = (tipoDeRespuesta)Enum.Parse(typeof(tipoDeRespuesta), ARGUMENTOS[0], true);
                _accion = (tipoDeAccion)Enum.Parse(typeof(tipoDeAccion), ARGUMENTOS[1], true);
                _efecto = ARGUMENTOS[2];
            }

            Colision = choque;
        }

        private bool respuesta(Follarin[] muñecos, DataBase data){
            switch (_respuesta)
            {
                case tipoDeRespuesta.simple:
                    return true;
                case tipoDeRespuesta.colision:
                    // The first created sprite with a matching current name decides the result.
                    // Uncreated matches are skipped, and no match gives false.
                    foreach (Follarin item in muñecos)
                    {
                        if(item.nombreActual.Equals(_datoAcolisionar))
                            if (item.creado)
                                return item.colision.Intersects(Colision);
                            
                    }
                    return false;
                case tipoDeRespuesta.condicion:
                    return Condicion.cumpleTodas (_datoAcolisionar, data);
                default:return false;
            }
        }

        public int ejecucion(Follarin[] muñecos, GameTime time, bool[] botones, bool[] dir, DataBase data)
        {
            ejecutado = false;
            // Time keeps accumulating until the trigger fires, then resets even if the response
            // test fails.
            _tiempotranscurrido += (float)time.ElapsedGameTime.TotalMilliseconds;
            string resultado;
            if (respuesta(botones, dir))
            {
                ejecutado = true;
                _tiempotranscurrido = 0;
                if (respuesta(muñecos, data))
                {
                    //Acciones
                    switch (Accion)
                    {
                        // Return codes are: 0 for actions that finish here or when nothing fires,
                        // 255 for next, the parsed Efecto for ir, the random index for
                        // iraleatorio, and fixed codes 1001, 1983, 1984, 109, 108 and 166 after a
                        // value is stored in dataRapida or datosRapidos for the caller.
                        case tipoDeAccion.dañar:
                            ejecutarDaño(muñecos, data);
                            return 0;
                        case tipoDeAccion.next:
                           return 255;
                        case tipoDeAccion.ir:
                            return int.Parse(Efecto);
                        case tipoDeAccion.efecto:
                            resultado = MetodosEstaticos.ejecutaTodo(Efecto, data);
                            // Any result other than "none" is handed over through dataRapida with
                            // code 1001.
                            if (resultado.Equals("none"))
                                return 0;
                            else
                            {
                                data.datos.dataRapida = resultado;
                                return 1001;
                            }
                        case tipoDeAccion.crear:
                            crear(Efecto, muñecos);
                            return 0;
                        case tipoDeAccion.destruir:
                            destruir(Efecto, muñecos);
                            return 0;
                        case tipoDeAccion.asignartexto:
                            data.datos.dataRapida = Efecto;
                            return 1983;
                        case tipoDeAccion.asignartextoalpha:
                            data.datos.dataRapida = Efecto;
                            return 1984;
                        case tipoDeAccion.asignartextoauto:
                            data.datos.dataRapida = Efecto;
                            return 109;
                        case tipoDeAccion.iraleatorio:
                            return efectoAleatorio();
                        case tipoDeAccion.pagar:
                            // Money is capped at 9999999 after each payment, so 9999990 plus 50
                            // stores 9999999.
                            data.datos.aumentarVariable("dinero", int.Parse(Efecto));
                            if (data.datos.obtenerVariable("dinero") > 9999999)
                                data.datos.asignarVariable("dinero", 9999999);
                            return 0;
                        case tipoDeAccion.pagari:

                            // bonus rises before pagarindex reads it, so the first such payment
                            // counts a bonus of 1.
                            data.datos.aumentarVariable("bonus", 1);

                            pagarindex(data, Efecto);

                            if (data.datos.obtenerVariable("dinero") > 9999999)
                                data.datos.asignarVariable("dinero", 9999999);
                            return 0;
                        case tipoDeAccion.ingresar:
                            // Interest is applied before the "pasta" save, so the saved state
                            // includes it.
                            añadirInteres(data);
                            data.FastStateSave("pasta");
                            data.datos.dataRapida = Efecto;
                            return 108;
                        case tipoDeAccion.recuperar:
                            // Restores hp to 5 plus the level, then saves under "estado".
                            data.datos.asignarVariable("hp", 5 + data.datos.numerosRapidos["nivel"]);
							data.FastStateSave ("estado");
                            return 0;
                        case tipoDeAccion.tienda:
                            if (!data.datos.datosRapidos.ContainsKey("tienda"))
                                data.datos.datosRapidos.Add("tienda", Efecto);
                            else
                                data.datos.datosRapidos["tienda"] = Efecto;
                            return 166;
                        case tipoDeAccion.experiencia:
                            data.datos.aumentarVariable("experiencia", int.Parse(Efecto));
                            return 0;
                        default:
                            break;
                    }

                }
            }
            return 0;
            
            
        }

        private void ejecutarDaño(Follarin[] muñecos, DataBase data)
        {
            // Efecto reads "name op amount [b|m]" and applies to every sprite whose Nombre
            // matches.
            string[] accion = Efecto.Split(' ');
            foreach (Follarin item in muñecos)
            {
                if (accion[0].Equals(item.Nombre))
                {
                    if (accion[1].Equals("+"))
                    {
                        int nivel = data.datos.numerosRapidos["nivel"];
                        // golpe feeds only the message: a roll of 1 to 8 times the level, doubled
                        // along with the damage when b with bala or m with miton applies. For
                        // example, "jefe + 3 b" with bala on, level 2 and a roll of 5 adds 6
                        // damage and reports "hit for 20 hp".
                        int daño = azar.Next(8)+1;
                        int golpe = daño * nivel;

                        if (accion.Length == 4)
                        {
                            if (accion[3].Equals("b") && data.datos.obtenerInterruptor ("bala")) {
                                item.aumentadaño (int.Parse (accion [2]) * 2);
								golpe *= 2;
							} else if (accion[3].Equals("m") && data.datos.obtenerInterruptor("miton")) {
                                item.aumentadaño(int.Parse(accion[2]) * 2);
								golpe *= 2;
							} else
                                item.aumentadaño(int.Parse(accion[2]));
                        }
                        else
                            item.aumentadaño(int.Parse(accion[2]));

						
						string mensaje = "hit for " + golpe + " hp";
						if (!data.datos.datosRapidos.ContainsKey ("weakmessage")) {
							data.datos.datosRapidos.Add ("weakmessage", mensaje);
						} else
							data.datos.datosRapidos["weakmessage"] = mensaje;
                    }
                    if (accion[1].Equals("-"))
                        item.reducedaño(int.Parse(accion[2]));
                    if (accion[1].Equals("="))
                        item.cambiadaño(int.Parse(accion[2]));
                    // $ zeroes bonus before the global damage call.
                    if (accion[1].Equals("$"))
                    {
                        data.datos.asignarVariable("bonus", 0);
                        item.dañoglobal(int.Parse(accion[2]),data);
                    }
                }
            }
        }

        /// <summary>
        /// botones are ordered a, x, y, b, and dir is ordered up, down, left, right. tiempo needs
        /// strictly more time than the wait.
        /// </summary>
        private bool respuesta(bool[] botones, bool[] dir)
        {
            switch (_controlEjecucion)
            {
                case Controles.botona: return botones[0];
                case Controles.botonx: return botones[1];
                case Controles.botony: return botones[2];
                case Controles.botonb: return botones[3];
                case Controles.izquierda: return dir[2];
                case Controles.derecha: return dir[3];
                case Controles.arriba: return dir[0];
                case Controles.abajo: return dir[1];
                case Controles.tiempo: return _tiempotranscurrido > _controlTiempo;
                default: return false;
            }
        }

        private void crear(string nombre, Follarin[] muñecos)
        {
            // Acts on every sprite with that name, not just the first.
            foreach (Follarin item in muñecos)
            {
                if (item.Nombre.Equals(nombre))
                    item.crear();

            }
        }

        private void destruir(string nombre, Follarin[] muñecos)
        {
            foreach (Follarin item in muñecos)
            {
                if (item.Nombre.Equals(nombre))
                    item.destruir();
            }
        }

        /// <summary>
        /// Returns the index of a comma-separated entry, not the entry itself: "a,b,c" gives 0, 1
        /// or 2.
        /// </summary>
        private int efectoAleatorio()
        {
            string[] efectos = Efecto.Split(',');
            return azar.Next(efectos.Length);
        }

        private void añadirInteres(DataBase data)
        {
            int efectivo = data.datos.obtenerVariable("dinero");
            int rescatados = data.datos.obtenerVariable("rescates");
            int porcientoDesde = data.datos.obtenerVariable("rescatesCobrados");
            int realPasta = data.datos.obtenerVariable("realdinero");
            // Interest runs only when dinero has moved since the last sync with realdinero and
            // unpaid rescues exist. It adds rescates percent of dinero, truncated. For example,
            // dinero 250, rescates 12 and rescatesCobrados 5 add 30 for 280 and record 12 as paid.
            if (efectivo != realPasta)
            {
                if (rescatados > porcientoDesde)
                {
                    int porcientoavalorar = rescatados;
                    int cantidadanadir = (efectivo * porcientoavalorar) / 100;
                    data.datos.asignarVariable("dinero", cantidadanadir + efectivo);
                    data.datos.asignarVariable("realdinero", data.datos.obtenerVariable("dinero"));
                    data.datos.asignarVariable("rescatesCobrados", rescatados);
                }
                else
                    data.datos.asignarVariable("realdinero", efectivo);
            }
            
        }

        private void pagarindex (DataBase data, string Efecto){
            int modo = 1;
            int bonus = data.datos.obtenerVariable ("bonus");
            // Multiplier tiers: a bonus up to 10 gives 1, 11 to 30 gives 2, 31 to 60 gives 3, 61
            // to 100 gives 4, and above 100 gives 5.
            if (bonus > 100)
                modo = 5;
            else if (bonus > 60)
                modo = 4;
            else if (bonus > 30)
                modo = 3;
            else if (bonus > 10)
                modo = 2;
            
            // With the switch on, the payment is quadrupled on top, so Efecto 50 at bonus 35 pays
            // 600.
            if(data.datos.obtenerInterruptor("kamasutra"))
                data.datos.aumentarVariable ("dinero", int.Parse (Efecto) *(4* modo));
            else
                data.datos.aumentarVariable ("dinero", int.Parse (Efecto) * modo);
            
        }
    }
}
