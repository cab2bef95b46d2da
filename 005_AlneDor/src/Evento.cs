/*
 * Evento wraps one record: field 0 local conditions, 1 condition code, 2 and 3 Spanish and English
 * text, 4 effect code, and an optional field 5 of ';'-separated image asset names. Condition and
 * effect codes stay as strings and are parsed anew by Condicion and Efecto on each call.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace AlneDor
{
    public class Evento
    {
        private string condiciones;
        private string efectos;
        private string MensajeEspañol;
        private string MensajeInglés;
		private string condicionesLocales;
        private string[] imagenes;
		
        public Evento(string[] cosas)
        {
            condicionesLocales = cosas[0];
            MensajeEspañol = cosas[2];
            MensajeInglés = cosas[3];
            // Images are read only when exactly six fields are present.
            if(cosas.Length == 6)
                imagenes = cosas[5].Split(';');
            condiciones = cosas[1];
            efectos = cosas[4];
        }
        public bool cumple(DataBase data)
        {
            return Condicion.cumpleTodas(condiciones, data);
        }
        /// <summary>
        /// Runs the effects against data on every call and returns one result per ';' piece.
        /// </summary>
        public string[] cumpleEfectos(DataBase data)
        {
            return Efecto.realizarEfectos(efectos,data);
        }

        public string Mensaje(string idioma)
        {
            // Exact, case-sensitive match on "esp".
            if (idioma.Equals("esp"))
                return MensajeEspañol;
            else
                return MensajeInglés;
        }
        public string CondicionLocal
		{
			get
			{
				return condicionesLocales;
			}
		}
        public Texture2D[] graficos(ContentManager Content)
        {
            // imagenes stays null when the sixth field was absent, so no textures are returned then.
            Texture2D[] T = new Texture2D[imagenes == null ? 0 : imagenes.Length];
            for (int psh = 0; psh < T.Length; ++psh)
                T[psh] = Content.Load<Texture2D>(imagenes[psh]);
            return T;
        }
        public string imageboton()
        {
            // Builds throwaway Efecto objects only to inspect them, so nothing runs;
            // "int/a&si;img/cofre" returns "cofre".
            string[] X = efectos.Split(';');
            for (int psh=0; psh < X.Length; ++psh)
            {
                string IMG = new Efecto(X[psh]).dibujoTemporal();
                if (!IMG.Equals("none"))
                    return IMG;
            }
            return "none";
        }
    }
}
