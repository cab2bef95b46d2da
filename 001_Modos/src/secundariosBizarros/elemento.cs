/*
 * Describes a bilingual item parsed from one '#'-separated line: names, picture name, texts, an
 * effect list and a font, with Spanish or English chosen per call.
 */
using System;
using Microsoft.Xna.Framework;
using AlneDor;

namespace Modos.secundariosBizarros
{
    public struct elemento
    {
        public AlneDor.Efecto[] Efectos
        {
            get
            {
                return efectos;
            }
        }
/// <summary>
/// Nombre always returns the Spanish name.
/// </summary>
public string Nombre{
get{
return nombreEspañol;
}
}
        private Efecto[] efectos;
        private string nombreEspañol;
        private string nombreIngles;
        private string dibujo;
        private string textoing;
        private string textoesp;
        public string fuente;
        public Rectangle posicion;
        public string Dibujo
        {
            get
            {
                return dibujo;
            }
        }

        public elemento(string uno){
            // The text before the first '#' is skipped. Field 4 is the Spanish text, 5 the English
            // text, 6 the effect list for Efecto.listarEfectos and 7 the font, so a line with
            // fewer than eight fields throws.
            string[] datos = uno.Split('#');

            //#NOMBREESP#NOMBREING#NOMBREDIBUJOSINEXTENCION#TEXTOESP#TEXTOING#EFECTO|$VARIABLE|PARAM2,EFECTO2...
            nombreEspañol = datos[1];
            nombreIngles = datos[2];
            this.dibujo = datos[3];
            this.textoing = datos[5];
            this.textoesp = datos[4];
            this.efectos = Efecto.listarEfectos(datos[6]);
            posicion = new Rectangle();
            this.fuente = datos[7];
        }

        public string devolverTexto(string idioma){
            // Any language other than exactly "esp" falls back to English.
            if (idioma.Equals("esp"))
                return textoesp;
            else return textoing;
        }

        public string devolverTitulo(string idioma){
            if (idioma.Equals("esp"))
                return nombreEspañol;
            else return nombreIngles;
        }
    }
}
