using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using AlneDor;

namespace Modos.ZalreLix
{
    /// <summary>
    /// Combat sheet of a ZalreLix fighter: the Ficha plus life, equipment, perks and altered states.
    /// Data it reads:
    /// - Ficha (a "datos/fichas/plantillas" row):
    ///   ID|atributos|habilidades|clases|perks|perksBatalla|alterados|equipo|consumibles|raza|poder[|exp].
    ///   Attribute values are named by row 0 of "datos/fichas/registro" and read as scores: "vida",
    ///   "ataque", "agility", "speed", "overbrained", ... Level is the number of class entries.
    ///   equipo holds five slots, any of them "none": main weapon, second weapon (the one shots use),
    ///   armour ("datos/fichas/armaduras"), accessory, accessory ("datos/fichas/accesorios").
    ///   Weapons are rows of "datos/fichas/armas" (see ArmaKombate).
    ///   perksBatalla are the perks in use; when it is "none", every learned perk is in use.
    ///   The perk "jugable" marks a fighter the player can take control of.
    /// - "datos/fichas/perks" rows: [0] perk id, [1] turbo needed (0 = always on), [2] bonuses
    ///   "score#value|score#value" or "none".
    /// - "datos/fichas/alterados" rows: [0] state id, [1] default duration in ms (negative = whole
    ///   fight), [2] bonuses "score#value|score#value" or "none", [3] idle animation or "none"
    ///   (optional).
    /// </summary>
    public class Awesome
    {
        private Ficha personaje;
        private int[] atributos;
        private string[] nombresAtributos;
        private string bando;
        private int id;
        private int vida;
        private int vidaMaxima;
        private bool Vivo;
        private bool Arrojado;
        private ArmaKombate[] armas;
        private Armadura armadura;
        private bool conArmadura;
        private List<Accesorio> accesorios = new List<Accesorio>();
        private List<string> perksEquipo = new List<string>();
        private List<string> perksAprendidas = new List<string>();
        /// <summary>
        /// Perks in use that need no turbo.
        /// </summary>
        private List<string> perksPasivas = new List<string>();
        /// <summary>
        /// Perks in use that need turbo, and the ones of them switched on now.
        /// </summary>
        private List<string> perksTurbo = new List<string>();
        private List<string> perksActivas = new List<string>();
        private Dictionary<string, PerkBonus> bonosPerks = new Dictionary<string, PerkBonus>();
        private Dictionary<string, int> turboPerks = new Dictionary<string, int>();
        private Dictionary<string, string[]> tablaAlterados = new Dictionary<string, string[]>();
        private Dictionary<string, PerkBonus> bonosAlterados = new Dictionary<string, PerkBonus>();
        /// <summary>
        /// Active altered states in arrival order, with the ms left for each; -1 lasts the whole fight.
        /// </summary>
        private List<string> alteradosActivos = new List<string>();
        private List<float> alteradosTiempo = new List<float>();

        public int perksFuncionando { get { return perksActivas.Count; } }
        public bool arrojado { get { return Arrojado; } set { Arrojado = value; } }
        public bool vivo { get { return Vivo; } }
        /// <summary>
        /// Alive, not on side "fantasma", and marked with the perk "jugable".
        /// </summary>
        public bool jugable
        {
            get
            {
                return Vivo && !bando.Equals("fantasma") && (perksAprendidas.Contains("jugable") || perksPasivas.Contains("jugable"));
            }
        }
        public int nivel
        {
            get
            {
                if (personaje.Clases == null) return 0;
                return personaje.Clases.Length;
            }
        }
        /// <summary>
        /// The idle animation of the newest altered state that has one, otherwise "quieto".
        /// </summary>
        public string AnimacionQuieto
        {
            get
            {
                for (int i = alteradosActivos.Count - 1; i >= 0; i--)
                {
                    string[] fila;
                    if (tablaAlterados.TryGetValue(alteradosActivos[i], out fila) && fila.Length > 3 && !fila[3].Equals("none"))
                        return fila[3];
                }
                return "quieto";
            }
        }
        /// <summary>
        /// Main weapon, equipment slot 0.
        /// </summary>
        public ArmaKombate Arma { get { return armas[0]; } }

