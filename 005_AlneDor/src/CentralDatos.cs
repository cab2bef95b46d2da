/*
 * Holds the game's run-time state and persists it: named integer variables, on/off switches,
 * millisecond counters, item inventories, and the active party and reserve heroes. The constructor
 * fills this state from content-pipeline tables, including registro, counter names, starting
 * sheets and the item list. The getters and setters then change it during play.
 * actualizarContadores advances running counters on each call and fires timed event scripts
 * through ejecutaTodo. Save flattens everything into a SaveData and writes it as XML to a storage
 * container, and Load reads that file back and merges it in through CargarlosDatos. Inventories
 * are int arrays indexed by each item's position in listadoItems, so item order must stay stable
 * between sessions.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;
using System.Text;

namespace AlneDor
{
    public class CentralDatos
    {
        public Dictionary<string, int> numerosRapidos = new Dictionary<string, int>();
        public Dictionary<string, string> datosRapidos = new Dictionary<string, string>();
        public string dataRapida = "none";
        public int estanCantando;
        public string cancionActiva = "stop";
        /// <summary>
        /// Rows read as [counter name, threshold in ms, effect script]. The field stays null when
        /// the asset file is absent, and counters then run without firing anything.
        /// </summary>
        private string[][] tiempoEventos;
        public bool puedepausarse;
        string idioma = "esp";
        public string[] canciones = null;
        /// <summary>
        /// Row 0, column 0 gives the game's name. The whole table is handed to every Heroe created
        /// here.
        /// </summary>
        string[][] registro;
        /// <summary>
        /// Item ids in load order. An item's position here is its slot in every inventory array.
        /// </summary>
        private string[] listadoItems;
        public string nombreDelJuego;
        string datosDelMenu = "none";
        /// <summary>
        /// Elapsed milliseconds per counter, matched by position to the Contadores names. A value
        /// of -1 means stopped.
        /// </summary>
        private double[] contadores;
        private Dictionary<string, bool> Interruptores;
        private Dictionary<string, int> Variables;
        /// <summary>
        /// Counter names built by cargaNombres. Each one is prefixed with a path segment of its
        /// source file, so lookups must use that combined form.
        /// </summary>
        private string[] Contadores;
        /// <summary>
        /// Uno and Dos are only carried through Save and CargarlosDatos.
        /// </summary>
        private string[] Uno;
        private string[] Dos;
        private string peronajeActivo;
        public string DatosDelMenu
        {
            get { return datosDelMenu; }
        }
        public string PersonajeActivo
        {
            get { return peronajeActivo; }
        }
        /// <summary>
        /// Starting stat sheets keyed by hero name. Every Heroe constructor call indexes this, so
        /// an unknown name throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, Ficha> iniciales = new Dictionary<string, Ficha>();
        Dictionary<string, int[]> inventarios = new Dictionary<string, int[]>();
        /// <summary>
        /// grupo is the active party, capped at four by añadirPersonajeGrupo. disponibles is the
        /// reserve roster, which also receives every hero added to the party that way.
        /// </summary>
        List<Heroe> grupo = new List<Heroe>();
        List<Heroe> disponibles= new List<Heroe>();
        
          //Carga técnica
        public CentralDatos(ContentManager Content)
        {
            // The .xnb file is checked on disk first because Content.Load throws for a missing
            // asset.
            if (File.Exists(Content.RootDirectory + "/datos/eventos/controlcontadores.xnb"))tiempoEventos = Content.Load<string[][]>("datos/eventos/controlcontadores");
            puedepausarse = true;
            // Unguarded: registro must exist, or construction fails.
            registro = Content.Load<string[][]>("datos/fichas/registro");
            nombreDelJuego = registro[0][0];
            Interruptores = new Dictionary<string, bool>();
            grupo = new List<Heroe>();
            Variables = new Dictionary<string, int>();
            // hora and dia are seeded so that ajustarfecha and devolverHorayDia can index them
            // without key checks.
            Variables.Add("hora", 0);
            Variables.Add("dia", 0);
            // Null when the folder datos/contadores does not exist. In that case contadores stays
            // null and actualizarContadores does nothing.
            Contadores = cargaNombres(Content, "contadores");
            if (Contadores != null)
            {
                contadores = new double[Contadores.Length];
                for (int x = 0; x < contadores.Length; x++)
                {
                    // Every counter starts stopped. actualizarContadores only advances values
                    // above -1, so asignarContador with 0 starts one.
                    contadores[x] = -1;
                }
            }
            // Each row's column 0 is the hero name. A repeated name makes Add throw
            // ArgumentException.
            if (File.Exists(Content.RootDirectory + "/datos/fichas/grupoinical.xnb"))
            {
                string[][] fichas = Content.Load<string[][]>("datos/fichas/grupoinical");
                foreach (string[] datosF in fichas)
                {
                    iniciales.Add(datosF[0], new Ficha(datosF));
                }
            }
            // Only the first column of each item row is kept, as the item id.
            string[][] listado = cargardirectorio(Content, "items");
            if (listado != null)
            {
                List<string> LI = new List<string>();
                foreach (string[] items in listado)
                {
                    LI.Add(items[0]);
                }
                listadoItems = LI.ToArray();
            }
        }

        //construccion de datos

        public static string[] converse(string[][] alpha)
        {
            // Flattens a jagged array row by row: it sums the row lengths to size the result, then
            // copies entries with their leading commas stripped. For example, {{"a",",b"},{"c"}}
            // becomes {"a","b","c"}.
            int count=0;
            for(int x=0;x<alpha.Length;x++){
                count += alpha[x].Length;
            }
            string[] beta = new string[count];
            int beta2 = 0;
            for (int x = 0; x < alpha.Length; x++)
            {
                for (int ns = 0; ns < alpha[x].Length; ns++)
                {
                    beta[beta2] = alpha[x][ns].TrimStart(',');
                    beta2++;
                }
            }
            return beta;
        }

        /// <summary>
        /// Loads every asset in datos/&lt;carpeta&gt;. Each file path is split on both separators,
        /// its first segment is dropped as the content root, and the rest is rejoined with
        /// backslashes. The text before the first '.' becomes the asset name, so
        /// "Content/datos/contadores/reloj.xnb" loads "datos\contadores\reloj". Each flattened
        /// entry gets the fourth segment of the rebuilt path plus a comma in front.
        /// </summary>
        private string[] cargaNombres(ContentManager Content, string carpeta)
        {
            if (Directory.Exists(Content.RootDirectory + "/datos/" + carpeta))
            {
                string[] DD = Directory.GetFiles(Content.RootDirectory + "/datos/" + carpeta);
                string[][] NMN = new string[DD.Length][];
                for (int x = 0; x < NMN.Length; x++)
                {
                    string[] SP = DD[x].Split(new char[] { '\\', '/' });
                    StringBuilder SNP = new StringBuilder();
                    for(int s=1;s<SP.Length;s++){
                        SNP.Append(SP[s]+"\\");
                    }
                    string[] SC = SNP.ToString().Split('.');
                    string[] SF = converse(Content.Load<string[][]>(SC[0]));
                    string[] SZ = SNP.ToString().Split('\\');
                    string Instanciationarus = SZ[3];
                    for(int v=0;v<SF.Length;v++){
                        SF[v] = Instanciationarus+","+SF[v];
                    }
                    NMN[x] = SF;
                }
                return converse(NMN);
            }
            return null;
        }

        //metodos publicos

        public bool obtenerInterruptor(string valor)
        {
            // A missing switch reads as false and is not created.
            if (Interruptores.ContainsKey(valor)) return Interruptores[valor];
            return false;
        }

        public int obtenerVariable(string valor)
        {
            // A missing variable reads as 0 and is not created.
            if (Variables.ContainsKey(valor)) return Variables[valor];
            return 0;
        }

        public double obtenerContador(string valor)
        {
            // Linear search over the parallel arrays. An unknown name returns -1, which is the
            // same value as a stopped counter.
            for (int x = 0; x < Contadores.Length; x++)
            {
                if (Contadores[x].Equals(valor)) return contadores[x];
                    
            }
            return -1;
        }

        public void asignarVariable(string valor, int result)
        {

            if (Variables.ContainsKey(valor)) Variables[valor] = result;
            else Variables.Add(valor, result);

        }

        public void aumentarVariable(string valor, int result)
        {

            // An absent key is created holding the increment itself, the same as starting from 0.
            if (Variables.ContainsKey(valor)) Variables[valor]+= result;

            
            else Variables.Add(valor, result);
        }

        public void decrecerVariable(string valor, int result)
        {
            if (Variables.ContainsKey(valor)) Variables[valor] -= result;
            else Variables.Add(valor, result);
        }

        public void asignarInterruptor(string valor, bool result)
        {
            if (Interruptores.ContainsKey(valor)) Interruptores[valor] = result;
            else Interruptores.Add(valor, result);
        }

        public void asignarContador(string valor, double result)
        {
            // An unknown name is silently ignored, so counters can't be created at run time; only
            // names loaded by the constructor exist.
            for (int x = 0; x < Contadores.Length; x++)
            {
                if (Contadores[x].Equals(valor))
                {
                    contadores[x] = result;
                    return;
                }
            }
        }

        //depuradores

        public string[] showVariables()
        {
            return Variables.Keys.ToArray();
        }

        public void showInterruptores(SpriteBatch Pantalla, SpriteFont fuente)
        {
            // Keys and Values of one unchanged Dictionary enumerate in matching order, so uno[x]
            // pairs with dos[x]. Each line is drawn 20 px lower, so the third switch lands at y =
            // 60.
            string[] uno = Interruptores.Keys.ToArray();
            bool[] dos = Interruptores.Values.ToArray();
            for (int x = 0; x < dos.Length; x++)
            {
                string quien="";
                if (dos[x]) quien = "si";
                else quien="no";
                Pantalla.DrawString(fuente, uno[x] + " " + quien, new Vector2(20, 20+20*x), Color.Red);
            }
        }

        //control del tiempo

        public string actualizarContadores(GameTime time, DataBase data)
        {
            // Only the result of the last event fired in this call is returned; earlier ones still
            // run. Nothing here resets a counter, so an event past its threshold fires again on
            // each later call until the counter is changed elsewhere.
            string result="none";
            if (contadores != null)
            {
                for (int x = 0; x < contadores.Length; x++)
                {
                    if (contadores[x] > -1)
                    {
                        // ElapsedGameTime adds about 16.7 ms per frame at 60 fps. A threshold of
                        // 5000 is therefore passed about 300 frames after starting from 0.
                        contadores[x] += time.ElapsedGameTime.TotalMilliseconds;
                        if (tiempoEventos != null)
                        {
                            for (int y = 0; y < tiempoEventos.Length; y++)
                                if (Contadores[x].Equals(tiempoEventos[y][0]))
                                {
                                    // The threshold is parsed on every check and compared strictly
                                    // (greater than). A non-numeric threshold throws
                                    // FormatException.
                                    if (contadores[x] > int.Parse(tiempoEventos[y][1])) result = ejecutaTodo(tiempoEventos[y][2], data);
                                }
                        }
                    }
                 }
            }
            return result;
        }

        //control de inventario

        public int obtenerItemInventario(string inventario, string item)
        {
            return 0;
        }

       /// <summary>
       /// Loads every file in &lt;root&gt;/&lt;directorio&gt; and concatenates all their rows.
       /// Returns null only when the folder is missing.
       /// </summary>
       public static string[][] cargardirectorio(ContentManager content, string directorio)
       {
           if (!Directory.Exists(content.RootDirectory + "/" + directorio)) return null;
           string[] files = Directory.GetFiles(content.RootDirectory + "/" + directorio);
           if (files == null) return null;
           List<string[]> result = new List<string[]>();
           for (int index = 0; index < files.Length; index++)
          {
               // The asset name is made by removing the root prefix and the four-character ".xnb"
               // extension, so "Content/items/armas.xnb" becomes "items/armas". This assumes
               // GetFiles returns paths starting with root + "/".
               string cosas = files[index].Remove(0, (content.RootDirectory + "/").Length);
               cosas = cosas.Remove(cosas.Length - 4, 4);
               string[][] datos = content.Load<string[][]>(cosas);
               foreach (string[] mineral in datos) result.Add(mineral);
          }
             return result.ToArray();
       }

       /// <summary>
       /// Uses the relative path "Content/datos/" whatever the content root is. Asset names are
       /// built as in cargaNombres, and the result is the first column of every row of every file,
       /// flattened.
       /// </summary>
       public string[] obtenerDatosDirectorio(string Data, ContentManager content)
       {
           if (!Directory.Exists("Content/datos/" + Data)) return null;
           string[] NC = Directory.GetFiles("Content/datos/" + Data);
           string[][] D = new string[NC.Length][];
           for (int x = 0; x < NC.Length; x++)
           {
               string[] S = NC[x].Split(new char[] { '\\', '/' });
               StringBuilder SNP = new StringBuilder();
               for (int s = 1; s < S.Length; s++)
               {
                   SNP.Append(S[s] + "\\");
               }
               string[] SC = SNP.ToString().Split('.');
               D[x] = cogerPrimeros(content.Load<string[][]>(SC[0]));
           }
           return converse(D);
       }

       private string[] cogerPrimeros(string[][] datos)
       {
           string[] result = new string[datos.Length];
           // An empty row throws IndexOutOfRangeException.
           for (int x = 0; x < datos.Length; x++) result[x] = datos[x][0];
           return result;
       }
        //control de guardado 

       public string Save(StorageContainer container, string idioma)
       {
           // The idioma parameter hides the field of the same name. "esp" selects Spanish
           // messages, and anything else selects English.
           string saveFile="datos.sav";
           if (container != null)
           {
               try
               {
                   // The old file is deleted before a new one is created, so a failed write leaves
                   // no earlier save behind.
                   container.DeleteFile(saveFile);
                   Stream stream = container.OpenFile(saveFile, FileMode.Create);
                   XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                   // SaveData takes the inventory arrays, contadores, Uno and Dos by reference;
                   // they are serialized immediately.
                   serializer.Serialize(stream, new SaveData(inventarios, Variables, contadores, Interruptores, Uno, Dos, datosDelMenu, grupo, disponibles));
                   stream.Close();
                   // The container is disposed only on success. Load refuses a disposed container,
                   // so a fresh one must be opened for each operation.
                   container.Dispose();
                   if (idioma.Equals("esp")) return "exito al guardar";
                   return "save sucesfully";
               }
               catch (Exception)
               {
                   if (idioma.Equals("esp")) return "fallo al guardar";
                   return "save failed";
               }
           }
           else
           {
               if (idioma.Equals("esp")) return "imposible de guardar";
               else return "unable to save";
           }
       }

       /// <summary>
       /// Loaded variables and switches overwrite existing keys, such as "hora" and "dia", which the
       /// constructor always creates, and "demo", which the game sets every frame. Inventories are
       /// added with Add, and a name that already exists throws.
       /// </summary>
       public void CargarlosDatos(SaveData data)
       {
           // The name and value arrays run in parallel, and index x pairs them.
           for (int x = 0; x < data.variables.Length; x++) Variables[data.Variables[x]] = data.variables[x];
           // Replaced wholesale, so the saved array must line up by position with the Contadores
           // names loaded at start-up.
           contadores = data.contadores;
           for (int x = 0; x < data.interruptores.Length; x++) Interruptores[data.Interruptores[x]] = data.interruptores[x];
           Uno = data.uno;
           Dos = data.dos;
           // Heroes are appended with no duplicate check. Loading into a session that already has
           // heroes therefore doubles them.
           if (data.grupoCompleto != null)
           {
               for (int x = 0; x < data.grupoCompleto.Length; x++)
               {
                   disponibles.Add(data.grupoCompleto[x]);
               }
           }
           if (data.nombreInventarios != null)
           {
               for (int x = 0; x < data.nombreInventarios.Length; x++) inventarios.Add(data.nombreInventarios[x], data.inventarios[x]);
           }
           if (data.grupusculo != null)
           {
               for(int x=0;x<data.grupusculo.Length;x++){
                   grupo.Add(data.grupusculo[x]);
               }
           }
           datosDelMenu = data.DataMenu;
       }

       public string Load(StorageContainer container, string idioma)
       {
           if (!container.IsDisposed)
           {
               const string saveFilename = "datos.sav";
               // The file is opened before the try, so a missing save file surfaces as an
               // exception from this method rather than as the failure message.
               System.IO.Stream stream = container.OpenFile(saveFilename, FileMode.Open);
               XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
               try
               {
                   // A failure part-way through CargarlosDatos leaves whatever was already merged
                   // in place.
                   CargarlosDatos((SaveData)serializer.Deserialize(stream));
                   stream.Close();
                   container.Dispose();
                   if (idioma.Equals("esp")) return "exito al cargar";
                   return "Load sucesfully";
               }
               catch { 
               if (idioma.Equals("esp")) return "Fallo al cargar"; 
               return "Load Failed"; }
           }
           else
           {
               if (idioma.Equals("esp")) return "imposible de cargar";
               else return "unable to load";
           }
       }

       public void asignarPersonajeActivo(string nombre)
       {
           peronajeActivo = nombre;
       }

       public void ajustarfecha()
       {
           // The comparison is strict, so hora 24 stays valid and 25 wraps to 0 with dia + 1. Only
           // one day is added however far over it is: hora 50 also becomes 0 with dia + 1.
           if (Variables["hora"] > 24)
           {
               Variables["hora"] = 0;
               Variables["dia"]++;
           }
       }

       public Vector2 devolverHorayDia()
       {
           // X holds the hour and Y holds the day, both as floats.
           return new Vector2(Variables["hora"], Variables["dia"]);
       }

       public void asignarDatosMenu(string dato)
       {
           datosDelMenu = dato;
       }


       public bool poseePersonaje(string name)
       {
           // Checks only the active party, not the reserve.
           for (int x = 0; x < grupo.Count; x++) if (grupo[x].nombre.Equals(name)) return true;
           return false;
       }

       /// <summary>
       /// Adds a fresh hero from iniciales unless the name is already in the reserve.
       /// </summary>
       public void añadirPersonajeReserva(string nombre)
       {
           bool seencuenta = false;
           for (int x = 0; x < disponibles.Count; x++)
           {
               if (disponibles[x].nombre.Equals(nombre)) seencuenta = true;
           }
           if (!seencuenta)
           {
               disponibles.Add(new Heroe(nombre, iniciales, registro));
           }
       }

       /// <summary>
       /// If the party is under four, the hero joins it. If it is full and prioridad is true, the
       /// last member is replaced, so [A,B,C,D] plus E gives [A,B,C,E]. Otherwise the hero is not
       /// added to the party. The reserve always ends up holding the name, but as a separate Heroe
       /// instance from the party's.
       /// </summary>
       public void añadirPersonajeGrupo(string nombre, bool prioridad)
       {
           bool seencuenta = false;
           for (int x = 0; x < grupo.Count; x++)
           {
               if (grupo[x].nombre.Equals(nombre)) seencuenta = true;
           }
           if (!seencuenta)
           {
               if (grupo.Count < 4) grupo.Add(new Heroe(nombre, iniciales, registro));
               else if (grupo.Count == 4 && prioridad)
               {
                   grupo.RemoveAt(grupo.Count - 1);
                   grupo.Add(new Heroe(nombre, iniciales, registro));
               }
           }
           bool segunda = false;
           for (int x = 0; x < disponibles.Count; x++)
           {
               if (disponibles[x].nombre.Equals(nombre)) segunda = true;
           }
           if (!segunda) disponibles.Add(new Heroe(nombre, iniciales, registro));
       }

       public void restarPersonajeReserva(string nombre)
       {
           // Removes the name from the reserve and from the party alike.
           for (int x = 0; x < disponibles.Count; x++) if (disponibles[x].nombre.Equals(nombre)) disponibles.Remove(disponibles[x]);
           for (int x = 0; x < grupo.Count; x++) if (grupo[x].nombre.Equals(nombre)) grupo.Remove(grupo[x]);
       }

       public void restarPersonajeGrupo(string nombre)
       {
           for (int x = 0; x < grupo.Count; x++) if (grupo[x].nombre.Equals(nombre)) grupo.Remove(grupo[x]);
       }

       public Heroe[] reservas()
       {
           // Copies the list, but the Heroe objects are shared, so changes to returned heroes
           // change the stored ones.
           return disponibles.ToArray();
       }

       public Heroe[] GrupoActivo()
       {
           return grupo.ToArray();
       }

       public void AñadirInventario(string inventario)
       {
           // The count array is sized to the item list. Adding a name that already exists throws
           // ArgumentException.
           inventarios.Add(inventario,new int[listadoItems.Length]);
       }

       public int cantidadItem(string inventario, string item)
       {
           int index=0;
           // An unknown item leaves index 0, so it reads the first item's count. If an id repeats,
           // the last match wins.
           for (int x = 0; x < listadoItems.Length; x++) if(listadoItems[x].Equals(item)) index = x;
           return inventarios[inventario][index];
       }

       /// <summary>
       /// comandos is [inventory, item, operator, amount]. The amount is a literal or a variable
       /// name, and a missing variable counts as 0. For example, ["bolsa","pocion","+","3"] turns a
       /// count of 2 into 5. Both '-' and the en dash subtract, and ':' divides with integer
       /// division, so an amount of 0 throws DivideByZeroException. An unknown operator stores -3.
       /// </summary>
       public void modificarInventario(string[] comandos)
       {
           int index=0;
           for (int x = 0; x < listadoItems.Length; x++) if (listadoItems[x].Equals(comandos[1])) index = x;
           int amount;
           if(!int.TryParse(comandos[3], out amount))amount= obtenerVariable(comandos[3]);
           int resultado=-3;
           switch (comandos[2])
           {
               case "+": resultado = inventarios[comandos[0]][index] + amount;
                   break;
               case "-": resultado = inventarios[comandos[0]][index] - amount;
                   break;
               case "–": resultado = inventarios[comandos[0]][index] - amount;
                   break;
               case ":": resultado = inventarios[comandos[0]][index] / amount;
                   break;
               case "*": resultado = inventarios[comandos[0]][index] * amount;
                   break;
               case "=": resultado = amount;
                   break;
           }
           inventarios[comandos[0]][index] = resultado;
       }

       public void guardarCambiosHeroe(Heroe heroe)
       {
           // The given object replaces same-named entries in both lists, after which the party and
           // the reserve share that one Heroe.
           for (int x = 0; x < disponibles.Count; x++) if (disponibles[x].nombre.Equals(heroe.nombre)) disponibles[x] = heroe;
           for (int x = 0; x < grupo.Count; x++) if (grupo[x].nombre.Equals(heroe.nombre)) grupo[x] =heroe;
       }

       public void EjecutarComandoFicha(string[] comandos, DataBase data)
       {
           for (int x = 0; x < grupo.Count; x++)
           {
               // comandos[0] is a hero name, or "cualquiera" to match every party member. Only the
               // party is affected, not the reserve.
               if (grupo[x].nombre.Equals(comandos[0]) || comandos[0].Equals("cualquiera"))
               {
                   // "dibujo" sets the sprite name from comandos[2]. Every other command goes to
                   // the hero's Ficha with the full array.
                   if (comandos[1].Equals("dibujo")) grupo[x].dibujo = comandos[2];
                   else grupo[x].estadisticas.ejecutaComandos(comandos, data);
               }
           }

       }

       public bool realizarComprobacionFicha(string[] comandos, DataBase data)
       {
           for (int x = 0; x < grupo.Count; x++)
           {
               // The loop returns on the first match, so "cualquiera" tests only the first party
               // member. An empty party or no match yields false.
               if (grupo[x].nombre.Equals(comandos[0]) || comandos[0].Equals("cualquiera"))
               {
                   if (comandos[1].Equals("atributo") || comandos[1].Equals("habilidad"))
                   {
                       int Comprobar = grupo[x].estadisticas.ejecutaComprobacionNumerica(string.Join(" ", comandos), data);
                       int numerillo;
                       // comandos[3] is the operator and comandos[4] is a number or a variable
                       // name. The variable is read through data.datos, not through this instance.
                       if (!int.TryParse(comandos[4], out numerillo)) numerillo = data.datos.obtenerVariable(comandos[4]);
                       switch (comandos[3])
                       {
                           case "<": return Comprobar < numerillo;
                           case ">": return Comprobar > numerillo;
                           case "=": return Comprobar == numerillo;
                           case "!": return Comprobar != numerillo;
                           case "<=": return Comprobar <= numerillo;
                           case ">=": return Comprobar >= numerillo;
                           default: return false;
                       }

                   }
                   // For non-numeric checks, "si" in comandos[3] returns the check as is, and any
                   // other word negates it.
                   if (comandos[3].Equals("si"))
                       return grupo[x].estadisticas.ejecutaComprobacion(string.Join(" ", comandos), data);
                   return !grupo[x].estadisticas.ejecutaComprobacion(string.Join(" ", comandos), data);
               }
           }
           return false;
       }
       //generadores de eventos
       public static string ejecutaTodo(string efects, DataBase data)
       {
           // Runs the effects through Efecto and maps each one via ejecutaEvento. The first mapped
           // result with a known prefix ends processing. Leading '+', '@' and '!' marks are
           // stripped, so "dlc/intro" becomes "+dialogo/intro#" and is returned as
           // "dialogo/intro#". If nothing matches, the result is "none".
           string[] efectos = Efecto.realizarEfectos(Efecto.listarEfectos(efects), data);
           for (int i = 0; i < efectos.Length; i++)
           {
               string beta = ejecutaEvento(efectos[i]);
               if (beta.StartsWith("+")) return beta.TrimStart('+');
               if (beta.StartsWith("@")) return beta.TrimStart('@');
               if (beta.StartsWith("!")) return beta.TrimStart('!');
               if (beta.StartsWith("pcd")) return beta;
               if (beta.StartsWith("secpan")) return beta;
               if (beta.StartsWith("horda")) return beta;
               if (beta.Equals("salida")) return "salida";
               if (beta.Equals("menu")) return "menu/menu";
               if (beta.StartsWith("botica")) return beta;
               if (beta.StartsWith("amp")) return beta;
               if (beta.StartsWith("ama")) return beta;
            }
            return "none";
        }

        private static string ejecutaEvento(string evento)
        {
            // The "ext" and "dlc" cases need a second '/'-separated part, or cosas[1] throws
            // IndexOutOfRangeException.
            string[] cosas = evento.Split('/');
            switch (cosas[0])
            {
                case "men":
                    return "menu";
                case "none":
                    return "none";
                case "ext":
                    return "@Portopia/" + cosas[1];
                case "dlc":
                    return "+dialogo/" + cosas[1] + "#";
                case "!web":
                    return evento;
                case "pcd":
                    return evento;
                case "salida":
                    return "salida";
                default: return "none";
            }
        }

        public void comprobarLogros(ref List<string[]> logrosNecesarios, CentralDatos datos)
        {
        }

    }

    //control de guardado
    public class SaveData
    {
        /// <summary>
        /// Dictionaries are stored as parallel name/value arrays because XmlSerializer cannot
        /// serialize Dictionary.
        /// </summary>
        public string[] nombreInventarios;
        public int[][] inventarios;
        public int[][] cantidades;
        public bool[] interruptores;
        public string[] Interruptores;
        public int[] variables;
        public string[] Variables;
        public double[] contadores;
        public string[] uno;
        public string[] dos;
        public string[] Fichas;
        public string[] Equipo;
        public string DataMenu;
        public Heroe[] grupusculo;
        public Heroe[] grupoCompleto;

        /// <summary>
        /// XmlSerializer requires this public parameterless constructor; it leaves every field
        /// null.
        /// </summary>
        public SaveData()
        {
        }

        /// <summary>
        /// Flattens each dictionary in its enumeration order. Empty inventories and empty hero
        /// lists become null, which CargarlosDatos checks for. Variables and switches become
        /// zero-length arrays instead.
        /// </summary>
        public SaveData(Dictionary<string,int[]> inventorys, Dictionary<string,int> Vars, double[] Contadores, Dictionary<string,bool> Ints,string[] Uno, string[]Dos, string dataMenu, List<Heroe> personajesActivos, List<Heroe> reservas)
        {
            int X;
            if (inventorys.Count > 0)
            {
                X = 0;
                nombreInventarios = new string[inventorys.Count];
                inventarios = new int[inventorys.Count][];
                foreach (KeyValuePair<string, int[]> Valorillos in inventorys)
                {
                    nombreInventarios[X] = Valorillos.Key;
                    inventarios[X] = Valorillos.Value;
                    X++;
                }
            }
            else
            {
                nombreInventarios = null;
                inventarios = null;
            }
            variables = new int[Vars.Count];
            Variables = new string[Vars.Count];
            int B=0;
            foreach (KeyValuePair<string, int> Perloro in Vars)
            {
                variables[B] = Perloro.Value;
                Variables[B] = Perloro.Key;
                B++;
            }
            interruptores = new bool[Ints.Count];
            Interruptores = new string[Ints.Count];
            B = 0;
            foreach (KeyValuePair<string, bool> Perlasco in Ints)
            {
                interruptores[B] = Perlasco.Value;
                Interruptores[B] = Perlasco.Key;
                B++;
            }
            contadores = Contadores; 
            uno = Uno;
            dos = Dos;
            DataMenu = dataMenu;
            if (personajesActivos.Count > 0) grupusculo = personajesActivos.ToArray();
            else grupusculo = null;
            if (reservas.Count > 0) grupoCompleto = reservas.ToArray();
            else grupoCompleto = null;
        }
    }

    
}
