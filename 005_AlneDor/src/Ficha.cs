/*
 * Ficha is a character sheet held as a struct, built from a '|'-separated record whose fields are,
 * in order: ID, integer attributes, integer skills, classes, learned perks, active perks, altered
 * states, equipment, consumables, race, power and an optional experience value. List fields split
 * on ',' and the word "none" becomes null; devuelveData writes the same layout back out.
 * Name-based lookups depend on attribute and skill name registers that only
 * InicializarMotorBusqueda fills. Being a struct, it is copied on assignment, so changes made
 * through a copy do not reach the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using System.Text;
using IxraBex;

namespace AlneDor
{
    public struct Ficha
    {
        string raza;//Raza del personaje
        string ID;//Identificador de la ficha
        /// <summary>
        /// Attribute values, indexed in the same order as RegistroDeAtributos.
        /// </summary>
        int[] awesome;//Los awesomes
        /// <summary>
        /// Skill values, indexed in the same order as RegistroDeHabilidades.
        /// </summary>
        int[] hab;//Las habilidades 
        /// <summary>
        /// One entry per level gained, so repeats matter: {"mago","mago","guerrero"} means level 3,
        /// with two of those levels in mago.
        /// </summary>
        string[] clases;//El nombre de cada clase por uso 
        string[] perks;//Las ids de todas las perks aprendidas
        string[] perkSeleccionadas;//Las ids de las perks que funcionan actualmente
		string[] alterados;//estados alterados
        int poder;//nivel de poder
		/// <summary>
		/// Set to null by both constructors; every name lookup reads its Length, so those lookups
		/// throw until InicializarMotorBusqueda runs.
		/// </summary>
		string[] RegistroDeAtributos;//Nombres de los atributos
		string[] RegistroDeHabilidades;//Nombres de las habilidades
		string[] equipo;//Equipo actual
		string[] consumibles;//Consumibles del personaje
        int exp;//Puntos de experiencia del personaje
		
		public string Raza
		{
			get
			{
				return raza;
			}
		}
		public int[] Awesome
		{
			get
			{
				return awesome;
			}
		}
		public int[] Habilidades
		{
			get
			{
				return hab;
			}
		}
		public string[] Clases
		{
			get
			{
				return clases;
			}
		}
		public string[] Perks
		{
			get
			{
				return perks;
			}
		}
        /// <summary>
        /// Returns the active subset stored in field 5, as replaced by perksActivas.
        /// </summary>
        public string[] perksBatalla
        {
            get
            {
                return perkSeleccionadas;
            }
        }
		/// <summary>
		/// Altered states from field 6, or null when it was "none".
		/// </summary>
		public string[] Aleterados
		{
			get
			{
				return alterados;
			}
		}
		public string[] ListadoAtributos
		{
			get
			{
				return RegistroDeAtributos;
			}
		}
		public string[] ListadoHabilidades
		{
			get
			{
				return RegistroDeHabilidades;
			}
		}
		/// <summary>
		/// Never null: a missing or single-piece equipment list comes back as five "none" slots.
		/// </summary>
		public string[] Equipo
		{
			get
			{
				return devuelvePiezasEquipo();
			}
		}
		/// <summary>
		/// Consumables from field 8, null when stored as "none".
		/// </summary>
		public string[] Consumibles
		{
			get
			{
				return consumibles;
			}
		}
        public int EXP
        {
            get 
            {
                return exp;
            }
        }
        
        /// <summary>
        /// Example record: "heroe|3,4|5,1|mago,mago|none|none|none|none|none|elfo|2|50". At least
        /// eleven fields are required, and a twelfth sets exp, otherwise it is 0. Numeric fields go
        /// through int.Parse and throw on anything non-numeric.
        /// </summary>
        public Ficha(string datos)
        {
            string[] data = datos.Split('|');
            ID = data[0];
            if (data[1] != "none")
            {
                string[] subdata = data[1].Split(',');
                awesome = new int[subdata.Length];
                for (int psh = 0; psh < awesome.Length; ++psh)
                    awesome[psh] = int.Parse(subdata[psh]);
            }
            else
                awesome = null;
            if (data[2] != "none")
            {
                string[] subdata = data[2].Split(',');
                hab = new int[subdata.Length];
                for (int psh = 0; psh < hab.Length; ++psh)
                    hab[psh] = int.Parse(subdata[psh]);
            }
            else
                hab = null;
            if (data[3] != "none")
            {
                string[] subdata = data[3].Split(',');
                clases = new string[subdata.Length];
                for (int psh = 0; psh < clases.Length; ++psh)
                    clases[psh] = subdata[psh];
            }
            else
                clases = null;
            if (data[4] != "none")
            {
                string[] subdata = data[4].Split(',');
                perks = new string[subdata.Length];
                for (int psh = 0; psh < perks.Length; ++psh)
                    perks[psh] = subdata[psh];
            }
            else
                perks = null;
            if (data[5] != "none")
            {
                string[] subdata = data[5].Split(',');
                perkSeleccionadas = new string[subdata.Length];
                for (int psh = 0; psh < perkSeleccionadas.Length; ++psh)
                    perkSeleccionadas[psh] = subdata[psh];
            }
            else
                perkSeleccionadas = null;
            if (data[6] != "none")
            {
                string[] subdata = data[6].Split(',');
                alterados = new string[subdata.Length];
                for (int psh = 0; psh < alterados.Length; ++psh)
                    alterados[psh] = subdata[psh];
            }
            else
                alterados = null;
            if (data[7] != "none")
            {
                string[] subdata = data[7].Split(',');
                equipo = new string[subdata.Length];
                for (int psh = 0; psh < equipo.Length; ++psh)
                    equipo[psh] = subdata[psh];
            }
            else
                equipo = null;
            if (data[8] != "none")
            {
                string[] subdata = data[8].Split(',');
                consumibles = new string[subdata.Length];
                for (int psh = 0; psh < consumibles.Length; ++psh)
                    consumibles[psh] = subdata[psh];
            }
            else
                consumibles = null;
            // Unlike the list fields, race keeps the literal "none" rather than null.
            if (data[9] != "none")
                raza = data[9];
            else
                raza = "none";
            // Power is required and parsed as an integer.
            poder = int.Parse(data[10]);
            if (data.Length > 11) 
            {
                exp = int.Parse(data[11]);
            }
            else
                exp = 0;
			RegistroDeAtributos = null;
			RegistroDeHabilidades = null;
        }
        /// <summary>
        /// Same layout as the string constructor, for a record already split on '|'; subdata[0] is
        /// the ID.
        /// </summary>
        public Ficha(string[] subdata)
        {
            ID = subdata[0];
            if (subdata[1] != "none")
            {
                string[] partes = subdata[1].Split(',');
                awesome = new int[partes.Length];
                for (int psh = 0; psh < awesome.Length; ++psh)
                    awesome[psh] = int.Parse(partes[psh]);
            }
            else
                awesome = null;
            if (subdata[2] != "none")
            {
                string[] partes = subdata[2].Split(',');
                hab = new int[partes.Length];
                for (int psh = 0; psh < hab.Length; ++psh)
                    hab[psh] = int.Parse(partes[psh]);
            }
            else
                hab = null;
            if (subdata[3] != "none")
            {
                string[] partes = subdata[3].Split(',');
                clases = new string[partes.Length];
                for (int psh = 0; psh < clases.Length; ++psh)
                    clases[psh] = partes[psh];
            }
            else
                clases = null;
            if (subdata[4] != "none")
            {
                string[] partes = subdata[4].Split(',');
                perks = new string[partes.Length];
                for (int psh = 0; psh < perks.Length; ++psh)
                    perks[psh] = partes[psh];
            }
            else
                perks = null;
            if (subdata[5] != "none")
            {
                string[] partes = subdata[5].Split(',');
                perkSeleccionadas = new string[partes.Length];
                for (int psh = 0; psh < perkSeleccionadas.Length; ++psh)
                    perkSeleccionadas[psh] = partes[psh];
            }
            else
                perkSeleccionadas = null;
            if (subdata[6] != "none")
            {
                string[] partes = subdata[6].Split(',');
                alterados = new string[partes.Length];
                for (int psh = 0; psh < alterados.Length; ++psh)
                    alterados[psh] = partes[psh];
            }
            else
                alterados = null;
            if (subdata[7] != "none")
            {
                string[] partes = subdata[7].Split(',');
                equipo = new string[partes.Length];
                for (int psh = 0; psh < equipo.Length; ++psh)
                    equipo[psh] = partes[psh];
            }
            else
                equipo = null;
            if (subdata[8] != "none")
            {
                string[] partes = subdata[8].Split(',');
                consumibles = new string[partes.Length];
                for (int psh = 0; psh < consumibles.Length; ++psh)
                    consumibles[psh] = partes[psh];
            }
            else
                consumibles = null;
            if (subdata[9] != "none")
                raza = subdata[9];
            else
                raza = "none";
            poder = int.Parse(subdata[10]);
            if (subdata.Length > 11)
            {
                exp = int.Parse(subdata[11]);
            }
            else
                exp = 0;
            RegistroDeAtributos = null;
            RegistroDeHabilidades = null;
        }
		/// <summary>
		/// Writes the fields in constructor order and always appends exp as a twelfth field, so the
		/// result parses back through Ficha(string). The name registers are not written.
		/// </summary>
		public string devuelveData()
		{
			StringBuilder SB = new StringBuilder ();
			if (ID == null)
				SB.Append ("none");
			else
				SB.Append (ID);
			SB.Append ('|');
			// A null list is written as "none", matching how the constructors read it, and {3,4}
			// is written as "3,4".
			if (awesome == null)
				SB.Append ("none");
			else
            {
				for (int psh = 0; psh < awesome.Length; ++psh) {
					SB.Append (awesome[psh].ToString());
					if (psh != awesome.Length - 1)
						SB.Append (',');
				}
			}
			SB.Append ('|');
			if (hab == null)
				SB.Append ("none");
			else
            {
				for (int psh = 0; psh < hab.Length; ++psh) {
					SB.Append (hab[psh].ToString());
					if (psh != hab.Length - 1)
						SB.Append (',');
                }
			}
			SB.Append ('|');
			if (clases == null)
				SB.Append ("none");
			else
            {
                for (int psh = 0; psh < clases.Length; ++psh)
                {
                    SB.Append(clases[psh].ToString());
                    if (psh != clases.Length - 1)
                        SB.Append(',');
                }
			}
			SB.Append ('|');
			if (perks == null)
				SB.Append ("none");
			else
            {
                for (int psh = 0; psh < perks.Length; ++psh)
                {
                    SB.Append(perks[psh].ToString());
                    if (psh != perks.Length - 1)
                        SB.Append(',');
                }
			}
			SB.Append ('|');
			if (perkSeleccionadas == null)
				SB.Append ("none");
			else
            {
                for (int psh = 0; psh < perkSeleccionadas.Length; ++psh)
                {
                    SB.Append(perkSeleccionadas[psh].ToString());
                    if (psh != perkSeleccionadas.Length - 1)
                        SB.Append(',');
                }
			}
			SB.Append ('|');
			if (alterados == null)
				SB.Append ("none");
			else
            {
                for (int psh = 0; psh < alterados.Length; ++psh)
                {
                    SB.Append(alterados[psh].ToString());
                    if (psh != alterados.Length - 1)
                        SB.Append(',');
                }
			}
			SB.Append ('|');
			if (equipo == null)
				SB.Append ("none");
			else
            {
                for (int psh = 0; psh < equipo.Length; ++psh)
                {
                    SB.Append(equipo[psh].ToString());
                    if (psh != equipo.Length - 1)
                        SB.Append(',');
                }
			}
			SB.Append ('|');
			if (consumibles == null)
				SB.Append ("none");
			else
            {
                for (int psh = 0; psh < consumibles.Length; ++psh)
                {
                    SB.Append(consumibles[psh].ToString());
                    if (psh != consumibles.Length - 1)
                        SB.Append(',');
                }
			}
			SB.Append ('|');
			if (raza == null)
				SB.Append ("none");
			else
				SB.Append (raza);
			SB.Append ('|');
			SB.Append (poder.ToString());
            SB.Append ('|');
            SB.Append(exp.ToString());
			return SB.ToString();
		}
        /*Métodos de búsqueda de información*/
		public bool poseeAlterados(string estado)
		{
			// Exact, case-sensitive scan of the altered states; it needs field 6 to have held at
			// least one state, since "none" leaves alterados null.
			for (int psh = 0; psh < alterados.Length; ++psh)
				if (estado.Equals (alterados [psh]))
					return true;
			return false;
		}
		/// <summary>
		/// Level is the number of class entries, one per level taken.
		/// </summary>
		public int nivel()
		{
			return clases.Length;
		}
        /// <summary>
        /// Counts entries equal to clase; {"mago","mago","guerrero"} with "mago" gives 2.
        /// </summary>
        public int nivelDeClase(string clase)
        {
            int R = 0;
            for (int psh = 0; psh < clases.Length; ++psh)
                if (clases[psh].Equals(clase))
                    ++R;
            return R;
        }
        /// <summary>
        /// Direct index into awesome, matching the order of field 1.
        /// </summary>
        public int Atributo(int atrib)
        {
            return awesome[atrib];
        }
		public int habilidad(int habl)
		{
			return hab[habl];
		}
        /// <summary>
        /// Case-insensitive, and the first match wins. With registry {"Fuerza","Agilidad"},
        /// "AGILIDAD" gives awesome[1]; an unknown name falls back to index 0 and returns the first
        /// attribute.
        /// </summary>
        public int Atributo(string atrib)
        {
            int Iter = 0;
            for (int psh = 0; psh < RegistroDeAtributos.Length; ++psh)
                if (RegistroDeAtributos[psh].Equals(atrib,StringComparison.OrdinalIgnoreCase))
                {
                    Iter = psh;
                    break;
                }
            return awesome[Iter];
        }
		/// <summary>
		/// Same lookup for skills, on RegistroDeHabilidades and hab.
		/// </summary>
		public int habilidad(string habl)
		{
            int Iter = 0;
            for (int psh = 0; psh < RegistroDeHabilidades.Length; ++psh)
                if (RegistroDeHabilidades[psh].Equals(habl,StringComparison.OrdinalIgnoreCase))
                {
                    Iter = psh;
                    break;
                }
            return hab[Iter];
		}
		public int nivelDePoder()
		{
			return poder;
		}
        /// <summary>
        /// Returns the ID from field 0, which devuelveData writes back as "none" if null.
        /// </summary>
        public string devuelveNombre()
		{
			return ID;
		}

        /// <summary>
        /// Loads a jagged string array from content "datos/fichas/registro": row 0 names the
        /// attributes and the optional row 1 names the skills, otherwise skills stay nameless.
        /// </summary>
        public void InicializarMotorBusqueda(ContentManager content)
		{
			string[][] data = content.Load <string[][]> ("datos/fichas/registro");
			RegistroDeAtributos = data [0];
			if (data.Length > 1)
				RegistroDeHabilidades = data [1];
			else
				RegistroDeHabilidades = null;
		}
		/// <summary>
		/// Same as the overload above, with an already-loaded register and no content load.
		/// </summary>
		public void InicializarMotorBusqueda(string[][] registro)
		{
			RegistroDeAtributos = registro [0];
			if (registro.Length > 1)
				RegistroDeHabilidades = registro [1];
			else
				RegistroDeHabilidades = null;
		}
        /*Métodos de devuelven equipo*/
		public string[] devuelvePiezasEquipo()
		{
			// A single-element equipment list counts as none: {"espada"} returns five "none"
			// slots, and so does a null list.
			if (equipo != null && equipo.Length > 1)
				return equipo;
			else
				return new string[] {"none","none","none","none","none"};
		}

		/// <summary>
		/// Case-sensitive and without a break, so the last matching name wins; no match returns
		/// awesome[0].
		/// </summary>
		public int DevuelveAtributo(string atrib)
		{
			int Iter = 0;
			for(int psh=0; psh<RegistroDeAtributos.Length;++psh)
				if(RegistroDeAtributos[psh].Equals(atrib))
				Iter = psh;
			return awesome [Iter];
		}
		/// <summary>
		/// Skill version of the same case-sensitive, last-match-wins lookup.
		/// </summary>
		public int Devuelvehabilidad(string habl)
		{
			int Iter = 0;
			for(int psh=0; psh<RegistroDeHabilidades.Length;++psh)
				if(RegistroDeHabilidades[psh].Equals(habl))
				Iter = psh;
			return hab [Iter];
		}
        /*Métodos que asignan cosas*/
		public void AsignaAtributo(string atrib, int puntos)
		{
            int Iter = 0;
            for (int psh = 0; psh < RegistroDeAtributos.Length; ++psh)
                if (RegistroDeAtributos[psh].Equals(atrib))
                    Iter = psh;
            awesome [Iter] = puntos;
		}
        /// <summary>
        /// Skill counterpart: an unknown name overwrites hab[0].
        /// </summary>
        public void Asignahabilidad(string habl, int puntos)
		{
			int Iter = 0;
			for(int psh=0; psh< RegistroDeHabilidades.Length;++psh)
				if(RegistroDeHabilidades[psh].Equals(habl))
				Iter = psh;
			hab [Iter] = puntos;
		}
        /*Métodos que añaden o restan una perk*/
        public bool poseePerk(string nombre)
        {
            // Case-sensitive membership test on the learned perks.
            return perks.Contains(nombre);
        }
		/// <summary>
		/// Rebuilds the array through a list so a perk is never added twice.
		/// </summary>
		public void añadirPerk(string nombre)
		{
			List<string> L = perks.ToList();
			if (!L.Contains (nombre))
				L.Add (nombre);
			perks = L.ToArray();
		}
		public void quitarPerk(string nombre)
		{
			List<string> L = perks.ToList();
			// List.Remove drops only the first occurrence, which matters only if the record itself
			// held duplicates.
			if (L.Contains (nombre))
				L.Remove (nombre);
			perks = L.ToArray();
		}
        /// <summary>
        /// Stores the caller's array reference, so later changes to that array show through
        /// perksBatalla.
        /// </summary>
        public void perksActivas(string[] stringsperks)
        {
            perkSeleccionadas = stringsperks;
        }
        /// <summary>
        /// Checks the padded list, so asking for "none" is true when no real equipment is set.
        /// </summary>
        public bool PoseeEquipo(string nombre)
        {
            return devuelvePiezasEquipo().Contains(nombre);
        }
		/// <summary>
		/// Replaces the whole equipment list; a list of one piece then reads back as five "none"
		/// through Equipo.
		/// </summary>
		public void asignaEquipo(string[] Equipo)
		{
			equipo = Equipo;
		}
		/// <summary>
		/// Commands arrive already split on spaces; comandos[0] is not read here and comandos[1]
		/// selects the action. For example, {"x","atributo","Fuerza","+","2"} adds 2 to Fuerza, and
		/// {"x","equipo","espada-escudo"} sets the equipment to {"espada","escudo"}. Unknown
		/// actions change nothing.
		/// </summary>
		public void ejecutaComandos(string[] comandos, DataBase datos)
		{
			if (comandos [1].Equals ("añadirperk"))
				añadirPerk (comandos[2]);
			else if (comandos [1].Equals ("restaperk"))
				quitarPerk (comandos[2]);
			else if (comandos [1].Equals ("atributo")) {
				int puntos = DevuelveAtributo (comandos [2]);
				int valor;
				// A non-integer amount is read as a game variable name, as in Efecto.variable.
				if (!int.TryParse (comandos [4], out valor))
                    valor = datos.datos.obtenerVariable(comandos[4]);
				int resultado;
				switch (comandos [3]) {
				case "+":
					resultado = puntos + valor;
					break;
				case "-":
					resultado = puntos - valor;
					break;
				case "–":
					resultado = puntos - valor;
					break;
				// Integer division; a zero amount throws DivideByZeroException.
				case ":":
					resultado = puntos / valor;
					break;
				case "*":
					resultado = puntos * valor;
					break;
				case "=":
					resultado = valor;
					break;
				// An unknown operator stores -3.
				default:
					resultado = -3;
					break;
				}
				// Writes back through AsignaAtributo, whose lookup matches the read above, so the
				// same slot is updated.
				AsignaAtributo (comandos [2], resultado);
			} else if (comandos [1].Equals ("habilidad")) {
				// Same arithmetic on skills, read and written through the case-sensitive skill
				// lookups.
				int puntos = Devuelvehabilidad (comandos [2]);
				int valor;
				if (!int.TryParse (comandos [4], out valor))
                    valor = datos.datos.obtenerVariable(comandos[4]);
				int resultado;
				switch (comandos [3]) {
				case "+":
					resultado = puntos + valor;
					break;
				case "-":
					resultado = puntos - valor;
					break;
				case "–":
					resultado = puntos - valor;
					break;
				case ":":
					resultado = puntos / valor;
					break;
				case "*":
					resultado = puntos * valor;
					break;
				case "=":
					resultado = valor;
					break;
				default:
					resultado = -3;
					break;
				}
				Asignahabilidad (comandos [2], resultado);
            }
            else if (comandos[1].Equals("equipo"))
            {
                // Pieces are joined with '-' because the command itself is split on spaces.
                asignaEquipo(comandos[2].Split('-'));
            }
            else if (comandos[1].Equals("perks"))
            {
                // Active perks also use '-' between names, as in "fuego-hielo".
                perksActivas(comandos[2].Split('-'));
            }
		}
		/// <summary>
		/// Takes a raw command string such as "x atributo Fuerza" and returns that value; part 0 is
		/// ignored and an unknown kind returns 0.
		/// </summary>
		public int ejecutaComprobacionNumerica(string comandos, DataBase datos)
		{
            string[] partes = comandos.Split(' ');
            // Dispatch uses the exact lowercase words "atributo" and "habilidad".
            if (partes[1].Equals("atributo"))
            {
                return DevuelveAtributo(partes[2]);
            }
            else if (partes[1].Equals("habilidad"))
            {
                return Devuelvehabilidad(partes[2]);
            }
            return 0;
		}
		/// <summary>
		/// "x equipo espada" tests the equipment and "x perk nombre" tests the learned perks; any
		/// other kind returns false.
		/// </summary>
		public bool ejecutaComprobacion(string comandos, DataBase datos)
		{
            string[] partes = comandos.Split(' ');
            if (partes[1].Equals("equipo"))
            {
                return PoseeEquipo(partes[2]);
            }
            else if (partes[1].Equals("perk"))
            {
                return poseePerk(partes[2]);
            }
            return false;
		}
    }
}
