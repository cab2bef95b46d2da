/*
 * Loads every sound found under one folder of Content/audios when constructed. It keeps two
 * parallel arrays: the sounds, and their bare file names at the same index. Later calls use them
 * to fetch one sound by name, several by name, or the whole set. After construction the lookups
 * only read those arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Modos {
    public class AlmacenAudios {


        /// <summary>
        /// Stays true unless at least one file was loaded, which is the case when the folder is
        /// missing or holds no files; obtenerListaReproductora then returns null.
        /// </summary>
        bool vacio; //Si no toca ninguna imagen, no perder tiempo.
        SoundEffect[] PilaImagenes;
        String[] PilaNombres;

        //Constructor.

        public AlmacenAudios(ContentManager content, String directorio) {
            vacio = true;
            if(Directory.Exists("Content/audios/" + directorio)) {
            string[] files = Directory.GetFiles("Content/audios/" + directorio);

       
            if (files!=null){
                PilaImagenes = new SoundEffect[files.Length];
                PilaNombres = new string[files.Length];
                for (int i = 0; i < files.Length; i++) {
                    vacio = false;
                    // Turns "Content/audios/dir\name.ext" (or ".../dir/name.ext") into the asset
                    // path "audios/dir/name".
                    String[] gut = files[i].Split(new char[] { '/' }, 3);
                    StringBuilder path =new StringBuilder();
                    path.Append(gut[1]); path.Append("/");
                    String[] sustitum = gut[2].Split(new char[] { '\\', '/' });
                    path.Append(sustitum[0]); path.Append("/");
                    // Only the text before the first dot is kept, so a file such as "click.v2.xnb"
                    // is loaded and stored as "click".
                    String nombre = sustitum[1].Split('.')[0];
                    path.Append(nombre);
                    PilaImagenes[i] =  content.Load<SoundEffect>(path.ToString());
                    // Each name is stored at the same index as its sound, which obtenerAudio
                    // relies on to map a name back to a sound.
                    PilaNombres[i] = nombre;
                }
            }
            }
        }

        public SoundEffect obtenerAudio(String nombre) {
            return PilaImagenes[MetodosEstaticos.devolverPosicionTabla(PilaNombres, nombre)];
        }

        public SoundEffect[] obtenerAudios(params String[] nombres) {
            List<SoundEffect> juntados = new List<SoundEffect>();
            for (int i = 0; i < nombres.Length; i++) {
                SoundEffect vasijilla = obtenerAudio(nombres[i]);
                // Null results are skipped; when nothing was gathered the method returns null
                // rather than an empty array, so callers must check for null.
                if (vasijilla != null) juntados.Add(vasijilla);
            }
            if (juntados.Count>0)   
                return juntados.ToArray();
            else return null;
        }

        public SoundEffect[] obtenerListaReproductora() {
            if (vacio)
                return null;
            else return PilaImagenes;
        }
    }
}
