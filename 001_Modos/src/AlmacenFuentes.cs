/*
 * Loads every file in one subfolder of Content/fuentes as a SpriteFont through the ContentManager
 * and keeps the fonts and their bare file names in two parallel arrays, so a lookup by name
 * returns the font at the matching index. The folder is checked relative to the working directory,
 * and if it does not exist both arrays stay null. obtenerFuentes gathers several fonts by name on
 * top of obtenerFuente.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos
{
    public class AlmacenFuentes
    {
        /// <summary>
        /// Parallel to PilaNombres: the font at index i was loaded from the file named
        /// PilaNombres[i].
        /// </summary>
        SpriteFont[] PilaImagenes;
        string[] PilaNombres;

        public AlmacenFuentes(ContentManager content, string directorio)
        {
            if (Directory.Exists("Content/fuentes/" + directorio))
            {

                string[] fuentes = Directory.GetFiles("Content/fuentes/" + directorio);


                if (fuentes != null)
                {

                    PilaImagenes = new SpriteFont[fuentes.Length];

                    PilaNombres = new string[fuentes.Length];

                    for (int i = 0; i < fuentes.Length; i++)
                    {

                        // The file path "Content/fuentes/dir\file.ext" (or with '/' before the
                        // file) becomes the asset name "fuentes/dir/file".
                        string[] spliter = fuentes[i].Split(new char[] { '/' }, 3);
                        StringBuilder path = new StringBuilder();
                        path.Append(spliter[1]);
                        path.Append("/");
                        string[] spliter2 = spliter[2].Split(new char[] { '\\', '/' });
                        path.Append(spliter2[0]);
                        path.Append("/");


                        // Only the text before the first dot is kept, so 'titulo.xnb' gives
                        // 'titulo', which is both the last part of the asset name and the lookup
                        // key.
                        string[] nombre = spliter2[1].Split('.');

                        path.Append(nombre[0]);
                        PilaImagenes[i] = content.Load<SpriteFont>(path.ToString());

                        PilaNombres[i] = nombre[0];
                    }
                }
            }
        }

        public SpriteFont obtenerFuente(string nombre)
        {
            return PilaImagenes[MetodosEstaticos.devolverPosicionTabla(PilaNombres,nombre)];
        }

        public SpriteFont[] obtenerFuentes(params string[]nombres)
        {
            List<SpriteFont> lista = new List<SpriteFont>();
            for (int i = 0; i < nombres.Length; i++)
            {
                SpriteFont temporal = obtenerFuente(nombres[i]);
                if (temporal != null) lista.Add(temporal);
            }
            if (lista.Count > 0) return lista.ToArray();
            return null;
        }
    }
}
