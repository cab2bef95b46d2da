using System;

namespace AlneDor
{
	internal interface IEfecto
	{
		string realizar(DataBase datos);
	}
	internal interface Icondicion
	{
		bool validar(DataBase datos);
	}
	internal enum Trigger
	{
		interruptor,
		variable,
		contador,
		ficha,
		sonido,
		relacion,
		personaje,
		dialogo,
		efecto,
		none,
		escenario,
		Imagen,
		informe,
		especial,
		relation,
		personajeActivo,
		cambiozona,
		grupo,
		reserva,
		inventario,
		bso,
		fastsave,
		estadorapido,
		cargaestadorapido
		
	}
	/// <summary>
	/// Estructura de datos que almacena los datos de una variable de guardado rapido, pudiendo tener los datos de varias variables
	/// y sus valores.
	/// </summary>
	internal struct ListaDatosRapidos
	{
		private string[] variables;
		private string[] interruptores;
		private string origen;
		private string respuesta;
		/// <summary>
		/// constructor al que se le pasan en la primera cadena de texto del parametro las variables separadas
		/// por ; y en el segundo parametro si es que se quieren almacenar las interruptores de cada partida guardada
		/// </summary>
		/// <param name="alpha">variables</param>
		/// <param name="beta">interruptores</param>
		/// <param name="lugar">origen del mapa</param>
		public ListaDatosRapidos(string alpha,string beta, string lugar, string response)
		{
			// A first entry of "none" turns off that section of the signature.
			this.variables=alpha.Split(';');
			this.interruptores=beta.Split(';');
			this.origen=lugar;
			this.respuesta=response;
		}
		/// <summary>
		/// Obtiene el valor actual de las variables y origen para comprobar que pertenecen a la
		/// misma partida guardada
		/// </summary>
		/// <param name="data">objeto que almacena los datos del juego</param>
		/// <returns>la cadena de la que se obtendran los datos es del formato variable=num;variable=num|interruptor;interruptor|origen</returns>
		public string aTexto(DataBase data)
		{
			// Output has three sections separated by '|': variables, switches, origin. For
			// example, variable "oro" at 5, switches "none" and origin "m1" give "oro=5|none|m1".
			int vuelta=0;
			var resp=new System.Text.StringBuilder();
			if(this.variables[0].Equals("none"))resp.Append("none");
			else
			foreach(string var in this.variables)
			{
				resp.Append(var);
				resp.Append("=");
				resp.Append(data.datos.obtenerVariable(var));
				if(vuelta<this.variables.Length-1)
				resp.Append(";");
				vuelta++;
			}
			resp.Append("|");
			if(this.interruptores[0].Equals("none"))resp.Append("none");
			else
			{
				bool algo=false;
				vuelta=0;
				foreach(string vari in this.interruptores)
				{
					// Only switches that are on are written. The off ones leave no trace.
					if(data.datos.obtenerInterruptor(vari))
					{
						algo=true;
						resp.Append(vari);
						if(vuelta<this.interruptores.Length-1)
						resp.Append(";");
					}
					vuelta++;
				}
				// A separator written after a switch whose followers are all off is dropped.
				if(resp[resp.Length-1]==';')resp.Length--;
				// Writes "none" when no listed switch is on, so the section never stays empty.
				if(!algo)resp.Append("none");
			}
			resp.Append("|");
			resp.Append(this.origen);
			return resp.ToString();
		}
		/// <summary>
		/// Obtiene el valor actual de las variables y origen para comprobar que pertenecen a la
		/// misma partida guardada. en este caso se le otorga el origen concreto por codigo
		/// </summary>
		/// <param name="data">objeto que almacena los datos del juego</param>
		/// <param name="origenconcreto">cadena de texto con el origen concreto por codigo</param>
		/// <returns>la cadena de la que se obtendran los datos es del formato variable=num;variable=num|interruptor;interruptor|origen</returns>
		public string aTexto(DataBase data, string origenconcreto)
		{
			int vuelta=0;
			var resp=new System.Text.StringBuilder();
			if(this.variables[0].Equals("none"))resp.Append("none");
			else
			foreach(string var in this.variables)
			{
				resp.Append(var);
				resp.Append("=");
				resp.Append(data.datos.obtenerVariable(var));
				if(vuelta<this.variables.Length-1)
				resp.Append(";");
				vuelta++;
			}
			resp.Append("|");
			if(this.interruptores[0].Equals("none"))resp.Append("none");
			else
			{
				vuelta=0;
				foreach(string vari in this.interruptores)
				{
					if(data.datos.obtenerInterruptor(vari))
					{
						resp.Append(vari);
						if(vuelta<this.interruptores.Length-1)
						resp.Append(";");
					}
					vuelta++;
				}
				if(resp[resp.Length-1]==';')resp.Length--;
			}
			resp.Append("|");
			// The origin given by the caller replaces the stored one.
			resp.Append(origenconcreto);
			return resp.ToString();
		}
		public string devolverRespuesta()
		{
			return this.respuesta;
		}
	}
	public enum combo
	{
		nada,grabar,completado
	}
}