        public Awesome(ContentManager content, Ficha personaje, string bando, int Id, ref string[][] alterados, string[][] listaperks)
        {
            this.personaje = personaje;
            this.personaje.InicializarMotorBusqueda(content);
            nombresAtributos = this.personaje.ListadoAtributos;
            // A copy, so raising attributes never touches the template the Ficha came from.
            if (personaje.Awesome != null) atributos = (int[])personaje.Awesome.Clone();
            else atributos = new int[0];
            this.bando = bando;
            id = Id;

            //tablas de perks y estados alterados
            if (listaperks != null)
            {
                foreach (string[] fila in listaperks)
                {
                    if (turboPerks.ContainsKey(fila[0])) continue;
                    turboPerks.Add(fila[0], fila.Length > 1 ? int.Parse(fila[1]) : 0);
                    if (fila.Length > 2 && !fila[2].Equals("none"))
                        bonosPerks.Add(fila[0], new PerkBonus(fila[2]));
                }
            }
            if (alterados != null)
            {
                foreach (string[] fila in alterados)
                {
                    if (tablaAlterados.ContainsKey(fila[0])) continue;
                    tablaAlterados.Add(fila[0], fila);
                    if (fila.Length > 2 && !fila[2].Equals("none"))
                        bonosAlterados.Add(fila[0], new PerkBonus(fila[2]));
                }
            }

            //equipo
            string[] equipo = this.personaje.Equipo;
            armas = new ArmaKombate[2];
            armas[0] = new ArmaKombate(content, equipo[0]);
            armas[1] = new ArmaKombate(content, equipo[1]);
            if (!equipo[2].Equals("none"))
            {
                armadura = new Armadura(content, equipo[2]);
                conArmadura = true;
                if (armadura.Perks != null) perksEquipo.AddRange(armadura.Perks);
            }
            for (int i = 3; i < equipo.Length; i++)
            {
                if (!equipo[i].Equals("none"))
                {
                    Accesorio acc = new Accesorio(content, equipo[i]);
                    accesorios.Add(acc);
                    if (acc.Perks != null) perksEquipo.AddRange(acc.Perks);
                }
            }
            foreach (ArmaKombate arma in armas)
                foreach (Ataque atk in arma.ataques)
                    if (atk.perks != null) perksEquipo.AddRange(atk.perks);

            //perks
            if (personaje.Perks != null) perksAprendidas.AddRange(personaje.Perks);
            string[] enUso = personaje.perksBatalla != null ? personaje.perksBatalla : personaje.Perks;
            if (enUso != null)
            {
                foreach (string perk in enUso)
                {
                    if (umbralTurbo(perk) > 0) perksTurbo.Add(perk);
                    else perksPasivas.Add(perk);
                }
            }
            ajustarPerks(0);

            //estados alterados de partida
            if (personaje.Aleterados != null)
            {
                foreach (string estado in personaje.Aleterados)
                    obtenerEstadoAlterado(estado, 0);
            }

            vidaMaxima = calcularVidaMaxima();
            vida = vidaMaxima;
            Vivo = true;
        }

        /// <summary>
        /// Attribute from the Ficha (0 when the name is not an attribute) plus the bonuses of the
        /// perks working now, the active altered states, the armour and the accessories, minus
        /// penalizacion. The armour penalty also comes off "speed" and "agility". Speed never
        /// drops below 1 so a fighter can always walk; other scores may go negative.
        /// </summary>
        public int obtenerPuntuacion(string puntuacion, int penalizacion)
        {
            int total = atributo(puntuacion);
            foreach (string perk in perksPasivas) total += bonoPerk(perk, puntuacion);
            foreach (string perk in perksActivas) total += bonoPerk(perk, puntuacion);
            foreach (string estado in alteradosActivos)
            {
                PerkBonus bono;
                if (bonosAlterados.TryGetValue(estado, out bono)) total += bono.devolverPuntuacion(puntuacion);
            }
            if (conArmadura)
            {
                total += armadura.valorañadido(puntuacion);
                if (puntuacion.Equals("speed") || puntuacion.Equals("agility")) total -= armadura.Penalizacion;
            }
            foreach (Accesorio acc in accesorios) total += acc.valorañadido(puntuacion);
            total -= penalizacion;
            if (puntuacion.Equals("speed") && total < 1) total = 1;
            return total;
        }

        /// <summary>
        /// Always-on perks: those in use that need no turbo, plus the ones the equipment gives.
        /// </summary>
        public bool obtenerPerk(string perk)
        {
            return perksPasivas.Contains(perk) || perksEquipo.Contains(perk);
        }

