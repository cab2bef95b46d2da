/*
 * Runs a menu mode that holds several menu elements, shows one of them at a time, and turns the
 * command string each element returns into a switch of element, a data hand-off or a result for
 * the caller. The constructor builds only the first element named in the loaded menu register.
 * Each later update call builds one more element until all exist, and only then passes input to
 * the active element. Elements share a five-slot transfer array. The saved menu settings in
 * registroMenu are written back to the game data whenever they change.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using  Microsoft.Xna.Framework.Content;
using  Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using AlneDor;

namespace Modos.Menus
{
    public class Menu : IModo
    {
        /// <summary>
        /// Saved menu entries separated by '|'; each entry starts with an element name and carries
        /// its data after a '+', read by obtenerElemento and rewritten by ajustarCambios.
        /// </summary>
        string registroMenu;
        /// <summary>
        /// Value last written to the game data; update compares it with registroMenu so it writes
        /// back only after a change.
        /// </summary>
        string registroMenuPrevio;
        Texture2D mascara;
        /// <summary>
        /// Parallel to nombreelementos by index; slots past cargalenta stay null until the loading
        /// step in update fills them.
        /// </summary>
        IElementoMenu[] elemento;
        string[] nombreelementos;
        int activo;                   // empezará siempre en 0, siendo el menú principal
        int cursor;                   // Usaré el cursor del primer elemento del menú
        /// <summary>
        /// Index of the next element to build; starts at 1 because the constructor builds element
        /// 0, and is reset to 0 when loading ends.
        /// </summary>
        int cargalenta;               // Será poco eficiente cargar todo de golpe
        PlayerIndex Mando;            // Me interesa el mando por si dos pads uno para el menú y otro para el juego
        GamePadState previo;          // Contendrá el estado previo de los controles lo cual me permite cosas como que el dedo se retire para volver a entrar
        string languaje;

        public bool terminado
        {
          get
          {
              return true;
          }
                
        }

        /// <summary>
        /// Shared with every element through inicializar and update; "web/" fills slot 4 and "env/"
        /// writes any slot by index.
        /// </summary>
        private string[] trnasferenciaDeDatos = new string[5]; 

        ContentManager Content;       // Carga los gráficos que se usan en el menú
	    bool cargado; // Indica si el menú ha cargado totalmente

        /// <summary>
        /// Only row 0 is used; its entries name the menu elements in the order they are built.
        /// </summary>
        string[][] registroMenuTemp;

        public Menu(ContentManager content,string idioma,PlayerIndex mando, DataBase data)
        {
            cargalenta = 1;
            Content = content;

            // The mask is optional: it loads only when its compiled file exists, and dibujar skips
            // it while null.
            if(System.IO.File.Exists(content.RootDirectory+"/graficos/fx/mascaraEscritorio.xnb"))
                mascara = Content.Load<Texture2D>("graficos/fx/mascaraEscritorio");

            registroMenu = data.datos.DatosDelMenu;
            registroMenuPrevio = registroMenu;

            Mando = mando;
            languaje = idioma;

            registroMenuTemp = Content.Load<string[][]>(@"datos/registroMenu");

            previo = GamePad.GetState(mando); // Obtengo el estado del mando del jugador

            elemento = new IElementoMenu[registroMenuTemp[0].Length]; // Preparo el array de los elementos del menú
            nombreelementos = new string[elemento.Length];
            
            elemento[0] = crearMenu(registroMenuTemp[0][0], Content, data);   // Defino el Menú principal
            nombreelementos[0] = registroMenuTemp[0][0];

            // activo still holds its default of 0 here, so this initializes the main element.
            elemento[activo].inicializar(data, trnasferenciaDeDatos);

            
        }

        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            // Example with three names: the constructor built index 0, the next two calls build 1
            // and 2, then cargalenta is 3, which is more than 2, so loading ends; during loading
            // no input is read and "none" is returned.
            if (!cargado)
            {
                if (registroMenuTemp[0].Length == 1) {
                    cargado = true;
	                cargalenta = 0;
                }
                else
                {
	            elemento[cargalenta] = crearMenu(registroMenuTemp[0][cargalenta], Content, data);
	            nombreelementos[cargalenta] = registroMenuTemp[0][cargalenta];
                    cargalenta++;
                    if (cargalenta > registroMenuTemp[0].Length - 1) {
	                    cargado = true;
	                    cargalenta=0;
	                }
                }
            }
            else
            {
                if (registroMenuPrevio != registroMenu)
                {
                  data.datos.asignarDatosMenu(registroMenu);
                  registroMenuPrevio = registroMenu;
                }

                // The prefix checks below are separate ifs, not else-ifs, so "back/" rewrites
                // interaccion to "back" and it then reaches the switch.
                string interaccion = elemento[activo].update(time,data,trnasferenciaDeDatos); // Apuntamos la interacción que pueda haber

                // "web/page" stores only the second '/' segment in slot 4 and then opens the
                // "carlitos explorer" element.
                if (interaccion.StartsWith("web/"))
                {
                    trnasferenciaDeDatos[4] = interaccion.Split('/')[1];
                    cambiaElemento("carlitos explorer",data);
                }
                // cambiaElemento matches only the part before '+' of the second segment against
                // the element names.
                if (interaccion.StartsWith(@"chg/")) // Se pretende cambiar de elemento
                {
                   cambiaElemento(interaccion.Split('/')[1],data);                    
                }
                if (interaccion.StartsWith(@"mus/") || interaccion.StartsWith(@"dlc/"))
                {
                    return MetodosEstaticos.ejecutaTodo(interaccion, data);
                }
                // Example: "back/agenda+x" records "agenda+x" in registroMenu and is then handled
                // as a plain back.
                if (interaccion.StartsWith(@"back/"))
                {
                    
                    ajustarCambios(interaccion.Split('/')[1]);
                    interaccion = @"back";
                }
                // Example: "env/2/text" stores "text" in slot 2; a non-numeric or out-of-range
                // index throws.
                if (interaccion.StartsWith(@"env/"))
                {
                    string[] comando = interaccion.Split('/');
                    int posicion = int.Parse(comando[1]);
                    trnasferenciaDeDatos[posicion] = comando[2];
                    return(@"none");
                }

                // These commands are passed up unchanged for the caller to handle; "Dialogo"
                // matches in any letter case.
                if (interaccion.StartsWith(@"Portopia") || interaccion.StartsWith(@"Dialogo", StringComparison.OrdinalIgnoreCase))
                {
                    return interaccion;
                }  
                
                switch (interaccion)
                {
                    case @"salida":
                        return "salida";
                    case @"back":
                        // Back from the main element ends the program; from any other element it
                        // returns to element 0 and initializes it again.
                        if (activo == 0)   //  estoy en el menú principal, dejo el programa
                        {
                            return "salida";
                        }
                        else // en caso de ser un submenú vuelvo al principlal  
                        {
                            activo = 0;
                            elemento[activo].inicializar(data, trnasferenciaDeDatos);
                        }
                    break;

                }

               
            }
            return "none";
        }

        public void dibujar(SpriteBatch Pantalla)
        {
            elemento[activo].dibujar(Pantalla);
            // Drawn after the active element at layer depth 0.95.
            if (mascara != null) Pantalla.Draw(mascara, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.95f);
        }    

        /// <summary>
        /// Maps an element name to a new element; agenda and pitter also get their saved entry from
        /// obtenerElemento, and an unlisted name returns null.
        /// </summary>
        private IElementoMenu crearMenu(string elemento, ContentManager Content,DataBase data)
        {
            switch (elemento)
            {
                case @"agenda":
                {

                    return new Agenda(Content, languaje, Mando, data, obtenerElemento(@"agenda"));
                }
                case @"escritorio":
                {
                   return new DesktopSmartphone(Content, languaje,data,Mando);
                }
                    
                case @"pitter":
                {
                   return new Pitter(Content, languaje, data, Mando, obtenerElemento(@"pitter"));
                }
                     
                case @"inventario":
                {
                    return new MenuInventarioMapa(Content, data, Mando, languaje);
                }
                   
                case @"carlitos explorer":
                {
                    return new CarlitosExplorer(Content, Mando, languaje, data);
                }
                   

                case @"juez2000":
                {
                  return  new Juez2000(Content, Mando);
                }
                    
            }
            return null;
        }

        private void cambiaElemento(string cambio,DataBase data)
        {
            string[] comando = cambio.Split('+');  // el elemento y la información suplementaria

            // If no name matches, activo keeps its value and the current element is initialized
            // again.
            for(int i=0; i<nombreelementos.Length;i++)
                
                if (nombreelementos[i].Equals(comando[0]))
                    {
                      activo = i;
                      break;
                    }
            elemento[activo].inicializar(data, trnasferenciaDeDatos); // Lanzamos el elemento        
        }  
        
        /// <summary>
        /// Every saved entry that starts with the key (the text before '+') is replaced by the
        /// whole new entry, and the entry is appended if none matches; example: "agenda+1|pitter+2"
        /// with "pitter+5" gives "agenda+1|pitter+5".
        /// </summary>
        private void ajustarCambios(string data)
        {
            bool encontrando=false;
            string[] modificacion = data.Split('+');
            string[] guardados = registroMenu.Split('|');

            for (int i = 0; i < guardados.Length; i++)
            {
                if (guardados[i].StartsWith(modificacion[0]))
                {
                    guardados[i] = data;
                    encontrando = true;
                }
            }
            StringBuilder unir = new StringBuilder();

            for (int i = 0; i < guardados.Length; i++)
            {
               unir.Append(guardados[i]);
               if (i < guardados.Length - 1) unir.Append('|');
            }
            if (!encontrando)
            {
                unir.Append("|");
                unir.Append(data);
            }
            registroMenu = unir.ToString();
        }


        /// <summary>
        /// Returns the text between the first and second '+' of the first entry starting with the
        /// name, or "none" when the register is "none" or has no match; the match is by prefix.
        /// </summary>
        private string obtenerElemento(string nombreElemento)
        {
            if (registroMenu.Equals("none")) return "none";
            string[] datos = registroMenu.Split('|');
            for (int i = 0; i < datos.Length; i++)
            {
                if (datos[i].StartsWith(nombreElemento)) return datos[i].Split('+')[1];
            }
            return "none";
        }
    }
}
