/*
 * Builds a combat unit from one row of a string table plus an army record, then tracks its
 * permanent and timed perks. Row fields are read by index: 0 name, 1 graphics type, 2 training, 3
 * experience label, 4 minimum experience, 5 five '|'-separated support bonuses, 6 weapon, 7
 * equipment, 8 perks, 9 formation number, and 10 and 11 descriptions. Stats start at zero and are
 * built up with +=. Permanent perks are applied once at construction. Timed perks fill ten slots
 * through añadirTempoPerk, are applied each turn by aplicarTempoPerks, and have their turn bonuses
 * cleared by normalizar. comprobarPerk searches both lists.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace Modos._4PUnits
{
    public class Unidad
    {
        /// <summary>
        /// Turn counters paired by index with the ten Tempspecials slots. A counter returns to 0
        /// when its slot is refreshed or cleared.
        /// </summary>
        private int[] temporizadores = new int[10];

        private int cargaLenta;
        private int cargaLentaTemp;
        /// <summary>
        /// Permanent perk names from field 8, or null when that field's first entry is none.
        /// </summary>
        private string[] specials;
        /// <summary>
        /// Ten timed perk slots, where null marks a free slot.
        /// </summary>
        private string[] Tempspecials;

        private string nombre;
        private string tipo;
        private string equipo;
        private string claseAtaque;
        private string claseAtaqueT;

        public int ataque;
        public int defensa;
        public int moral;
        public int penalizador;
        public int disciplinaMaxima;
        public int disciplina;
        public int experiencia;
        public int agotamientoMaximo;
        public int agotamiento;
        public int bonifCarga;
        public int Daño;
        public int hambre;
        public int moralInicial;
        public int cantidadInicial;
        
       


        /// <summary>
        /// Turn-only bonuses filled by aplicarTempoPerks and zeroed by normalizar. ResolverTurno
        /// adds ataqueT and defensaT to the base stats.
        /// </summary>
        public int ataqueT;
        public int defensaT;
        public int penalizadorT;
        public int disciplinaMaximaT;
        public int agotamientoMaximoT;
        public int bonifCargaT;
        public int DañoT;

        private Texture2D quieto;
        private Texture2D moverse;
        private Texture2D atacar;
        private Texture2D defender;
        private Texture2D morir;
        private Texture2D especial;
        private Texture2D proyectil;

        public int numeroFormacion;
        public int cantidad;
        public string descripcion;
        public Arma arma;
        public Equipo armadura;
        public bool carga;
        public bool reduccionFuerzas;
        public bool reduccionMoral;
        /// <summary>
        /// Set by ResolverTurno when a hit gets past resistance, and cleared by normalizar.
        /// </summary>
        public bool chupar;
        public bool huida;
        
        /// <summary>
        /// Returns the internal array itself, which is null when the unit has no permanent perks.
        /// </summary>
        public string[] Perks 
        {
            get { return specials; }
        }

        public string Nombre
        { 
            get { return nombre; }
        }
        /// <summary>
        /// ResolverTurno lets a formed unit cap its losses by its own troop count.
        /// </summary>
        public bool formado 
        {
            get { return disciplina > 0; }
        }

        /// <summary>
        /// The record's troop count, formation and experience raise the stats above the table row's
        /// values.
        /// </summary>
        public Unidad(string[] datos, DataUnidad unidad, ContentManager Content, string color, string idioma, General comandante,int Hambre)
        {
            hambre = Hambre;
            Tempspecials = new string[10];

            for (int x = 0; x < Tempspecials.Length; x++)
            {
                Tempspecials[x] = null;
            }
            claseAtaque = "melee";
            cantidad = unidad.cantidad;
            cantidadInicial = cantidad;
            disciplina += 10;
            disciplinaMaxima += 10;
            agotamientoMaximo += 5;
            agotamiento += 5;
            nombre = datos[0];
            String prof = datos[2];

            // A formation above 5 upgrades any training except continua to profesional, including
            // unknown labels. Example: basica with formacion 6 becomes profesional, giving +2
            // attack, defence and moral.
            if (unidad.formacion > 5)
            {
                if (!prof.Equals("continua")) prof = "profesional";
            }
            switch (prof)
            {
                case "basica":
                    ataque += 1;
                    defensa += 1;
                    moral += 1;
                    disciplina += 2;
                    agotamientoMaximo += 1;
                    break;
                case "profesional":
                    ataque += 2;
                    defensa += 2;
                    moral += 2;
                    disciplina += 5;
                    agotamientoMaximo += 3;

                    break;
                case "continua":
                    ataque += 3;
                    defensa += 3;
                    moral += 3;
                    disciplina += 7;
                    agotamientoMaximo += 5;
                    break;
                default:
                    break;
            }

            // The higher of the record's experience and the table minimum is used. exp 255 with
            // formacion above 6 gets the top tier, while 255 with lower formation falls into the
            // >225 tier. Example: exp 100 gives +2 attack, defence and moral, +6 disciplina and +3
            // agotamientoMaximo.
            int exp =  unidad.experiencia;

            if (exp < int.Parse(datos[4])) exp = int.Parse(datos[4]);
            if (exp == 255 && unidad.formacion > 6)
            {
                ataque += 4;
                defensa += 4;
                moral += 12;
                disciplina += 4;
                agotamientoMaximo += 1;
            }
            else if (exp > 225)
            {
                ataque += 3;
                defensa += 3;
                moral += 3;
                disciplina += 9;
                agotamientoMaximo += 2;
            }
            else if (exp > 75)
            {
                ataque += 2;
                defensa += 2;
                moral += 2;
                disciplina += 6;
                agotamientoMaximo += 3;
            }
            else if (exp > 25)
            {
                ataque += 1;
                defensa += 1;
                moral += 1;
                disciplina += 3;
                agotamientoMaximo += 4;
            }


            // prof may have been promoted above, so a promoted unit labelled ninguna gets the
            // profesional moral bonus. exp 255 forces legendaria whatever formacion is, and the
            // label's bonus stacks on the tier bonus.
            string exper = datos[3];
            if (exper.Equals("ninguna") && prof.Equals("profesional")) exper = "profesional";
            if (exp == 255) exper = "legendaria";

            switch (exper)
            {
                case "profesional":
                    moral += 1;
                    break;
                case "elite":
                    moral += 2;
                    penalizador += 1;
                    break;
                case "legendaria":
                    moral += 3;
                    penalizador += 2;
                    break;
                default:
                    break;
            }

            // Field 5 must hold at least five integers separated by '|', in the order attack,
            // defence, moral, discipline and agotamiento; fewer throws. The commander's bonuses
            // join the last three.
            string Soporte = datos[5];
            string[] ayuda = Soporte.Split('|');
            int[] soporte = new int[5];
            for (int x = 0; x < soporte.Length; x++)
            {
                soporte[x] += int.Parse(ayuda[x]);
            }

            ataque += soporte[0];
            defensa += soporte[1];
            moral += soporte[2] + comandante.bonifMoral;
            disciplinaMaxima += soporte[3]+comandante.bonifdisc;
            agotamientoMaximo += soporte[4] + comandante.bonifcans;
            // Only the first entry is compared with none.
            specials = datos[8].Split('|');
            if (specials[0].Equals("none")) specials = null;

            agotamiento = agotamientoMaximo;

            // Field 9 is read here as the formation number and is also stored as tipo.
            numeroFormacion = int.Parse(datos[9]);

            arma = new Arma(datos[6], Content,datos[1].Equals("basica", StringComparison.InvariantCultureIgnoreCase),idioma);
            // basica units build sprite names from colour, equipment and pose, and the attack
            // sprite also carries the weapon type. Other types load fixed pose names from their
            // own folder.
            if (datos[1].Equals("basica"))
            {

                quieto = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + "quieto");
                atacar = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + arma.tipo+"atacar");
                defender = Content.Load<Texture2D>("graficos/basica/" + color+datos[7] + "defender");
                moverse = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + "moverse");
                morir = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + "morir");
                proyectil = Content.Load<Texture2D>("graficos/"+datos[1]+"/proyectil");
            }
            else
            {
                quieto = Content.Load<Texture2D>("graficos/" + datos[1] + "/quieto");
                atacar = Content.Load<Texture2D>("graficos/" + datos[1] + "/atacar");
                defender = Content.Load<Texture2D>("graficos/" + datos[1] + "/defender");
                moverse = Content.Load<Texture2D>("graficos/" + datos[1] + "/moverse");
                morir = Content.Load<Texture2D>("graficos/" + datos[1] + "/morir");
                // especial and proyectil load only when their .xnb file exists under the content
                // root, and otherwise stay null.
                if (File.Exists(Content.RootDirectory + "/graficos/" + datos[1] + "/especial.xnb")) especial = Content.Load<Texture2D>("graficos/" + datos[1] + "/especial");
                if (File.Exists(Content.RootDirectory + "/graficos/" + datos[1] + "/proyectil.xnb")) proyectil = Content.Load<Texture2D>("graficos/" + datos[1] + "/proyectil");
            }
            equipo = datos[7];
            armadura = new Equipo(equipo);

            tipo = datos[9];

            // Only esp, in any case, selects field 10; every other language reads field 11.
            if (idioma.Equals("esp", StringComparison.InvariantCultureIgnoreCase)) descripcion = datos[10];
            else descripcion = datos[11];

            // Runs after the base stats are set, because most perk bonuses are added on top of
            // them.
            aplicarPermaPerks(Content);

            // Both meters start full. agotamiento is set again because aplicarPermaPerks can
            // overwrite it.
            agotamiento = agotamientoMaximo;
            disciplina = disciplinaMaxima;
            claseAtaqueT = null;
            // moralInicial is taken before hambre is subtracted, so ResolverTurno's moral
            // thresholds also measure hunger. Example: moral 9 and hambre 4 give moralInicial 9
            // and moral 5, which is below the threshold of 6, so attack and defence each lose 2.
            moralInicial = moral;
            moral -= hambre;
        }    

        /// <summary>
        /// Constructor with no per-army record: it starts with zero troops, takes experience only
        /// from the table, and skips permanent perks. It creates the timed-perk slots but not
        /// the armour.
        /// </summary>
        public Unidad(string[] datos, ContentManager Content, string color, string idioma, General comandante, int Hambre)
        {
            hambre = Hambre;
            Tempspecials = new string[10];
            cantidad = 0;
            disciplina += 10;
            nombre = datos[0];
            string prof = datos[2];

            switch (prof)
            {
                case "basica":
                    ataque += 1;
                    defensa += 1;
                    moral += 1;
                    disciplina += 2;
                    agotamientoMaximo += 1;
                    break;
                case "profesional":
                    ataque += 2;
                    defensa += 2;
                    moral += 2;
                    disciplina += 5;
                    agotamientoMaximo += 3;

                    break;
                case "continua":
                    ataque += 3;
                    defensa += 3;
                    moral += 3;
                    disciplina += 7;
                    agotamientoMaximo += 5;
                    break;
                default:
                    break;
            }

             // exp starts at 0, so only field 4 counts and the formation-based 255 tier is absent.
             // A value of 255 still forces the legendaria label.
             int exp = 0;

            if (exp < int.Parse(datos[4])) exp = int.Parse(datos[4]);
            if (exp > 225)
            {
                ataque += 3;
                defensa += 3;
                moral += 3;
                disciplina += 9;
                agotamientoMaximo += 2;
            }
            else if (exp > 75)
            {
                ataque += 2;
                defensa += 2;
                moral += 2;
                disciplina += 6;
                agotamientoMaximo += 3;
            }
            else if (exp > 25)
            {
                ataque += 1;
                defensa += 1;
                moral += 1;
                disciplina += 3;
                agotamientoMaximo += 4;
            }


            string exper = datos[3];
            if (exper.Equals("ninguna") && prof.Equals("profesional")) exper = "profesional";
            if (exp == 255) exper = "legendaria";

            switch (exper)
            {
                case "profesional":
                    moral += 1;
                    break;
                case "elite":
                    moral += 2;
                    penalizador += 1;
                    break;
                case "legendaria":
                    moral += 3;
                    penalizador += 2;
                    break;
                default:
                    break;
            }

            string Soporte = datos[5];
            string[] ayuda = Soporte.Split('|');
            int[] soporte = new int[5];
            for (int x = 0; x < soporte.Length; x++)
            {
                soporte[x] += int.Parse(ayuda[x]);
            }

            ataque += soporte[0];
            defensa += soporte[1];
            moral += soporte[2] + comandante.bonifMoral;
            // Support discipline goes straight into disciplina here, and disciplinaMaxima stays 0
            // in this constructor.
            disciplina += soporte[3] + comandante.bonifdisc;
            agotamientoMaximo += soporte[4] + comandante.bonifcans;
            specials = datos[8].Split('|');
            if (specials[0].Equals("none")) specials = null;

            agotamiento = agotamientoMaximo;

            numeroFormacion = int.Parse(datos[9]);

            arma = new Arma(datos[6], Content,datos[1].Equals("basica", StringComparison.InvariantCultureIgnoreCase),idioma);
            if (datos[1].Equals("basica"))
            {

                quieto = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + "quieto");
                atacar = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + arma.tipo + "atacar");
                defender = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + "defender");
                moverse = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + "moverse");
                morir = Content.Load<Texture2D>("graficos/basica/" + color + datos[7] + "morir");
                proyectil = Content.Load<Texture2D>("graficos/" + datos[1] + "/proyectil");
            }
            else
            {
                quieto = Content.Load<Texture2D>("graficos/" + datos[1] + "/quieto");
                atacar = Content.Load<Texture2D>("graficos/" + datos[1] + "/atacar");
                defender = Content.Load<Texture2D>("graficos/" + datos[1] + "/defender");
                moverse = Content.Load<Texture2D>("graficos/" + datos[1] + "/moverse");
                morir = Content.Load<Texture2D>("graficos/" + datos[1] + "/morir");
                if (File.Exists(Content.RootDirectory + "/graficos/" + datos[1] + "/especial.xnb")) especial = Content.Load<Texture2D>("graficos/" + datos[1] + "/especial");
                if (File.Exists(Content.RootDirectory + "/graficos/" + datos[1] + "/proyectil.xnb")) proyectil = Content.Load<Texture2D>("graficos/" + datos[1] + "/proyectil");
            }
            equipo = datos[7];
            tipo = datos[9];

            if (idioma.Equals("esp", StringComparison.InvariantCultureIgnoreCase)) descripcion = datos[10];
            else descripcion = datos[11];

            // As in the other constructor, moralInicial is recorded before hunger is subtracted.
            // cantidadInicial matches the zero troop count.
            moralInicial = moral;
            moral -= hambre;
            cantidadInicial = cantidad;
        }
        //funciones
        public Texture2D devuelveDibu(string compara)
        {
            // Unknown names fall back to quieto, and especial and proyectil may return null.
            switch (compara)
            {
                case ("quieto"):
                    return quieto;
                case ("atacar"):
                    return atacar;
                case ("defender"):
                    return defender;
                case ("morir"):
                    return morir;
                case ("especial"):
                    return especial;
                case ("moverse"):
                    return moverse;
                case ("proyectil"):
                    return proyectil;
                default:
                    return quieto;
            }
        }

        /// <summary>
        /// Loads the unit table once and builds one unit per record, in the same order, using each
        /// record's numID as the row index. All the units share the side's colour, commander,
        /// language and hunger.
        /// </summary>
        public static Unidad [] cargaDatos(ContentManager content, DataUnidad [] datos, string bando, string idioma,General general, int hambre) 
        {
            string [][] datosBase = content.Load<string[][]>("datos/registrosBatalla/listaUnidades");

            Unidad[] unidad = new Unidad[datos.Length];

            for (int x = 0; x < unidad.Length;x++ ) 
            {
                unidad[x] = new Unidad(datosBase[datos[x].numID],datos[x], content, bando, idioma, general, hambre);
            }
            return unidad;
        }

        /// <summary>
        /// Each permanent perk name is matched case-sensitively against column 0 of rows whose
        /// column 1 is permaperk. Column 3 holds either cargalenta-N, a single attack class, or
        /// eight '|'-separated integers. Example: 1|0|2|0|1|0|0|0 adds 1 attack, 2 moral and 1
        /// agotamientoMaximo.
        /// </summary>
        public void aplicarPermaPerks(ContentManager content)
        {
            string[][] dataPerks = content.Load<string[][]>("datos/registrosBatalla/listaPerks");
            if(specials!=null)
            for (int x = 0; x < specials.Length;x++ )
            {
                for (int y = 0; y < dataPerks.Length; y++)
                {
                    if (specials[x].Equals(dataPerks[y][0]) && dataPerks[y][1].Equals("permaperk", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (dataPerks[y][3].Split('-')[0].Equals("cargalenta", StringComparison.CurrentCultureIgnoreCase))
                        {
                            cargaLenta = int.Parse(dataPerks[y][3].Split('-')[1]);
                        }
                        else
                        {
                            string[] bonos = dataPerks[y][3].Split('|');
                            // A value with no '|' is taken as an attack class name; otherwise
                            // eight fields are read.
                            if (bonos.Length == 1)
                            {
                                claseAtaque = bonos[0];
                            }
                            else
                            {
                                ataque += int.Parse(bonos[0]);
                                defensa += int.Parse(bonos[1]);
                                moral += int.Parse(bonos[2]);
                                disciplinaMaxima += int.Parse(bonos[3]);
                                agotamientoMaximo += int.Parse(bonos[4]);
                                // agotamiento takes the perk's raw value here rather than being
                                // increased.
                                agotamiento = int.Parse(bonos[4]);
                                bonifCarga += int.Parse(bonos[5]);
                                Daño += int.Parse(bonos[6]);
                                penalizador += int.Parse(bonos[7]);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies each occupied slot's tempoperk bonuses once per call, so normalizar must run
        /// between turns or the T fields stack. This overload loads the perk table on every call.
        /// </summary>
        public void aplicarTempoPerks(ContentManager content)
        {
            string[][] dataPerks = content.Load<string[][]>("datos/registrosBatalla/listaPerks");

            if (Tempspecials != null)
                for (int x = 0; x < Tempspecials.Length; x++)
                {
                    if (Tempspecials[x] != null)
                    {
                        for (int y = 0; y < dataPerks.Length; y++)
                        {
                            if (Tempspecials[x].Equals(dataPerks[y][0]) && dataPerks[y][1].Equals("tempoperk", StringComparison.CurrentCultureIgnoreCase))
                            {
                                string[] bonos = dataPerks[y][3].Split('|');
                                if (bonos.Length == 1)
                                {
                                    claseAtaqueT = bonos[0];
                                }
                                else
                                {
                                    ataqueT += int.Parse(bonos[0]);
                                    defensaT += int.Parse(bonos[1]);
                                    // Moral, disciplina and agotamiento change directly rather
                                    // than through T fields, so normalizar does not undo them and
                                    // each active turn adds again.
                                    moral += int.Parse(bonos[2]);

                                    disciplinaMaximaT += int.Parse(bonos[3]);
                                    disciplina += int.Parse(bonos[3]);

                                    agotamientoMaximoT += int.Parse(bonos[4]);
                                    agotamiento += int.Parse(bonos[4]);

                                    bonifCargaT += int.Parse(bonos[5]);
                                    DañoT += int.Parse(bonos[6]);
                                    penalizadorT += int.Parse(bonos[7]);
                                }
                                // The timer rises after the bonus is applied. A perk whose column
                                // 4 is 2 therefore applies on three calls and is cleared on the
                                // third, when the timer reaches 3.
                                temporizadores[x]++;
                                if (temporizadores[x] > int.Parse(dataPerks[y][4]))
                                {
                                    Tempspecials[x] = null;
                                    temporizadores[x] = 0;
                                }
                            }
                        }
                    }
                }
        }
        /// <summary>
        /// Same as the loading overload, with the perk table supplied by the caller.
        /// </summary>
        public void aplicarTempoPerks(string[][] dataPerks)
        {

            if (Tempspecials != null)
                for (int x = 0; x < Tempspecials.Length; x++)
                {
                    if (Tempspecials[x] != null)
                    {
                        for (int y = 0; y < dataPerks.Length; y++)
                        {
                            if (Tempspecials[x].Equals(dataPerks[y][0]) && dataPerks[y][1].Equals("tempoperk", StringComparison.CurrentCultureIgnoreCase))
                            {
                                string[] bonos = dataPerks[y][3].Split('|');
                                if (bonos.Length == 1)
                                {
                                    claseAtaqueT = bonos[0];
                                }
                                else
                                {
                                    ataqueT += int.Parse(bonos[0]);
                                    defensaT += int.Parse(bonos[1]);
                                    moral += int.Parse(bonos[2]);

                                    disciplinaMaximaT += int.Parse(bonos[3]);
                                    disciplina += int.Parse(bonos[3]);

                                    agotamientoMaximoT += int.Parse(bonos[4]);
                                    agotamiento += int.Parse(bonos[4]);

                                    bonifCargaT += int.Parse(bonos[5]);
                                    DañoT += int.Parse(bonos[6]);
                                    penalizadorT += int.Parse(bonos[7]);
                                }
                                temporizadores[x]++;
                                if (temporizadores[x] > int.Parse(dataPerks[y][4]))
                                {
                                    Tempspecials[x] = null;
                                    temporizadores[x] = 0;
                                    // Leaves the row loop once the slot is emptied, since testing
                                    // the next row would call Equals on a null slot.
                                    break;
                                }
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Clears the turn-only bonuses, and the
        /// slow-charge countdown drops by one on each call.
        /// </summary>
        public void normalizar()
        {
            claseAtaqueT = null;
            ataqueT = 0;
            defensaT = 0;
            disciplinaMaximaT = 0;
            agotamientoMaximoT = 0;
            penalizadorT = 0;
            bonifCargaT = 0;
            DañoT = 0;
            if (cargaLentaTemp > 0) cargaLentaTemp--;
            // carga and chupar are per-turn flags reset along with the bonuses.
            carga = false;
            chupar = false;
        }

        /// <summary>
        /// Re-adding a perk already present restarts its timer instead of taking a second slot.
        /// Otherwise the perk goes into the first free slot, and it is dropped when all ten slots
        /// are taken.
        /// </summary>
        public void añadirTempoPerk(string perk)
        {
            for (int x = 0; x < Tempspecials.Length; x++) 
            {
                if (Tempspecials[x] != null) if (Tempspecials[x] == perk) 
                {
                    temporizadores[x] = 0;
                    return;
                }
            }
            for (int x = 0; x < Tempspecials.Length; x++)
            {
                if (Tempspecials[x] == null ) { Tempspecials[x] = perk; return; }
            }
        }

        /// <summary>
        /// Expects specials to be non-null; lists the column 2 text for the first table row that
        /// matches each permanent perk, then wraps it to the given width.
        /// </summary>
        public string descripcionPerks(ContentManager content,float ancho,SpriteFont fuente)
        {
            System.Text.StringBuilder cadenaDescr = new System.Text.StringBuilder();

            string[][] dataPerks = content.Load<string[][]>("datos/registrosBatalla/listaPerks");
            for (int x = 0; x < specials.Length; x++)
            {
                for (int y = 0; y < dataPerks.Length; y++)
                {
                    // Matching is case-sensitive, stops at the first row, and ignores column 1, so
                    // rows of both perk kinds can match.
                    if (dataPerks[y][0].Equals(specials[x]))
                    {
                        cadenaDescr.Append(dataPerks[y][2]);
                        cadenaDescr.Append("\n");
                        break;
                    }
                            
                }
            }
            string descr = cadenaDescr.ToString();
            descr = MetodosEstaticos.WrapText(fuente, descr, ancho);

            return descr;
        }

        /// <summary>
        /// A case-insensitive search of the permanent perks, then of the occupied timed slots. A
        /// null list is skipped.
        /// </summary>
        public bool comprobarPerk(string perk)
        {
            if (specials != null)
            {
                
                for (int x = 0; x < specials.Length; x++)
                {
                    
                    if (specials[x].Equals(perk,StringComparison.InvariantCultureIgnoreCase)) return true;
                }
            }
            if (Tempspecials != null)
            { 
                for (int x=0;x<Tempspecials.Length;x++)
                {
                    if (Tempspecials[x] != null)
                    {
                        if (Tempspecials[x].Equals(perk, StringComparison.InvariantCultureIgnoreCase)) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Raises agotamiento by one per call, never above agotamientoMaximo. Example: with a
        /// maximum of 8, agotamiento 8 stays 8.
        /// </summary>
        public void cansarse()
        {
            agotamiento++;
            if (agotamiento > agotamientoMaximo) agotamiento = agotamientoMaximo;
        }

    }
}
