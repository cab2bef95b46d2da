/*
 * Runs the game as a main mode plus an optional secondary mode drawn in its place, each with its
 * own ContentManager so one can be unloaded without touching the other. Each Update handles pause
 * and controller sign-in, runs the shared DataBase and achievement popups, then updates whichever
 * mode is active. It also keeps the background music in step with data.datos.cancionActiva and
 * fires the countdown's final effect. The string the mode returns is split on '/' into a command
 * that EjecutarComando uses to swap modes, set the language, choose a controller or change the
 * weather, and dibujar draws the active mode with the popup, load screen, countdown and pause
 * layers in one sprite batch.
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
using Modos;
using Modos._4PUnits;
using Modos.ZalreLix;
using Modos.gamewatch;
using Modos.Interrogatorio;
using Modos.logros;
using Modos.Menus;
using Modos.portopiaModesinPagar;
using Modos.secundariosBizarros;
using AlneDor;
using Perlora_noFrost;

namespace JalsaVia
{
	public class WelrovoGame
	{
		/// <summary>
		/// Holds the Start button state of each of the four pads from the previous Update, so a
		/// held button toggles pause only once, on the frame it goes down.
		/// </summary>
		private bool[] pusasprevias = new bool[4];

		private Gamer jugador;

		private bool hacambiadounlogro = false;

		private Dictionary<string, SoundEffect> canciones;

		private bool asignadoJugador = false;

		private float countLogro = 0f;

		private float controlTiempoLogros = 0f;

		private float pruebafinal = 0f;

		private AlmacenImagenes premios;
		private bool previo;
		private bool asignedcontroller;
		private bool kprevio;
		private bool paused;

		/// <summary>
		/// Load-screen slide rectangle: parked at X -1300, off screen. The "menu" command sets X to
		/// 0, and Update then moves it 16 px left per call until it passes -1300 again, which takes
		/// 82 calls.
		/// </summary>
		private Rectangle positionLoad;
		private SoundEffectInstance cancion;
		/// <summary>
		/// Name of the current song, or "stop"; it is compared with data.datos.cancionActiva each
		/// Update, while the lowercase cancion field is the playing instance.
		/// </summary>
		private string Cancion = "stop";

		public int numeroCancion
		{
			get
			{
				// Gives the song's position in the dictionary's enumeration order; "stop", null
				// and an unknown name all give 0, the same as the first song.
				if (Cancion == null || Cancion.Equals("stop"))
					return 0;
				else
				{
					int numero = 0;
					foreach (KeyValuePair<string, SoundEffect> item in canciones)
					{
						if (item.Key.Equals(Cancion))
							return numero;
						numero++;
					}
					return 0;
				}
			}
		}

		private string idioma = "esp";

		private int frameactual;

		private PlayerIndex mandoActivo;

		private string[] opciones = null;

		/// <summary>
		/// principal is always updated and drawn unless secundario is non-null, in which case
		/// secundario takes its place for both update and drawing.
		/// </summary>
		private IModo principal;

		private IModo secundario;

		private DataBase data;

		private GraphicsDeviceManager graficos;

		/// <summary>
		/// Both managers share the main root directory, so the same asset paths work in either, but
		/// each mode's assets are unloaded separately.
		/// </summary>
		private ContentManager primerModo;

		private ContentManager segundoModo;

		private SpriteFont font;

		private Dictionary<string, SoundEffectInstance> sonidos = new Dictionary<string, SoundEffectInstance>();

		public GestionClima clima;

		private bool juegoInicializado;
		private bool almacenCreado;

		/// <summary>
		/// Countdown limit, 200 unless the second row of the registro asset overrides it; the
		/// counter "cuentaatras" is compared against it.
		/// </summary>
		private float tiempoContador = 200f;

		private bool cuentatras;

		private SpriteFont font4;

		private SpriteFont redFont;

		private Texture2D dibu;

		private Texture2D loadscreen;

		private Texture2D pixelblanco;

		private Texture2D fondoCuenta;

		private string info;

		private string efectoFinal;

		private bool vista;

		private string[][] listadoLogros;

		private string informacionCarga;

		private string tempOrder;

		private string[][] tiempoEventos;

		public WelrovoGame(ContentManager Content)
		{
			premios = new AlmacenImagenes(Content, "logros");
			string[][] inform = Content.Load<string[][]>(linea('r', 'e', 'g', 'i', 's', 't', 'r', 'o'));
			// The second row's first cell is read as "limit#effect": for example "300#efecto"
			// gives tiempoContador 300 and efectoFinal "efecto". A row without '#' would fail at
			// tempStory[1].
			if (inform.Length > 1)
			{
				string[] tempStory = inform[1][0].Split('#');
				tiempoContador = float.Parse(tempStory[0]);
				efectoFinal = tempStory[1];
			}
			pixelblanco = Content.Load<Texture2D>("graficos/fx/pixelblanco");
			fondoCuenta = Content.Load<Texture2D>("graficos/fx/sombracontador");
			redFont = Content.Load<SpriteFont>(linea('f', 'u', 'e', 'n', 't', 'e', 's', '/', 'c', 'u', 'e', 'n', 't', 'a', 'a', 't', 'r', 'a', 's'));
			tempOrder = "none";
			font = Content.Load<SpriteFont>(linea('f', 'u', 'e', 'n', 't', 'e', 's', '/', 'l', 'o', 'g', 'r', 'o', 's', 'F', 'o', 'n', 't'));
			font4 = Content.Load<SpriteFont>(linea('f', 'u', 'e', 'n', 't', 'e', 's', '/', 'l', 'o', 'g', 'r', 'o', 's', 'F', 'o', 'n', 't'));
			dibu = Content.Load<Texture2D>(linea('g', 'r', 'a', 'f', 'i', 'c', 'o', 's', '/', 'l', 'o', 'g', 'r', 'o', 's', '/', 'l', 'o', 'g', 'r', 'o', 's', 'A', 'n', 'i', 'm', 'a', 'c', 'i', 'o', 'n'));
			// The load-screen texture is optional: it is loaded only when its compiled .xnb
			// exists, and dibujar skips it while it stays null.
			if (File.Exists(Content.RootDirectory + "/" + linea('g', 'r', 'a', 'f', 'i', 'c', 'o', 's', '/', 'f', 'o', 'n', 'd', 'o', 's', '/', 'm', 'a', 's', 'c', 'a', 'r', 'a', 'c', 'a', 'r', 'g', 'a') + ".xnb"))
				loadscreen = Content.Load<Texture2D>(linea('g', 'r', 'a', 'f', 'i', 'c', 'o', 's', '/', 'f', 'o', 'n', 'd', 'o', 's', '/', 'm', 'a', 's', 'c', 'a', 'r', 'a', 'c', 'a', 'r', 'g', 'a'));
			primerModo = new ContentManager(Content.ServiceProvider);
			primerModo.RootDirectory = Content.RootDirectory;
			segundoModo = new ContentManager(Content.ServiceProvider);
			segundoModo.RootDirectory = Content.RootDirectory;
			data = new DataBase(Content);
			secundario = null;
			principal = new FirstIntro(primerModo);
			clima = new GestionClima(Content);
			canciones = new Dictionary<string, SoundEffect>();
			// Each file in the song folder is loaded as a SoundEffect keyed by its bare file name,
			// so two files that share a name before the extension would make Add throw.
			if (Directory.Exists(Content.RootDirectory + "/audios/musica/cancionesBasicas"))
			{
				string[] cancOn = Directory.GetFiles(Content.RootDirectory + "/audios/musica/cancionesBasicas");
				for (int i = 0; i < cancOn.Length; i++)
				{
					// Example: "Content/audios/musica/cancionesBasicas/tema.xnb" splits on '/'
					// into four parts, and the last part splits on '\' or '/' into folder and
					// file, giving the asset name "audios/musica/cancionesBasicas/tema" and the
					// key "tema". This relies on the root being a single segment.
					string road = cancOn[i];
					string[] palabras = road.Split(new char[] { '/' }, 4);
					StringBuilder sb = new StringBuilder();
					sb.Append(palabras[1]);
					sb.Append("/");
					sb.Append(palabras[2]);
					sb.Append("/");
					string[] tempo = palabras[3].Split(new char[] { '\\', '/' });
					sb.Append(tempo[0]);
					sb.Append("/");
					string nombreCadena = tempo[1].Split('.')[0];
					sb.Append(nombreCadena);
					canciones.Add(nombreCadena, Content.Load<SoundEffect>(sb.ToString()));
				}
			}
			positionLoad = new Rectangle(-1300, 0, 1280, 720);
		}

		public bool Update(GameTime time, ContentManager Content, bool demo)
		{
			data.datos.asignarInterruptor("demo", demo);
			// Once a controller is chosen, only its Start button or F1 toggles pause; before that,
			// Start on any of the four pads does.
			if (asignedcontroller)
			{
				if (GamePad.GetState(mandoActivo).IsButtonDown(Buttons.Start) && !previo)
					paused = !paused;
				previo = GamePad.GetState(mandoActivo).IsButtonDown(Buttons.Start);
				if (Keyboard.GetState().IsKeyDown(Keys.F1) && !kprevio)
					paused = !paused;
				kprevio = Keyboard.GetState(mandoActivo).IsKeyDown(Keys.F1);
			}
			else
			{
				PlayerIndex[] PlealePlay = new PlayerIndex[4]
				{
					PlayerIndex.One,
					PlayerIndex.Two,
					PlayerIndex.Three,
					PlayerIndex.Four
				};
				for (int y = 0; y < PlealePlay.Length; y++)
				{
					if (GamePad.GetState(PlealePlay[y]).IsButtonDown(Buttons.Start) && !pusasprevias[y])
						paused = !paused;
					pusasprevias[y] = GamePad.GetState(PlealePlay[y]).IsButtonDown(Buttons.Start);
				}
			}
			// Slides the load screen off to the left, 16 px per Update, after "menu" has reset it
			// to 0.
			if (positionLoad.X > -1300)
			{
				positionLoad.X -= 16;
			}
			bool cicloDetenido = false;
			pruebafinal += (float)time.ElapsedGameTime.TotalMilliseconds;
			// The system guide being open forces pause, but the puedepausarse check below can
			// cancel that again in the same frame.
			if (Guide.IsVisible)
				paused = true;
			// In demo mode, after 440000 ms (440 s) of accumulated game time, both modes are
			// unloaded and replaced by the demo ending. pruebafinal then starts again from 0.
			if (demo && pruebafinal > 440000f)
			{
				pruebafinal = 0f;
				Cancion = "stop";
				cancion?.Stop();
				segundoModo.Unload();
				secundario = null;
				primerModo.Unload();
				principal = new finalDemo("final", primerModo, idioma);
			}
			// While the data forbids pausing, for example during the countdown, any pause request
			// is dropped.
			if (!data.datos.puedepausarse)
				paused = false;
			string estado = "none";
			if (data != null)
			{
				if (asignedcontroller)
				{
					if (asignadoJugador)
					{
						// If the signed-in gamer on the active pad changes, the secondary mode
						// becomes a fresh main menu and this frame ends early.
						if (Gamer.SignedInGamers[mandoActivo] != jugador)
						{
							segundoModo.Unload();
							secundario = new MenuPrincipl("menuprincipal", data, segundoModo, mandoActivo, idioma, reinicio: true);
							asignadoJugador = false;
							return false;
						}
					}
					else
					{
						// Until someone signs in on the chosen pad, every Update returns here and
						// shows the sign-in guide whenever it is not already open.
						if (Gamer.SignedInGamers[mandoActivo] == null)
						{
							if (!Guide.IsVisible)
							{
								Guide.ShowSignIn(1, showOnlineOnly: false);
							}
						}
						else
						{
							asignadoJugador = true;
							jugador = Gamer.SignedInGamers[mandoActivo];
						}
						return false;
					}
					// The DataBase's own result overrides the mode's return value later on, but
					// only when it is something other than "none".
					estado = data.Update(time, data, mandoActivo, listadoLogros);
					if (data.Logros != null)
						actualizarLogros(time);
					if (data.detenCiclo)
					{
						cicloDetenido = true;
						paused = false;
					}
				}
			}
			if (cicloDetenido)
				return false;
			if (paused)
				return false;
			if (cancion != null)
			{
				// Volume is the inverse of the "bgmvolumen" setting: 1 gives 1.0, 2 gives 0.5, 4
				// gives 0.25, and 0 or below gives silence.
				float numvol = 0f;
				int vol = data.datos.obtenerVariable("bgmvolumen");
				if (vol > 0)
					numvol = 1f / (float)vol;
				cancion.Volume = numvol;
			}
			clima.update();
			string vuelta = "";
			// Only one mode runs per frame: the secondary mode when present, otherwise the main
			// mode.
			vuelta = ((secundario != null) ? secundario.update(time, data, mandoActivo) : principal.update(time, data, mandoActivo));
			if (vuelta.Equals("exit"))
			{
				return true;
			}
			if (data != null)
			{
				// A change of requested song restarts playback; otherwise a song that has stopped
				// on its own is played again, so songs loop.
				if (!data.datos.cancionActiva.Equals(Cancion))
				{
					Cancion = data.datos.cancionActiva;
					ejecutarMusica();
				}
				else if (Cancion != "stop")
				{
					if (cancion.State == SoundState.Stopped)
					{
						cancion.Play();
					}
				}
				if (!estado.Equals("none"))
					vuelta = estado;
			}
			// While the counter is running (above -1), pausing is blocked; once it passes
			// tiempoContador, efectoFinal is run, its result becomes the command and the counter
			// is set back to -1.
			if (data.datos.obtenerContador("cuentaatras") > -1.0)
				data.datos.puedepausarse = false;
			if (data.datos.obtenerContador("cuentaatras") > (double)tiempoContador)
			{
				data.datos.puedepausarse = true;
				vuelta = MetodosEstaticos.ejecutaTodo(Efecto.realizarEfectos(efectoFinal, data));
				data.datos.asignarContador("cuentaatras", -1.0);
			}
			// A '*' in the result marks a save: for "x*amp/menuprincipal" the part after the first
			// '*' becomes the command and guardar is called.
			string[] agtc = vuelta.Split('*');
			if (agtc.Length > 1)
			{
				vuelta = agtc[1];
				guardar();
			}
			// Split always yields at least one element, so every result, even "" or "none",
			// reaches EjecutarComando; words it does not know match no case and change nothing.
			string[] interpretarCommand = vuelta.Split('/');
			if (interpretarCommand.Length > 0)
			{
				EjecutarComando(interpretarCommand, Content);
			}
			// ejecutar returns false in every path, so Update returns true only when a mode
			// returns "exit".
			return ejecutar(vuelta, secundario == null, Content);
		}

		public void dibujar(SpriteBatch pantalla)
		{
			// FrontToBack sorting draws higher layer depths on top: mode content first, then the
			// load screen at 0.91, the pause shade at 0.99 and text at 1.
			pantalla.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
			if (secundario == null)
				principal.dibujar(pantalla);
			if (secundario != null)
				secundario.dibujar(pantalla);
			dibujarAnimacionLogro(pantalla);
			if (informacionCarga != null && informacionCarga != "none")
			{
				pantalla.DrawString(font, informacionCarga, new Vector2(1000f - font.MeasureString(informacionCarga).X, 620f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
				pantalla.DrawString(font, informacionCarga, new Vector2(996f - font.MeasureString(informacionCarga).X, 616f), Color.Black, 0f, Vector2.Zero, 1.1f, SpriteEffects.None, 1f);
			}
			if (loadscreen != null)
				pantalla.Draw(loadscreen, positionLoad, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
			dibujarContadorFinal(data, pantalla);
			if (paused)
			{
				pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 720), null, new Color(0f, 0f, 0f, 0.5f), 0f, Vector2.Zero, SpriteEffects.None, 0.99f);
				// The X offset subtracts the full unscaled width because the text is drawn at
				// scale 2, which puts it in the horizontal center.
				pantalla.DrawString(font, "PAUSED", new Vector2(640f - font.MeasureString("PAUSED").X, 360f - font.MeasureString("PAUSED").Y / 2f), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 1f);
			}
			pantalla.End();
		}

		/// <summary>
		/// Same layers as the other dibujar overload, but the batch applies adaptaResolucion as its
		/// transform matrix.
		/// </summary>
		public void dibujar(SpriteBatch pantalla, Matrix adaptaResolucion)
		{
			pantalla.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, adaptaResolucion);
			if (secundario == null)
				principal.dibujar(pantalla);
			if (secundario != null)
				secundario.dibujar(pantalla);
			dibujarAnimacionLogro(pantalla);
			if (informacionCarga != null && informacionCarga != "none")
			{
				pantalla.DrawString(font, informacionCarga, new Vector2(1000f - font.MeasureString(informacionCarga).X, 620f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
				pantalla.DrawString(font, informacionCarga, new Vector2(996f - font.MeasureString(informacionCarga).X, 616f), Color.Black, 0f, Vector2.Zero, 1.1f, SpriteEffects.None, 1f);
			}
			if (loadscreen != null)
				pantalla.Draw(loadscreen, positionLoad, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.91f);
			dibujarContadorFinal(data, pantalla);
			if (paused)
			{
				pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 720), null, new Color(0f, 0f, 0f, 0.5f), 0f, Vector2.Zero, SpriteEffects.None, 0.99f);
				pantalla.DrawString(font, "PAUSED", new Vector2(640f - font.MeasureString("PAUSED").X, 360f - font.MeasureString("PAUSED").Y / 2f), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 1f);
			}
			pantalla.End();
		}

		private bool ejecutar(string alpha, bool mode, ContentManager Content)
		{
			StringBuilder builder = new StringBuilder();
			// Only results longer than three characters are checked: the first three characters
			// choose the action and the rest is gathered into builder.
			if (alpha.Length > 3)
			{
				for (int g = 3; g < alpha.Length; g++)
				{
					builder.Append(alpha[g]);
				}
				string direccion = linea(alpha[0], alpha[1], alpha[2]);
				switch (direccion)
				{
				case "int":
					principal = LoadIntro(Content);
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a string from the given characters in order.
		/// </summary>
		private string linea(params char[] letras)
		{
			return new string(letras);
		}

		/// <summary>
		/// Loads each named texture from the "graficos/" folder and returns them in the order
		/// given; no names gives an empty array.
		/// </summary>
		public static Texture2D[] obtenerDibujos(ContentManager Content, params string[] dibujos)
		{
			Texture2D[] obtenido = new Texture2D[dibujos.Length];
			for (int y = 0; y < obtenido.Length; y++)
				obtenido[y] = Content.Load<Texture2D>("graficos/" + dibujos[y]);
			return obtenido;
		}

		private IModo LoadIntro(ContentManager Content)
		{
			string[][] file = null;
			if (File.Exists(Content.RootDirectory + "/Registro.xnb"))
				file = Content.Load<string[][]>(linea('R', 'e', 'g', 'i', 's', 't', 'r', 'o'));
			else
				return null;
			string line = file[0][0];
			return null;
		}

		/// <summary>
		/// Reads the text after the first '#': "intro#lluvia" gives "lluvia", a part starting with
		/// "para" also stops the weather, and a part starting with "nulo" or no '#' at all gives
		/// "none".
		/// </summary>
		private string controlClima(string aParsear)
		{
			string parse = aParsear;
			string[] vuelta = parse.Split('#');
			if (vuelta.Length > 1)
			{
				if (vuelta[1].StartsWith("nulo"))
					return "none";
				else
				{
					if (vuelta[1].StartsWith("para"))
						clima.parar();
					return vuelta[1];
				}
			}
			else
				return "none";
		}

		/// <summary>
		/// Copies each achievement's poseido flag into a new array, in the same order as
		/// data.Logros.
		/// </summary>
		public bool[] activedAchievmnents
		{
			get
			{
				bool[] result = new bool[data.Logros.Length];
				for (int y = 0; y < result.Length; y++)
				{
					result[y] = data.Logros[y].poseido;
				}
				return result;
			}
		}

		/// <summary>
		/// Read-and-clear flag: returns true once after any achievement popup starts, then false
		/// until the next one.
		/// </summary>
		public bool modifiedLogros
		{
			get
			{
				if (hacambiadounlogro)
				{
					hacambiadounlogro = false;
					return true;
				}
				return false;
			}
		}

		public int puntuacion
		{
			get
			{
				return data.datos.obtenerVariable("puntuacion");
			}
		}

		private void dibujarAnimacionLogro(SpriteBatch Pantalla)
		{
			if (vista)
			{
				string nombre;
				if (idioma.Equals("esp", StringComparison.InvariantCultureIgnoreCase))
					nombre = linea('f', 'a', 'l', 's', 'a', ' ', 'h', 'a', 'z', 'a', 'ñ', 'a', ' ', 'D', 'e', 's', 'b', 'l', 'o', 'q', 'u', 'e', 'a', 'd', 'o');
				else
					nombre = linea('F', 'a', 'k', 'e', ' ', 'f', 'a', 't', 'e', ' ', 'U', 'n', 'l', 'o', 'c', 'k', 'e', 'd');
				// The achievement texture is a two-frame strip, so each frame is half its width
				// and frameactual picks which half is drawn.
				int width = dibu.Width / 2;
				// Positions are laid out with 960 as the center and 1080 as the bottom, 100 px
				// above the bottom edge, then passed through Calculo.reescalar720p.
				Rectangle destino = new Rectangle(960 - width / 2, 1080 - (100 + dibu.Height), width, dibu.Height);
				Rectangle origen = new Rectangle(frameactual * width, 0, width, dibu.Height);
				Pantalla.Draw(dibu, Calculo.reescalar720p(destino), origen, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.9f);
				Pantalla.DrawString(font4, nombre, Calculo.reescalar720p(new Vector2(destino.X + 167, destino.Y + 30)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
				Pantalla.DrawString(font4, info, Calculo.reescalar720p(new Vector2(destino.X + 170, destino.Y + 75)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
			}
		}

		private void ejecutarMusica()
		{
			// On "stop" the current instance is stopped; otherwise Cancion must be a key in
			// canciones, or the indexer throws. The new instance starts at volume 0.5 until the
			// next Update applies the bgmvolumen setting.
			if (Cancion.Equals("stop"))
			{
				cancion?.Stop();
				data.datos.estanCantando = numeroCancion;
			}
			else
			{
				if (cancion != null)
					cancion.Stop();
				cancion = canciones[Cancion].CreateInstance();
				cancion.Volume = 0.5f;
				cancion.Play();
				data.datos.estanCantando = numeroCancion;
			}
		}

		private void dibujarContadorFinal(DataBase data, SpriteBatch Pantalla)
		{
			// Shown only while the counter is strictly between 0 and tiempoContador.
			if (data.datos.obtenerContador("cuentaatras") > 0.0 && data.datos.obtenerContador("cuentaatras") < tiempoContador)
			{
				StringBuilder sb = new StringBuilder();
				double resto = (double)tiempoContador - data.datos.obtenerContador("cuentaatras");
				// The cast applies to resto before dividing: resto 12345.6 gives 1234, so min 12
				// and segu 34, shown as "12:34". A min above 60 splits into hours, so 75 becomes
				// "1:15:..".
				int result = (int)resto / 10;
				int hora = 0;
				int min = result / 100;
				int min2 = 0;
				int segu = 0;
				if (min > 60)
				{
					hora = min / 60;
					min2 = min - hora * 60;
				}
				else
					min2 = min;
				if (hora > 0)
					sb.Append(hora.ToString() + ":");
				if (min2 > 9)
					sb.Append(min2.ToString());
				else
					sb.Append("0" + min2.ToString());
				sb.Append(":");
				segu = result - min * 100;
				if (segu == 100)
					sb.Append("00");
				else if (segu > 9)
					sb.Append(segu.ToString());
				else
					sb.Append("0" + segu.ToString());
				Pantalla.DrawString(redFont, sb.ToString(), new Vector2(95f, 80f), Color.Red, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
				Pantalla.Draw(fondoCuenta, new Vector2(75f, 75f), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.999f);
			}
		}

		private void actualizarLogros(GameTime time)
		{
			for (int g = 0; g < data.Logros.Length; g++)
			{
				// Each achievement that is owned but not yet marked with asignado gets a popup and
				// asignar is called; when several appear at once, the last one in the array is the
				// one shown.
				if (data.Logros[g].poseido && !data.Logros[g].asignado)
				{
					bool espanol = idioma.Equals("esp");
					vista = true;
					dibu = premios.obtenerTextura(data.Logros[g].nombre[0]);
					if (espanol)
						info = data.Logros[g].nombre[0];
					else
						info = data.Logros[g].nombre[1];
					data.Logros[g].asignar();
					hacambiadounlogro = true;
				}
			}
			if (vista)
			{
				countLogro += (float)time.ElapsedGameTime.TotalMilliseconds;
				controlTiempoLogros += (float)time.ElapsedGameTime.TotalMilliseconds;
				// Switches the popup between its two frames every 800 ms and hides it after 3000
				// ms; both timers reset only once the popup is hidden.
				if (controlTiempoLogros > 800f)
				{
					controlTiempoLogros = 0f;
					if (frameactual == 0)
						frameactual = 1;
					else
						frameactual = 0;
				}
				if (countLogro > 3000f)
				{
					vista = false;
				}
			}
			else
			{
				controlTiempoLogros = 0f;
				countLogro = 0f;
			}
		}

		private void guardar()
		{
		}

		private void EjecutarComando(string[] g, ContentManager Content)
		{
			// g[0] picks the action, and most cases read g[1], so they need a second '/' segment.
			// Each mode switch unloads the content manager it reuses before building the new mode.
			switch (g[0])
			{
			case "messenger":
				segundoModo.Unload();
				secundario = new Messenger(segundoModo, g[1], idioma, mandoActivo);
				break;
			case "idioma":
				idioma = g[1];
				principal = new modoInterrogatorio(mandoActivo, primerModo, "intro", idioma, controlClima(g[1]), data);
				break;
			case "opciones":
				opciones = g[1].Split(';');
				break;
			// "000" to "003" choose pads One to Four, which also starts the sign-in check in
			// Update.
			case "000":
				asignedcontroller = true;
				mandoActivo = PlayerIndex.One;
				break;
			case "001":
				asignedcontroller = true;
				mandoActivo = PlayerIndex.Two;
				break;
			case "002":
				asignedcontroller = true;
				mandoActivo = PlayerIndex.Three;
				break;
			case "003":
				asignedcontroller = true;
				mandoActivo = PlayerIndex.Four;
				break;
			case "menu":
				positionLoad.X = 0;
				clima.parar();
				segundoModo.Unload();
				data.datos.canciones = canciones.Keys.ToArray();
				secundario = new Menu(segundoModo, idioma, mandoActivo, data);
				break;
			case "dialogo":
				segundoModo.Unload();
				secundario = new modoInterrogatorio(mandoActivo, segundoModo, g[1].Split('#')[0], idioma, controlClima(g[1]), data);
				break;
			case "batalla":
				segundoModo.Unload();
				// The argument is read as "a-b", and its two halves are passed separately to
				// Batalla.
				secundario = new Batalla(segundoModo, mandoActivo, idioma, g[1].Split('-')[0], g[1].Split('-')[1]);
				break;
			case "salida":
				data.interdata = "refresh";
				segundoModo.Unload();
				secundario = null;
				clima.devolveraccion();
				break;
			case "Portopia":
			{
				segundoModo.Unload();
				secundario = null;
				clima.devolveraccion();
				string[] permitido = g[1].Split('+');
				// The argument is read as "a+b", giving Portopia's first two parameters. The
				// secondary mode is cleared and the weather action restored first.
				principal = new Portopia(permitido[0], permitido[1], primerModo, data, idioma, mandoActivo, clima);
				break;
			}
			case "clima":
				clima.ExeClima(g[1]);
				break;
			case "sav":
				guardar();
				break;
			case "pcd":
				segundoModo.Unload();
				secundario = new PCDesktop(segundoModo, idioma, data, mandoActivo, g[1]);
				break;
			case "secpan":
				segundoModo.Unload();
				secundario = new PantallaNumerica(segundoModo, g[1], mandoActivo);
				break;
			// Clears both modes and the current song name before starting the horde mode in the
			// main content manager.
			case "horda":
				Cancion = "stop";
				segundoModo.Unload();
				secundario = null;
				primerModo.Unload();
				principal = new KombateHorda(mandoActivo, idioma, data, primerModo, g[1]);
				break;
			case "botica":
				segundoModo.Unload();
				secundario = new AutoBotiquin(segundoModo, mandoActivo, data, g[1], idioma);
				break;
			case "amp":
				primerModo.Unload();
				secundario = null;
				segundoModo.Unload();
				principal = new MenuPrincipl(g[1], data, primerModo, mandoActivo, idioma, reinicio: true);
				break;
			case "ama":
				segundoModo.Unload();
				secundario = new MenuPrincipl(g[1], data, segundoModo, mandoActivo, idioma, reinicio: false);
				break;
			case "gyw":
				data.datos.cancionActiva = "stop";
				segundoModo.Unload();
				secundario = new GameWatchScreen(Content, g[1], idioma, data, mandoActivo, ref sonidos);
				break;
			case "cred":
				segundoModo.Unload();
				secundario = new Creditos(segundoModo, idioma, mandoActivo);
				break;
			case "manual":
				segundoModo.Unload();
				secundario = new Manual(g[1], segundoModo, idioma, mandoActivo);
				break;
			case "inf":
				segundoModo.Unload();
				secundario = new Informe(segundoModo, mandoActivo, data, idioma, g[1]);
				break;
			// Loads the named state, runs its result and dispatches that result again as a new
			// command, recursively.
			case "fld":
			{
				string cadena = MetodosEstaticos.ejecutaTodo(data.FastStateLoad(g[1]), data);
				EjecutarComando(cadena.Split('/'), Content);
				break;
			}
			case "lgm":
				segundoModo.Unload();
				secundario = new LogroManual(segundoModo, idioma, mandoActivo, data);
				break;
			case "lgb":
				segundoModo.Unload();
				secundario = new LogrosBasicos(segundoModo, idioma, mandoActivo, data);
				break;
			case "demo":
				segundoModo.Unload();
				secundario = new CompraDemo(segundoModo, idioma, mandoActivo);
				break;
			case "cfg":
			{
				string ajc = "amp/menuprincipal";
				// Only the argument "intro" makes the key setup return to the intro dialogue; any
				// other value returns it to the main menu.
				if (g[1].Equals("intro"))
					ajc = "dialogo/intro";
				segundoModo.Unload();
				secundario = new AsignarTeclas(segundoModo, data, ajc);
				break;
			}
			case "cfx":
				segundoModo.Unload();
				secundario = new BGMMenu(data, segundoModo, mandoActivo, idioma);
				break;
			}
			if (g[0].Equals("salida"))
				secundario = null;
		}
	}
}
