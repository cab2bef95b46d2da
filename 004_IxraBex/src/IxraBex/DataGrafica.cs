/*
 * Loads the sounds and textures in the subfolders of the content root at construction, then serves
 * them by a "folder,file" key. Each loading constructor walks the subfolders of audios and
 * graficos and loads each file through the ContentManager. It stores the results in jagged arrays
 * where slot [i][j] of nombres or audios holds the key for the asset in the same slot of graficos
 * or sonidos. An optional RefSprite table gives per-sprite frame count and cadence, and an
 * ArchivoRegistro gives defaults. nuevoElemento and cambiarModeloElemento combine those settings
 * with a texture lookup, and nuevoSonido creates playable instances.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.Xml.Serialization;
using System.IO;
namespace IxraBex
{
    public class DataGrafica
    {


        /// <summary>
        /// Supplies default frame count, cadence and movement speed for sprites without a RefSprite
        /// entry.
        /// </summary>
        private ArchivoRegistro registroXML;
        /// <summary>
        /// Holds textures by folder index, then file index. nombres runs parallel to it and holds
        /// the lookup key of each slot.
        /// </summary>
        private Texture2D[][] graficos;
        private SoundEffect[][] sonidos;
        private string[][] nombres;
        private string[][] audios;
        /// <summary>
        /// Per-sprite animation settings. This is null when graficos\registro.rn is absent, and
        /// every caller checks for that before searching it.
        /// </summary>
        private RefSprite[] registro;
        public ContentManager content;

        public DataGrafica()
        {
            // Leaves all tables null; the lookups need one of the loading constructors.
            graficos = null;
            nombres = null;
        }

        public DataGrafica(ContentManager Content)
        {

            content = Content;
            // Sounds are optional. Without the audios folder, or with no subfolders in it, sonidos
            // and audios stay null.
            if (Directory.Exists(Content.RootDirectory + "\\audios"))
            {

                string[] carpetaAudios = Directory.GetDirectories(Content.RootDirectory + "\\audios");
                SoundEffect[][] ArchivosSonidos = new SoundEffect[carpetaAudios.Length][];
                string[][] ArchivoAudios = new string[carpetaAudios.Length][];
                for (int i = 0; i < carpetaAudios.Length; i++)
                {

                    string[] AudiosCarga = Directory.GetFiles(carpetaAudios[i]);
                    ArchivosSonidos[i] = new SoundEffect[AudiosCarga.Length];
                    ArchivoAudios[i] = new string[AudiosCarga.Length];
                    for (int j = 0; j < AudiosCarga.Length; j++)
                    {
                        // Turns an on-disk path into an asset name by dropping the first segment
                        // (the content root) and the extension. Example:
                        // Content\audios\golpes\salto.xnb is rebuilt as audios\golpes\salto.xnb\
                        // and cut at the first '.' to audios\golpes\salto for Content.Load. This
                        // assumes a one-segment root and no '.' earlier in the path.
                        string[] destructura = AudiosCarga[j].Split(new char[] { '\\' });
                        StringBuilder construye = new StringBuilder();

                        for (int l = 1; l < destructura.Length; l++)
                        {
                            construye.Append(destructura[l] + "\\");
                        }
                        string[] nombre = construye.ToString().Split(new char[] { '.' });
                        ArchivosSonidos[i][j] = Content.Load<SoundEffect>(nombre[0]);

                        // The key is the folder plus the file name without extension. In the
                        // example the segments are audios, golpes, salto.xnb and an empty one, so
                        // the key is golpes,salto.
                        string[] subnombre = construye.ToString().Split(new char[] { '\\' });

                        string compilaNombre = subnombre[1] + "," + subnombre[2];
                        ArchivoAudios[i][j] = (compilaNombre.Split(new char[] { '.' })[0]);


                    }

                    // These are assigned inside the folder loop, so after the last folder the
                    // fields hold the fully filled arrays.
                    sonidos = ArchivosSonidos;
                    audios = ArchivoAudios;

                }




            }
            // There is no existence check here, so a missing graficos folder makes
            // Directory.GetDirectories throw DirectoryNotFoundException.
            string[] carpetasGraficos = Directory.GetDirectories(Content.RootDirectory + "\\graficos");    
            Texture2D[][] ArchivosGraficos = new Texture2D[carpetasGraficos.Length][];
            string[][] ArchivoNombres = new string[carpetasGraficos.Length][];

            for (int i = 0; i < carpetasGraficos.Length; i++)
            {

                string[] graficosCarga = Directory.GetFiles(carpetasGraficos[i]);
                ArchivosGraficos[i] = new Texture2D[graficosCarga.Length];
                ArchivoNombres[i] = new string[graficosCarga.Length];
                for (int j = 0; j < graficosCarga.Length; j++)
                {
                    // Uses the same path-to-asset conversion and folder,file key as for sounds.
                    string[] destructura = graficosCarga[j].Split(new char[] { '\\' });
                 
                    StringBuilder construye = new StringBuilder();

                    for (int l = 1; l < destructura.Length; l++)
                    {
                        construye.Append(destructura[l] + "\\");
                    }
                    string[] nombre = construye.ToString().Split(new char[] { '.' });
                    ArchivosGraficos[i][j] = Content.Load<Texture2D>(nombre[0]);
             
                    string[] subnombre = construye.ToString().Split(new char[] { '\\' });
                    
                         string compilaNombre = subnombre[1] + "," + subnombre[2];
                        ArchivoNombres[i][j] = (compilaNombre.Split(new char[] { '.' })[0]);
                    

                }

                graficos = ArchivosGraficos;
                nombres = ArchivoNombres;
                // registro.rn sits directly in graficos, so the per-folder file scan never loads
                // it as a texture; here it is loaded as a RefSprite array. The check repeats for
                // each folder with the same result.
                if (File.Exists(Content.RootDirectory + "\\graficos\\registro.rn"))
                {
                    
                    registro = Content.Load<RefSprite[]>("graficos\\registro");
                }
                else
                {
                    registro = null;
                }
	
            }

            // Without registroGrafico.grafref, the defaults come from a hard-coded
            // ArchivoRegistro.
            if (File.Exists(Content.RootDirectory + "\\registroGrafico.grafref"))
                registroXML = Content.Load<ArchivoRegistro>("registroGrafico");
           
            else
                registroXML = new ArchivoRegistro(4,15,1920,1080,5);

        }

        /// <summary>
        /// Loads the same way as the single-argument constructor, except that folders whose name
        /// appears in carga are skipped. Their slots stay null, and the lookups step over them.
        /// </summary>
        public DataGrafica(ContentManager Content,string[] carga)
        {

            if (Directory.Exists(Content.RootDirectory + "\\audios"))
            {

                string[] carpetaAudios = Directory.GetDirectories(Content.RootDirectory + "\\audios");
                SoundEffect[][] ArchivosSonidos = new SoundEffect[carpetaAudios.Length][];
                string[][] ArchivoAudios = new string[carpetaAudios.Length][];
                for (int i = 0; i < carpetaAudios.Length; i++)
                {

                    // Index 2 is the folder name only when the root is one segment:
                    // Content\audios\golpes gives golpes. This comparison is case-sensitive,
                    // unlike the lookups.
                    string[] destructura = carpetaAudios[i].Split(new char[] { '\\' });
                    bool comprueba = true;
                    foreach (string subdir in carga)
                    {
                        if (destructura[2].Equals(subdir)) comprueba = false;
                    }
                    if (comprueba)
                    {

                   

                        string[] AudiosCarga = Directory.GetFiles(carpetaAudios[i]);
                        ArchivosSonidos[i] = new SoundEffect[AudiosCarga.Length];
                        ArchivoAudios[i] = new string[AudiosCarga.Length];
                        for (int j = 0; j < AudiosCarga.Length; j++)
                        {
                            string[] destructura2 = AudiosCarga[j].Split(new char[] { '\\' });
                            StringBuilder construye = new StringBuilder();

                            for (int l = 1; l < destructura2.Length; l++)
                            {
                                construye.Append(destructura2[l] + "\\");
                            }
                            string[] nombre = construye.ToString().Split(new char[] { '.' });
                            ArchivosSonidos[i][j] = Content.Load<SoundEffect>(nombre[0]);

                            string[] subnombre = construye.ToString().Split(new char[] { '\\' });

                            string compilaNombre = subnombre[1] + "," + subnombre[2];
                            ArchivoAudios[i][j] = (compilaNombre.Split(new char[] { '.' })[0]);


                        }

                        // These fields are only assigned from an included folder, so when every
                        // folder is excluded they stay null.
                        sonidos = ArchivosSonidos;
                        audios = ArchivoAudios;
                    }

                }

            }
                string[] carpetasGraficos = Directory.GetDirectories(Content.RootDirectory + "\\graficos");
                Texture2D[][] ArchivosGraficos = new Texture2D[carpetasGraficos.Length][];
                string[][] ArchivoNombres = new string[carpetasGraficos.Length][];

                for (int i = 0; i < carpetasGraficos.Length; i++)
                {
                    string[] destructura = carpetasGraficos[i].Split(new char[] { '\\' });
                    bool comprueba = true;
                    foreach (string subdir in carga)
                    {
                        if (destructura[2].Equals(subdir)) comprueba = false;
                    }
                    if (comprueba)
                    {
                        string[] graficosCarga = Directory.GetFiles(carpetasGraficos[i]);
                        ArchivosGraficos[i] = new Texture2D[graficosCarga.Length];
                        ArchivoNombres[i] = new string[graficosCarga.Length];
                        for (int j = 0; j < graficosCarga.Length; j++)
                        {
                            string[] destructura2 = graficosCarga[j].Split(new char[] { '\\' });

                            StringBuilder construye = new StringBuilder();

                            for (int l = 1; l < destructura2.Length; l++)
                            {
                                construye.Append(destructura2[l] + "\\");
                            }
                            string[] nombre = construye.ToString().Split(new char[] { '.' });
                            ArchivosGraficos[i][j] = Content.Load<Texture2D>(nombre[0]);

                            string[] subnombre = construye.ToString().Split(new char[] { '\\' });

                            string compilaNombre = subnombre[1] + "," + subnombre[2];
                            ArchivoNombres[i][j] = (compilaNombre.Split(new char[] { '.' })[0]);


                        }

                        graficos = ArchivosGraficos;
                        nombres = ArchivoNombres;
                        if (File.Exists(Content.RootDirectory + "\\graficos\\registro.rn"))
                        {
                            registro = Content.Load<RefSprite[]>("graficos\\registro");
                        }
                        else
                        {
                            registro = null;
                        }

                    }
                }

                if (File.Exists(Content.RootDirectory + "\\registroGrafico.grafref"))
                registroXML = Content.Load<ArchivoRegistro>("registroGrafico");
            else
                registroXML = new ArchivoRegistro(4,15,1920,1080,5);
        }

        /// <summary>
        /// Builds the key nombre,sprite. Frame count and cadence come from a matching RefSprite
        /// when there is one and from the defaults otherwise. Movement speed always comes from the
        /// defaults. An unknown key still yields an element, with a null texture.
        /// </summary>
        public ElementoGrafico nuevoElemento(string nombre,string sprite)
        {
            StringBuilder primero = new StringBuilder();
            primero.Append(nombre);
            primero.Append(",");
            primero.Append(sprite);
            int frames = registroXML.FramesPorDefecto;
            int cadencia = registroXML.CadenciaPorDefecto;
            int velocidad = registroXML.VelocidadPorDefecto;
            if (registro != null)
            {
                if (referenciaPorNombre(primero.ToString()) != null)
                {
                    frames = referenciaPorNombre(primero.ToString()).frame;
                    cadencia = referenciaPorNombre(primero.ToString()).velocidad;
                }
            
            }
            return new ElementoGrafico(buscarPorNombre(primero.ToString()),frames,cadencia,velocidad,primero.ToString());
        }

        /// <summary>
        /// modelo must already be the full folder,file key. The default speed is read but not
        /// passed on, so the element keeps its current movement speed.
        /// </summary>
        public void cambiarModeloElemento(ElementoGrafico muñeco,string modelo)
        {
            int frames = registroXML.FramesPorDefecto;
            int cadencia = registroXML.CadenciaPorDefecto;
            int velocidad = registroXML.VelocidadPorDefecto;
            if (registro != null)
            {
                if (referenciaPorNombre(modelo) != null)
                {
                    frames = referenciaPorNombre(modelo).frame;
                    cadencia = referenciaPorNombre(modelo).velocidad;
                }
            }
            muñeco.cambioModelo(modelo,recuperarDibujo(modelo),frames,cadencia);
        }

        /// <summary>
        /// Returns a fresh SoundEffectInstance on each call, so several plays of the same effect
        /// can overlap. Returns null when no sound has the key.
        /// </summary>
        public SoundEffectInstance nuevoSonido(string nombre,string sonido)
        {
            StringBuilder primero = new StringBuilder();
            primero.Append(nombre);
            primero.Append(",");
            primero.Append(sonido);
            if (buscarPorNombreAudio(primero.ToString()) != null)
                return buscarPorNombreAudio(primero.ToString()).CreateInstance();
            else
                return null;
        }

        /// <summary>
        /// Searches linearly in folder order, then file order, comparing keys case-insensitively in
        /// the current culture. Null slots from excluded folders are skipped, the first match wins,
        /// and null comes back when nothing matches.
        /// </summary>
        private Texture2D buscarPorNombre(string nombre)
        {
            for (int i = 0; i < nombres.GetLength(0); i++)
            {
                if (nombres[i] != null)
                {

                    for (int j = 0; j < nombres[i].Length; j++)
                    {

                        if (nombres[i][j].Equals(nombre, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return graficos[i][j];
                        }
                    }
                }

            }
            return null;
        }

        private SoundEffect buscarPorNombreAudio(string nombre)
        {
            // audios is null when the audios folder was missing.
            if (audios == null) return null;
            for (int i = 0; i < audios.GetLength(0); i++)
            {
                if (audios[i] != null)
                {

                    for (int j = 0; j < audios[i].Length; j++)
                    {

                        if (audios[i][j].Equals(nombre, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return sonidos[i][j];
                        }
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Called only after registro has been checked for null.
        /// </summary>
        private RefSprite referenciaPorNombre(string nombre)
        {
            for (int j = 0; j < registro.Length; j++)
            {

                if (registro[j].nombre.Equals(nombre, StringComparison.CurrentCultureIgnoreCase))
                   return registro[j];
            }
            return null;
        }

        public Texture2D recuperarDibujo(string nombre,string sprite)
        {
            StringBuilder primero = new StringBuilder();
            primero.Append(nombre);
            primero.Append(",");
            primero.Append(sprite);
            return buscarPorNombre(primero.ToString());
        }

        public Texture2D recuperarDibujo(string nombre)
        {
            return buscarPorNombre(nombre);
        }

        /// <summary>
        /// C# prefers the non-params overloads. One string binds to recuperarDibujo(string), and
        /// two strings bind to the nombre,sprite lookup, so pass an array to get several textures.
        /// Names with no match leave null entries.
        /// </summary>
        public Texture2D[] recuperarDibujo(params string[] nombre)
        {
            Texture2D[] retorno = new Texture2D[nombre.Length];
            for (int i = 0; i < nombre.Length; i++)
            {
                retorno[i]= buscarPorNombre(nombre[i]);
            }
            return retorno;
        }

        /// <summary>
        /// Unlike the two-argument overload, nombre is used as the complete key.
        /// </summary>
        public ElementoGrafico nuevoElemento(string nombre)
        {
            StringBuilder primero = new StringBuilder();
            primero.Append(nombre);
            int frames = registroXML.FramesPorDefecto;
            int cadencia = registroXML.CadenciaPorDefecto;
            int velocidad = registroXML.VelocidadPorDefecto;
            if (registro != null)
            {
                if (referenciaPorNombre(primero.ToString()) != null)
                {
                    frames = referenciaPorNombre(primero.ToString()).frame;
                    cadencia = referenciaPorNombre(primero.ToString()).velocidad;
                }
            }
            return new ElementoGrafico (buscarPorNombre(primero.ToString()),frames,cadencia,velocidad,nombre);
        }



        /// <summary>
        /// Expects a key that exists. Without a match the lookup returns null and CreateInstance
        /// throws NullReferenceException.
        /// </summary>
        public SoundEffectInstance nuevoSonido(string nombre)
        {
            StringBuilder primero = new StringBuilder();
            primero.Append(nombre);
            return buscarPorNombreAudio(primero.ToString()).CreateInstance();
        }
    }
}
