/*
 * Holds a conversation as DataTexto entries built from one string array each, and exposes them by
 * index as a rendered Texto for a language, as raw data, or by running one entry effect.
 */
using IxraBex;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace AlneDor
{
	public class Conversacion
	{
		private  DataTexto[] dialogos;
		public int length
		{
			get{return this.dialogos.Length;}
		}
		public Conversacion(string[][] textos)
		{
			this.dialogos=new DataTexto[textos.Length];
			for(int i=0; i<textos.Length;i++)
			{
				this.dialogos[i]=new DataTexto(textos[i]);
			}
		}
		public Conversacion()
		{
			this.dialogos=null;
		}
		public Texto obtenerTexto(int index, ContentManager graficos, SpriteFont Fuente, int linea,string idioma)
		{
			// The message depends on idioma, while the speaker name is taken without a language.
			return new Texto(this.dialogos[index].Mensaje(idioma),this.dialogos[index].Nombre,graficos, Fuente, linea);
		}
		public DataTexto obtenerDatoTexto(int index)
		{
			return this.dialogos[index];
		}
		public string realizarEfecto(int index1, int index2, DataBase basic)
		{
			return this.dialogos[index1].Effect[index2].realizar(basic);
		}
	}
}
