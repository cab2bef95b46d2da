/*
 * Holds one time-gated entry parsed from a row of strings: two names, an unlock hour and day,
 * optional extra conditions, two texts, a minute value and linked effects. `comprobarpitt` decides
 * whether the entry is available by comparing the current hour and day from `DataBase` with the
 * unlock time, then checking the conditions. `inicializarTexto` wraps both texts and fills
 * `tiempoMostrar` from `tempusFugit`; until then it holds "no-asignado". `efecto` runs the linked
 * effects and returns the string produced by `MetodosEstaticos.ejecutaTodo`.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using System;
using System.Linq;

namespace Modos.Menus
{
    public struct Pitt
    {
        public string nombreespañol;
        public string nombreingles;
        public int condicionHora;
        public int condicionDia;
        public Condicion[] aparicion;
        public Efecto[] link;
        public string textoEspañol;
        public string textoIngles;
        public int minutos;
        public string tiempoMostrar;

        /// <summary>
        /// Expects at least six elements: [0] "spanish|english" names, [1] "hour|day" with an
        /// optional third part of conditions, [2] and [3] texts, [4] effects, [5] minutes;
        /// `int.Parse` throws on non-numeric parts.
        /// </summary>
        public Pitt(string[] datos)
        {
            string[] nombres =datos[0].Split('|');
            this.nombreespañol = nombres[0];
            this.nombreingles = nombres[1];

            // Hour comes first: "8|3" gives hour 8 and day 3.
            string[] cond =datos[1].Split('|');
            this.condicionDia = int.Parse(cond[1]);
            this.condicionHora = int.Parse(cond[0]);
            if (cond.Length > 2)
                this.aparicion = Condicion.listacondiciones(cond[2]);
            else
                this.aparicion = null;
            this.textoEspañol = datos[2];
            this.textoIngles = datos[3];
            this.minutos = int.Parse(datos[5]);

            this.link = Efecto.listarEfectos(datos[4]);
            this.tiempoMostrar = "no-asignado";
        }

        public bool comprobarpitt(DataBase data, bool validado)
        {
            // An already validated entry skips both the time check and the conditions.
            if (validado)
                return true;
            Vector2 hay = data.datos.devolverHorayDia();
            // The unlock time must be strictly passed: with day 3 hour 8, the current day 3 hour 8
            // fails, day 3 hour 9 passes, and day 4 passes at any hour.
            if (this.condicionDia > hay.Y)
                return false;
            if (this.condicionDia == hay.Y)
            {
                if (this.condicionHora >= hay.X)
                    return false;
            }
            if (this.aparicion == null)
                return true;
            return Condicion.cumpleTodas(this.aparicion, data);
        }

        /// <summary>
        /// Builds the elapsed time since the unlock time: with day 3 hour 20 and `minutos` 15, at
        /// day 5 hour 6 it gives 1 day 10 hours, then borrows an hour for 45 minutes, giving "hace
        /// 1 dias 9 horas y 45 minutos".
        /// </summary>
        public string tempusFugit(DataBase data,bool esp)
        {
            Vector2 hay2 = data.datos.devolverHorayDia();
            int hayDia = (int)hay2.Y;
            int hayHora = (int)hay2.X;

            int tempusdias = 0;
            int tempushoras = 0;
            if (hayDia > this.condicionDia)
                tempusdias = hayDia - this.condicionDia;

            // An earlier clock hour than the unlock hour borrows a day; if `tempusdias` was 0 it
            // becomes -1 and the days part is not printed.
            if (hayHora < this.condicionHora)
            {
                tempusdias -= 1;
                tempushoras = (hayHora + 24) - this.condicionHora;
            }
            else
                tempushoras = (hayHora - this.condicionHora);

            int tempusminutos = 0;
            // A non-zero `minutos` takes one hour off and shows 60 - `minutos` minutes instead.
            if (this.minutos > 0)
            {
                tempushoras -= 1;
                tempusminutos = 60 - this.minutos;
                // A day is borrowed only if one is left; with no days the hours stay negative and
                // are left out, so the same hour with `minutos` 15 prints only "hace 45 minutos".
                if (tempushoras < 0 && tempusdias > 0)
                {
                    tempusdias -= 1;
                    tempushoras += 24;
                }
            }

            string resultado = "";
            string resultado2 = "";
            string resultado3 = "";

            // Each part is added only when positive, in the order days, hours, minutes; if all
            // three are zero or less the result is an empty string.
            if (esp){
                if (tempusdias > 0)
                    resultado = "hace " + tempusdias.ToString() + " dias ";

                if (tempushoras > 0){
                    if (tempusdias > 0)
                        resultado3 = tempushoras.ToString() + " horas ";
                    else
                        resultado3 = "hace " + tempushoras.ToString() + " horas ";
                }

                if (tempusminutos > 0){
                    if (tempusdias > 0 || tempushoras > 0)
                        resultado2 = "y " + tempusminutos.ToString() + " minutos";
                    else
                        resultado2 = "hace " + tempusminutos.ToString() + " minutos";
                }
            }
            else{
                if (tempusdias > 0)
                    resultado = "from " + tempusdias.ToString() + " days ";

                if (tempushoras > 0)
                {
                    // Unlike the Spanish text, the English hours part is joined to the days with
                    // "and ".
                    if (tempusdias > 0)
                        resultado3 = "and " + tempushoras.ToString() + " hours ";
                    else
                        resultado3 = "from " + tempushoras.ToString() + " hours ";
                }

                if (tempusminutos > 0)
                {
                    if (tempusdias > 0 || tempushoras > 0)
                        resultado2 = "and " + tempusminutos.ToString() + " minutes";
                    else
                        resultado2 = "from " + tempusminutos.ToString() + " minutes";
                }
            }
            return resultado + resultado3 + resultado2;
        }

        /// <summary>
        /// Because `Pitt` is a struct, these assignments change only the instance this is called
        /// on; calling it on a copy leaves the stored entry unwrapped.
        /// </summary>
        public void inicializarTexto(SpriteFont font, DataBase data,string idioma)
        {
            this.textoEspañol = MetodosEstaticos.WrapText(font, this.textoEspañol, 675f);
            this.textoIngles = MetodosEstaticos.WrapText(font, this.textoIngles, 675f);
            // This comparison is case-sensitive, so only an exact "esp" selects the Spanish time
            // text.
            this.tiempoMostrar = this.tempusFugit(data,idioma.Equals("esp"));
        }

        public string efecto(DataBase data)
        {
            return MetodosEstaticos.ejecutaTodo(Efecto.realizarEfectos(link, data));
        }
    } 
}
