/*
 * A first-aid screen where the player picks a patient, raises three counters (red, blue, green) to
 * between 0 and 10 with a gamepad, and confirms the result. The constructor loads one row of data
 * per patient and locks any patient whose success or failure condition already holds. `update` is
 * called every frame. It moves the selection, raises counters, cycles patients and, on confirm,
 * compares a weighted sum of the counters against that patient's accepted values to run either the
 * success or the failure effects. `dibujar` reads the same counters, selection and timer fields to
 * draw the bars, highlight and confirm button.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
namespace Modos.secundariosBizarros
{
    /// <summary>
    /// Implements `Modos.IModo`; `update` returns "salida" to ask to leave the screen and "none"
    /// otherwise, while `terminado` always returns true.
    /// </summary>
    public class AutoBotiquin : Modos.IModo
    {
        /// <summary>
        /// True while the highlight sits on the confirm button instead of a bar; any horizontal
        /// input in `update` toggles it.
        /// </summary>
        private bool paraConfirmar;
        /// <summary>
        /// Stays at -1 while idle; a confirm sets it to 0, after which `update` adds elapsed
        /// milliseconds until it passes 800 and returns to -1, and `dibujar` shows the pressed
        /// button texture while it is 0 or more.
        /// </summary>
        private float confirmado =-1;
        /// <summary>
        /// Goes false after each direction move and back to true once `controlTeclado` has gathered
        /// more than 250 ms; it is passed to `MetodosEstaticos.dir` each frame.
        /// </summary>
        private bool permitirTeclado;
        private float controlTeclado;

        /*  puntero:
            0 barra roja
            1 barra azul
            2 barra verde
         */
        private int Puntero;
        /// <summary>
        /// Index of the patient row in `_datosBotiquin` currently shown and edited; every
        /// per-patient array is indexed by it.
        /// </summary>
        private int caraActiva;
        private string Idioma;


        private AlmacenImagenes _dibujos;
        private PlayerIndex _Mando;
        /// <summary>
        /// Base texture names of the three bars, in the same order as `Puntero`; adding "fondo"
        /// gives each bar's background texture.
        /// </summary>
        private string[] _barras = {"barravida","barraturbo","barracansancio"};
        private string[] mensajesesp = { "confirmar", "salir", "seleccionar paciente" };
        private string[] mensajeing = { "confirm", "exit", "choose patient" };

        /// <summary>
        /// One counter per patient for each colour, starting at 0 and capped at 10 by `update`; -1
        /// in all three marks a patient locked by `ValidarAcciones`.
        /// </summary>
        private int[] _pulsacionesRojo;
        private int[] _pulsacionesAzul;
        private int[] _pulsacionesVerde;


        /// <summary>
        /// Top-left corner of each bar, also where the yellow highlight is drawn when `Puntero`
        /// selects that bar.
        /// </summary>
        private Vector2[] _barPos = { new Vector2 (497,349),new Vector2(497,409), new Vector2(497,469)};
        private Vector2[] _numPos = { new Vector2(565,358) ,new Vector2(565,418),new Vector2(565,478)};

        private Vector2[] _posMensajes = { new Vector2(361,554),new Vector2(542,554),new Vector2(665,554) };
        private Vector2 _botonConfirma = new Vector2(681,467);
        private Rectangle _face = new Rectangle(710,350,92,103);


        /// <summary>
        /// One row per patient: column 0 is the face texture name, column 1 the '#'-separated
        /// accepted sums, and columns 2 and 3 are the success and failure strings, used both as
        /// conditions and as effects.
        /// </summary>
        private string[][] _datosBotiquin;

        /// <summary>
        /// Gamepad state from the previous frame, handed to the input helpers so they can compare
        /// it with the current one.
        /// </summary>
        private GamePadState _previo;

        private SpriteFont font,pmensajes;
        public bool terminado
        {
            get { return true; }
        }

        public AutoBotiquin(ContentManager content, PlayerIndex mando, DataBase data,string nombre,string idioma)
        {
            Idioma = idioma;
            font = content.Load<SpriteFont>("fuentes/numerobotiquin");
            pmensajes = content.Load<SpriteFont>("fuentes/mensbotiquin");

            // All three counter arrays take the row count and start at zero, so every patient
            // begins unlocked until `ValidarAcciones` runs.
            _datosBotiquin = content.Load<string[][]>("datos/botiquin/" + nombre);
            _pulsacionesAzul = new int[_datosBotiquin.Length];
            _pulsacionesRojo = new int[_datosBotiquin.Length];
            _pulsacionesVerde = new int[_datosBotiquin.Length];

            _dibujos = new AlmacenImagenes(content,"botiquin");
            _Mando = mando;

            ValidarAcciones(data);

        }
        public void dibujar(SpriteBatch pantalla)
        {
            // Layer depths rise from this background at 0 through bar fill .55, border .6,
            // highlight .7, face .8 and numbers .85 to the messages at 1.
            pantalla.Draw(_dibujos.obtenerTextura("botiquin"),Vector2.Zero,null,Color.White,0,Vector2.Zero,1,SpriteEffects.None,0);



            for(int i =0;i<_barPos.Length;i++)
            {
                pantalla.Draw(_dibujos.obtenerTextura(_barras[i] + "fondo"),_barPos[i],null,Color.White,0,Vector2.Zero,1,SpriteEffects.None,.5f);
                Texture2D textura = _dibujos.obtenerTextura(_barras[i]);
                int porcentaje =0;
                switch (i)
                {
                    case 0:
                        // The fill grows 3 percent per press from a base of 70: 0 presses gives
                        // 70%, 10 gives 100%, and a locked -1 gives 67%.
                        porcentaje =70 + (_pulsacionesRojo[caraActiva]*3);
                        if (_pulsacionesRojo[caraActiva]>-1)
                            pantalla.DrawString(font, _pulsacionesRojo[caraActiva].ToString(), _numPos[i], Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .85f);
                        else
                            pantalla.DrawString(font,"asigned", new Vector2(_numPos[i].X - (font.MeasureString("asigned").X / 2), _numPos[i].Y), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .85f);
                        break;
                    case 1:
                        porcentaje = 70 + (_pulsacionesAzul[caraActiva] * 3);
                        if (_pulsacionesRojo[caraActiva] > -1)
                            pantalla.DrawString(font, _pulsacionesAzul[caraActiva].ToString(), _numPos[i], Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .85f);
                        else
                            pantalla.DrawString(font, "asigned", new Vector2(_numPos[i].X - (font.MeasureString("asigned").X / 2), _numPos[i].Y), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .85f);
                        break;
                    case 2:
                        porcentaje = 70 + (_pulsacionesVerde[caraActiva] * 3);
                        if (_pulsacionesRojo[caraActiva] > -1)
                            pantalla.DrawString(font, _pulsacionesVerde[caraActiva].ToString(), _numPos[i], Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .85f);
                        else
                            pantalla.DrawString(font, "asigned", new Vector2(_numPos[i].X - (font.MeasureString("asigned").X/2), _numPos[i].Y), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .85f);
                        break;

                }

                // Both the destination and the source rectangle use this width, so the bar texture
                // is cropped rather than squashed; with a 200 px texture and 5 presses, 85% gives
                // 170 px.
                int w = (textura.Width*porcentaje)/100;
                pantalla.Draw(textura,
                    new Rectangle((int)_barPos[i].X,(int)_barPos[i].Y,w,textura.Height),
                    new Rectangle(0,0,w,textura.Height),
                    Color.White,
                    0,
                    Vector2.Zero,
                    SpriteEffects.None,
                    .55f);

                pantalla.Draw(_dibujos.obtenerTextura("bordeblanco"),_barPos[i],null,Color.White,0,Vector2.Zero,1,SpriteEffects.None,.6f);
            }

                // Only one yellow border is drawn: on the confirm button when `paraConfirmar` is
                // set, otherwise on the bar that `Puntero` selects.
                if (paraConfirmar)
                 pantalla.Draw(_dibujos.obtenerTextura("bordeamarillobotiquin"), _botonConfirma, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .7f);
                else 
                    pantalla.Draw(_dibujos.obtenerTextura("bordeamarillobotiquin"), _barPos[Puntero], null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .7f);
            
                    pantalla.Draw(_dibujos.obtenerTextura(_datosBotiquin[caraActiva][0]),_face,null,Color.White,0,Vector2.Zero,SpriteEffects.None,.8f);
                        if (confirmado <0)
                          pantalla.Draw(_dibujos.obtenerTextura("botonconfirm1"), _botonConfirma, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .5f);
                        else
                         pantalla.Draw(_dibujos.obtenerTextura("botonconfirm2"), _botonConfirma, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .5f);

            for(int i =0;i<_posMensajes.Length;i++)
            {
                string ms = "";
                // Only the exact value "esp" selects the Spanish texts; any other language code
                // falls back to English, matched by index to `_posMensajes`.
                if (Idioma.Equals("esp")) ms = mensajesesp[i];
                else ms = mensajeing[i];

                pantalla.DrawString(pmensajes,ms,_posMensajes[i],Color.White,0,Vector2.Zero,1,SpriteEffects.None,1);
            }
        }

        /// <summary>
        /// Locks each patient for which `Condicion.cumpleTodas` holds on either its success column
        /// or its failure column, by setting all three of its counters to -1. It runs at
        /// construction and after each confirm, so a resolved patient can no longer be edited.
        /// </summary>
        private void ValidarAcciones(DataBase data)
        {
            for (int i =0;i<_datosBotiquin.Length;i++)
            {
                if (Condicion.cumpleTodas(_datosBotiquin[i][2], data)||
                    Condicion.cumpleTodas(_datosBotiquin[i][3], data))
                    {
                        _pulsacionesAzul[i] = -1;
                        _pulsacionesRojo[i] = -1;
                        _pulsacionesVerde[i] = -1;
                    }
            }
        }
        /// <summary>
        /// Worked example: red 2, green 4 and blue 1 give 800 - (20 + 50) = 730; with every counter
        /// at most 10, red alone can reach at most 4000.
        /// </summary>
        private int sumaTotal(int index)
        {
                /*El número obtenido se calcula con la siguiente fórmula= back*400 - (bps *5 + acu * 50)
                    roja = back
                    azul = acu
                    verde = bps
                */
               return ((_pulsacionesRojo[index]*400)-((_pulsacionesVerde[index]*5)+(_pulsacionesAzul[index]*50)));
        }

        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            if (confirmado > -1)
            {
                // Starting from exactly 0 still passes the -1 test, so the timer keeps running on
                // the frame right after a confirm.
                confirmado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (confirmado > 800)
                    confirmado = -1;
            }

            if (!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250)
                {
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }

            bool[] direcciones = MetodosEstaticos.dir(mando, _previo, permitirTeclado);
            bool[] botones = MetodosEstaticos.botons(mando,_previo);

            // The old state is stored only after both helpers have read it, so on the next frame
            // they compare against this frame's pad state.
            _previo = GamePad.GetState(mando);

            // Direction 0 moves the selection back and direction 1 forward, each wrapping around
            // the three bars; each move clears `permitirTeclado` to start the 250 ms wait.
            if (direcciones[0])
            {
                Puntero--;
                if (Puntero <0)
                    Puntero = _barPos.Length -1;

                permitirTeclado = false;
            }
            else if (direcciones[1])
            {
                Puntero++;
                if (Puntero > _barPos.Length-1)
                {
                    Puntero = 0; 
                }
                permitirTeclado = false;
            }

            if (direcciones[2] || direcciones[3])
            {
                paraConfirmar = !paraConfirmar;
                permitirTeclado = false;
            }

            // A locked patient has blue at -1 and no other path lowers a counter below 0, so this
            // test blocks both editing and confirming for that patient.
            if (botones[0] && _pulsacionesAzul[caraActiva]>-1)
            {
                if (paraConfirmar)
                {
                    confirmado = 0;
                    // `int.Parse` throws on any piece that is not an integer, so column 1 must
                    // hold only numbers joined by '#', such as "730#1200".
                    string[] presuntos = _datosBotiquin[caraActiva][1].Split('#');
                    bool si = false;

                    foreach(string valor in presuntos)
                    {
                        int n = int.Parse(valor);
                        if (n.Equals(sumaTotal(caraActiva)))
                        {
                            si = true;
                            // The first accepted value that matches the sum runs the success
                            // effects once and stops the loop; the counters are left unchanged
                            // afterwards.
                            Efecto.realizarEfectos(_datosBotiquin[caraActiva][2],data);
                            ValidarAcciones(data);
                            break;
                        }
                    }
                    // When no accepted value matches, the failure effects from column 3 run
                    // instead, and the patient is checked again for locking.
                    if (!si)
                    {
                        Efecto.realizarEfectos(_datosBotiquin[caraActiva][3], data);
                        ValidarAcciones(data);
                    }


                }
                else
                {
                    switch (Puntero)
                    {
                        case 0:
                            // Each press on the selected bar adds one, up to 10; presses beyond
                            // that are ignored.
                            if (_pulsacionesRojo[caraActiva]<10)
                                _pulsacionesRojo[caraActiva]++;
                            break;
                        case 1:
                            if (_pulsacionesAzul[caraActiva] < 10)
                                _pulsacionesAzul[caraActiva]++;
                            break;
                        case 2:
                            if (_pulsacionesVerde[caraActiva] < 10)
                                _pulsacionesVerde[caraActiva]++;
                            break;
                    }
                }
            }

            if (botones[2])
            {
                // Button 2 moves to the next patient and wraps from the last row back to the
                // first.
                if (caraActiva < _datosBotiquin.Length-1)
                    caraActiva++;
                else
                    caraActiva = 0;
            }

            if (botones[3])
                return "salida";

            return "none";
        }
    }
}
