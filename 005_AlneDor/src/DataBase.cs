/*
 * Keeps the game's persistent data in one object: the shared CentralDatos, the achievement list
 * and a table of quick-save entries, and moves them between memory and a storage device as
 * XML-serialised strings. Update is called each frame: it shows the device selector, polls it
 * until a StorageDevice is returned, then reads saved options, key bindings and achievement
 * progress from that device. The save and load methods each open the container named after
 * datos.nombreDelJuego synchronously, read or replace one file, and return a short status string.
 * When one of them fails, it clears container, result and both selector flags, so the next Update
 * offers the selector again. Achievement updates run on thread-pool threads under a lock and write
 * their own file to a second container.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

using IxraBex;

namespace AlneDor
{
    /// <summary>
    /// clase gestora de datos del juego, incluyendo guardar y cargar partidas.
    /// </summary>
    public class DataBase
    {
        /// <summary>
        /// Set after the first LoadOptions attempt in Update, whatever that attempt returns;
        /// reiniciar clears it so options are read again.
        /// </summary>
        private bool opcionescargadas = false;
        /// <summary>
        /// Becomes true once teclas.sav has been read and converted into teclas.
        /// </summary>
        public bool hayteclassalvadas = false;
        /// <summary>
        /// Update retries reading teclas.sav while this is false; it is set to true only in the
        /// branch where the file does not exist.
        /// </summary>
        private bool teclasignadas = false;
        /// <summary>
        /// Twelve default bindings, replaced by the list that convertirTeclas builds from
        /// teclas.sav, whose length is the number of names in that file.
        /// </summary>
        public Keys[] teclas = new Keys[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.M, Keys.N, Keys.B, Keys.V, Keys.L, Keys.K, Keys.H, Keys.J };
        /// <summary>
        /// Holds the pending device-selector call between Update calls, and is reused by every
        /// container open that happens once a device exists.
        /// </summary>
        private IAsyncResult result;
        /// <summary>
        /// True while the device selector is showing; Update clears it when the selector completes,
        /// with or without a device.
        /// </summary>
        public bool detenCiclo = false;
        /// <summary>
        /// The device chosen by the player; null until the selector returns one, and reset to null
        /// by any failed save or load.
        /// </summary>
        private StorageDevice container;
        /// <summary>
        /// Reset to "none" by reiniciar.
        /// </summary>
        public string interdata = "none";
        /// <summary>
        /// preparaCargar means the selector was requested and preparadoparaCargar means a device
        /// was obtained; Update uses the pair to show the selector once and then poll it.
        /// </summary>
        private bool preparaCargar = false, preparadoparaCargar = false;
        /// <summary>
        /// Last condition handed to actLogInt; cleared by reiniciar.
        /// </summary>
        private string tempForLoad;

        /// <summary>
        /// Maps the first column of each registroAlmacenes row to a ListaDatosRapidos built from
        /// the next four columns; FastStateSave and FastStateLoad look entries up by that key, and
        /// it stays null when the asset is absent.
        /// </summary>
        private Dictionary<string, ListaDatosRapidos> DataConcreta;

        public Logro[] Logros;
        /// <summary>
        /// logroscargados starts true, so Update reads saved progress only when a constructor
        /// clears it; logrosiniciados makes IniciaLogro run once per achievement.
        /// </summary>
        private bool logroscargados = true, logrosiniciados = false;
        /// <summary>
        /// Serialises actualizarLogros calls that run at the same time on pool threads.
        /// </summary>
        private readonly object cerrojoLogros = new object();

        public CentralDatos datos;
        public DataGrafica graficos;
        public ArchivoRegistroScjnvvm registro;
        public BaseDatos PermData;
        private bool[][] premiosDeLosLogros;
        /// <summary>
        /// Last text written or read by FastSave, FastLoad and LoadOptions; FastStateSave stores
        /// its key here instead.
        /// </summary>
        public string guardadoRapido;

        #region Constructores
        /// <summary>
        /// Builds on parts that already exist and loads no content, so DataConcreta and Logros are
        /// null and actLogInt does nothing.
        /// </summary>
        public DataBase(CentralDatos Datos, DataGrafica Graficos, ArchivoRegistroScjnvvm Registro, BaseDatos archivos)
        {
            Logros = null;
            DataConcreta = null;
            datos = Datos;
            datos.asignarVariable("bgmvolumen", 1);
            graficos = Graficos;
            registro = Registro;
            PermData = archivos;
        }

        /// <summary>
        /// The only constructor that clears logroscargados, so only with it does Update read saved
        /// achievement progress; graficos is left null.
        /// </summary>
        public DataBase(ContentManager Content)
        {
            // The compiled .xnb file is checked first because Content.Load throws when the asset
            // is missing.
            if (File.Exists(Content.RootDirectory + "/datos/registroAlmacenes.xnb"))
            {
                DataConcreta = new Dictionary<string, ListaDatosRapidos>();
                string[][] DataSet = Content.Load<string[][]>("datos/registroAlmacenes");
                foreach (string[] dato in DataSet)
                {
                    // Each row needs at least five entries, and a repeated key makes Add throw.
                    DataConcreta.Add(dato[0], new ListaDatosRapidos(dato[1], dato[2], dato[3], dato[4]));
                }
            }
            else
                DataConcreta = null;
            if (File.Exists(Content.RootDirectory + "/Logros.xnb"))
            {
                Logros = Logro.obtenerDeLista(Content.Load<string[][]>("Logros"));
                premiosDeLosLogros = null;
                logroscargados = false;
            }
            else
                Logros = null;
            graficos = null;
            registro = new ArchivoRegistroScjnvvm(Content);
            datos = new CentralDatos(Content);
            datos.asignarVariable("bgmvolumen", 1);
            PermData = new BaseDatos(Content);
        }

        /// <summary>
        /// Uses the supplied CentralDatos instead of a fresh one, and builds a DataGrafica from the
        /// content.
        /// </summary>
        public DataBase(ContentManager Content, CentralDatos Load)
        {
            if (File.Exists(Content.RootDirectory + "/datos/registroAlmacenes.xnb"))
            {
                DataConcreta = new Dictionary<string, ListaDatosRapidos>();
                string[][] DataSet = Content.Load<string[][]>("datos/registroAlmacenes");
                foreach (string[] dato in DataSet)
                {
                    DataConcreta.Add(dato[0], new ListaDatosRapidos(dato[1], dato[2], dato[3], dato[4]));
                }
            }
            else
                DataConcreta = null;
            // Achievements are loaded, but logroscargados stays true, so Update starts them with
            // no saved progress.
            if (File.Exists(Content.RootDirectory + "/Logros.xnb"))
                Logros = Logro.obtenerDeLista(Content.Load<string[][]>("Logros"));
            else
                Logros = null;
            graficos = new DataGrafica(Content);
            registro = new ArchivoRegistroScjnvvm(Content);
            datos = Load;
            datos.asignarVariable("bgmvolumen", 1);
            PermData = new BaseDatos(Content);
        }

        /// <summary>
        /// Same as the ContentManager constructor, except that carga is passed to DataGrafica.
        /// </summary>
        public DataBase(ContentManager Content, params string[] carga)
        {
            if (File.Exists(Content.RootDirectory + "/datos/registroAlmacenes.xnb"))
            {
                DataConcreta = new Dictionary<string, ListaDatosRapidos>();
                string[][] DataSet = Content.Load<string[][]>("datos/registroAlmacenes");
                foreach (string[] dato in DataSet)
                {
                    DataConcreta.Add(dato[0], new ListaDatosRapidos(dato[1], dato[2], dato[3], dato[4]));
                }
            }
            else
                DataConcreta = null;
            if (File.Exists(Content.RootDirectory + "/Logros.xnb"))
                Logros = Logro.obtenerDeLista(Content.Load<string[][]>("Logros"));
            else
                Logros = null;
            graficos = new DataGrafica(Content, carga);
            registro = new ArchivoRegistroScjnvvm(Content);
            datos = new CentralDatos(Content);
            datos.asignarVariable("bgmvolumen", 1);
            PermData = new BaseDatos(Content);
        }
        #endregion

        #region Update
        /// <summary>
        /// Método encargado de actualizar lo referente a la base de datos, solo los temas relacionados con el almacenamiento, por ejemplo los contadores.
        /// </summary>
        /// <param name="time">tiempo incorporado</param>
        /// <param name="data">datos necesarios para manejar algunos temas del juego</param>
        public string Update(GameTime time, DataBase data, PlayerIndex mando, string[][] cosaslogros)
        {
            // Everything in this block needs a device that the selector has already returned and
            // that is still connected.
            if (container != null && container.IsConnected)
            {
                if (!opcionescargadas)
                {
                    // Runs once per device session; if it fails it clears container, which stops
                    // this block on later calls until a new device is chosen.
                    LoadOptions();
                    opcionescargadas = true;
                }
                #region Cargar las teclas.
                if (!teclasignadas)
                {
                    try
                    {
                        // The wait blocks the game thread until the container is open.
                        result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                        result.AsyncWaitHandle.WaitOne();

                        StorageContainer Deposito = container.EndOpenContainer(result);
                        result.AsyncWaitHandle.Close();

                        if (Deposito.FileExists("teclas.sav"))
                        {
                            Stream Cartucho = Deposito.OpenFile("teclas.sav", FileMode.Open);
                            XmlSerializer Seria = new XmlSerializer(typeof(string));
                            string informacion = (string)Seria.Deserialize(Cartucho);

                            Cartucho.Close();

                            // Names in the file are separated by '&'; an unknown name throws and
                            // lands in the empty catch below, leaving the previous bindings.
                            teclas = convertirTeclas(informacion);
                            hayteclassalvadas = true;
                        }
                        else
                            teclasignadas = true;

                        Deposito.Dispose();
                    }
                    catch (Exception Ex)
                    { }
                }
                #endregion
                #region Cargar los Logros
                // Logros is non-null here, because logroscargados is cleared only where Logros was
                // loaded.
                if (!logroscargados)
                {
                    // Null when there is no device, no file or a read error; every achievement
                    // then gets its default conditions.
                    bool[][] condicLogs = cargarLogros();
                    for (int i = 0; i < Logros.Length; i++)
                    {
                        if (condicLogs != null)
                            try
                            {
                                // A saved file with fewer rows than Logros throws on
                                // condicLogs[i], so those entries fall back to defaults: with five
                                // achievements and three saved rows, the last two get
                                // asignaCondiciones().
                                Logros[i].asignaCondiciones(condicLogs[i]);
                            }
                            catch (Exception Ex)
                            {
                                Logros[i].asignaCondiciones();
                            }
                        else
                            Logros[i].asignaCondiciones();
                    }
                    logroscargados = true;
                }
                // Starts the achievements once, after their conditions have been set.
                if (logroscargados && !logrosiniciados)
                {
                    if (Logros != null)
                        for (int i = 0; i < Logros.Length; i++)
                            Logros[i].IniciaLogro();
                    logrosiniciados = true;
                }

                #endregion
            }
            // The selector is requested only while the Guide is not showing and the gamer on this
            // controller is not a guest.
            bool virtualContainer = !Guide.IsVisible;
            if (Gamer.SignedInGamers[mando].IsGuest)
                virtualContainer = false;
            // Shows the selector only once; after that the else branch polls it, until a failure
            // clears preparaCargar.
            if (!preparaCargar && virtualContainer)
                try
                {
                    result = StorageDevice.BeginShowSelector(mando, null, null);
                    preparaCargar = true;
                    detenCiclo = true;
                }
                catch (Exception Ex) { }
            else if (!preparadoparaCargar)
                if (preparaCargar && result.IsCompleted)
                    try
                    {
                        container = StorageDevice.EndShowSelector(result);
                        // A null device means the player cancelled. detenCiclo is then cleared, so
                        // the game resumes, and preparaCargar stays set, so the selector is not
                        // offered again by this branch.
                        if (container != null)
                        {
                            detenCiclo = false;
                            preparadoparaCargar = true;
                        }
                        else
                            detenCiclo = false;
                    }
                    catch (Exception Ex)
                    {
                        // A failed EndShowSelector clears the request, so the selector is shown
                        // again on the next call.
                        result = null;
                        container = null;
                        preparaCargar = false;
                    }
            // Counters advance on every call, with or without a device, and their status string
            // becomes the return value.
            if (datos != null)
            {
                datos.ajustarfecha();
                return datos.actualizarContadores(time, data);
            }
            return "none";
        }

        #endregion
        #region Metodos
        /// <summary>
        /// Metodo de guardado General, 
        /// </summary>
        /// <param name="container">contenedor de almacenaje de datos</param>
        /// <param name="idioma">el idioma en que se dice la respuesta que devuelve este metodo</param>
        /// <returns>una cadena de texto con la informacion introducida</returns>
        public String Save(StorageContainer container, string idioma)
        {
            // Passes straight to CentralDatos; this class does not check the container here.
            return datos.Save(container, idioma);
        }

        /// <summary>
        /// Metodo de guardado rapido, el cual sirve para guardar cosas con rapidez,
        /// por ejemplo, para tomar un punto de inicio.
        /// </summary>
        /// <returns>el texto del resultado</returns>
        public string FastSave()
        {
            // Returns "hecho" on success, "failedsaving" when the write fails and "failedatdisk"
            // when there is no connected device.
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    // The old file is removed first so that CreateFile replaces it instead of
                    // failing.
                    if (Deposito.FileExists("rapido.sav"))
                        Deposito.DeleteFile("rapido.sav");

                    Stream Cartucho = Deposito.CreateFile("rapido.sav");
                    XmlSerializer Seria = new XmlSerializer(typeof(String));
                    Seria.Serialize(Cartucho, guardadoRapido);

                    Cartucho.Close();
                    Deposito.Dispose();
                    return "hecho";
                }
                catch (Exception Ex)
                {
                    // Forgetting the device and both flags sends Update back to the selector; the
                    // same reset follows each failure below.
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedsaving";
                }
            }
            else
                return "failedatdisk";
        }

        public string SaveOptions()
        {
            // Writes the options as four values separated by colons, in the order bgmvolumen,
            // volumensonidofx, bgmvolumen, volumensonidofx, so volumes of 7 and 5 give "7:5:7:5".
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    if (Deposito.FileExists("cfgaudio.sav"))
                        Deposito.DeleteFile("cfgaudio.sav");

                    Stream Cartucho = Deposito.CreateFile("cfgaudio.sav");
                    XmlSerializer Seria = new XmlSerializer(typeof(String));
                    Seria.Serialize(Cartucho, datos.obtenerVariable("bgmvolumen").ToString() + ":" + datos.obtenerVariable("volumensonidofx").ToString() +
                        ":" + datos.obtenerVariable("bgmvolumen").ToString() + ":" + datos.obtenerVariable("volumensonidofx").ToString());

                    Cartucho.Close();
                    Deposito.Dispose();
                    return "hecho";
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedsaving";
                }
            }
            else
                return "failedatdisk";
        }

        /// <summary>
        /// guardadoRapido is set before the device check, so the text stays in memory even when
        /// this returns "failedatdisk".
        /// </summary>
        public string FastSave(string info)
        {
            guardadoRapido = info;
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    if (Deposito.FileExists("rapido.sav"))
                        Deposito.DeleteFile("rapido.sav");

                    Stream Cartucho = Deposito.CreateFile("rapido.sav");
                    XmlSerializer Seria = new XmlSerializer(typeof(String));
                    Seria.Serialize(Cartucho, guardadoRapido);

                    Cartucho.Close();
                    Deposito.Dispose();
                    return "hecho";
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedsaving";
                }
            }
            else
                return "failedatdisk";
        }

        public string Load(StorageContainer container, string idioma)
        {
            return datos.Load(container, idioma);
        }

        public string FastLoad()
        {
            // Returns the saved text itself, "nohayarchivo" when no quick save exists, or a
            // failure code.
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    if (Deposito.FileExists("rapido.sav"))
                    {
                        Stream Cartucho = Deposito.OpenFile("rapido.sav", FileMode.Open);
                        XmlSerializer Seria = new XmlSerializer(typeof(string));
                        guardadoRapido = (string)Seria.Deserialize(Cartucho);

                        Cartucho.Close();
                        Deposito.Dispose();
                        return guardadoRapido;
                    }

                    Deposito.Dispose();
                    return "nohayarchivo";
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedloading";
                }
            }
            else
                return "failedatdisk";
        }

        /// <summary>
        /// Reads the colon-separated values written by SaveOptions into bgmvolumen,
        /// volumensonidofx, bgmvolumenreg and volumensonidofxreg, in that order, so "7:5:7:5" sets
        /// the last two to 7 and 5 as well.
        /// </summary>
        public string LoadOptions()
        {
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    if (Deposito.FileExists("cfgaudio.sav"))
                    {
                        Stream Cartucho = Deposito.OpenFile("cfgaudio.sav", FileMode.Open);
                        XmlSerializer Seria = new XmlSerializer(typeof(string));
                        // The options text overwrites guardadoRapido.
                        guardadoRapido = (string)Seria.Deserialize(Cartucho);

                        Cartucho.Close();
                        Deposito.Dispose();
                        string[] valoresbarra = guardadoRapido.Split(':');
                        // Bad values are ignored, and any values assigned before the failure stay:
                        // "7:5" sets the first two variables, then index 2 throws and the rest are
                        // skipped.
                        try
                        {
                            datos.asignarVariable("bgmvolumen", int.Parse(valoresbarra[0]));
                            datos.asignarVariable("volumensonidofx", int.Parse(valoresbarra[1]));
                            datos.asignarVariable("bgmvolumenreg", int.Parse(valoresbarra[2]));
                            datos.asignarVariable("volumensonidofxreg", int.Parse(valoresbarra[3]));
                        }
                        catch (Exception Ex)
                        { }

                        return guardadoRapido;
                    }

                    Deposito.Dispose();
                    return "nohayarchivo";
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedloading";
                }
            }
            else
                return "failedatdisk";
        }

        /// <summary>
        /// info should hold key names separated by '&amp;', the format convertirTeclas reads; on
        /// success the same text is returned.
        /// </summary>
        public string saveTeclas(string info)
        {
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);
                    result.AsyncWaitHandle.WaitOne();
                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();
                    if (Deposito.FileExists("teclas.sav"))
                        Deposito.DeleteFile("teclas.sav");
                    Stream Cartucho = Deposito.CreateFile("teclas.sav");
                    XmlSerializer Seria = new XmlSerializer(typeof(string));
                    string salvado = info;
                    Seria.Serialize(Cartucho, salvado);
                    Cartucho.Close();
                    Deposito.Dispose();
                    return salvado;
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedsaving";
                }
            }
            else
                return "failedatdisk";
        }

        /// <summary>
        /// The file name is the key plus "stat.sav", so the key "castillo" writes
        /// "castillostat.sav"; its text comes from the matching DataConcreta entry.
        /// </summary>
        public string FastStateSave(string info)
        {
            guardadoRapido = info;
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    if (Deposito.FileExists(info + "stat.sav"))
                        Deposito.DeleteFile(info + "stat.sav");

                    Stream Cartucho = Deposito.CreateFile(info + "stat.sav");
                    XmlSerializer Seria = new XmlSerializer(typeof(String));
                    // A missing key or a null DataConcreta throws here, which ends as
                    // "failedsaving" and also forgets the device.
                    string datosdemierda = DataConcreta[info].aTexto(this);
                    Seria.Serialize(Cartucho, datosdemierda);

                    Cartucho.Close();
                    Deposito.Dispose();
                    return datosdemierda;
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedsaving";
                }
            }
            else
                return "failedatdisk";
        }

        /// <summary>
        /// Same as the previous overload, but datoEspecial is passed on to aTexto as well.
        /// </summary>
        public string FastStateSave(string info, string datoEspecial)
        {
            guardadoRapido = info;
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    if (Deposito.FileExists(info + "stat.sav"))
                        Deposito.DeleteFile(info + "stat.sav");

                    Stream Cartucho = Deposito.CreateFile(info + "stat.sav");
                    XmlSerializer Seria = new XmlSerializer(typeof(String));
                    string datosdemierda = DataConcreta[info].aTexto(this, datoEspecial);
                    Seria.Serialize(Cartucho, datosdemierda);

                    Cartucho.Close();
                    Deposito.Dispose();
                    return datosdemierda;
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedsaving";
                }
            }
            else
                return "failedatdisk";
        }

        /// <summary>
        /// Only reports whether the state file for info exists; it checks neither a null nor a
        /// disconnected device, so either case throws and is reported as "fallo al cargar" with the
        /// device reset.
        /// </summary>
        public string cmpLoad(string info)
        {
            try
            {
                result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                result.AsyncWaitHandle.WaitOne();

                StorageContainer Deposito = container.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();
                string devolver = "nohayarchivo";
                if (Deposito.FileExists(info + "stat.sav"))
                {
                    devolver = "hayarchivo";
                }
                Deposito.Dispose();
                return devolver;
            }
            catch (Exception Ex)
            {
                container = null;
                result = null;
                preparaCargar = false;
                preparadoparaCargar = false;
                return "fallo al cargar";
            }
        }
        /// <summary>
        /// Metodo de cargado rapido, el cual sirve para cargar rapidamente una partida.
        /// </summary>
        public string FastStateLoad(String info)
        {
            // The file holds three parts separated by '|': variables as name=int pairs joined by
            // ';', switch names joined by ';', and a closing text; "none" in either of the first
            // two parts skips it.
            if (container != null && container.IsConnected)
            {
                try
                {
                    result = container.BeginOpenContainer(datos.nombreDelJuego, null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    if (Deposito.FileExists(info + "stat.sav"))
                    {
                        Stream Cartucho = Deposito.OpenFile(info + "stat.sav", FileMode.Open);
                        XmlSerializer Seria = new XmlSerializer(typeof(string));
                        string dato = ((string)Seria.Deserialize(Cartucho));

                        Cartucho.Close();

                        string encargado = dato;
                        string[] informacion = encargado.Split('|');

                        // For "oro=50;vida=3|puerta1|Hola", oro becomes 50, vida becomes 3, the
                        // switch puerta1 is set to true, and the return value ends with "Hola".
                        if (informacion[0] != "none")
                        {
                            string[] valores = informacion[0].Split(';');
                            foreach (String vars in valores)
                            {
                                String[] variable = vars.Split('=');
                                // A pair without '=' or with a non-numeric value throws; variables
                                // assigned before it stay changed and the method returns
                                // "failedloading".
                                datos.asignarVariable(variable[0], int.Parse(variable[1]));
                            }
                        }
                        if (informacion[1] != "none")
                        {
                            string[] valores = informacion[1].Split(';');
                            foreach (String vars in valores)
                            {
                                datos.asignarInterruptor(vars, true);
                            }
                        }
#region Dialgogo que suena al cargar la info
                        // The entry's stored response, unless it is "none", comes before the
                        // file's text; a file with fewer than three parts throws at
                        // informacion[2].
                        StringBuilder constructor = new StringBuilder();
                        if (DataConcreta != null)
                            if (!DataConcreta[info].devolverRespuesta().Equals("none"))
                                constructor.Append(DataConcreta[info].devolverRespuesta());
                        constructor.Append(informacion[2]);
#endregion


                        Deposito.Dispose();
                        return constructor.ToString();
                    }
                    Deposito.Dispose();
                    return "nohayarchivo";
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedloading";
                }
            }
            else
                return "failedatdisk";
        }

        /// <summary>
        /// reinicia los datos importantes pero conserva lo demás.
        /// </summary>
        /// <param name="Content"></param>
        public void reiniciar(ContentManager Content)
        {
            // A fresh CentralDatos replaces the game data, and both volumes start at 1 until the
            // next Update reloads the saved options over them, since opcionescargadas is cleared;
            // the device, achievements and key bindings are kept.
            datos = new CentralDatos(Content);
            datos.asignarVariable("bgmvolumen", 1);
            datos.asignarVariable("volumensonidofx", 1);
            opcionescargadas = false;
            interdata = "none";
            tempForLoad = null;
        }

        public void modificarHeroe(Heroe heroe)
        {
            datos.guardarCambiosHeroe(heroe);
        }
        #region Añadido Para la busqueda de Logros
        /// <summary>
        /// Achievement progress goes to a separate container, named after the game plus
        /// "StorageDemo", in logros.slog using the text format of parseabool.
        /// </summary>
        private string grabarLogros()
        {
            if (container != null && container.IsConnected)
            {
                try
                {
                    // The local result is used on the success path, so the shared field is not
                    // touched there; the catch block sets the field to null.
                    IAsyncResult result;
                    result = container.BeginOpenContainer(datos.nombreDelJuego + "StorageDemo", null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    string fileName = "logros.slog";
                    if (Deposito.FileExists(fileName))
                        Deposito.DeleteFile(fileName);

                    Stream convertidor = Deposito.OpenFile(fileName, FileMode.Create);

                    XmlSerializer serializer = new XmlSerializer(typeof(String));
                    String sob = parseabool(Logros);
                    serializer.Serialize(convertidor, sob);

                    convertidor.Close();
                    Deposito.Dispose();
                    return "SUCCES";
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return "failedloading";
                }
            }
            else
                return "failedloading";

        }

        /// <summary>
        /// Returns the parsed progress, or null when there is no device, no file or a read error.
        /// </summary>
        private bool[][] cargarLogros()
        {
            if (container != null && container.IsConnected)
            { 
                try
                {
                    IAsyncResult result;
                    result = container.BeginOpenContainer(this.datos.nombreDelJuego + "StorageDemo", null, null);

                    result.AsyncWaitHandle.WaitOne();

                    StorageContainer Deposito = container.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    String fileName = "logros.slog";
                    String datos = null;
                    // With no file, datos stays null and parsealogros returns null. The container
                    // is disposed in both cases.
                    if (Deposito.FileExists("logros.slog"))
                    {
                        Stream convertidor = Deposito.OpenFile("logros.slog", FileMode.Open);
                        XmlSerializer serializador = new XmlSerializer(typeof(String));

                        datos = (string)serializador.Deserialize(convertidor);
                        convertidor.Close();
                       
                        Deposito.Dispose();
                    }
                    else
                        Deposito.Dispose();
                    return parsealogros(datos);
                }
                catch (Exception Ex)
                {
                    container = null;
                    result = null;
                    preparaCargar = false;
                    preparadoparaCargar = false;
                    return null;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// This runs on a thread-pool thread. It receives the condition that actLogInt queued as
        /// its state argument.
        /// </summary>
        private void actualizarLogros(Object stateInfo)
        {
            // Only the first achievement that has this condition unmet is updated: one call marks
            // at most one condition.
            String ingresar = (String)stateInfo;
            int contador = 0;
            // The lock covers the whole loop, including the write to storage in grabarLogros, so
            // queued calls run one at a time.
            lock (cerrojoLogros)
            foreach (Logro logST in Logros)
            {
                for (int i = 0; i < logST.condiciones.Length; i++)
                {
                    if (logST.condiciones[i].Equals(ingresar))
                        if (!logST.cumplidas[i]) // Forma apropiada para no repetir la inserción.
                        {
                            // With cumplidas [true,false] and the second condition matching, this
                            // gives [true,true] and poseido becomes true.
                            logST.cumplidas[i] = true;
                            bool final = true;

                            foreach (bool val in logST.cumplidas)
                                if (!val)
                                    final = false;

                            // contador follows the loop position, so it indexes the same
                            // achievement as logST.
                            Logros[contador].poseido = final;
                            grabarLogros();
                            return;
                        }
                }
                // Only achievements with no matching unmet condition get this far.
                contador++;
            }
        }

        /// <summary>
        /// actualiza el almacenado de logros para ajustarlos y guardar los recuerdos del jugador respecto a ellos.
        /// </summary>
        /// <param name="interruptor">la condición que cumple a la hora de realizar una accion</param>
        public void actLogInt(String interruptor)
        {
            // Returns at once; the work happens later on a pool thread, and nothing is queued when
            // no achievements were loaded.
            if (Logros != null)
            {
                tempForLoad = interruptor;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(actualizarLogros), interruptor);
            }

        }

        /// <summary>
        /// Collects each achievement's asignado flag in list order; Logros must not be null.
        /// </summary>
        public bool[] LogrosRealizados()
        {
            List<Boolean> final = new List<bool>();
            foreach (Logro log in Logros)
            {
                final.Add(log.asignado);
            }
            return final.ToArray();
        }

        /// <summary>
        /// '|' separates achievements and '#' separates their conditions; only "si" counts as true,
        /// so "si#no|si" gives [[true,false],[true]] and an empty string gives one row holding one
        /// false.
        /// </summary>
        public bool[][] parsealogros(String algo)
        {
            if (algo == null)
                return null;
            string[] logt = algo.Split('|');
            bool[][] logros = new bool[logt.Length][];
            for (int i = 0; i < logros.Length; i++)
            {
                string[] log = logt[i].Split('#');
                bool[] logs = new bool[log.Length];
                for (int j = 0; j < logs.Length; j++)
                    logs[j] = log[j].Equals("si");
                logros[i] = logs;
            }
            return logros;
        }

        /// <summary>
        /// The reverse of parsealogros: [[true,false],[true]] becomes "si#no|si", and an empty
        /// array gives an empty string.
        /// </summary>
        public String parseabool(Logro[] logros)
        {
            if (logros == null)
                return null;
            StringBuilder constructor = new StringBuilder();
            for (int i = 0; i < logros.Length; i++)
            {
                for (int j = 0; j < logros[i].cumplidas.Length; j++)
                {
                    String aAnadir = "no";
                    if (logros[i].cumplidas[j])
                        aAnadir = "si";
                    constructor.Append(aAnadir);
                    if (j < logros[i].cumplidas.Length - 1)
                        constructor.Append('#');
                }
                if (i < logros.Length - 1)
                    constructor.Append('|');
            }
            return constructor.ToString();
        }
        #endregion

        /// <summary>
        /// Afterwards DataConcreta is never null, only empty when the asset is missing, unlike in
        /// the constructors; the device and selector flags are also cleared so Update offers the
        /// selector again.
        /// </summary>
        public void reiniciarAlmacenaje(ContentManager Content)
        {
            DataConcreta = new Dictionary<string, ListaDatosRapidos>();
            if (File.Exists(Content.RootDirectory + "/datos/registroAlmacenes.xnb"))
            {
                DataConcreta = new Dictionary<string, ListaDatosRapidos>();
                string[][] DataSet = Content.Load<string[][]>("datos/registroAlmacenes");
                foreach (string[] dato in DataSet)
                {
                    DataConcreta.Add(dato[0], new ListaDatosRapidos(dato[1], dato[2], dato[3], dato[4]));
                }
            }
            // This forgets the device and clears the selector flags so it is offered again.
            result = null;
            container = null;
            preparaCargar = false;
            preparadoparaCargar = false;
        }

        /// <summary>
        /// Names are matched without regard to case, so "Up&amp;Down&amp;m" gives Up, Down and M;
        /// an unknown name makes Enum.Parse throw to the caller.
        /// </summary>
        private Keys[] convertirTeclas(string info)
        {
            List<Keys> ki = new List<Keys>();
            string[] informacion;
            informacion = info.Split('&');
            foreach (String cosas in informacion)
                ki.Add((Keys)Enum.Parse(typeof(Keys), cosas, true));
            return ki.ToArray();
        }
        #endregion
    }
}
