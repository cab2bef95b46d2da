/*
 * Efecto parses one effect code of the form "prefix/arguments", picks a Trigger from the prefix
 * and splits the arguments with a separator that depends on that trigger. realizar then either
 * changes state held by the DataBase and returns "none", or returns a token string such as
 * "fx/name", "img/name" or "##name" for the caller to act on. The static helpers split
 * ';'-separated lists, build one Efecto per piece and collect the results in the same order as the
 * input.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using IxraBex;

namespace AlneDor
{
    public class Efecto: IEfecto
    {
        /// <summary>
        /// Trigger.none when the code has no '/', which also covers an empty string.
        /// </summary>
        private Trigger accionador;
        /// <summary>
        /// Arguments taken from the text after the first '/'; for Trigger.especial it holds the
        /// whole original code instead.
        /// </summary>
        private string[] comandos;
		
		public Efecto(string listado)
		{
            // Only commands[0] and commands[1] are read, so in "mus/a/b" the part after the second
            // '/' is dropped.
            string[] commands = listado.Split('/');
            if (commands.Length > 1)
			{ 
                switch (commands[0])
                {
                    case "mus":
                        accionador = Trigger.bso;
                        break;
                    case "int":
                        accionador = Trigger.interruptor;
                        break;
                    case "var":
                        accionador = Trigger.variable;
                        break;
                    case "con":
                        accionador = Trigger.contador;
                        break;
					case "fic":
                        accionador = Trigger.ficha;
                        break;
                    case "fx":
                        accionador = Trigger.sonido;
                        break;
                    case "pnj":
                        accionador = Trigger.personaje;
                        break;
                    case "dia":
                        accionador = Trigger.dialogo;
                        break;
                    case "efx":
                        accionador = Trigger.efecto;
                        break;
                    case "esc":
                        accionador = Trigger.escenario;
                        break;
					case "img":
                        accionador = Trigger.Imagen;
                        break;
					case "rec":
                        accionador = Trigger.relacion;
                        break;
                    case "rln":
                        accionador = Trigger.relation;
						break;
					case "zone":
						accionador = Trigger.cambiozona;
						break;
					case "pjg":
                        accionador = Trigger.grupo;
						break;
					case "pjr":
                        accionador = Trigger.reserva;
						break;
					case "inv":
						accionador = Trigger.inventario;
						break;
					case "fsv":
						accionador = Trigger.fastsave;
						break;
					case "gsr":
						accionador = Trigger.estadorapido;
						break;
					case "gsl":
						accionador = Trigger.cargaestadorapido;
						break;
                    // Unknown prefixes become especial, so realizar returns the code unchanged to
                    // the caller.
                    default:
                        accionador = Trigger.especial;
                        break;
                }
                // The separator depends on the kind: "var/oro + 5" gives {"oro","+","5"},
                // "esc/mapa.3" gives {"mapa","3"}, and others such as "int/puerta&si" split on
                // '&'.
                if (accionador == Trigger.variable || accionador == Trigger.relacion || accionador == Trigger.relation || accionador == Trigger.contador || accionador == Trigger.inventario || accionador == Trigger.ficha)
                    comandos = commands[1].Split(' ');
                else if (accionador == Trigger.escenario || accionador == Trigger.grupo || accionador == Trigger.reserva)
                    comandos = commands[1].Split('.');
                else if (accionador == Trigger.especial)
                    comandos = new string[1] { listado };
                else
                    comandos = commands[1].Split('&');
			}
			else
                accionador = Trigger.none;
		}
        public string realizar(DataBase datos)
        {
            // grupo, reserva and cambiozona reach the default branch and return "none" without
            // touching datos.
            switch (accionador)
            {
                case Trigger.bso:
                    datos.datos.cancionActiva = comandos[0];
                    return "none";
                case Trigger.escenario:
                    return comandos[0];
                case Trigger.interruptor:
                    interruptor(datos);
                    return "none";
                case Trigger.sonido:
                    return "fx/" + comandos[0];
                case Trigger.none:
                    return "none";
                case Trigger.contador:
                    contador(datos);
                    return "none";
                case Trigger.variable:
                    variable(datos);
                    return "none";
                case Trigger.dialogo:
                    return "none";
                case Trigger.Imagen:
                    return "img/"+comandos[0];
                case Trigger.personaje:
                    return "##"+comandos[0];
                case Trigger.informe:
                    return "$$" + comandos[0];
                case Trigger.especial:
                    return comandos[0];
                // Applies the arithmetic first, then reports operator and amount: "rec/amistad +
                // 2" returns "&+&2".
                case Trigger.relacion:
                    variable(datos);
                    return "&" + comandos[1] + "&" + comandos[2];
                // "rln/ana + 2" changes variable ana and returns "rln/Relación con ana + 2".
                case Trigger.relation:
                    variable(datos);
                    return "rln/Relación con " + comandos[0] + " " + comandos[1] + " "+comandos[2];
				case Trigger.inventario:
					datos.datos.modificarInventario(comandos);
					return "none";
				case Trigger.ficha:
					datos.datos.EjecutarComandoFicha(comandos, datos);
					return "none";
				case Trigger.fastsave:
					datos.FastSave(comandos[0]);
					return "none";
				case Trigger.estadorapido:
					// With one argument the single-parameter overload is used; arguments beyond
					// the second are ignored.
					if(comandos.Length == 1)
						datos.FastStateSave(comandos[0]);
					else
						datos.FastStateSave(comandos[0], comandos[1]);
						
					return "none";
				case Trigger.cargaestadorapido:
					datos.FastStateLoad(comandos[0]);
					return "none";
				default:
				return "none";
            }
        }
        /// <summary>
        /// "con/pasos = 1.5" stores 1.5 in counter pasos; the operator in comandos[1] is not read,
        /// and the invariant culture makes '.' the decimal mark.
        /// </summary>
        public void contador(DataBase datos)
        { datos.datos.asignarContador(comandos[0], double.Parse(comandos[2], CultureInfo.InvariantCulture)); }
        /// <summary>
        /// Reads variable comandos[0], combines it with comandos[2] by operator comandos[1] and
        /// writes the result back; for example, with oro = 10, "var/oro * 3" stores 30.
        /// </summary>
        public void variable(DataBase datos)
		{
			int V = datos.datos.obtenerVariable(comandos[0]);
			int W ;
			// A non-numeric operand is taken as the name of another variable, so "var/oro + botin"
			// adds botin's value.
			if(!int.TryParse(comandos[2],out W))
                W = datos.datos.obtenerVariable(comandos[2]);
			int P;
			switch(comandos[1])
			{
				case "+":
				P = V + W;
				break;
				case "-":
				P = V - W;
				break;
				// The en dash is accepted as a minus sign as well as the hyphen.
				case "–":
				P = V - W;
				break;
				// ':' is integer division, so 7 : 2 gives 3, and a zero divisor throws
				// DivideByZeroException.
				case ":":
				P = V / W;
				break;
				case "*":
				P = V * W;
				break;
				case "=":
				P = W;
				break;
				// An unrecognised operator stores -3 in the variable.
				default:
				P = -3;
				break;
			}
			datos.datos.asignarVariable(comandos[0],P);
		}
        /// <summary>
        /// "int/puerta&amp;si" turns switch puerta on and logs it through actLogInt; any other
        /// second word turns it off without logging.
        /// </summary>
        public void interruptor(DataBase datos)
        {
            if (comandos[1].Equals("si"))
            {
                datos.datos.asignarInterruptor(comandos[0],true);
                datos.actLogInt(comandos[0]);
            }
            else
                datos.datos.asignarInterruptor(comandos[0],false);
        }
        /// <summary>
        /// Image name for img effects, otherwise "none"; this finds a picture without running the
        /// effect.
        /// </summary>
        public string dibujoTemporal()
        {
            if (accionador == Trigger.Imagen)
                return comandos[0];
            return "none";
        }
		//Static Methods
        public static string realizarEfecto(string effect, DataBase datos)
        {
            // A null code yields null in the result rather than "none".
            if (effect == null)
                return null;
            else
                return new Efecto(effect).realizar(datos);
        }
        public static string[] realizarEfectos(string efectos, DataBase datos)
        {
            if (efectos == null)
                return null;
            else
            {
                // Runs each ';' piece in order, so later effects see state changed by earlier
                // ones; result slot i belongs to piece i.
                string[] realefectos = efectos.Split(';');
                string[] efectosReales = new string[realefectos.Length];
                for (int psh = 0; psh < realefectos.Length; ++psh)
                    efectosReales[psh] = realizarEfecto(realefectos[psh], datos);
                return efectosReales;
            }
        }
		public static string[] realizarEfectos(string[] efectos, DataBase datos)
		{
			if (efectos == null)
				return null;
            else
            {
                string[] efectosReal = new string[efectos.Length];
                for (int psh = 0; psh < efectos.Length; ++psh)
                    efectosReal[psh] = realizarEfecto(efectos[psh], datos);
                return efectosReal;
            }
		}
		/// <summary>
		/// Runs already-parsed effects, with the same ordering and slot rules as the string
		/// overloads.
		/// </summary>
		public static string[] realizarEfectos(Efecto[] efectos, DataBase datos)
		{
			if (efectos == null)
				return null;
            else
            {
                string[] efectosReal = new string[efectos.Length];
                for (int psh = 0; psh < efectos.Length; ++psh)
                    efectosReal[psh] = efectos[psh].realizar(datos);
                return efectosReal;
			}
		}
        public static Efecto[] listarEfectos(string[] efectos)
        {
            // Only the first element is checked for "none" or "none-", and that case returns null,
            // not an empty array.
            if (efectos[0].Equals("none")|| efectos[0].Equals("none-"))
                return null;
            else
            {
                Efecto[] E = new Efecto[efectos.Length];
                for (int psh = 0; psh < efectos.Length; ++psh)
                {
                    E[psh] = new Efecto(efectos[psh]);
                }
                return E;
            }
        }
		public static Efecto[] listarEfectos(string efectcode)
		{
            // A whole code of "none" or "none-" returns null; anything else is split on ';' and
            // parsed without running the effects.
            if (efectcode.Equals("none")|| efectcode.Equals("none-"))
                return null;
            else
            {
                string[] efectos = efectcode.Split(';');
                Efecto[] E = new Efecto[efectos.Length];
                for (int psh = 0; psh < efectos.Length; ++psh)
                {
                    E[psh] = new Efecto(efectos[psh]);
                }
                return E;
            }
		}
		/// <summary>
		/// Codes like "pjg/ana.si" split on '.': "si" adds the character, "obliga" adds it with the
		/// flag set, "no" removes it, and other words do nothing.
		/// </summary>
		public void accionPersonajeGrupo(DataBase datos)
		{
			if(comandos[1].Equals("si"))
				datos.datos.añadirPersonajeGrupo(comandos[0],false);
			else if(comandos[1].Equals("obliga"))
				datos.datos.añadirPersonajeGrupo(comandos[0],true);
			else if(comandos[1].Equals("no"))
				datos.datos.restarPersonajeGrupo(comandos[0]);
		}
		/// <summary>
		/// Same "name.word" form for the reserve, which has only "si" and "no".
		/// </summary>
		public void accionPersonajeReserva(DataBase datos)
		{
			if(comandos[1].Equals("si"))
				datos.datos.añadirPersonajeReserva(comandos[0]);
			else if(comandos[1].Equals("no"))
				datos.datos.restarPersonajeReserva(comandos[0]);
		}
    }
}
