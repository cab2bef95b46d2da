/*
 * Parses text conditions of the form code/arguments and checks them against the game state held in
 * DataBase. The constructor turns the three-letter code into a Trigger and splits the arguments
 * into comandos, and validar then dispatches on that Trigger to a private checker. Static helpers
 * build ';'-joined lists, all of which must hold, and '|'-separated groups of such lists.
 */
using System;
namespace AlneDor
{
	public class Condicion:Icondicion
	{
		private Trigger accionador;
		private string[] comandos;
		/// <summary>
		/// Una condicion tiene el formato: 3 caracteres que identifican el comando(necesario/var/..) y los parametros separados por / (se supone que los elementos que requieren comando
		/// son en la posicion 0 de los parametros y que se subdividen de aqui por . y espacios.
		/// En la primera casilla existen las siguientes equivalencias:
		/// int=interruptor
		/// var=variable
		/// con=contador
		/// fic=ficha classe/color (negro/blanco/rojo/gris/verde)
		/// pna=personaje actual
		/// pjg=personaje en grupo
		/// inv=Inventario eje: 3 vigas en inventario
		/// egp=estadorapido
		/// </summary>
		public Condicion(string listado)
		{
			// Text before the first '/' is the code and list[1] holds the arguments; a string with
			// no '/' becomes Trigger.none, which validar treats as met.
			var list=listado.Split('/');
			if(list.Length>1)
			{
				switch(list[0])
				{
					case "int":
						this.accionador=Trigger.interruptor;
						break;
					case "var":
						this.accionador=Trigger.variable;
						break;
					case "con":
						this.accionador=Trigger.contador;
						break;
					case "fic":
						this.accionador=Trigger.ficha;
						break;
					case "pna":
						this.accionador=Trigger.personajeActivo;
						break;
					case "pjg":
						this.accionador=Trigger.grupo;
						break;
					case "inv":
						this.accionador=Trigger.inventario;
						break;
					case "egp":
						this.accionador=Trigger.estadorapido;
						break;
				}
				// var and inv arguments are split on spaces, so "var/oro >= 5" gives ["oro", ">=",
				// "5"]; the other codes split on dots, so "int/puerta.si" gives ["puerta", "si"].
				if(this.accionador==Trigger.variable || this.accionador==Trigger.inventario)
				this.comandos=list[1].Split(' ');
				else this.comandos=list[1].Split('.');
			}
			else accionador=Trigger.none;
		}
		public bool validar(DataBase datos)
		{
			switch(accionador)
			{
				case Trigger.interruptor:
					return this.interruptor(datos);
				case Trigger.variable:
					return this.variable(datos);
				case Trigger.contador:
					return this.contador(datos);
				case Trigger.ficha:
					return false;
				case Trigger.personajeActivo:
					return this.comprobarPersonaje(datos);
				case Trigger.grupo:
					return this.personajeEnGrupo(datos);
				case Trigger.inventario:
					return this.cantidadItem(datos);
				case  Trigger.estadorapido:
					// Passes the first argument to cmpLoad and is met only when the answer is
					// "hayarchivo".
					return datos.cmpLoad(comandos[0]).Equals("hayarchivo");
				case Trigger.none:
					return true;
			}
			return false;
		}
		private bool interruptor(DataBase datos)
		{
			// "si" in any case requires the switch to be on; any other word requires it to be off.
			if(comandos[1].Equals("si",StringComparison.CurrentCultureIgnoreCase)) return datos.datos.obtenerInterruptor(comandos[0]);
			else return !datos.datos.obtenerInterruptor(comandos[0]);
		}
		private bool variable(DataBase datos)
		{
			int a=datos.datos.obtenerVariable(comandos[0]);
			int b;
			// The right operand is a literal when it parses as an integer, and otherwise the value
			// of the variable with that name; an unknown operator yields false.
			if(!int.TryParse(comandos[2], out b)) b=datos.datos.obtenerVariable(comandos[2]);
			switch(comandos[1])
			{
				case "<":
					return a<b;
				case ">":
					return a>b;
				case "=":
					return a==b;
				case "!":
					return a!=b;
				case "<=":
					return a<=b;
				case ">=":
					return a>=b;
			}
			return false;
		}
		private bool cantidadItem(DataBase datos)
		{
			// The first two arguments select the item count, the third is the operator and the
			// fourth is the bound, either a literal or a variable name.
			int num=datos.datos.cantidadItem(comandos[0],comandos[1]);
			int b;
			if(!int.TryParse(comandos[3], out b)) b=datos.datos.obtenerVariable(comandos[3]);
			switch(comandos[2])
			{
				case "<":
					return num<b;
				case ">":
					return num>b;
				case "=":
					return num==b;
				case "!":
					return num!=b;
				case "<=":
					return num<=b;
				case ">=":
					return num>=b;
			}
			return false;
		}
		private bool contador(DataBase datos)
		{
			// Met while the stored counter is below the limit, so "con/pasos.10" holds while pasos
			// is at most 9.
			return int.Parse(comandos[1])>datos.datos.obtenerContador(comandos[0]);
		}
		private bool comprobarPersonaje(DataBase datos)
		{
			if(datos.datos.PersonajeActivo==null)return false;
			else return this.comandos[1].Equals(datos.datos.PersonajeActivo);
		}
		public static Condicion[] listacondiciones(string alpha)
		{
			var lista=alpha.Split(';');
			Condicion[] resp=new Condicion[lista.Length];
			for(int i=0;i<resp.Length;i++)
			{
				resp[i]=new Condicion(lista[i]);
			}
			return resp;
		}
		public static bool cumpleTodas(Condicion[] condiciones, DataBase data)
		{
			// Stops at the first failing condition; an empty array passes.
			foreach(Condicion con in condiciones)
			{
				if(!con.validar(data))return false;
			}
			return true;
		}
		public static bool cumpleTodas(string lista, DataBase data)
		{
			// The literal "none" is met without parsing.
			if(lista.Equals("none")) return true;
			var list=lista.Split(';');
			var resp=new Condicion[list.Length];
			for(int i=0; i<resp.Length; i++)
			{
				resp[i]=new Condicion(list[i]);
			}
			foreach(Condicion con in resp)
			{
				if(!con.validar(data))return false;
			}
			return true;
		}
		public static Condicion[][] listacondicionesVarias(string alpha)
		{
			// '|' separates groups and ';' separates conditions within a group, so "a;b|c" gives
			// groups of two and one.
			var lista=alpha.Split('|');
			var resp=new Condicion[lista.Length][];
			for(int i=0;i<resp.Length;i++)
			{
				resp[i]=listacondiciones(lista[i]);
			}
			return resp;
		}
		private bool personajeEnGrupo(DataBase datos)
		{
			// Unlike interruptor, "si" is matched case-sensitively here.
			if(comandos[1].Equals("si"))return datos.datos.poseePersonaje(comandos[0]);
			else
				return !datos.datos.poseePersonaje(comandos[0]);
		}
	}
}
