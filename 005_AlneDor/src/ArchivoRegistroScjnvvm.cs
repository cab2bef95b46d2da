/*
 * Holds two default text colour names, either passed in directly or read from the content folder,
 * where row 0 of the loaded registro table gives the background colour and then the text colour,
 * with fixed fallbacks when that file is absent.
 */
using System.IO;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace AlneDor
{
    public class ArchivoRegistroScjnvvm
    {
        private string colorFondoTextoPorDefecto;
        public string ColorFondoTextoPorDefecto { get { return colorFondoTextoPorDefecto; } }

        private string colorTextoPorDefecto;
        public string ColortextoPordefecto { get { return colorTextoPorDefecto; } }

        public ArchivoRegistroScjnvvm (string CFTD, string CTPD)
	    {
            colorFondoTextoPorDefecto = CFTD;
            colorTextoPorDefecto = CTPD;
	    }

        public ArchivoRegistroScjnvvm(ContentManager Content)
        {      
            if (File.Exists(Content.RootDirectory + @"\registro.nolib"))
            {
                string[][] conf = Content.Load<string[][]>("registro");

                // Column 0 of the first row is skipped; columns 1 and 2 hold the two colour names.
                colorFondoTextoPorDefecto = conf[0][1];
                colorTextoPorDefecto = conf[0][2];
            }
            else
            {
                colorTextoPorDefecto = "White";
                colorFondoTextoPorDefecto = "DarkGreen";
            }
        }
    }
}