        /// <summary>
        /// Turbo perks switched on by the last ajustarPerks.
        /// </summary>
        public bool obtenerPerkactiva(string perk)
        {
            return perksActivas.Contains(perk);
        }

        /// <summary>
        /// A turbo perk works while turbo is at least the value in its perks row.
        /// </summary>
        public void ajustarPerks(int turbo)
        {
            perksActivas.Clear();
            foreach (string perk in perksTurbo)
            {
                if (turbo >= umbralTurbo(perk)) perksActivas.Add(perk);
            }
        }

        /// <summary>
        /// Counts down the altered states and drops the ones that ran out.
        /// </summary>
        public void actualizarContadores(float ms)
        {
            for (int i = alteradosActivos.Count - 1; i >= 0; i--)
            {
                if (alteradosTiempo[i] < 0) continue;
                alteradosTiempo[i] -= ms;
                if (alteradosTiempo[i] <= 0)
                {
                    alteradosActivos.RemoveAt(i);
                    alteradosTiempo.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Adds a state, or restarts it if already active. A duration of 0 or less takes the
        /// default of its alterados row; a negative default keeps it for the whole fight.
        /// </summary>
        public void obtenerEstadoAlterado(string estado, float duracion)
        {
            if (estado == null || estado.Equals("none")) return;
            float tiempo = duracion;
            if (tiempo <= 0)
            {
                string[] fila;
                tiempo = -1;
                if (tablaAlterados.TryGetValue(estado, out fila) && fila.Length > 1)
                {
                    float defecto = float.Parse(fila[1]);
                    if (defecto > 0) tiempo = defecto;
                }
            }
            int pos = alteradosActivos.IndexOf(estado);
            if (pos >= 0)
            {
                // Moved to the end, so it is the newest state for AnimacionQuieto.
                alteradosActivos.RemoveAt(pos);
                alteradosTiempo.RemoveAt(pos);
            }
            alteradosActivos.Add(estado);
            alteradosTiempo.Add(tiempo);
        }

        /// <summary>
        /// Takes a hit after the attack roll. The armour takes off its resistance for the margin
        /// (capped at 19 by Armadura) and the damage type, less the piercing. Returns "none" when
        /// nothing got through or the hit was blocked (margin 0, not critical), "mareado" for a
        /// critical or a hit of a quarter of maximum life or more, and "aturdido" otherwise.
        /// </summary>
        public string recibirAtaque(int daño, int margen, int perforacion, bool critico, tipoImpacto tipo)
        {
            if (!Vivo) return "none";
            int reduccion = 0;
            // nada and bloqueado have no resistance column, so the armour does not apply to them.
            if (conArmadura && tipo != tipoImpacto.nada && tipo != tipoImpacto.bloqueado)
                reduccion = armadura.obtenerreduccionDaño(margen, tipo, perforacion);
            int final = daño - reduccion;
            if (final <= 0) return "none";
            vida -= final;
            if (vida <= 0)
            {
                vida = 0;
                Vivo = false;
            }
            if (critico || final * 4 >= vidaMaxima) return "mareado";
            if (margen <= 0) return "none";
            return "aturdido";
        }

        /// <summary>
        /// Pushes the fighter toward lado ("d" right, "i" left) with a speed equal to the damage.
        /// inclinacion is an angle in degrees (180 or 0 flat, 90 straight up); the old marker 1
        /// means a parabola and is read as 135. A push of a quarter of maximum life or more
        /// throws the fighter: it flies with the "arrojado" animation, rises by the vertical part
        /// and its body becomes a Colision. Lighter hits only slide it, without lift.
        /// </summary>
        public void arrojar(int daño, string lado, ref IAinterface ordenes, int inclinacion)
        {
            if (daño <= 0) return;
            if (lado.Equals("d") || lado.Equals("i")) ordenes.girar(lado);
            if (inclinacion == 1) inclinacion = 135;
            double angulo = MathHelper.ToRadians(inclinacion);
            int horizontal = (int)Math.Round(Math.Abs(Math.Cos(angulo)) * daño);
            int vertical = (int)Math.Round(Math.Sin(angulo) * daño);
            if (vertical < 0) vertical = 0;
            if (daño * 4 >= vidaMaxima)
            {
                // At least 1, so a vertical throw still counts as airborne for one frame.
                if (horizontal < 1) horizontal = 1;
                Arrojado = true;
                ordenes.aturdido("arrojado");
                ordenes.setAceleracion(horizontal, vertical, false);
            }
            else if (horizontal > 0)
            {
                ordenes.setAceleracion(horizontal, 0, true);
            }
        }

        /// <summary>
        /// Heals up to maximum life. Negative points hurt but never kill, leaving at least 1.
        /// </summary>
        public void recuperarVida(int puntos)
        {
            if (!Vivo) return;
            vida += puntos;
            if (vida > vidaMaxima) vida = vidaMaxima;
            if (vida < 1) vida = 1;
        }

        /// <summary>
        /// Maximum life follows the current bonuses; life is clamped to it and 0 means death.
        /// </summary>
        public void actualizarVida()
        {
            vidaMaxima = calcularVidaMaxima();
            if (vida > vidaMaxima) vida = vidaMaxima;
            if (vida <= 0)
            {
                vida = 0;
                Vivo = false;
            }
        }

        /// <summary>
        /// Life as a percentage of maximum, 0..100.
        /// </summary>
        public int mostrarVida()
        {
            int porcentaje = vida * 100 / vidaMaxima;
            if (porcentaje < 0) porcentaje = 0;
            if (porcentaje > 100) porcentaje = 100;
            return porcentaje;
        }

        public string vidaToString()
        {
            if (!Vivo) return "death";
            return vida.ToString() + "/" + vidaMaxima.ToString();
        }

        /// <summary>
        /// Attack left after fatigue, as a percentage of the rested "ataque" score, 0..100.
        /// </summary>
        public int ataqueActual(int penalizacionAtaque)
        {
            int completo = obtenerPuntuacion("ataque", 0);
            if (completo <= 0) return penalizacionAtaque > 0 ? 0 : 100;
            int porcentaje = (completo - penalizacionAtaque) * 100 / completo;
            if (porcentaje < 0) porcentaje = 0;
            if (porcentaje > 100) porcentaje = 100;
            return porcentaje;
        }

        /// <summary>
        /// Fatigue word for the HUD: "ready" when rested, "tired" from half the attack left,
        /// "exhausted" below that, "spent" at none.
        /// </summary>
        public string mensajecansancio(int penalizacionAtaque)
        {
            int porcentaje = ataqueActual(penalizacionAtaque);
            if (porcentaje >= 100) return "ready";
            if (porcentaje >= 50) return "tired";
            if (porcentaje > 0) return "exhausted";
            return "spent";
        }

        /// <summary>
        /// Weapon by equipment slot: 0 main, 1 second. Other indexes give the main weapon.
        /// </summary>
        public ArmaKombate ArmaElegida(int arma)
        {
            if (arma >= 0 && arma < armas.Length) return armas[arma];
            return armas[0];
        }

        public void reasignar(int id)
        {
            this.id = id;
        }

        public void morir()
        {
            vida = 0;
            Vivo = false;
        }

        /// <summary>
        /// Adds each increment to the attribute in the same position (the first seven for
        /// personalizar); maximum life grows and current life grows by the same amount.
        /// </summary>
        public void elevarAtributos(int[] incrementos)
        {
            for (int i = 0; i < incrementos.Length && i < atributos.Length; i++)
                atributos[i] += incrementos[i];
            int anterior = vidaMaxima;
            vidaMaxima = calcularVidaMaxima();
            if (Vivo) vida += vidaMaxima - anterior;
            if (vida > vidaMaxima) vida = vidaMaxima;
        }

        /// <summary>
        /// "vida" score plus 10 per level, at least 1.
        /// </summary>
        private int calcularVidaMaxima()
        {
            int maximo = obtenerPuntuacion("vida", 0) + 10 * nivel;
            if (maximo < 1) maximo = 1;
            return maximo;
        }

        private int atributo(string nombre)
        {
            if (nombresAtributos == null) return 0;
            for (int i = 0; i < nombresAtributos.Length && i < atributos.Length; i++)
            {
                if (nombresAtributos[i].Equals(nombre, StringComparison.OrdinalIgnoreCase))
                    return atributos[i];
            }
            return 0;
        }

        private int bonoPerk(string perk, string puntuacion)
        {
            PerkBonus bono;
            if (bonosPerks.TryGetValue(perk, out bono)) return bono.devolverPuntuacion(puntuacion);
            return 0;
        }

        /// <summary>
        /// Turbo a perk needs; perks without a row need none.
        /// </summary>
        private int umbralTurbo(string perk)
        {
            int umbral;
            if (turboPerks.TryGetValue(perk, out umbral)) return umbral;
            return 0;
        }
    }
}
