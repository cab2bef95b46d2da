/*
 * Loads and runs one animated scene sprite described by a single text entry. The constructor
 * parses name, visibility, position, frame count, graphic path, frame rate, animation mode and an
 * optional route, and loads every frame texture. Each update advances the frame on a timer and,
 * when a route exists, moves the sprite along it through posicionado, handling wait, frame-block
 * and restart commands stored as sentinel coordinates. The draw overloads place the current frame
 * at the sprite position; the dibujar92 variants also subtract a camera offset and compute a layer
 * depth. Finished and movement flags are exposed through properties and reset by
 * inicializarAnimacion.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos
{
    public class stickStack
    {

        bool terminadoenGif;
        /// <summary>
        /// Bottom-left point of the current frame: at (100, 50) with a 120-pixel-high frame it
        /// gives (100, 170).
        /// </summary>
        public Vector2 Posicionado
        {
            get
            {
                return new Vector2(posicion.X, posicion.Y + imagenes[actualframe].Height);
            }
        }
        /// <summary>
        /// Backed by terminadoenGif, which becomes true when a route is completed or on any update
        /// of a frozen sprite.
        /// </summary>
        public bool enMovimiento
        {
            get
            {
                return terminadoenGif;

            }

        }
        /// <summary>
        /// True while a route exists and the sprite is not frozen; a play-once route clears ruta at
        /// its end, which makes this false.
        /// </summary>
        public bool estaMoviendose
        {
            get
            {
                if (quieto)
                    return false;
                else return !(ruta == null);


            }
        }
        public bool Dibujado
        {
            get
            {
                return dibujadillo;
            }
        }

        public bool Terminado
        {
            get
            {
                return terminadillo;

            }


        }
        /// <summary>
        /// Covers only the bottom fifth of the current frame, using integer division: a
        /// 100-pixel-high frame at y 40 gives a box starting at y 120 with height 20.
        /// </summary>
        public Rectangle Colisionable
        {
            get
            {
                return new Rectangle((int)posicion.X, (int)posicion.Y + imagenes[actualframe].Height / 5 * 4, imagenes[actualframe].Width, imagenes[actualframe].Height / 5);
            }

        }
        /// <summary>
        /// Milliseconds spent on the current wait or termina command; reset when that command ends.
        /// </summary>
        double timeQuieto;
        int cuentaAvances;
        bool quieto=false;
        /// <summary>
        /// Set by "animadovideo": keeps a single-frame sprite from being frozen and forces gif on.
        /// </summary>
        bool noquieto;
        bool gif;
        /// <summary>
        /// Highest frame-block index a route can switch to; imagenes holds maxavances + 1 blocks of
        /// maxframes frames.
        /// </summary>
        int maxavances;
        int punteroRuta;
        /// <summary>
        /// Route points, with commands stored as sentinel values: "avanza" as (5000, 50), "termina"
        /// as (5900, 50), and "tiempo,N" as (N, 5000). Null means the sprite does not move.
        /// </summary>
        Vector2[] ruta;
        /// <summary>
        /// Offset into imagenes of the current frame block, a multiple of maxframes.
        /// </summary>
        int advance;
        /// <summary>
        /// Pixels moved per axis per update when following the route, and also the tolerance for
        /// reaching a point.
        /// </summary>
        int aceleracion;
        int tasaDeFrames;
        bool dibujadillo;
       public bool colisionPosible = false;
        public string nombre;
        bool terminadillo;
        Vector2 posicion;
        /// <summary>
        /// Starting position, restored by a termina command.
        /// </summary>
        Vector2 registro;
        /// <summary>
        /// Destination rectangle for drawing; with four coordinates its size is fixed, otherwise it
        /// is rebuilt from the frame size on every draw.
        /// </summary>
        Rectangle Posicion;
        bool cambiaTamaño = false;
        int maxframes;
        double tiempo;
        int actualframe;
        Texture2D[] imagenes;
       bool fondoSuelo;
        bool fondoLejano;


        public stickStack(ContentManager content, string info,string idioma)
        {

           
            // A leading "!" makes the text after '¡' a suffix added to every texture file name; a
            // leading "*" appends the language code to the graphic path.
            bool especialIdioma = info.StartsWith("!");
            bool idiomaIncluido = info.StartsWith("*");

            if (idiomaIncluido)
            {

                info.TrimStart('*');

            }



            string[] stick = info.Split('¡');//0,1


            string extensionArchivo = "";

            if (especialIdioma)
                extensionArchivo = stick[1];

           ruta = null;
            posicion = Vector2.Zero;
            Posicion = new Rectangle(0, 0, 0, 0);

            cambiaTamaño = false;
                // '|'-separated fields: 0 name, 1 "dibujado" plus an optional "#suelo" or
                // "#fondo", 2 "x,y" or "x,y,w,h", 3 frame count, 4 graphic path, 5 frames per
                // second, 6 animation mode, and with a route 7 route, 8 step size and 9
                // frame-block count.
                string[] parametros = stick[0].Split('|');
                nombre = parametros[0];


            string[] masInfo = parametros[1].Split('#');

            if (masInfo.Length > 1 && masInfo[1].Equals("suelo", StringComparison.OrdinalIgnoreCase)) fondoSuelo = true;
            if (masInfo.Length > 1 && masInfo[1].Equals("fondo", StringComparison.OrdinalIgnoreCase)) fondoLejano = true;

            // Any value other than "dibujado", ignoring case, makes the sprite start hidden;
            // borrar can change this later.
            dibujadillo = (masInfo[0].Equals("dibujado", StringComparison.CurrentCultureIgnoreCase));


           
            string[] coordenadas = parametros[2].Split(',');


            if (!(coordenadas.Length < 4))
            {

                Posicion = new Rectangle(int.Parse(coordenadas[0]), int.Parse(coordenadas[1]), int.Parse(coordenadas[2]), int.Parse(coordenadas[3]));
                cambiaTamaño = true;

            }

            posicion = new Vector2(float.Parse(coordenadas[0]), float.Parse(coordenadas[1]));
            registro = new Vector2(float.Parse(coordenadas[0]), float.Parse(coordenadas[1]));

            maxframes = int.Parse(parametros[3]);
            if (parametros.Length > 7)//stick creado con rutas
            {
                string[] rutas = parametros[7].Split('#');
                ruta = new Vector2[rutas.Length];

                for (int i = 0; i < ruta.Length; i++)
                {
                    string[] puntosAvance = rutas[i].Split(',');

                    if (rutas[i].Equals("avanza", StringComparison.OrdinalIgnoreCase))

                        ruta[i] = new Vector2(5000, 50);

                    else if (rutas[i].Equals("termina", StringComparison.OrdinalIgnoreCase))

                        ruta[i] = new Vector2(5900, 50);

                    else if (puntosAvance[0].Equals("tiempo", StringComparison.OrdinalIgnoreCase)) ruta[i] = new Vector2(int.Parse(puntosAvance[1]), 5000);
                    else ruta[i] = new Vector2(int.Parse(puntosAvance[0]), int.Parse(puntosAvance[1]));

                }

                aceleracion = int.Parse(parametros[8]);
                maxavances = int.Parse(parametros[9]);

                // Example: maxframes 4 and maxavances 2 allocate 12 textures, loaded as path1 to
                // path12 and used in blocks starting at 0, 4 and 8.
                imagenes = new Texture2D[maxframes * (maxavances + 1)];

            }
            else
            {
               
               
                imagenes = new Texture2D[maxframes];
            }
            tasaDeFrames = int.Parse(parametros[5]);





            // Without field 6 the sprite loops; "animado" loops, "animadovideo" loops and is never
            // frozen, and any other value plays once.
            if (parametros.Length > 6)
            {
                gif=(parametros[6].Equals("animado", StringComparison.OrdinalIgnoreCase));

                noquieto = (parametros[6].Equals("animadovideo", StringComparison.OrdinalIgnoreCase));

                if (noquieto) gif = true;
            }
            else gif = true;



            if (maxframes > 1)
            {
                string rawGrafico = parametros[4];

                if (idiomaIncluido) rawGrafico += idioma;

                // Frames are numbered from 1 in the file names, so imagenes[2] loads "graficos/" +
                // path + "3" + suffix.
                for (int i = 0; i < imagenes.Length; i++) imagenes[i] = content.Load<Texture2D>("graficos/" + rawGrafico + (i + 1) + extensionArchivo);


            }
            else
            {
                string rawGrafico = parametros[4];

                if (idiomaIncluido) rawGrafico += idioma;


                imagenes[0] = content.Load<Texture2D>("graficos/" + rawGrafico + extensionArchivo);
                
                // A single-frame sprite is frozen unless the mode is "animadovideo", so update
                // never advances it or follows its route.
                if (!noquieto) quieto = true;

               
            }

            tiempo = 0;
            actualframe = 0;



        }

        public void update(GameTime time)
        {

            if (!quieto)
            {
                tiempo += time.ElapsedGameTime.TotalMilliseconds;

                // 1000 / tasaDeFrames is integer division, so 12 fps gives a new frame after more
                // than 83 ms; a frame rate of 0 throws DivideByZeroException.
                if (tiempo > 1000 / tasaDeFrames)
                {
                    tiempo = 0;

                    actualframe++;


                     // A play-once sprite without a route freezes after its last frame and,
                     // because of the modulo below, freezes showing frame 0. Other sprites instead
                     // set Terminado each time they wrap.
                     if (!gif && ruta == null&&actualframe > maxframes - 1)
                     {

                        quieto = true;

                    }

                     else if (actualframe > maxframes - 1)
                    {
                        terminadillo = true;
                    }


                    actualframe %= maxframes;
                }

                if (ruta != null)
                {

                    // posicionado moves the sprite one step toward the current point and reports
                    // true once it is there, or at once when the point is a command.
                    if (posicionado())
                    {
                        // termina waits until timeQuieto passes the stored 5900 ms, then restores
                        // the starting position, frame block and route pointer; returning here
                        // skips the end-of-route check below.
                        if (ruta[punteroRuta].X == 5900)//comando termina
                        {

                            timeQuieto += time.ElapsedGameTime.TotalMilliseconds;

                            if (timeQuieto > ruta[punteroRuta].X)
                            {

                                posicion = registro;

                                advance = 0;
                                cuentaAvances = 0;
                                timeQuieto = 0;
                                punteroRuta = 0;

                            }

                            return;
                        }


                        // "tiempo,N" holds the sprite for more than N ms before the next point, so
                        // "tiempo,500" waits just over half a second.
                        if (ruta[punteroRuta].Y > 4500)//comando espera
                        {
                            timeQuieto += time.ElapsedGameTime.TotalMilliseconds;

                            if (timeQuieto > ruta[punteroRuta].X)
                            {
                                timeQuieto = 0;
                                punteroRuta++;
                            }
                        }
                        else
                        {
                            // avanza switches to the next block of frames, wrapping back to block
                            // 0 after maxavances.
                            if (ruta[punteroRuta].X > 4500)
                            {

                                advance += maxframes;
                                cuentaAvances++;

                                if (imagenes[cuentaAvances] == null)
                                {
                                    advance = 0;
                                    cuentaAvances = 0;
                                }

                                if (cuentaAvances > maxavances)
                                {
                                    advance = 0;
                                    cuentaAvances = 0;
                                }

                            }
                            punteroRuta++;
                        }
                    }


                    // After the last point a play-once sprite drops its route and stops moving; a
                    // looping one restarts the route from its current position, since only termina
                    // restores registro.
                    if (punteroRuta > ruta.Length-1)
                    {
                           if (!gif)
                        {
                            terminadoenGif = true;
                            terminadillo = true;
                            ruta = null;
                            punteroRuta = 0;

                        }
                        else
                        {
                            terminadoenGif = true;
                            terminadillo = true;
                            punteroRuta = 0;
                        }
                    }

                }






            }
            else terminadoenGif = true;
        }
        public void dibujar(SpriteBatch pantalla)
        {

            

            if (dibujadillo)
            {
                if (!cambiaTamaño)
                {
                    

                    // Without a fixed size the rectangle takes the size of frame actualframe,
                    // while the texture drawn is frame actualframe + advance.
                    Posicion = new Rectangle((int)posicion.X, (int)posicion.Y, imagenes[actualframe].Width, imagenes[actualframe].Height);
                }
                else
                {
                    Posicion.X = (int)posicion.X;
                    Posicion.Y = (int)posicion.Y;

                }

                pantalla.Draw(imagenes[actualframe + advance],Posicion,null,Color.White,0f,Vector2.Zero,SpriteEffects.None, 0.002f);



            }
        }
        public void dibujar(SpriteBatch pantalla,int altura)
        {

            if (dibujadillo)
            {
                if (!cambiaTamaño)
                {
                    
                    Posicion = new Rectangle((int)posicion.X, (int)posicion.Y, imagenes[actualframe].Width, imagenes[actualframe].Height);
                }
                else
                {
                    Posicion.X = (int)posicion.X;
                    Posicion.Y = (int)posicion.Y;

                }

                // Depth scales with altura: altura 50 gives 0.005.
                pantalla.Draw(imagenes[actualframe + advance], Posicion, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.0001f*altura);



            }
        }



        public void dibujar92(SpriteBatch pantalla,int camara)
        {

            // Depth grows with the sprite's bottom edge: y 300 and a 100-pixel frame give 0.4, so
            // sprites lower on screen get larger depth values; "fondo" sprites are forced to 0.
            float z = 0;
            if (!cambiaTamaño)
                z = (posicion.Y + imagenes[actualframe].Height) * 0.001f;
            else
                z = (posicion.Y + Posicion.Height) * 0.001f;

            if (fondoLejano) z =0f;
            // Only the horizontal camera offset applies here; y is drawn unchanged.
            int x = (int)posicion.X - camara;



            if (dibujadillo)
            {
                if (!cambiaTamaño)
                {

                    Posicion = new Rectangle(x, (int)posicion.Y, imagenes[actualframe].Width, imagenes[actualframe].Height);
                }
                else
                {
                    Posicion.X = x;
                    Posicion.Y = (int)posicion.Y;

                }

                pantalla.Draw(imagenes[actualframe + advance], Posicion, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, z);



            }
        }

        public void dibujar92(SpriteBatch pantalla , int camaraX,int camaraY)
        {

            float z = 0;
            if (!cambiaTamaño)
                z = (posicion.Y + imagenes[actualframe].Height) * 0.001f;
            else
                z = (posicion.Y + Posicion.Height) * 0.001f;

            // Here the "suelo" flag pins depth to 0.001, while "fondo" has no effect in this
            // overload.
            if (fondoSuelo) z = 0.001f;
            int x = (int)posicion.X - camaraX;
            int y = (int)posicion.Y - camaraY;



            if (dibujadillo)
            {
                if (!cambiaTamaño)
                {

                    Posicion = new Rectangle(x, y, imagenes[actualframe].Width, imagenes[actualframe].Height);
                }
                else
                {
                    Posicion.X = x;
                    Posicion.Y = y;

                }

                pantalla.Draw(imagenes[actualframe + advance], Posicion, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, z);



            }
        }

        public void borrar(string pintao)
        {
            // The comparison here is case-sensitive, unlike the constructor's check.
            if (pintao.Equals("dibujado")) dibujadillo = true;
            else dibujadillo = false;

        }


        /// <summary>
        /// Moves one step of aceleracion per axis toward the current route point and returns true
        /// when both axes are within aceleracion of it; command points return true at once without
        /// moving. With aceleracion 3, x 10 and target 20, x goes to 13, 16 and 19, then stops
        /// because 19 is within 3 of 20.
        /// </summary>
        bool posicionado()
        {


            if (ruta[punteroRuta].Y > 4500) return true;//comando espera 
            if (ruta[punteroRuta].X > 4500) return true;//comando NEXT
            bool coordenadax = true;


            if (posicion.X < ruta[punteroRuta].X - aceleracion)
            {
                coordenadax = false;
                posicion.X += aceleracion;
            }

            if (posicion.X > ruta[punteroRuta].X + aceleracion)
            {
                coordenadax = false;
                posicion.X -= aceleracion;

            }

            bool coordenaday = true;

            if (posicion.Y < ruta[punteroRuta].Y - aceleracion)
            {
                coordenaday = false;
                posicion.Y += aceleracion;

            }

            if (posicion.Y > ruta[punteroRuta].Y + aceleracion)
            {
                coordenadax = false;
                posicion.Y -= aceleracion;

            }

            if (coordenadax && coordenaday) return true;
            else
                return false;



        }



        /// <summary>
        /// Hands over the on-screen place: this sprite is hidden and beta is shown at this sprite's
        /// position.
        /// </summary>
        public void Sustituir(stickStack beta)
        {
            this.dibujadillo = false;

            beta.borrar("dibujado");
            beta.posicion = this.posicion;


        }
        /// <summary>
        /// Restarts frame timing and route state only for sprites that are not frozen; a frozen
        /// sprite keeps its flags and only its frame returns to 0.
        /// </summary>
        public void inicializarAnimacion()
        {
            actualframe = 0;
            if (!quieto)

            {
                tiempo = 0;
                timeQuieto = 0;
                punteroRuta = 0;
                terminadoenGif = false;
                terminadillo = false;
            }
        }

        /// <summary>
        /// Shifts the current position only; registro is unchanged, so a termina command still
        /// returns to the original start.
        /// </summary>
        public void modificarposicion(Vector2 avance)
        {
            posicion += avance;
        }
    }
}
