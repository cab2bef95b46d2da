/*
 * Loads every file in one folder under Content/graficos as a Texture2D through the ContentManager,
 * keying each texture by its file name without extension so later lookups need only short names.
 * The constructor does all the loading once. obtenerTextura and obtenerTexturas afterwards only
 * read the dictionary. A missing folder leaves the store empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace Modos
{
    public class AlmacenImagenes
    {
        private Dictionary<string, Texture2D> dibus = new Dictionary<string, Texture2D>();

        public AlmacenImagenes(ContentManager content, string directorio)
        {
            if (Directory.Exists("Content/graficos/" + directorio))
            {
                string[] files = Directory.GetFiles("Content/graficos/" + directorio);

                if (files != null)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        string archivo = files[i];

                        // Splitting on '/' into at most three parts separates "Content" and
                        // "graficos" from the rest, which Directory.GetFiles joins with the
                        // platform separator. For example, "Content/graficos/menu\boton.xnb"
                        // becomes the asset name "graficos/menu/boton" and the key "boton".
                        string[] datos = archivo.Split(new char[] { '/' }, 3);

                        StringBuilder quetravida = new StringBuilder();
                        quetravida.Append(datos[1]);
                        quetravida.Append("/");

                        string[] sub = datos[2].Split(new char[] { '\\', '/' });
                        quetravida.Append(sub[0]);
                        quetravida.Append("/");

                        string[] sub2 = sub[1].Split('.');
                        string subsubdata = sub2[0];
                        quetravida.Append(subsubdata);

                        Texture2D textura = content.Load<Texture2D>(quetravida.ToString());

                        string nombre = subsubdata;

                        // Add throws if two files share the part before the first dot, such as
                        // boton.xnb and boton.png.
                        dibus.Add(nombre, textura);
                    }
                }
            }
        }

        public Texture2D obtenerTextura(string nombre)
        {
            // An unknown name falls back to whichever texture the dictionary enumerates first.
            // With an empty store, that indexing throws.
            if (dibus.ContainsKey(nombre))
                return dibus[nombre];
            else return dibus[dibus.Keys.ToArray()[0]];
        }

        public Texture2D[] obtenerTexturas(params string[] nombres)
        {
            List<Texture2D> cositas = new List<Texture2D>();

            for (int i = 0; i < nombres.Length; i++)
            {
                Texture2D tyty = obtenerTextura(nombres[i]);
                if(tyty !=null)
                cositas.Add(tyty);
            }

            // Passing no names gives null, not an empty array.
            if (cositas.Count > 0)
                return cositas.ToArray();
            else return null;
        }
    }
}
