/*
 * An army built from DataEjercito, with a general and units loaded through Unidad.cargaDatos. The
 * first two units become atacante and defensor. BP sums the current troop counts, and inicialBP
 * stores that sum right after loading so that calcularEfectosMoral can compare against it.
 * calcularEfectosMoral lowers each unit's morale and marks a unit as fled once its morale goes
 * negative, which derrota then counts as out of the fight.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos._4PUnits
{
    public class Ejercito
    {
        int comida;
        public string bando;
        string nombre;
        General general;
        Unidad[] unidades;
        public Unidad atacante;
        public Unidad defensor;
        public Texture2D[] animacionesGeneral;
        public int inicialBP; //BP- battlepoints, si no lo he llamado HP es para evitar confusiones con puntos de vida estadísticos, no es lo mismo.

        public General Comandante
        {
            get
            {
                return general;
            }
        }

        public Unidad[] Unidades
        {
            get
            {
                return unidades;
            }
        }

        /// <summary>
        /// Recomputed from every unit on each access, so it always reflects current losses.
        /// </summary>
        public int BP
        {
            get
            {
                int salida = 0;
                for (int i = 0; i < unidades.Length; i++)
                {
                    salida += unidades[i].cantidad;
                }
                return salida;
            }
        }

        public Ejercito( ContentManager content,DataEjercito ejercito, string idioma)
        {
            comida = ejercito.comida;
            bando = ejercito.bando;
            nombre = ejercito.nombre;
            general = new General(nombre, ejercito.general, content, idioma);
            DataUnidad[] uno = null;
            // Any exception from unidades() falls back to basic command units built from
            // ejercito.Units.
            try
            {
                uno = ejercito.unidades();
            }
            catch
            {
                uno = DataUnidad.ObtenerUnidadesComandoBasico(content,ejercito.Units);
            }
            unidades = Unidad.cargaDatos(content, uno, bando, idioma, general, calcularHambre());
            animacionesGeneral = null;
            // With a single unit, that unit fills both roles.
            if (unidades.Length > 1)
            {
                atacante = unidades[0];
                defensor = unidades[1];
            }
            else
            {
                atacante = unidades[0];
                defensor = unidades[0];
            }

            // This must run after the units are loaded, because BP reads unidades.
            inicialBP = BP;
        }

        /// <summary>
        /// Beaten when no unit has troops left that have not fled.
        /// </summary>
        public bool derrota()
        {
            for (int i = 0; i < unidades.Length; i++)
            {
                // An army with no units at all counts as beaten.
                if (unidades[i].cantidad > 0 && !unidades[i].huida) return false;
            }
            return true;
        }

        public int calcularHambre()
        {
            return 0;
        }

        /// <summary>
        /// Each unit loses one morale point the first time it drops below half its starting troops,
        /// one the first time the army's BP drops below half of inicialBP, and one on every call
        /// while chupar is set. The two flags make the first two losses happen once. Example: a
        /// unit that started with 100 and now has 40, in an army at 900 of 2000 BP, with chupar
        /// set, scores 3, which becomes 4, so morale 3 drops to -1 and the unit flees.
        /// </summary>
        public void calcularEfectosMoral()
        {
            for (int i = 0; i < unidades.Length; i++)
            {
                int puntuacionMoral = 0;
                if (!unidades[i].reduccionFuerzas)
                {
                    // The division is integer, so with 7 starting troops the threshold is 3, and 3
                    // troops do not count as below it.
                    if (unidades[i].cantidad < unidades[i].cantidadInicial / 2)
                    {
                        puntuacionMoral++;
                        unidades[i].reduccionFuerzas = true;
                    }
                }
                if (!unidades[i].reduccionMoral)
                {
                    if (BP < inicialBP / 2)
                    {
                        puntuacionMoral++;
                        unidades[i].reduccionMoral = true;
                    }
                }
                if (unidades[i].chupar)
                    puntuacionMoral++;
                // A score of 3 is only reached when all three conditions apply in the same call.
                if (puntuacionMoral >= 3)
                    puntuacionMoral++;

                unidades[i].moral -= puntuacionMoral;
                if (unidades[i].moral < 0) unidades[i].huida = true;
            }
        }

    }
}
