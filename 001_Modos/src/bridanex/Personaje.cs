/*
 * Holds a fighter's sheet and equipment and works out its combat numbers. obtenerPuntuacion builds
 * a score from the base sheet, the penalty records in recesos, and the "estadistica" bonifiers of
 * active perks, states, accessories, armour and the current weapon. It then lowers that score for
 * low stamina, armour and wounds. obtenerTipo, obtenerInmunidad, obtenerCastigo and
 * obtenerPrecision search the bonifier lists for other kinds. recibirdaño chains these calls: it
 * measures defence and type modifiers, places the attack in a band and subtracts calculaarmadura.
 * A perk counts only while turbo is strictly above its own turbo, and records stay in recesos
 * until limpiarReceso clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Modos.bridanex
{
    public class Personaje
    {
        public string nombre;
        public string nombreesp;
        public string nombreing;
        public string descripcionesp;
        public string descripcioning;
        public string dibujo;
        /// <summary>
        /// Base scores by name, filled once by the sheet constructor and never changed by
        /// obtenerPuntuacion. A name that is not here, such as defensadist or defensacac, starts
        /// from 0 plus bonuses.
        /// </summary>
        private Dictionary<String, Int32> _puntuaciones = new Dictionary<string, int>();
        /// <summary>
        /// Types from datos[6]. obtenerTipo also counts the weapon type, the armour type and
        /// "añadir" bonifiers.
        /// </summary>
        public List<String> tipos = new List<string>();
        public int staminamax;
        public int turbomax;
        public int podermax;
        public int combate;
        public int evasion;
        public int potencia;
        public int iniciativa;
        /// <summary>
        /// A perk is active only while this is strictly greater than that perk's turbo value.
        /// </summary>
        public int turbo;
        /// <summary>
        /// Compared with fractions of staminamax in obtenerPuntuacion; lower stamina brings larger
        /// penalties.
        /// </summary>
        public int stamina;
        public int poder;
        public int hemorragia;
        /// <summary>
        /// Added as a penalty in obtenerPuntuacion, counted at most 20.
        /// </summary>
        public int herido;
        public int gravedad;

        /// <summary>
        /// Index into pistolas of the weapon in use. Every method that reads pistolas[arma] needs
        /// it in range.
        /// </summary>
        public int arma;
        public Armadura coraza;
        public IArma[] pistolas;
        public Accesorio[] accesorios;
        public Estado[] listaestados;
        public Perk[] listaperks;
        /// <summary>
        /// Filled by acumularpenales and emptied by limpiarReceso. Each record's receso adds to
        /// iniciativatemp, and its habilidad adds to combate, item and inteligencia.
        /// </summary>
        public List<RegistroReceso> recesos = new List<RegistroReceso>();
        /// <summary>
        /// Sprite of the character in the graphic adventure, loaded from graficos/personajes/ +
        /// dibujo. Only the ContentManager constructor sets it.
        /// </summary>
        private Texture2D imagen;
        /// <summary>
        /// Top-left corner of the sprite on the 1280x720 screen in the graphic adventure.
        /// </summary>
        public Vector2 posicion;

        /// <summary>
        /// constructor de personaje en reloads
        /// </summary>
        /// <param name="datos"> (esp)?(ing)?|descripesp|descripingles|dibujo|ficha:(s)pistolas:(v)perk|tipos|notas </param>
        /// <param name="ficha"></param>
        public Personaje(string[] datos, string ficha, IArma[] pipas, Accesorio[] accesors, Armadura defensa, Perk[] lista) 
        {
            this.coraza = defensa;
            this.listaperks = lista;
            this.arma = 0;
            this.pistolas = pipas;
            this.accesorios = accesors;
            this.listaestados = new Estado[0];

            this.nombre = datos[0];
            this.nombreing = datos[1];
            this.descripcionesp = datos[2];
            this.descripcioning = datos[3];
            this.dibujo = datos[4];
            // A null or "none" sheet falls back to the one in datos[5]; the adventure constructor
            // relies on this by passing null.
            if (ficha == null || ficha.Equals("none"))
                ficha=datos[5];
            // The sheet needs seven integers split by '|', in the order staminamax, turbomax,
            // podermax, combate, evasion, potencia, iniciativa. A missing or non-numeric part
            // throws.
            String[] sliptduck = ficha.Split('|');
            this.staminamax = Int32.Parse(sliptduck[0]);
                 _puntuaciones.Add("staminamax", staminamax);
            this.turbomax = Int32.Parse(sliptduck[1]);
                 _puntuaciones.Add("turbomax", turbomax);
            this.podermax =Int32.Parse(sliptduck[2]);
                 _puntuaciones.Add("podermax", podermax);
            this.combate =Int32.Parse(sliptduck[3]);
                 _puntuaciones.Add("combate", combate);
            this.evasion =Int32.Parse(sliptduck[4]);
                 _puntuaciones.Add("evasion", evasion);
            this.potencia = Int32.Parse(sliptduck[5]);
                 _puntuaciones.Add("potencia", potencia);
            this.iniciativa =Int32.Parse(sliptduck[6]);
                 _puntuaciones.Add("iniciativa", iniciativa);
                 // iniciativatemp starts equal to iniciativa; only recesos make the two differ
                 // when read through obtenerPuntuacion.
                 _puntuaciones.Add("iniciativatemp", iniciativa);

            // Stamina and turbo start full, so every perk whose turbo is below turbomax begins
            // active.
            this.stamina = staminamax;
            this.turbo = turbomax;
            string[] brack = datos[6].Split('|');
            foreach(String s in brack)
                tipos.Add(s);
        }

        /// <summary>
        /// constructor de personaje en la aventura grafica
        /// Reads one row of datos/registroAventura/personajes exactly as the other constructor
        /// reads it (nombre|nombreing|descripesp|descripingles|dibujo|ficha|tipos), with the sheet
        /// taken from the row itself. The adventure does not fight, so the equipment defaults to
        /// no weapons, accessories or perks and a bare armour with no bonuses; the weapon lookups
        /// in obtenerPuntuacion and the rest therefore must not be used on this character.
        /// Loads the texture graficos/personajes/ + dibujo (datos[4]) and stands the character on
        /// the floor line at the bottom of the screen, centred.
        /// </summary>
        public Personaje(ContentManager content, string[] registro)
            : this(registro, null, new IArma[0], new Accesorio[0], new Armadura(), new Perk[0])
        {
            // Set after the chained constructor so that obtenerPuntuacion and obtenerInmunidad
            // find an empty armour list rather than relying on the Armadura() default.
            this.coraza.bonifs = new ElementoBonificador[0];
            imagen = content.Load<Texture2D>("graficos/personajes/" + dibujo);
            // A 200x400 sprite lands at (540, 320): centred on x 640, with its feet on y 720.
            posicion = new Vector2(640 - imagen.Width / 2, 720 - imagen.Height);
        }

        /// <summary>
        /// Draws the adventure sprite at posicion. As with the stick elements of the scene, the
        /// depth comes from the foot line (a foot at Y 300 gives 0.3), so the character sorts in
        /// front of or behind the scenery by height, and always above the background layers.
        /// </summary>
        public void dibujar(SpriteBatch pantalla)
        {
            // The depth only orders sprites when the SpriteBatch was begun with a depth-sorting
            // SpriteSortMode. Feet on y 720 give 0.72.
            pantalla.Draw(imagen, posicion, null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, (posicion.Y + imagen.Height) * 0.001f);
        }



        /// <summary>
        /// Returns the named score after bonuses and penalties, never below 0. Each call recomputes
        /// everything from the current state.
        /// </summary>
        public int obtenerPuntuacion(String puntuacion)
        {
            int bonif =0;
            foreach (RegistroReceso r in recesos)
            {
                // Records feed only these names. A record adds nothing to any other score, and for
                // any other name the loop does no work.
                if (puntuacion.Equals("iniciativatemp"))
                   bonif+=r.receso;
                else if (puntuacion.Equals("combate") || puntuacion.Equals("item") || puntuacion.Equals("inteligencia"))
                    bonif += r.habilidad;
            }
            int puntos = 0;
            int calculo = bonif;
            if (_puntuaciones.ContainsKey(puntuacion))
                calculo += _puntuaciones[puntuacion];

            //sumando bonificadores de perks estados y accesorios
            if (listaperks != null)
            {
                for (int n = 0; n < listaperks.Length; n++)
                {
                    // The comparison is strict: with turbo 3, a perk whose turbo is 3 is off. As
                    // turbo falls, its stat bonuses and armour mastery drop out.
                    if (turbo > listaperks[n].turbo) { 

                        if (listaperks[n].bonifs != null)
                            foreach (ElementoBonificador bonif2 in listaperks[n].bonifs)
                            {
                                ElementoBonificador ele = bonif2;
                                if (ele.tipo.Equals("estadistica"))
                                    if (ele.denominador.Equals(puntuacion))
                                        calculo += ele.puntos;
                                // Armour mastery is read from the bonifier name whatever its tipo.
                                // When several active perks carry it, the last one read sets
                                // puntos.
                                if (ele.denominador.Equals("veterano con coraza"))
                                    puntos = 1;
                                if (ele.denominador.Equals("maestria con coraza"))
                                    puntos = 2;
                            }
                    }
                }
            }
            if (listaestados != null)
            {
                for (int n = 0; n < listaestados.Length; n++)
                {
                    if (listaestados[n].bonifs != null)
                        foreach (ElementoBonificador bonif2 in listaestados[n].bonifs)
                        {
                            ElementoBonificador ele = bonif2;
                            if (ele.tipo.Equals("estadistica"))
                                if (ele.denominador.Equals(puntuacion))
                                    calculo += ele.puntos;
                        }
                }
            }
            if (accesorios != null)
            {
                for (int n = 0; n < accesorios.Length; n++)
                {
                    if (accesorios[n].bonifs != null)
                        foreach (ElementoBonificador bonif2 in accesorios[n].bonifs)
                        {
                            ElementoBonificador ele = bonif2;
                            if (ele.tipo.Equals("estadistica"))
                                if (ele.denominador.Equals(puntuacion))
                                    calculo += ele.puntos;
                        }
                }
            }
            if (coraza != null && coraza.bonifs != null)
            {
                foreach (ElementoBonificador ele in coraza.bonifs)
                {
                    if (ele.tipo.Equals("estadistica"))
                        if (ele.denominador.Equals(puntuacion))
                            calculo += ele.puntos;
                }
            }
            // The weapon is indexed without a check, so pistolas must hold an entry at arma.
            if (pistolas[arma].bonifs != null)
            {
                foreach (ElementoBonificador ele in pistolas[arma].bonifs)
                {
                    if (ele.tipo.Equals("estadistica"))
                        if (ele.denominador.Equals(puntuacion))
                            calculo += ele.puntos;
                }
            }
            // The three maximum stats skip every penalty below.
            if (puntuacion != "staminamax" && puntuacion != "turbomax" && puntuacion !="podermax")
            {

                //calculando el efecto de stamina
                int penalstamina = 0;
                // Integer division: staminamax 40 gives limits 30, 20 and 10, so stamina 15 costs
                // 16. With staminamax 10 the first limit is 2*3 = 6, not 7.5.
                if (stamina < staminamax / 4 * 3)
                    penalstamina += 8;
                if (stamina < staminamax / 2)
                    penalstamina += 8;
                if (stamina < staminamax / 4)
                    penalstamina += 8;

                //calculando penales de armadura
                int penalarmors = coraza.penal;
                // puntos 1 keeps a quarter of the armour penalty and puntos 2 keeps half, so penal
                // 10 becomes 2 or 5.
                if (puntos == 1)
                    penalarmors = penalarmors / 4;
                else if (puntos == 2)
                    penalarmors = penalarmors / 2;

                penalstamina += penalarmors;

                //calculando penales de herido
                int daño = herido;
                if (daño > 20)
                    daño = 20;
                penalstamina += daño;

                // The score softens its own penalty. With calculo 50 and penalstamina 25, pena is
                // 12, so 13 is taken and the score is 37. At 100 or more the penalty disappears,
                // and a negative calculo makes pena negative and the penalty larger.
                int pena = calculo * penalstamina / 100;
                penalstamina -= pena;
                if (penalstamina < 0)
                    penalstamina = 0;
                calculo -= penalstamina;
            }
            if (calculo < 0)
                return 0;
            return calculo;
        }

        /// <summary>
        /// True when the character counts as the type: in its own list, the current weapon type,
        /// the armour type, or an "añadir" bonifier on an active perk, state or accessory. Armour
        /// and weapon bonifiers are not searched here. These loops read bonifs without a null
        /// check, so each of those lists must be non-null.
        /// </summary>
        public bool obtenerTipo(String tipo)
        {
            if (tipos.Contains(tipo))
                return true;
            else if (tipo.Equals(pistolas[arma].tipo))
                return true;
            else if (tipo.Equals(coraza.tipo))
                return true;
            else
            {
                //buscar tipos en perks
                for (int n = 0; n < listaperks.Length; n++)
                {
                    if (turbo > listaperks[n].turbo)
                    {
                        ElementoBonificador[] elem = listaperks[n].bonifs;
                        foreach (ElementoBonificador ele in elem)
                            if (ele.tipo.Equals("añadir"))
                                if (ele.denominador.Equals(tipo))
                                    return true;
                    }
                }
                for (int n = 0; n < listaestados.Length; n++)
                {
                    ElementoBonificador[] elem = listaestados[n].bonifs;
                    foreach (ElementoBonificador ele in elem)
                        if (ele.tipo.Equals("añadir"))
                            if (ele.denominador.Equals(tipo))
                                return true;
                }
                for (int n = 0; n < accesorios.Length; n++)
                {
                    ElementoBonificador[] elem = accesorios[n].bonifs;
                    foreach (ElementoBonificador ele in elem)
                        if (ele.tipo.Equals("añadir"))
                            if (ele.denominador.Equals(tipo))
                                return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a "proteccion" bonifier names the type. It searches active perks, states,
        /// accessories, armour and weapon, and stops at the first hit. Perk, state and accessory
        /// bonifs must be non-null here.
        /// </summary>
        public bool obtenerInmunidad(String tipo)
        {
            for (int n = 0; n < listaperks.Length; n++)
            {
                if (turbo > listaperks[n].turbo)
                {
                    ElementoBonificador[] elem = listaperks[n].bonifs;
                    foreach (ElementoBonificador ele in elem)
                        if (ele.tipo.Equals("proteccion"))
                            if (ele.denominador.Equals(tipo))
                                return true;
                }
            }
            for (int n = 0; n < listaestados.Length; n++)
            {
                ElementoBonificador[] elem = listaestados[n].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("proteccion"))
                        if (ele.denominador.Equals(tipo))
                            return true;
            }
            for (int n = 0; n < accesorios.Length; n++)
            {
                ElementoBonificador[] elem = accesorios[n].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("proteccion"))
                        if (ele.denominador.Equals(tipo))
                            return true;
            }
            if (coraza != null && coraza.bonifs != null)
            {
                ElementoBonificador[] elem = coraza.bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("proteccion"))
                        if (ele.denominador.Equals(tipo))
                            return true;
            }
            if (pistolas[arma].bonifs != null)
            {
                ElementoBonificador[] elem = pistolas[arma].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("proteccion"))
                        if (ele.denominador.Equals(tipo))
                            return true;
            }
            return false;
        }

        /// <summary>
        /// Sums "castigar" bonifiers per key across active perks, states, accessories, armour and
        /// weapon. Each denominador must be "key:number", so a perk with "fuego:10" and an
        /// accessory with "fuego:5" give fuego 15. The dictionary is empty when nothing applies.
        /// </summary>
        public Dictionary<String,int> obtenerCastigo()
        {
            Dictionary<String, int> dict = new Dictionary<string, int>();
            for (int n = 0; n < listaperks.Length; n++)
            {
                if (turbo > listaperks[n].turbo)
                {
                    ElementoBonificador[] elem = listaperks[n].bonifs;
                    foreach (ElementoBonificador ele in elem)
                        if (ele.tipo.Equals("castigar"))
                        {
                            // Only the first two parts after the ':' split are read; a missing or
                            // non-numeric number throws.
                            string[] sliptduck = ele.denominador.Split(':');
                            if (dict.ContainsKey(sliptduck[0]))
                                dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                            else
                                dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                        }
                }
            }
            for (int n = 0; n < listaestados.Length; n++)
            {
                ElementoBonificador[] elem = listaestados[n].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("castigar"))
                    {
                        string[] sliptduck = ele.denominador.Split(':');
                        if (dict.ContainsKey(sliptduck[0]))
                            dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                        else
                            dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                    }
            }
            for (int n = 0; n < accesorios.Length; n++)
            {
                ElementoBonificador[] elem = accesorios[n].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("castigar"))
                    {
                        string[] sliptduck = ele.denominador.Split(':');
                        if (dict.ContainsKey(sliptduck[0]))
                            dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                        else
                            dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                    }
            }
            if (coraza != null && coraza.bonifs != null)
            {
                ElementoBonificador[] elem = coraza.bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("castigar"))
                    {
                        string[] sliptduck = ele.denominador.Split(':');
                        if (dict.ContainsKey(sliptduck[0]))
                            dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                        else
                            dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                    }
            }
            if (pistolas[arma].bonifs != null)
            {
                ElementoBonificador[] elem = pistolas[arma].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("castigar"))
                    {
                        string[] sliptduck = ele.denominador.Split(':');
                        if (dict.ContainsKey(sliptduck[0]))
                            dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                        else
                            dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                    }
            }

            return dict;
        }

        /// <summary>
        /// Gathers "precisar" bonifiers the same way obtenerCastigo gathers "castigar" ones, into a
        /// fresh dictionary on each call.
        /// </summary>
        public Dictionary<String, int> obtenerPrecision()
        {
            Dictionary<String, int> dict = new Dictionary<string, int>();
            for (int n = 0; n < listaperks.Length; n++)
            {
                if (turbo > listaperks[n].turbo)
                {
                    ElementoBonificador[] elem = listaperks[n].bonifs;
                    foreach (ElementoBonificador ele in elem)
                        if (ele.tipo.Equals("precisar"))
                        {
                            string[] sliptduck = ele.denominador.Split(':');
                            if (dict.ContainsKey(sliptduck[0]))
                                dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                            else
                                dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                        }
                }
            }
            for (int n = 0; n < listaestados.Length; n++)
            {
                ElementoBonificador[] elem = listaestados[n].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("precisar"))
                    {
                        string[] sliptduck = ele.denominador.Split(':');
                        if (dict.ContainsKey(sliptduck[0]))
                            dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                        else
                            dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                    }
            }
            for (int n = 0; n < accesorios.Length; n++)
            {
                ElementoBonificador[] elem = accesorios[n].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("precisar"))
                    {
                        string[] sliptduck = ele.denominador.Split(':');
                        if (dict.ContainsKey(sliptduck[0]))
                            dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                        else
                            dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                    }
            }
            if (coraza != null && coraza.bonifs != null)
            {
                ElementoBonificador[] elem = coraza.bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("precisar"))
                    {
                        string[] sliptduck = ele.denominador.Split(':');
                        if (dict.ContainsKey(sliptduck[0]))
                            dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                        else
                            dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                    }
            }
            if (pistolas[arma].bonifs != null)
            {
                ElementoBonificador[] elem = pistolas[arma].bonifs;
                foreach (ElementoBonificador ele in elem)
                    if (ele.tipo.Equals("precisar"))
                    {
                        string[] sliptduck = ele.denominador.Split(':');
                        if (dict.ContainsKey(sliptduck[0]))
                            dict[sliptduck[0]] += Int32.Parse(sliptduck[1]);
                        else
                            dict.Add(sliptduck[0], Int32.Parse(sliptduck[1]));
                    }
            }

            return dict;
        }
        /// <summary>
        /// Resolves one hit against this character and returns the band, the receso it causes and
        /// the part reached. golpe.ataque and golpe.daño are overwritten with their type-adjusted
        /// values.
        /// </summary>
        public PunteroDaño recibirdaño(PaqueteGolpe golpe, int cobertura, Random azar)
        {
            bool frenazo = false;
            string parte = "superficial";
            //calculo de defensa(primera llega primera sirve
            int defensa =0;
            // Ranged hits ("dist") use cover plus defensadist; any other class uses the current
            // weapon's defensa plus defensacac.
            if (golpe.clase.Equals("dist"))
            {
                defensa += cobertura;
                defensa += obtenerPuntuacion("defensadist");
            }
            else
            {
                defensa += pistolas[arma].defensa;
                defensa += obtenerPuntuacion("defensacac");
            }

            int recepcionrecesos = 0;
            int receso = 0;
            String posicion = "fallo";
            int modataque =0;
            int moddaño = 0;
            // The percentages of every attack type the character has are summed before they are
            // applied.
            foreach (String s in golpe.tiposataque.Keys)
            {
                String str = s;
                if (this.obtenerTipo(str))
                    modataque += golpe.tiposataque[str];
            }
            foreach (String s in golpe.tiposdaño.Keys)
            {
                String str = s;
                if (this.obtenerTipo(str))
                    moddaño += golpe.tiposdaño[str];
            }
            // Integer percentages: ataque 50 with modataque 20 becomes 60, and a modataque of -100
            // brings it to 0.
            golpe.ataque += golpe.ataque * modataque / 100;
            golpe.daño += golpe.daño * moddaño / 100;
            // The bands stack upward from 20. With evasion 10, combate 20 and defensa 10 the
            // limits are 20, 30, 60 and 75, so ataque 65 is an acierto and 80 a critico. A block
            // takes half damage, a hit full damage and a critical double, each minus
            // calculaarmadura, and the result can be negative when the armour value is larger.
            if (golpe.ataque < 20) { receso = 0; posicion = "fallo"; }
             else if (golpe.ataque < 20 + this.obtenerPuntuacion("evasion")) { receso = 0; posicion = "esquiva"; }
            else if (golpe.ataque < 20 + this.obtenerPuntuacion("evasion") + this.obtenerPuntuacion("combate") + defensa){ 
                receso = golpe.daño/2 - this.calculaarmadura(golpe.perforacion); posicion = "bloqueo"; }
            else if (golpe.ataque < 20 + this.obtenerPuntuacion("evasion") + this.obtenerPuntuacion("combate") + defensa +(this.obtenerPuntuacion("combate")+defensa)/2 ){
                receso = golpe.daño - this.calculaarmadura(golpe.perforacion); posicion = "acierto"; recepcionrecesos += golpe.receso;frenazo = true; }
            else { receso = golpe.daño * 2 - this.calculaarmadura(golpe.perforacion); posicion = "critico";recepcionrecesos += golpe.receso; frenazo = true; }
            //calculo de parte dañada
            float calcparte = (receso * 100 / staminamax);
                if (calcparte > 15)
                    parte = "clavar";
                if (calcparte > 30)
                    parte = "atravesar";
            //calculo de efectos
                foreach (efectoGolpe ef in golpe.efectos)
                {
                   String s = ef.tipo;
                   string[] condicion = s.Split(':');
                   // An effect applies for "acierto" on a hit or critical, for "siempre", for a
                   // tipo equal to the band or the part, or for "x:type" when the character has
                   // that type.
                   if(((ef.tipo.Equals("acierto") && frenazo) || ef.tipo.Equals("siempre")|| ef.tipo.Equals(posicion) || ef.tipo.Equals(parte))
                       ||(condicion.Length > 1 && obtenerTipo(condicion[1])))
                  {
                       // Next(100)+1 yields 1 to 100, so the effect fires on porcentaje of the
                       // hundred rolls; at 30, rolls 71 to 100 fire.
                       int prob = azar.Next(100) + 1;
                       if (prob + ef.porcentaje > 100)
                       {
                           if (ef.denominador.Equals("dolor"))
                           {
                               // Raises receso by ef.puntos percent of its current value, so
                               // several "dolor" effects compound.
                               receso += receso * ef.puntos / 100;
                           }
                           else if (ef.denominador.Equals("estado"))
                           { 
                               
                           }
                       }
                   }

                }
            return new PunteroDaño(posicion, receso,parte, 0);
        }
        /// <summary>
        /// Stored records keep changing obtenerPuntuacion results until limpiarReceso runs.
        /// </summary>
        public void acumularpenales(RegistroReceso receso)
        {
            recesos.Add(receso);
        }
        public void limpiarReceso()
        {
            recesos.Clear();
        }
        /// <summary>
        /// Perforation above the armour's dureza lowers its defensa one for one, and the result is
        /// never below 0. With defensa 10 and dureza 3, perforacion 5 gives 8 and perforacion 2
        /// gives 10.
        /// </summary>
        public int calculaarmadura(int perforacion)
        {
            int reduccion = perforacion - this.coraza.dureza;
            int pena = coraza.defensa - ((reduccion < 0) ? 0 : reduccion);
            return ((pena > 0) ? pena : 0); 
        }
    }
}
