/*
 * Runs one screen of a game. The constructor loads a scene description from content: a background,
 * optional shops, a list of Follarin actors, and objective/consequence pairs. It also loads level
 * thresholds and a language-specific message table. Each call to update reads the shared player
 * variables in DataBase and recomputes the level. It then handles the quit prompt, short messages,
 * HP loss, objectives and the actors' message requests, and returns "none" to stay or a string
 * naming what to run next. dibujar paints the background, the actors and a status panel from the
 * values update last read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using System;
using System.Collections.Generic;

namespace Modos.gamewatch
{
  /// <summary>
  /// The only shared channels with the actors are the DataBase passed in, the tiendas dictionary,
  /// the Sonidos table and mensajeaMostrar, which is passed by reference to every Follarin.update
  /// call.
  /// </summary>
  public class GameWatchScreen : IModo
  {
    /// <summary>
    /// Starts at the 3000 ms cutoff, so no weak message is drawn until one is posted. update sets
    /// it back to 0 when a message arrives and counts it up with elapsed time.
    /// </summary>
    private float weakMessageTime = 3000f;
    private List<Follarin> follarines = new List<Follarin>();
    private Dictionary<string, string> listadoTextos = new Dictionary<string, string>();
    private string weakMessage;
    private int dinero;
    private int deportivos;
    private int xp;
    private int hp;
    private int nivel;
    private int maxp;
    /// <summary>
    /// mensajeaMostrar holds a message key an actor asked for this frame, and mensajeEnProceso
    /// holds the key whose pages are on screen. "none" means empty in both.
    /// </summary>
    public string mensajeaMostrar = "none";
    public string mensajeEnProceso = "none";
    private SpriteFont font;
    private SpriteFont fontb;
    private Texture2D fondo;
    private Texture2D pistola;
    private Texture2D magdalena;
    private Texture2D llave;
    private Texture2D exitscreen;
    private GamePadState _previo;
    private KeyboardState _kprevio;
    public Dictionary<string, Tienda> tiendas = new Dictionary<string, Tienda>();
    private bool permitirTeclado;
    /// <summary>
    /// objetivos[i] is a group of actor names and consecuencias[i] is what happens once that group
    /// is cleared. The two lists are filled together, so the same index pairs them.
    /// </summary>
    private List<string[]> objetivos = new List<string[]>();
    private List<string> consecuencias = new List<string>();
    private bool madalena;
    private bool candao;
    /// <summary>
    /// Milliseconds counted while keyboard directions are held back. It is reset to 0 each time the
    /// 250 ms gate reopens.
    /// </summary>
    private float controlTeclado;
    private string Idioma;
    public Dictionary<string, SoundEffectInstance> Sonidos;
    private string[] listaMensajes;
    /// <summary>
    /// acumular is the index of the last page of the message on screen, and cuenta is the page now
    /// drawn.
    /// </summary>
    private int acumular;
    private int cuenta;
    /// <summary>
    /// Experience thresholds, one per level, read from the first row of the levels file. The loops
    /// treat entry i as the minimum for level 10 - i.
    /// </summary>
    private int[] niveles;
    /// <summary>
    /// mastuerzocreado is set when an objective names an actor that is not yet created. Objective
    /// checks then wait until actualizarAccion sees that actor, stored in mastuerzo, become
    /// created.
    /// </summary>
    private bool mastuerzocreado;
    /// <summary>
    /// True while the quit prompt is shown. update then reads only the prompt keys, and dibujar
    /// adds the prompt image.
    /// </summary>
    private bool paraexit;
    private string mastuerzo;
    /// <summary>
    /// Previous input states used only by the quit prompt.
    /// </summary>
    private GamePadState previo;
    private KeyboardState kprevio;

    /// <summary>
    /// Always reports finished. Leaving the screen is signalled by update's return value instead.
    /// </summary>
    public bool terminado
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Constructor that also receives the current keyboard state. Seeding kprevio with it means a
    /// key already held when the screen opens does not count as a fresh press at the quit prompt.
    /// </summary>
    public GameWatchScreen(ContentManager content, string nombre, string idioma, DataBase data, PlayerIndex mando, ref Dictionary<string, SoundEffectInstance> sonidos, KeyboardState toState)
    {
      this.kprevio = toState;
      this.exitscreen = content.Load<Texture2D>("graficos/fx/exitscreen");
      this.paraexit = false;
      this.Sonidos = sonidos;
      // Turns pausing on and resets the shared "bonus" variable to 0 each time the screen is
      // built.
      data.datos.puedepausarse = true;
      data.datos.asignarVariable("bonus", 0);
      this.pistola = content.Load<Texture2D>("graficos/items/pistola");
      this.magdalena = content.Load<Texture2D>("graficos/items/magdalena");
      this.llave = content.Load<Texture2D>("graficos/items/llave");
      // Each entry is parsed with int.Parse, so a non-numeric cell throws and the screen is not
      // created.
      string[][] filasNiveles = content.Load<string[][]>("datos/gamescreens/niveles");
      List<int> umbrales = new List<int>();
      int j = 0;
      for (; j < filasNiveles[0].Length; ++j)
        umbrales.Add(int.Parse(filasNiveles[0][j]));
      this.niveles = umbrales.ToArray();
      this.nivel = 1;
      this.maxp = 30;
      // This scan runs while xp still holds its default of 0. Unless a threshold is negative,
      // nivel stays 1 and maxp stays 30, and those are the values written under "nivel" below.
      for (int i = 0; i < this.niveles.Length; ++i)
      {
        if (this.xp > this.niveles[i])
        {
          this.nivel = 10 - i;
          if (i + 1 < this.niveles.Length)
            this.maxp = this.niveles[i + 1];
          else
            this.maxp = this.niveles[this.niveles.Length - 1];
          break;
        }
      }
      // Makes sure the "nivel" key exists. update reads numerosRapidos["nivel"] with the indexer,
      // which throws KeyNotFoundException on a missing key.
      if (data.datos.numerosRapidos.ContainsKey("nivel"))
        data.datos.numerosRapidos["nivel"] = this.nivel;
      else
        data.datos.numerosRapidos.Add("nivel", this.nivel);
      this.xp = data.datos.obtenerVariable("experiencia");
      this.nivel = 1;
      // Thresholds are scanned in order and the first one that xp strictly exceeds wins. Entry i
      // gives level 10 - i, so the list runs from the highest threshold down. maxp takes the entry
      // just before the hit. For example, a hit at i = 3 gives level 7 and maxp = niveles[2], the
      // threshold for level 8. A hit at i = 0 (level 10) keeps the top threshold, niveles[0]. With
      // no hit, the level stays 1.
      for (int i = 0; i < this.niveles.Length; ++i)
      {
        if (this.xp > this.niveles[i])
        {
          this.nivel = 10 - i;
          data.datos.numerosRapidos["nivel"] = this.nivel;
          this.maxp = this.niveles[Math.Max(10 - this.nivel - 1, 0)];
          break;
        }
      }
      // A stored HP of 0 is treated as unset and becomes 5 plus the level. For example, level 4
      // starts with 9 HP.
      if (data.datos.obtenerVariable("hp") == 0)
        data.datos.asignarVariable("hp", 5 + this.nivel);
      this.hp = data.datos.obtenerVariable("hp");
      this.deportivos = data.datos.obtenerVariable("deportivos");
      this.dinero = data.datos.obtenerVariable("dinero");
      this.font = content.Load<SpriteFont>("fuentes/digitalwatch");
      this.fontb = content.Load<SpriteFont>("fuentes/digitalwatchb");
      string[][] mensajes = content.Load<string[][]>("datos/gamescreens/mensajeswatch");
      int k = 0;
      // Each row is key, Spanish text, other text. Only the exact string "esp" selects column 1. A
      // repeated key makes Dictionary.Add throw.
      for (; k < mensajes.Length; ++k)
      {
        if (idioma.Equals("esp"))
          this.listadoTextos.Add(mensajes[k][0], mensajes[k][1]);
        else
          this.listadoTextos.Add(mensajes[k][0], mensajes[k][2]);
      }
      // Scene rows: row 0 is the background name plus an optional ';'-separated shop list or
      // "none", row 1 lists the actors, and an optional row 2 lists objectives.
      string[][] escena = content.Load<string[][]>("datos/gamescreens/" + nombre);
      this.fondo = content.Load<Texture2D>("graficos/fondos/" + escena[0][0]);
      if (escena[0].Length > 1 && escena[0][1] != "none")
      {
        string[] nombresTiendas = escena[0][1].Split(';');
        int i = 0;
        for (; i < nombresTiendas.Length; ++i)
        {
          string tienda = nombresTiendas[i];
          // Each shop is keyed by its file name. Listing the same shop twice makes Add throw.
          this.tiendas.Add(tienda, new Tienda(content.Load<string[][]>("datos/watchshops/" + tienda)));
        }
      }
      int nivel = this.nivel;
      int n = 0;
      // Only the text before the first '#' picks the actor's data file. The whole entry, and the
      // level computed above, go to the Follarin constructor.
      for (; n < escena[1].Length; ++n)
        this.follarines.Add(new Follarin(content.Load<string[][]>("datos/kekos/" + escena[1][n].Split('#')[0]), content, nivel, escena[1][n], ref sonidos));
      // Each objective reads "nameA#nameB|consequence". A missing '|' leaves partes with one
      // element, so partes[1] throws.
      if (escena.Length > 2 && escena[2][0] != "none")
      {
        int i = 0;
        for (; i < escena[2].Length; ++i)
        {
          string[] partes = escena[2][i].Split('|');
          this.objetivos.Add(partes[0].Split('#'));
          this.consecuencias.Add(partes[1]);
        }
      }
      this.madalena = data.datos.obtenerInterruptor("magdalena");
      this.candao = data.datos.obtenerInterruptor("llave");
      // Must run after objetivos and follarines are filled, because it matches names across both
      // lists.
      this.comprobarAccion();
      this._previo = GamePad.GetState(mando);
      this.Idioma = idioma;
    }

    /// <summary>
    /// Same steps as the constructor above, except kprevio is left at its default, so no key counts
    /// as held from before.
    /// </summary>
    public GameWatchScreen(ContentManager content, string nombre, string idioma, DataBase data, PlayerIndex mando, ref Dictionary<string, SoundEffectInstance> sonidos)
    {
      this.exitscreen = content.Load<Texture2D>("graficos/fx/exitscreen");
      this.paraexit = false;
      this.Sonidos = sonidos;
      data.datos.puedepausarse = true;
      data.datos.asignarVariable("bonus", 0);
      this.pistola = content.Load<Texture2D>("graficos/items/pistola");
      this.magdalena = content.Load<Texture2D>("graficos/items/magdalena");
      this.llave = content.Load<Texture2D>("graficos/items/llave");
      string[][] filasNiveles = content.Load<string[][]>("datos/gamescreens/niveles");
      List<int> umbrales = new List<int>();
      int j = 0;
      for (; j < filasNiveles[0].Length; ++j)
        umbrales.Add(int.Parse(filasNiveles[0][j]));
      this.niveles = umbrales.ToArray();
      this.nivel = 1;
      this.maxp = 30;

      for (int i = 0; i < this.niveles.Length; ++i)
      {
        if (this.xp > this.niveles[i])
        {
          this.nivel = 10 - i;
          if (i + 1 < this.niveles.Length)
            this.maxp = this.niveles[i + 1];
          else
            this.maxp = this.niveles[this.niveles.Length - 1];
          break;
        }
      }

      if (data.datos.numerosRapidos.ContainsKey("nivel"))
        data.datos.numerosRapidos["nivel"] = this.nivel;
      else
        data.datos.numerosRapidos.Add("nivel", this.nivel);
      this.xp = data.datos.obtenerVariable("experiencia");
      this.nivel = 1;

      for (int i = 0; i < this.niveles.Length; ++i)
      {
        if (this.xp > this.niveles[i])
        {
          this.nivel = 10 - i;
          data.datos.numerosRapidos["nivel"] = this.nivel;
          this.maxp = this.niveles[Math.Max(10 - this.nivel - 1, 0)];
          break;
        }
      }

      if (data.datos.obtenerVariable("hp") == 0)
        data.datos.asignarVariable("hp", 5 + this.nivel);
      this.hp = data.datos.obtenerVariable("hp");
      this.deportivos = data.datos.obtenerVariable("deportivos");
      this.dinero = data.datos.obtenerVariable("dinero");

      this.font = content.Load<SpriteFont>("fuentes/digitalwatch");
      this.fontb = content.Load<SpriteFont>("fuentes/digitalwatchb");
      string[][] mensajes = content.Load<string[][]>("datos/gamescreens/mensajeswatch");
      int k = 0;

      for (; k < mensajes.Length; ++k)
      {
        if (idioma.Equals("esp"))
          this.listadoTextos.Add(mensajes[k][0], mensajes[k][1]);
        else
          this.listadoTextos.Add(mensajes[k][0], mensajes[k][2]);
      }
      string[][] escena = content.Load<string[][]>("datos/gamescreens/" + nombre);
      this.fondo = content.Load<Texture2D>("graficos/fondos/" + escena[0][0]);

      if (escena[0].Length > 1 && escena[0][1] != "none")
      {
        string[] nombresTiendas = escena[0][1].Split(';');
        int i = 0;
        for (; i < nombresTiendas.Length; ++i)
        {
          string tienda = nombresTiendas[i];
          this.tiendas.Add(tienda, new Tienda(content.Load<string[][]>("datos/watchshops/" + tienda)));
        }
      }

      int nivel = this.nivel;
      int n = 0;
      for (; n < escena[1].Length; ++n)
        this.follarines.Add(new Follarin(content.Load<string[][]>("datos/kekos/" + escena[1][n].Split('#')[0]), content, nivel, escena[1][n], ref sonidos));
      if (escena.Length > 2 && escena[2][0] != "none")
      {
        int i = 0;
        for (; i < escena[2].Length; ++i)
        {
          string[] partes = escena[2][i].Split('|');
          this.objetivos.Add(partes[0].Split('#'));
          this.consecuencias.Add(partes[1]);
        }
      }

      this.madalena = data.datos.obtenerInterruptor("magdalena");
      this.candao = data.datos.obtenerInterruptor("llave");
      this.comprobarAccion();
      this._previo = GamePad.GetState(mando);
      this.Idioma = idioma;
    }

    /// <summary>
    /// Called once per frame. Returns "none" to stay on this screen. Any other string comes from
    /// the quit prompt, from MetodosEstaticos.ejecutaTodo, or from an actor's dataRapida.
    /// </summary>
    public string update(GameTime time, DataBase data, PlayerIndex mando)
    {
      // While the quit prompt is open, only confirm and cancel are read. The game itself is
      // frozen. previo and kprevio track edges here, kept apart from _previo and _kprevio used in
      // play, so a press counts only on the frame it goes down. kprevio is also refreshed in play,
      // so the Escape that opens the prompt does not close it on the next frame.
      if (this.paraexit)
      {
        if (GamePad.GetState(mando).IsButtonDown(Buttons.B) && !this.previo.IsButtonDown(Buttons.B))
          this.paraexit = false;

        if (GamePad.GetState(mando).IsButtonDown(Buttons.A) && !this.previo.IsButtonDown(Buttons.A))
          return "amp/menuprincipal";

        if (Keyboard.GetState().IsKeyDown(Keys.Escape) && !this.kprevio.IsKeyDown(Keys.Escape))
          this.paraexit = false;

        if (Keyboard.GetState().IsKeyDown(Keys.Enter) && !this.kprevio.IsKeyDown(Keys.Enter))
          return "amp/menuprincipal";

        this.previo = GamePad.GetState(mando);
        this.kprevio = Keyboard.GetState();
        return "none";
      }
      else
      {
        if (GamePad.GetState(mando).IsButtonDown(Buttons.Back) && !this._previo.IsButtonDown(Buttons.Back))
          this.paraexit = true;

        if (Keyboard.GetState().IsKeyDown(Keys.Escape) && !this._kprevio.IsKeyDown(Keys.Escape))
          this.paraexit = true;

        // Reaching 100 or more ends the screen through the "dlc/final" action, checked before any
        // other game logic this frame.
        this.deportivos = data.datos.obtenerVariable("deportivos");

        if (this.deportivos > 99)
          return MetodosEstaticos.ejecutaTodo("dlc/final", data);

        // Another part of the game posts a short message by writing "weakmessage". Taking it and
        // writing back "none" makes each post show once, for 3000 ms.
        if (data.datos.datosRapidos.ContainsKey("weakmessage") && data.datos.datosRapidos["weakmessage"] != "none")
        {
          this.weakMessage = data.datos.datosRapidos["weakmessage"];
          data.datos.datosRapidos["weakmessage"] = "none";
          this.weakMessageTime = 0.0f;
        }

        if (this.weakMessageTime < 3000.0)
          this.weakMessageTime += (float)time.ElapsedGameTime.TotalMilliseconds;

        // The level is recomputed every frame from the current experience, so maxp and nivel
        // follow any change made elsewhere.
        this.xp = data.datos.obtenerVariable("experiencia");
        this.nivel = 1;

        int i;
        for (i = 0; i < this.niveles.Length; ++i)
        {
          if (this.xp > this.niveles[i])
          {
            this.nivel = 10 - i;
            data.datos.numerosRapidos["nivel"] = this.nivel;
            this.maxp = this.niveles[Math.Max(10 - this.nivel - 1, 0)];
            break;
          }
        }
        // Any level-up text goes into the same "weakmessage" slot read above, so it shows from the
        // next frame.
        if (this.nivel > data.datos.numerosRapidos["nivel"])
        {
          string mensaje = "up to level " + this.nivel + "!";
          if (!data.datos.datosRapidos.ContainsKey("weakmessage"))
            data.datos.datosRapidos.Add("weakmessage", mensaje);
          else
            data.datos.datosRapidos["weakmessage"] = mensaje;
          data.datos.numerosRapidos["nivel"] = this.nivel;
        }
        this.madalena = data.datos.obtenerInterruptor("magdalena");
        this.candao = data.datos.obtenerInterruptor("llave");
        // this.hp is read before the revive below, so the panel shows the restored 4 HP from the
        // next frame.
        this.hp = data.datos.obtenerVariable("hp");

        // At 0 HP or less, a held muffin is spent to set HP to 4 and post a message. Without a
        // muffin the screen hands off to "dlc/gameover".
        if (data.datos.obtenerVariable("hp") <= 0)
        {
          if (data.datos.obtenerInterruptor("magdalena"))
          {
            if (!data.datos.datosRapidos.ContainsKey("weakmessage"))
              data.datos.datosRapidos.Add("weakmessage", "delicious muffin!");
            else
              data.datos.datosRapidos["weakmessage"] = "delicious muffin!";
            data.datos.asignarVariable("hp", 4);
            data.datos.asignarInterruptor("magdalena", false);
          }
          else
            return MetodosEstaticos.ejecutaTodo("dlc/gameover", data);
        }

        this.dinero = data.datos.obtenerVariable("dinero");
        // While a tracked actor is still waiting to be created, this frame only checks whether it
        // now exists. Objective checks resume on the following frame.
        if (this.objetivos.Count > 0)
        {
          if (this.mastuerzocreado)
          {
            this.actualizarAccion();
          }
          else
          {
            int j = 0;
            // An objective is met when none of its named actors is currently created. A name that
            // matches no actor does not block it. j keeps the index in step with consecuencias.
            foreach (string[] objetivo in this.objetivos)
            {
              bool cumplido = true;
              foreach (string nombre in objetivo)
              {
                foreach (Follarin follarin in this.follarines)
                {
                  if (nombre.Equals(follarin.Nombre) && follarin.creado)
                    cumplido = false;
                }
              }
              if (cumplido)
              {
                // A consequence starting with '@' creates the actors with that name and checking
                // goes on. Any other consequence is run as an action and its result ends update.
                if (this.consecuencias[j].StartsWith("@"))
                {
                  string nombre = this.consecuencias[j].TrimStart('@');
                  foreach (Follarin follarin in this.follarines)
                  {
                    if (nombre.Equals(follarin.Nombre))
                      follarin.crear();
                  }
                }
                else
                  return MetodosEstaticos.ejecutaTodo(this.consecuencias[j], data);
              }
              ++j;
            }
          }
        }
        // Keyboard directions are gated. After any direction is reported, permitirTeclado stays
        // false until more than 250 ms have accumulated.
        if (!this.permitirTeclado)
        {
          this.controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
          if (this.controlTeclado > 250.0)
          {
            this.permitirTeclado = true;
            this.controlTeclado = 0.0f;
          }
        }
        // Both helpers must see the previous frame's states before they are overwritten on the
        // next lines, or no press would register as new.
        bool[] direcciones = MetodosEstaticos.dir(mando, this._previo, this._kprevio, data, this.permitirTeclado);
        bool[] botones = MetodosEstaticos.botons(mando, this._previo, this._kprevio, data);
        this._previo = GamePad.GetState(mando);
        // kprevio is refreshed too, so the Escape that opens the quit prompt is already seen as
        // held and does not close it on the next frame.
        this._kprevio = this.kprevio = Keyboard.GetState();
        if (direcciones[0] || direcciones[1] || (direcciones[2] || direcciones[3]))
          this.permitirTeclado = false;
        foreach (Follarin follarin in this.follarines)
        {
          // An actor returning true hands control back: the pending dataRapida string is returned
          // and the slot is reset to "none" for the next use.
          if (follarin.update(time, this.follarines, botones, direcciones, data, ref this.mensajeaMostrar, this.tiendas, ref this.Sonidos))
          {
            string dataRapida = data.datos.dataRapida;
            data.datos.dataRapida = "none";
            return dataRapida;
          }
          // Runs after every actor. A new key starts at page 0. Repeating the key now shown turns
          // the page. A different key replaces it. For example, "A|B|C" gives acumular 2, and the
          // fourth request of that key makes cuenta 3, which closes it.
          if (this.mensajeaMostrar != "none" && this.mensajeEnProceso == "none")
          {
            this.cuenta = 0;
            this.acumular = this.prepararMensaje();
            this.mensajeEnProceso = this.mensajeaMostrar;
            this.mensajeaMostrar = "none";
          }
          else if (this.mensajeEnProceso != "none")
          {
            if (this.mensajeaMostrar.Equals(this.mensajeEnProceso))
            {
              ++this.cuenta;
              if (this.cuenta > this.acumular)
              {
                this.mensajeEnProceso = "none";
                this.listaMensajes = null;
              }
              this.mensajeaMostrar = "none";
            }
            else if (this.mensajeaMostrar != "none")
            {
              this.cuenta = 0;
              this.acumular = this.prepararMensaje();
              this.mensajeEnProceso = this.mensajeaMostrar;
              this.mensajeaMostrar = "none";
            }
          }
        }
        return "none";
      }
    }

    /// <summary>
    /// The quit prompt and the background are drawn with layer depths 1 and 0. How those depths
    /// order the sprites is set by the SpriteBatch.Begin call made by the caller.
    /// </summary>
    public void dibujar(SpriteBatch pantalla)
    {
      if (this.paraexit)
        pantalla.Draw(this.exitscreen, new Vector2(445f, 310f), new Rectangle?(), Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      pantalla.Draw(this.fondo, Vector2.Zero, new Rectangle?(), Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);
      foreach (Follarin follarin in this.follarines)
        follarin.dibujar(pantalla);
      // cuenta never passes acumular while pages exist, because update clears listaMensajes as
      // soon as it would. The same page is drawn twice, one pixel apart on each axis, to thicken
      // the text. An open message hides any weak message.
      if (this.listaMensajes != null)
      {
        pantalla.DrawString(this.font, this.listaMensajes[this.cuenta], new Vector2(256f, 113f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
        pantalla.DrawString(this.font, this.listaMensajes[this.cuenta], new Vector2(255f, 112f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      }
      else if (this.weakMessageTime < 3000.0)
        pantalla.DrawString(this.font, this.weakMessage, new Vector2(256f, 113f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      // Money above 999999 and experience above 12000 are not drawn.
      if (this.dinero <= 999999)
        pantalla.DrawString(this.fontb, "$ " + this.dinero, new Vector2(841f, 184f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      pantalla.DrawString(this.fontb, "HP " + this.hp, new Vector2(841f, 137f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      if (this.xp <= 12000)
        pantalla.DrawString(this.fontb, "EXP " + this.xp + "/" + this.maxp, new Vector2(841f, 161f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      pantalla.DrawString(this.fontb, "LV " + this.nivel, new Vector2(841f, 115f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      pantalla.DrawString(this.fontb, this.deportivos.ToString(), new Vector2(942f, 115f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      pantalla.DrawString(this.fontb, "obj a", new Vector2(607f, 115f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      pantalla.DrawString(this.fontb, "obj b", new Vector2(685f, 115f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      pantalla.DrawString(this.fontb, "obj c", new Vector2(762f, 115f), Color.Black, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      // The pistol is drawn every frame. The key and the muffin follow their switches. The early
      // return means anything added after the muffin would only draw while the muffin is held.
      pantalla.Draw(this.pistola, new Vector2(616f, 152f), new Rectangle?(), Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      if (this.candao)
        pantalla.Draw(this.llave, new Vector2(690f, 157f), new Rectangle?(), Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
      if (!this.madalena)
        return;
      pantalla.Draw(this.magdalena, new Vector2(770f, 153f), new Rectangle?(), Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
    }

    /// <summary>
    /// Looks up the text for mensajeaMostrar, so it must run before that field is reset. An unknown
    /// key throws KeyNotFoundException. Pages are split on '|' and wrapped to 329 pixels.
    /// </summary>
    public int prepararMensaje()
    {
      string texto = this.listadoTextos[this.mensajeaMostrar];
      char[] separador = new char[1]{ '|' };
      this.listaMensajes = texto.Split(separador);
      for (int i = 0; i < this.listaMensajes.Length; ++i)
        this.listaMensajes[i] = MetodosEstaticos.WrapText(this.font, this.listaMensajes[i], 329f);
      // Returns the index of the last page, for example 0 for text with no '|'.
      return this.listaMensajes.Length - 1;
    }

    /// <summary>
    /// If several objective names match actors not yet created, the last one scanned becomes
    /// mastuerzo. If none match, objective checks start on the first update.
    /// </summary>
    public void comprobarAccion()
    {
      foreach (string[] objetivo in this.objetivos)
      {
        foreach (string nombre in objetivo)
        {
          foreach (Follarin follarin in this.follarines)
          {
            if (nombre.Equals(follarin.Nombre) && !follarin.creado)
            {
              this.mastuerzocreado = true;
              this.mastuerzo = nombre;
            }
          }
        }
      }
    }

    /// <summary>
    /// Clears the wait as soon as any actor with the tracked name reports creado.
    /// </summary>
    public void actualizarAccion()
    {
      foreach (Follarin follarin in this.follarines)
      {
        if (this.mastuerzo.Equals(follarin.Nombre) && follarin.creado)
          this.mastuerzocreado = false;
      }
    }
  }
}
