/*
 * Builds a battle-mode commander from its name and saved data. Each constructor looks the name up
 * in the listagenerales table to get class and description, and takes the level from the
 * experience through hallarNivel. It then sets the level-based values of mano, marcha, carga and
 * the bonuses, and collects the class perks of each reached level, followed by the saved extra
 * perks. When perks were gathered, HallarAjustarPermaPerk adds the bonuses of permanent perks on
 * top of those base values, so it has to run after they are set. descripcionPerks and poseePerk
 * read the finished perks array afterwards.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using System.Text;

namespace Modos._4PUnits
{
    public class General
    {
        public String nombre;
        /// <summary>
        /// Copied from the saved data; it is the only input to nivel.
        /// </summary>
        private int experiencia;
        /// <summary>
        /// Column 2 of the matching listagenerales row. It stays null when the name has no row, and
        /// that skips every class perk.
        /// </summary>
        private string clase;
        /// <summary>
        /// One language half of column 1 of the matching listagenerales row.
        /// </summary>
        private string descripcion;
        public personalidad caracter;
        /// <summary>
        /// Ascending experience thresholds read by hallarNivel; with five entries the level runs
        /// from 0 to 5.
        /// </summary>
        private static int[] EXP = { 0, 40, 100, 180, 300 };
        private int[] niveles = { 0, 150, 325, 525, 800, 1100, 1500 };
        /// <summary>
        /// Column 2 of the matching clasesgeneral row; it stays null when no class row matches.
        /// </summary>
        private string IA;
        /// <summary>
        /// From 0 to 5; it sets the base values and how many class perk segments are read.
        /// </summary>
        public int nivel;
        public int mano;
        public int marcha;
        public int carga;
        public int bonifAtac;
        public int bonifDef;
        public int bonifMoral;
        public int bonifdisc;
        public int bonifcans;
        /// <summary>
        /// Class perks first, then the saved extras. It is null when no class row matched.
        /// </summary>
        private string[] perks;
        public string[] Perks { get { return perks; } }
        /// <summary>
        /// tempGeneral.perksAdd must be non-null once a class row matches, because its Length is
        /// read directly. The string constructor below also accepts a null list and matches the
        /// class name ignoring case.
        /// </summary>
        public General(String Nombre, DataGeneral tempGeneral, ContentManager Content, string idioma)
        {
            this.nombre = Nombre;
            string[][] generales = Content.Load<string[][]>("datos/registrosBatalla/listagenerales");
            string[][] classges = Content.Load<string[][]>("datos/registrosBatalla/clasesgeneral");

            this.experiencia = tempGeneral.experiencia;
            // When no row matches, gen stays this fresh array with every entry null, so the gen[0]
            // check skips the description and class. The loop does not stop at a match, so a name
            // listed twice takes the later row.
            string[] gen = new string[generales.Length];
            for (int i = 0; i < generales.Length; i++)
            {
                if (nombre.Equals(generales[i][0]))
                {
                    gen = generales[i];
                }
            }
            if (gen[0] != null)
            {
                // Column 1 holds both languages split by '|': the first part when idioma is "esp",
                // and the second part for any other value.
                string[] split = gen[1].Split('|');
                this.clase = gen[2];
                if (idioma.Equals("esp"))
                    this.descripcion = split[0];
                else
                    this.descripcion = split[1];
            }

            // Experience 120 passes the thresholds 0, 40 and 100 and fails at 180, which gives
            // level 3.
            this.nivel = hallarNivel(EXP, experiencia);

            // Each base value grows by one per level. At level 3, mano is 6, marcha 8, carga 13,
            // and bonifMoral and bonifdisc are 3.
            this.mano = 3 + nivel;
            this.marcha = 5 + nivel;
            this.carga = 10 + nivel;
            this.bonifAtac = 0;
            this.bonifDef = 0;
            this.bonifMoral = nivel;
            this.bonifdisc = nivel;
            this.bonifcans = 0;

            if (clase != null)
            {
                for (int i = 0; i < classges.Length; i++)
                {
                    if (clase.Equals(classges[i][0]))
                    {
                        string[] splitidioma = classges[i][1].Split('|');
                        // Column 1 of the class row holds one '|' segment per level, and each
                        // segment lists that level's perks split by '#'. Only the first nivel
                        // segments are read, so level 0 gives an empty sp, and the row needs at
                        // least nivel segments.
                        string[][] sp = new string[nivel][];
                        for (int n = 0; n < nivel; n++)
                        {
                            sp[n] = splitidioma[n].Split('#');
                        }
                        string[] ret = MetodosEstaticos.converse(sp);
                        // If ret has 3 entries and perksAdd has 2, perks gets length 5; index 3
                        // takes perksAdd[0] and index 4 takes perksAdd[1].
                        perks = new string[ret.Length + tempGeneral.perksAdd.Length];
                        for (int n = 0; n < perks.Length; n++)
                        {
                            if (n < ret.Length)
                            {
                                perks[n] = ret[n];
                            }
                            else
                            {
                                perks[n] = tempGeneral.perksAdd[n - ret.Length];
                            }
                        }
                        // Only the first matching class row is used, because of the break that
                        // follows.
                        this.IA = classges[i][2];
                        break;
                    }
                }
            }
            // If no class matched, perks is still null and no permanent perks are applied.
            if (perks != null)
                HallarAjustarPermaPerk(Content);
        }

        /// <summary>
        /// Same steps as the constructor above, except that the saved data is parsed from a string
        /// through DataGeneral and the class row is matched ignoring case.
        /// </summary>
        public General(String Nombre, String datosdegeneral, ContentManager Content, string idioma)
        {
            this.nombre = Nombre;
            DataGeneral tempGeneral = new DataGeneral(datosdegeneral);
            string[][] generales = Content.Load<string[][]>("datos/registrosBatalla/listagenerales");
            string[][] classges = Content.Load<string[][]>("datos/registrosBatalla/clasesgeneral");

            this.experiencia = tempGeneral.experiencia;
            string[] gen = new string[generales.Length];
            for (int i = 0; i < generales.Length; i++)
            {
                if (nombre.Equals(generales[i][0]))
                {
                    gen = generales[i];
                }
            }
            if (gen[0] != null)
            {
                string[] split = gen[1].Split('|');
                this.clase = gen[2];
                if (idioma.Equals("esp"))
                    this.descripcion = split[0];
                else
                    this.descripcion = split[1];
            }

            this.nivel = hallarNivel(EXP, experiencia);

            this.mano = 3 + nivel;
            this.marcha = 5 + nivel;
            this.carga = 10 + nivel;
            this.bonifAtac = 0;
            this.bonifDef = 0;
            this.bonifMoral = nivel;
            this.bonifdisc = nivel;
            this.bonifcans = 0;

            if (clase != null)
            {
                for (int i = 0; i < classges.Length; i++)
                {
                    if (clase.Equals(classges[i][0], StringComparison.OrdinalIgnoreCase))
                    {
                        string[] splitidioma = classges[i][1].Split('|');
                        string[][] sp = new string[nivel][];
                        for (int n = 0; n < nivel; n++)
                        {
                            sp[n] = splitidioma[n].Split('#');
                        }
                        string[] ret = MetodosEstaticos.converse(sp);
                        // A null perksAdd leaves only the class perks, so the copy loop never
                        // reaches its else branch.
                        if(tempGeneral.perksAdd != null)
                            perks = new string[ret.Length + tempGeneral.perksAdd.Length];
                        else
                            perks = new string[ret.Length];
                        for (int n = 0; n < perks.Length; n++)
                        {
                            if (n < ret.Length)
                            {
                                perks[n] = ret[n];
                            }
                            else
                            {
                                perks[n] = tempGeneral.perksAdd[n - ret.Length];
                            }
                        }
                        this.IA = classges[i][2];
                        break;
                    }
                }
            }
            if (perks != null)
                HallarAjustarPermaPerk(Content);
        }

        /// <summary>
        /// Counts how many leading thresholds in datos are at or below cifra, stopping at the first
        /// one that is not. With EXP, 300 or more gives 5 and a negative cifra gives 0. datos must
        /// be ascending for the count to mean a level.
        /// </summary>
        public static int hallarNivel(int[] datos, int cifra)
        {
            int ret = 0;
            for (int n = 0; n < datos.Length; n++)
            {
                if (cifra >= datos[n])
                {
                    ret = n + 1;
                }
                else
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Requires perks to be non-null. Every listaPerks row whose column 0 equals an owned perk
        /// and whose column 1 is "permaperk" (case ignored) adds its values. Nothing breaks out of
        /// the loop, so two matching rows both apply, and a second call adds everything again.
        /// </summary>
        public void HallarAjustarPermaPerk(ContentManager content)
        {
            string[][] perklist = content.Load<string[][]>("datos/registrosBatalla/listaPerks");
            for (int n = 0; n < perks.Length; n++)
            {
                for (int n2 = 0; n2 < perklist.Length; n2++)
                {
                    if (perks[n].Equals(perklist[n2][0]) && perklist[n2][1].Equals("permaperk", StringComparison.CurrentCultureIgnoreCase))
                    {
                        string dato = perklist[n2][3];
                        // Column 3 must hold eight integers split by '|', added in order to mano,
                        // marcha, carga, bonifAtac, bonifDef, bonifMoral, bonifdisc and bonifcans.
                        // For example, "1|0|0|2|0|0|0|0" adds 1 to mano and 2 to bonifAtac. A
                        // missing or non-numeric part throws.
                        string[] split = dato.Split('|');
                        mano += Int32.Parse(split[0]);
                        marcha += Int32.Parse(split[1]);
                        carga += Int32.Parse(split[2]);
                        bonifAtac += Int32.Parse(split[3]);
                        bonifDef += Int32.Parse(split[4]);
                        bonifMoral += Int32.Parse(split[5]);
                        bonifdisc += Int32.Parse(split[6]);
                        bonifcans += Int32.Parse(split[7]);
                    }
                }
            }

        }

        /// <summary>
        /// Builds column 2 of each owned perk's row, one per line, wrapped to the given width.
        /// Perks with no matching row are left out.
        /// </summary>
        public String descripcionPerks(ContentManager content, float ancho, SpriteFont fuente)
        {
            StringBuilder sb_desciption = new StringBuilder();
            string[][] perklist = content.Load<string[][]>("datos/registrosBatalla/listaPerks");
            // perks.Length is read directly, so a commander without class perks cannot use this
            // method.
            for (int i = 0; i < perks.Length; i++)
            {
                for (int j = 0; j < perklist.Length; j++)
                {
                    if (perklist[j][0].Equals(perks[i]))
                    {
                        sb_desciption.Append(perklist[j][2]);
                        sb_desciption.Append("\n");
                        // Stops at the first matching row, so a perk listed twice in listaPerks
                        // still adds one line.
                        break;
                    }
                }
            }
            String descripcionactual = sb_desciption.ToString();
            // Wrapping runs once on the joined text rather than on each perk.
            descripcionactual = MetodosEstaticos.WrapText(fuente, descripcionactual, ancho);
            return descripcionactual;
        }

        /// <summary>
        /// Compares names ignoring case, whereas HallarAjustarPermaPerk and descripcionPerks match
        /// listaPerks names exactly. A null perks array means nothing is owned.
        /// </summary>
        public bool poseePerk(string perk)
        {
            if (perks == null)
                return false;
            for (int n = 0; n < perks.Length; n++)
                if (perks[n].Equals(perk, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }
}
