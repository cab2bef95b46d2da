/*
 * Static helpers for a game on the Microsoft.Xna.Framework types: wrapping and counting text lines
 * by measured font width, reading gamepad and keyboard presses into bool arrays, parsing comma-
 * and bar-separated strings into numbers, vectors and rectangles, drawing a unit or a menu box,
 * moving points and cursors, formatting a day and hour, and mapping event strings to command
 * strings. The methods keep no shared state. The input readers poll the current state and compare
 * it with a previous state, which the caller must keep between calls. divideYcuenta chains
 * WrapText and contarLineas, and each ejecutaTodo overload sends its entries through ejecutaEvento
 * before filtering them by prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Modos
{
    /// <summary>
    /// Has only static members and holds no state of its own, so callers never need an instance.
    /// </summary>
    public class MetodosEstaticos
    {

        /// <summary>
        /// Parte un texto en varias lineas en funcion del maximo ancho
        /// Por defecto solo busca fresas a espacios
        /// </summary>
        /// <param name="font"> a que fuente use</param>
        /// <param name="text"> texto a fraccionar</param>
        /// <param name="max"> maximo ancho en pixeles</param>
        /// <returns></returns>
        public static string WrapText(Microsoft.Xna.Framework.Graphics.SpriteFont font, string text, float max)
        {
            // l is the running pixel width of the current line. Each character is measured on its
            // own with MeasureString and the widths are summed, so spacing between glyph pairs is
            // not counted. Example with 10-pixel glyphs and max 50: in "aaa bbb" the width passes
            // 50 at index 5, the scan back finds the space at index 3, that space becomes '\n',
            // and the result is "aaa\nbbb".
            float l = 0;
            char[]caracteres = text.ToCharArray();
            for (int n = 0; n < text.Length;n++)
            {
                float xp = l;
                // These replacements are written into the array before measuring, so the width is
                // that of the replacement and the returned string carries the substituted
                // characters.
                if (caracteres[n].Equals('·')) caracteres[n] = ' ';
                if (caracteres[n].Equals('’')) caracteres[n] = '´';    
                if (caracteres[n].Equals('‘'))caracteres[n] ='´';
                if (caracteres[n].Equals('“')) caracteres[n] = '"';
                if (caracteres[n].Equals('”'))caracteres[n] = '"';
                Microsoft.Xna.Framework.Vector2 dim = font.MeasureString(caracteres[n].ToString());
                l = l + dim.X;
                // A line break is measured and added first, then the width is reset, so the next
                // line starts from zero.
                if (caracteres[n].Equals('\n') || caracteres[n].Equals('\r')) l = 0;
                if (l > max)
                {
                    int busca=n;
                    // Walks back from the overflowing character to the nearest space; busca ends
                    // at -1 when nothing before it is a space.
                    while (busca > -1 && !caracteres[busca].Equals(' '))
                    {
                        busca--;
                    }
                    // A space at index 0 is never turned into a break, so a line never starts with
                    // an empty row. After a new break, scanning resumes just after it with the width
                    // reset; without one, the word stays whole and scanning goes on.
                    if (busca > 0) { caracteres[busca] = '\n'; n = busca + 1; }
                    l = 0;
                }
            }
            return new string(caracteres); 
        }
        /// <summary>
        /// Returns true only when every element is true and stops at the first false. An empty
        /// array gives true, and a null array throws on Length.
        /// </summary>
        public static bool validarArrayBool(bool[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (!array[i]) return false;
            }
            return true;
        }
        /// <summary>
        /// Flattens a jagged array row by row. The first loop sums the row lengths so the result is
        /// sized exactly, and the second copies in order. Example: {{"a","b"},{"c"}} gives
        /// {"a","b","c"}. An empty outer array gives an empty result, and a null row throws.
        /// </summary>
        public static string[] converse(string[][] cadenaPlana)
        {
            int num = 0;
            for (int i = 0; i < cadenaPlana.Length; i++)
            {
                num = num + cadenaPlana[i].Length;
            }
            string[] array = new string[num];
            int num2 = 0;
            for (int i = 0; i < cadenaPlana.Length; i++)
            {
                for (int j = 0; j < cadenaPlana[i].Length; j++)
                {
                    array[num2] = cadenaPlana[i][j];
                    num2++;
                }
            }
            return array;
        }
        /// <summary>
        /// Draws the unit standing, then its weapon and, only when a weapon texture exists, its
        /// shield, all scaled to the destination rectangle. izquierda mirrors every sprite
        /// horizontally and shifts the body 70 pixels left. The layer depths set here order body,
        /// weapon and shield only if the caller began the SpriteBatch with a depth-sorting mode.
        /// </summary>
        public static void dibujarUnidad(_4PUnits.Unidad unit, Microsoft.Xna.Framework.Graphics.SpriteBatch pantalla, Microsoft.Xna.Framework.Rectangle lugar, bool izquierda)
        {

            int izq = 0;
            Microsoft.Xna.Framework.Graphics.SpriteEffects efecto = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
            if (izquierda) { efecto = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally; izq = -70; }


            Microsoft.Xna.Framework.Rectangle luga = lugar;
            Microsoft.Xna.Framework.Rectangle dibu2 = new Microsoft.Xna.Framework.Rectangle(luga.X + izq, luga.Y, luga.Width, luga.Height);
            Microsoft.Xna.Framework.Graphics.Texture2D texx = unit.devuelveDibu("quieto");
            // The source rectangle is the left quarter of the idle texture, stretched into the
            // destination rectangle.
            pantalla.Draw(texx, dibu2, new Microsoft.Xna.Framework.Rectangle(0, 0, texx.Width / 4, texx.Height), Microsoft.Xna.Framework.Color.White, 0, Microsoft.Xna.Framework.Vector2.Zero, efecto, 0.99f);

            // dif2 is the vertical scale from texture to screen. Example: a 200-pixel-tall texture
            // drawn into a 100-pixel-tall rectangle gives 0.5, so a stored weapon offset of
            // (40,60) becomes (20,30).
            float dif2 = (((float)dibu2.Height / (float)texx.Height));
            if (unit.arma.arma != null)
            {
                // estando en reposo , el arma esta en su posicion de reposo
                Microsoft.Xna.Framework.Graphics.Texture2D armapng = unit.arma.arma;
                Microsoft.Xna.Framework.Vector2 apaño = unit.arma.coordenadas.devolverPosicionArma("quieto", 0) * dif2;

                Microsoft.Xna.Framework.Vector2 ultimo = new Microsoft.Xna.Framework.Vector2(dibu2.X, dibu2.Y);
                Microsoft.Xna.Framework.Vector2 posicionarma = ultimo + apaño;
                float rotaarma = unit.arma.coordenadas.devolverRotacionArma("quieto", 0);
                // When mirrored, the rotation is negated and X is moved by a quarter of the body
                // texture width minus twice the scaled offset. That quarter is unscaled integer
                // division, so a 256-pixel-wide texture adds 64 minus 2 times apaño.X.
                if (izquierda) { rotaarma = (-1f) * rotaarma; posicionarma.X = posicionarma.X + (texx.Width / 4 - apaño.X * 2f); }
                Microsoft.Xna.Framework.Rectangle dibuarma = new Microsoft.Xna.Framework.Rectangle((int)posicionarma.X, (int)posicionarma.Y, (int)((armapng.Width / 8) * dif2), (int)((armapng.Height) * dif2));
                // The origin (Width/8, Height) is in source pixels: the bottom middle of the
                // quarter-width source area. The weapon therefore rotates about that point, and
                // that point lands on posicionarma.
                pantalla.Draw(armapng, dibuarma, new Microsoft.Xna.Framework.Rectangle(0, 0, armapng.Width / 4, armapng.Height), Microsoft.Xna.Framework.Color.White, rotaarma, new Microsoft.Xna.Framework.Vector2(armapng.Width / 8, armapng.Height), efecto, 0.98f);
                if (unit.arma.escudo != null)
                {
                    //escudo esta en guardia
                    Microsoft.Xna.Framework.Graphics.Texture2D escudopng = unit.arma.escudo;
                    Microsoft.Xna.Framework.Vector2 apaño2 = unit.arma.coordenadas.devolverPosicionEscudo("quieto", 0) * dif2;

                    Microsoft.Xna.Framework.Vector2 ultimo2 = new Microsoft.Xna.Framework.Vector2(dibu2.X, dibu2.Y);
                    // The shield offset is added to the same top-left corner of the body that the
                    // weapon uses.
                    Microsoft.Xna.Framework.Vector2 posicionescudo = ultimo + apaño2;
                    float rotaescudo = unit.arma.coordenadas.devolverRotacionEscudo("quieto", 0);
                    if (izquierda) { rotaescudo = (-1f) * rotaescudo; posicionescudo.X = posicionescudo.X + (texx.Width / 4 - apaño2.X * 2f); }
                    Microsoft.Xna.Framework.Rectangle dibuescudo = new Microsoft.Xna.Framework.Rectangle((int)(posicionescudo.X), (int)(posicionescudo.Y), (int)((escudopng.Width) * dif2), (int)((escudopng.Height) * dif2));
                    // The shield uses its whole texture and rotates about its centre, which
                    // therefore lands on posicionescudo.
                    pantalla.Draw(escudopng, dibuescudo, new Microsoft.Xna.Framework.Rectangle(0, 0, escudopng.Width, escudopng.Height), Microsoft.Xna.Framework.Color.White, rotaescudo, new Microsoft.Xna.Framework.Vector2(escudopng.Width / 2, escudopng.Height / 2), efecto, 1f);

                }
            }
        }
        /// <summary>
        /// Backed by int, so the members hold 0 to 3 in the order written; casts between int and
        /// this enum depend on that order.
        /// </summary>
        public enum tiposDeDaño : int { hit, cut, per,en }

        /// <summary>
        /// Returns one flag per control, true only on the call where it goes down compared with
        /// previo: 0 A, 1 X, 2 Y, 3 B, 4 right shoulder, 5 left shoulder, 6 right trigger, 7 left
        /// trigger. The current state is polled here and not returned. The caller must poll and
        /// keep its own copy to pass as previo next time, or a held button keeps reading as new.
        /// </summary>
        public static bool[] botons(Microsoft.Xna.Framework.PlayerIndex mando, Microsoft.Xna.Framework.Input.GamePadState previo)
        {
            Microsoft.Xna.Framework.Input.GamePadState joy = Microsoft.Xna.Framework.Input.GamePad.GetState(mando);
            bool[] devuelve = new bool[8];
            devuelve[0] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A);
            devuelve[1] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.X) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.X);
            devuelve[2] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.Y) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.Y);
            devuelve[3] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.B) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.B);
            devuelve[4] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.RightShoulder) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.RightShoulder);
            devuelve[5] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.LeftShoulder) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.LeftShoulder);
            // A trigger counts as pressed at any value above zero and as released only at exactly
            // zero, so a trigger resting slightly above zero in previo blocks the press.
            devuelve[6] = (joy.Triggers.Right > 0f) && (previo.Triggers.Right == 0f);
            devuelve[7] = (joy.Triggers.Left > 0f) && (previo.Triggers.Left == 0f);
            return devuelve;

        }

        /// <summary>
        /// Gives the same flags as the gamepad-only overload, each also set by a key from
        /// data.teclas[4] to data.teclas[11] on its down edge against tkprevio, plus entry 8 for
        /// Enter. data.teclas must hold at least 12 keys.
        /// </summary>
        public static bool[] botons(Microsoft.Xna.Framework.PlayerIndex mando, Microsoft.Xna.Framework.Input.GamePadState previo, Microsoft.Xna.Framework.Input.KeyboardState tkprevio, AlneDor.DataBase data)
        {
            Microsoft.Xna.Framework.Input.GamePadState joy = Microsoft.Xna.Framework.Input.GamePad.GetState(mando);
            Microsoft.Xna.Framework.Input.KeyboardState tk = Microsoft.Xna.Framework.Input.Keyboard.GetState();
            bool[] devuelve = new bool[9];

            // Because && binds tighter than ||, each entry is the pad edge or the key edge. The
            // !devuelve[i] term reads the new array's initial false, so it never blocks the key.
            devuelve[0] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A) || !devuelve[0] && tk.IsKeyDown(data.teclas[4]) && !tkprevio.IsKeyDown(data.teclas[4]);
            devuelve[1] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.X) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.X) || !devuelve[1] && tk.IsKeyDown(data.teclas[5]) && !tkprevio.IsKeyDown(data.teclas[5]);
            devuelve[2] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.Y) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.Y) || !devuelve[2] && tk.IsKeyDown(data.teclas[6]) && !tkprevio.IsKeyDown(data.teclas[6]);
            devuelve[3] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.B) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.B) || !devuelve[3] && tk.IsKeyDown(data.teclas[7]) && !tkprevio.IsKeyDown(data.teclas[7]);
            devuelve[4] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.RightShoulder) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.RightShoulder) || !devuelve[4] && tk.IsKeyDown(data.teclas[8]) && !tkprevio.IsKeyDown(data.teclas[8]);
            devuelve[5] = joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.LeftShoulder) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.LeftShoulder) || !devuelve[5] && tk.IsKeyDown(data.teclas[9]) && !tkprevio.IsKeyDown(data.teclas[9]);
            devuelve[6] = (joy.Triggers.Right > 0f) && (previo.Triggers.Right == 0f) || !devuelve[6] && tk.IsKeyDown(data.teclas[10]) && !tkprevio.IsKeyDown(data.teclas[10]);
            devuelve[7] = (joy.Triggers.Left > 0f) && (previo.Triggers.Left == 0f) || !devuelve[7] && tk.IsKeyDown(data.teclas[11]) && !tkprevio.IsKeyDown(data.teclas[11]);
            devuelve[8] = tk.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Enter) && !tkprevio.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Enter);
            return devuelve;

        }

        /// <summary>
        /// Each entry has the form text#condition#condition. The text before the first '#' is kept
        /// only if every following condition, built as an AlneDor.Condicion, validates against
        /// data. An entry with no '#' has no conditions and is kept. Every condition is validated,
        /// even after one fails. Example: {"Hola#c1","Adios"} with c1 failing gives {"Adios"}. When
        /// nothing is kept, the result is null rather than an empty array.
        /// </summary>
        public static string[] devolverConCondiciones(string[] datos, AlneDor.DataBase data)
        {
            string[] espera = new string[datos.Length];
            int contador = 0;
            for (int i = 0; i < datos.Length; i++)
            {
                string[] busca = datos[i].Split(new char[] { '#' });
                if (busca.Length < 1)
                {
                    espera[contador] = busca[0];
                    contador++;
                }
                else
                {
                    bool correcto = true;
                    for (int j = 1; j < busca.Length; j++)
                    {
                        if (!new AlneDor.Condicion(busca[j]).validar(data)) correcto = false;
                    }
                    if (correcto)
                    {
                        espera[contador] = busca[0];
                        contador++;
                    }
                }


            }
            if (contador == 0) return null;
            else
            {
                // Kept texts sit at the front of espera in input order; they are copied into an
                // array of exactly contador entries.
                string[] devuelve = new string[contador];
                for (int i = 0; i < contador; i++)
                {
                    devuelve[i] = espera[i];
                }
                return devuelve;
            }

        }

        /// <summary>
        /// dibuja un cuadro que usaras mucho
        /// </summary>
        /// <param name="Pantalla"></param>
        /// <param name="posicion"></param>
        /// <param name="texto"></param>
        /// <param name="dibujo"></param>
        /// <param name="pixelblanco"></param>
        /// <param name="selected"></param>
        /// <param name="font"></param>
        public static void dibujarCuadro(Microsoft.Xna.Framework.Graphics.SpriteBatch Pantalla, Microsoft.Xna.Framework.Rectangle posicion, string texto, Microsoft.Xna.Framework.Graphics.Texture2D dibujo, Microsoft.Xna.Framework.Graphics.Texture2D pixelblanco, bool selected, Microsoft.Xna.Framework.Graphics.SpriteFont font)
        {
            // Draws a selectable box. It has a fill from the one-pixel texture stretched over
            // posicion, white or RoyalBlue when selected, and a 3-pixel black bar along the top. A
            // square icon is inset 2 pixels with a side of the box height minus 4, and the text
            // sits to its right. Example: posicion (100,50,300,40) puts the icon at (102,52,36,36)
            // and the text at X 144.
            Microsoft.Xna.Framework.Rectangle space = new Microsoft.Xna.Framework.Rectangle(posicion.X + 2, posicion.Y + 2, posicion.Height - 4, posicion.Height - 4);
            Microsoft.Xna.Framework.Color color = Microsoft.Xna.Framework.Color.White;
            if (selected) color = Microsoft.Xna.Framework.Color.RoyalBlue;
            // Depths rise from fill 0.89 to icon 0.90, bar 0.91 and text 0.92. Their visual order
            // depends on the sort mode the caller began the batch with.
            Pantalla.Draw(pixelblanco, posicion, null, color, 0, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0.89f);
            Pantalla.Draw(pixelblanco, new Microsoft.Xna.Framework.Rectangle(posicion.X, posicion.Y, posicion.Width, 3), null, Microsoft.Xna.Framework.Color.Black, 0, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0.91f);
            Pantalla.Draw(dibujo, space, null, Microsoft.Xna.Framework.Color.White, 0, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0.90f);
            // The text is centred vertically on the height of a single measured space, not on the
            // height of texto, so a multi-line texto starts at the same Y and runs downward.
            Microsoft.Xna.Framework.Vector2 verin = new Microsoft.Xna.Framework.Vector2((float)posicion.X + 8f + space.Width, (float)posicion.Y + posicion.Height / 2 - font.MeasureString(" ").Y / 2);
            Pantalla.DrawString(font, texto, verin, Microsoft.Xna.Framework.Color.Black, 0, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0.92f);
        }


        private static float posicionThumbstick(Microsoft.Xna.Framework.Vector2 thumbstick)
        {
            // Gives the stick's angle in radians from -π to π, with zero pointing right and values
            // growing as the stick turns toward positive Y.
            return (float)Math.Atan2((double)thumbstick.Y, (double)thumbstick.X);
        }

        /// <summary>
        /// pasa la posicion del thumbstick izq a posiciones de la tabla
        /// </summary>
        /// <param name="mando">el que saca los datos</param>
        /// <returns>posicion en la que esta el thumbstick</returns>
        public static int stickToTabla(Microsoft.Xna.Framework.PlayerIndex mando)
        {
            // Chains posicionNumero and devolverPosicionParaTabla on the left stick: 0 when the
            // stick is centred or the sector is unmapped, otherwise a slot from 1 to 8.
            return devolverPosicionParaTabla(posicionNumero(Microsoft.Xna.Framework.Input.GamePad.GetState(mando).ThumbSticks.Left));
        }



        private static int posicionNumero(Microsoft.Xna.Framework.Vector2 thumbstick)
        {
            // 255 marks a centred stick only when both axes are exactly zero; any tiny deflection
            // gets an angle.
            if (thumbstick.Equals(Microsoft.Xna.Framework.Vector2.Zero)) return 255;
            // Scales the angle to eighths of a turn and truncates toward zero, so the values run
            // from -4 to 4 and sector 0 spans both sides of the rightward direction. Examples:
            // (1,0) gives 0, (1,1) gives 1, (0,1) gives 2, (0,-1) gives -2 and (-1,0) gives 4.
            return (int)(8f * posicionThumbstick(thumbstick) / (2 * Math.PI));

        }

        private static int devolverPosicionParaTabla(int numero)
        {
            // Maps each sector number to a table slot: 2→1, 1→2, 0→3, -1→4, -2→5, -3→6, 4→7 and
            // 3→8. Truncation gives 2 for angles from 90° up to 135° and 1 from 45° up to 90°, so
            // slot 3 alone covers -45° to 45°. The centred value 255 and any unlisted value give
            // 0.
            switch (numero)
            {
                case 255:
                    return 0;
                case 2:
                    return 1;
                case 1:
                    return 2;
                case 0:
                    return 3;
                case -1:
                    return 4;
                case -2:
                    return 5;
                case -3:
                    return 6;
                case 4:
                    return 7;
                case 3:
                    return 8;

            }
            return 0;
        }

        /// <summary>
        ///lo usamos en los inventarios que el cursor no es solo de aqui para alla...
        /// </summary>
        /// <param name="pos">posicion1</param>
        /// <param name="area">ancho de posicion</param>
        /// <param name="lado">ancho del cuadro</param>
        /// <returns></returns>
        public static Microsoft.Xna.Framework.Vector2[] posicionItem(Microsoft.Xna.Framework.Vector2 pos, int area, int lado)
        {
            // Builds eight points that step clockwise around a ring on screen, starting at the top
            // centre of the area. Example: pos (0,0), area 100 and lado 20 give (40,0), (60,10),
            // (70,30), (60,50), (40,60), (20,50), (10,30) and (20,10). area/2 and lado/2 are
            // integer divisions, so odd sizes round down before the float addition.
            Microsoft.Xna.Framework.Vector2[] posiciones = new Microsoft.Xna.Framework.Vector2[8];
            posiciones[0] = new Microsoft.Xna.Framework.Vector2(pos.X + area / 2 - lado/2, pos.Y);
            posiciones[1] = new Microsoft.Xna.Framework.Vector2(posiciones[0].X +lado, posiciones[0].Y+lado/2);
            posiciones[2] = new Microsoft.Xna.Framework.Vector2(posiciones[1].X+lado/2, posiciones[1].Y + lado);
            posiciones[3] = new Microsoft.Xna.Framework.Vector2(posiciones[2].X - lado/2, posiciones[2].Y + lado);
            posiciones[4] = new Microsoft.Xna.Framework.Vector2(posiciones[3].X - lado, posiciones[3].Y + lado/2);
            posiciones[5] = new Microsoft.Xna.Framework.Vector2(posiciones[4].X - lado, posiciones[4].Y - lado/2);
            posiciones[6] = new Microsoft.Xna.Framework.Vector2(posiciones[5].X - lado/2, posiciones[5].Y - lado);
            posiciones[7] = new Microsoft.Xna.Framework.Vector2(posiciones[6].X + lado/2, posiciones[6].Y - lado);
            return posiciones;
        }



        /// <summary>
        /// A partir de una tabla de strings te devuelve dentro de la tabla la posicion de nombre dato, por defecto distingue entre mayusculas y minusculas.
        /// y devuelve 0,si no lo encuentra
        /// </summary>
        /// <param name="nombres"></param>
        /// <param name="dato"></param>
        /// <returns></returns>
        public static int devolverPosicionTabla(string[] nombres, string dato)
        {
            // A linear, ordinal, case-sensitive search in which the first match wins. A value that
            // is not found also returns 0, so a caller cannot tell it from a match at index 0. A
            // null dato throws.
            for (int i = 0; i < nombres.Length; i++) if (dato.Equals(nombres[i])) return i;
            return (0);
        }


        /// <summary>
        /// A partir de una tabla de strings te devuelve dentro de la tabla la posicion de nombre dato, 
        /// y devuelve 0,si no lo encuentra
        /// si distingue entre mayusculas y minusculas ignorecase=false,o no lo hace=true
        /// </summary>
        /// <param name="nombres"></param>
        /// <param name="dato"></param>
        /// <returns></returns>
        public static int devolverPosicionTabla(string[] nombres, string dato, bool ignorecase)
        {
            // When ignorecase is true the comparison uses OrdinalIgnoreCase, so "ABC" matches
            // "abc"; when it is false this behaves like the two-argument overload.
            if (ignorecase)
            {
                for (int i = 0; i < nombres.Length; i++) if (dato.Equals(nombres[i], StringComparison.OrdinalIgnoreCase)) return i;
            }
            else
            {
                for (int i = 0; i < nombres.Length; i++) if (dato.Equals(nombres[i])) return i;
            }
            return (0);
        }





        /// <summary>
        /// simplemente comprueba y devuelve la direccion 
        /// </summary>
        /// <param name="mando">el mando</param>
        /// <param name="previo">informacion del estado anterior para detectar flancos</param>
        /// <param name="exeStick">te deja usar el stick en la lectura del la informacion de las direcciones...</param>
        /// <returns></returns>
        public static bool[] dir(Microsoft.Xna.Framework.PlayerIndex mando, Microsoft.Xna.Framework.Input.GamePadState previo, bool exeStick)
        {
            // Returns five flags but sets only 0 up, 1 down, 2 left and 3 right; entry 4 stays
            // false. The D-pad counts only on its down edge against previo. When exeStick is true,
            // the left stick counts on every call in which it stays beyond 0.3 on that axis, so
            // holding it repeats. A diagonal stick can set two entries at once.
            Microsoft.Xna.Framework.Input.GamePadState joy = Microsoft.Xna.Framework.Input.GamePad.GetState(mando);
            bool[] devuelve = new bool[5];
            devuelve[0] = (joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadUp) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadUp)) || ((joy.ThumbSticks.Left.Y > 0.3f) ? exeStick : false);
            devuelve[1] = (joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadDown) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadDown)) || ((joy.ThumbSticks.Left.Y < -0.3f) ? exeStick : false);
            devuelve[2] = (joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadLeft) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadLeft)) || ((joy.ThumbSticks.Left.X < -0.3f) ? exeStick : false);
            devuelve[3] = (joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadRight) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadRight)) || ((joy.ThumbSticks.Left.X > 0.3f) ? exeStick : false);

            return devuelve;

        }
        /// <summary>
        /// simplemente comprueba y devuelve la direccion 
        /// </summary>
        /// <param name="mando">el mando</param>
        /// <param name="previo">informacion del estado anterior para detectar flancos,del mando</param> 
        /// <param name="tkprevio">informacion del estado anterior para detectar flancos,del teclado</param>
        /// <param name="data"> informacion de data</param>
        /// <param name="exeStick">te deja usar el stick en la lectura del la informacion de las direcciones...</param>
        /// <returns></returns>
        public static bool[] dir(Microsoft.Xna.Framework.PlayerIndex mando, Microsoft.Xna.Framework.Input.GamePadState previo, Microsoft.Xna.Framework.Input.KeyboardState tkprevio, AlneDor.DataBase data, bool exeStick)
        {
            // Works like the gamepad-only overload, with data.teclas[0] to data.teclas[3] as the
            // keyboard up, down, left and right. Each key is checked on its down edge against
            // tkprevio, and only when the pad left that entry false.
            Microsoft.Xna.Framework.Input.GamePadState joy = Microsoft.Xna.Framework.Input.GamePad.GetState(mando);
            Microsoft.Xna.Framework.Input.KeyboardState tk = Microsoft.Xna.Framework.Input.Keyboard.GetState();
            bool[] devuelve = new bool[5];
            devuelve[0] = (joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadUp) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadUp)) || ((joy.ThumbSticks.Left.Y > 0.3f) ? exeStick : false);
            devuelve[0] = (!devuelve[0]) ? (tk.IsKeyDown(data.teclas[0])) && !tkprevio.IsKeyDown(data.teclas[0]) : devuelve[0];
            devuelve[1] = (joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadDown) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadDown)) || ((joy.ThumbSticks.Left.Y < -0.3f) ? exeStick : false);
            devuelve[1] = (!devuelve[1]) ? tk.IsKeyDown(data.teclas[1]) && !tkprevio.IsKeyDown(data.teclas[1]) : devuelve[1];
            devuelve[2] = (joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadLeft) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadLeft)) || ((joy.ThumbSticks.Left.X < -0.3f) ? exeStick : false);
            devuelve[2] = (!devuelve[2]) ? tk.IsKeyDown(data.teclas[2]) && !tkprevio.IsKeyDown(data.teclas[2]) : devuelve[2];
            devuelve[3] = (joy.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadRight) && !previo.IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadRight)) || ((joy.ThumbSticks.Left.X > 0.3f) ? exeStick : false);
            devuelve[3] = (!devuelve[3]) ? tk.IsKeyDown(data.teclas[3]) && !tkprevio.IsKeyDown(data.teclas[3]) : devuelve[3];
            return devuelve;

        }

        /// <summary>
        /// envia un string que se puede convertir a una tabla de numeros, si tienes datos del estado del personaje
        /// </summary>
        /// <param name="data"> los numeros envueltos de numeros</param>
        /// <returns> la tabla en si</returns>
        public static int[] stringToNumeros(string data)
        {
            // Each character must be a single decimal digit: "305" gives {3,0,5}, an empty string
            // gives an empty array, and "none" gives null. Any other character, a minus sign
            // included, makes int.Parse throw.
            if (data.Equals("none")) return null;
            else
            {
                int[] devuelve = new int[data.Length];
                for (int i = 0; i < devuelve.Length; i++) devuelve[i] = int.Parse(data[i].ToString());
                return devuelve;
            }
        }

        public static Microsoft.Xna.Framework.Vector2[] textToVector2array(string datos)
        {
            // Splits on '|' and parses each piece as x,y, so "1,2|3,4" gives (1,2) and (3,4). An
            // empty piece, such as one left by a trailing '|', throws in textToVector2.
            string[] datas = datos.Split(new char[] { '|' });
            Microsoft.Xna.Framework.Vector2[] devuelve = new Microsoft.Xna.Framework.Vector2[datas.Length];
            for (int i = 0; i < devuelve.Length; i++) devuelve[i] = textToVector2(datas[i]);
            return devuelve;
        }
        public static Microsoft.Xna.Framework.Vector2[] textToVector2array(string[] alpha)
        {

            Microsoft.Xna.Framework.Vector2[] devuelve = new Microsoft.Xna.Framework.Vector2[alpha.Length];
            for (int i = 0; i < devuelve.Length; i++) devuelve[i] = textToVector2(alpha[i]);
            return devuelve;
        }


        public static Microsoft.Xna.Framework.Vector2 textToVector2(string datos)
        {
            // Collects characters until a comma, parses them as X, and parses whatever follows the
            // last comma as Y. Example: "12,-5" gives (12,-5). With no comma, X stays 0 and the
            // whole text becomes Y. With extra commas, X is the piece before the last one, so
            // "1,2,3" gives (2,3). Values are integers, so "1.5,2" throws.
            StringBuilder at = new StringBuilder();
            int x1 = 0, y1 = 0;
            foreach (char k in datos)
            {
                if (!k.Equals(',')) { at.Append(k); }
                if (k.Equals(','))
                {
                    x1 = int.Parse(at.ToString());
                    at = new StringBuilder();
                }
            }
            y1 = int.Parse(at.ToString());
            return new Microsoft.Xna.Framework.Vector2(x1, y1);
        }
        public static Microsoft.Xna.Framework.Rectangle textToRectangle(string datos)
        {
            // Reads x,y,width,height in that order. contneg counts commas so the first three
            // pieces go to X, Y and width, and the text after the last comma becomes height.
            // Example: "10,20,30,40" gives Rectangle(10,20,30,40), while "10,20" gives
            // (10,0,0,20).
            StringBuilder at = new StringBuilder();
            int x1 = 0, y1 = 0, w = 0, h = 0, contneg = 0;
            foreach (char k in datos)
            {
                if (!k.Equals(',')) { at.Append(k); }
                if (k.Equals(','))
                {
                    switch (contneg)
                    {
                        case 0:
                            contneg++;
                            x1 = int.Parse(at.ToString());
                            break;
                        case 1:
                            contneg++;
                            y1 = int.Parse(at.ToString());
                            break;
                        case 2:
                            contneg++;
                            w = int.Parse(at.ToString());
                            break;
                        default: break;
                    }

                    at = new StringBuilder();
                }
            }
            h = int.Parse(at.ToString());
            return new Microsoft.Xna.Framework.Rectangle(x1, y1, w, h );
        }



        /// <summary>
        /// mueve el vector a la posicion indicada a estilo zelda 
        /// </summary>
        /// <param name="destino">a donde llegar</param>
        /// <param name="posicion">quien se mueve</param>
        /// <param name="avance">velocidad</param>
        public static void moverVectoraPosicion(Microsoft.Xna.Framework.Vector2 destino, ref Microsoft.Xna.Framework.Vector2 posicion, int avance)
        {
            //horizontal  
            if (posicion.X < destino.X)
            {
                // Each axis moves on its own by up to avance and snaps onto the destination when
                // the step would reach or pass it. A target is therefore never overshot, and
                // diagonal moves finish the shorter axis first. Example: from (0,0) to (5,12) with
                // avance 4, the position goes (4,4), (5,8), (5,12).
                if (posicion.X + avance < destino.X) posicion.X = posicion.X + avance;
                else posicion.X = destino.X;
            }
            else if (posicion.X > destino.X)
            {
                if (posicion.X - avance > destino.X) posicion.X = posicion.X - avance;
                else posicion.X = destino.X;
            }
            //vertical 
            if (posicion.Y < destino.Y)
            {
                if (posicion.Y + avance < destino.Y) posicion.Y = posicion.Y + avance;
                else posicion.Y = destino.Y;
            }
            else if (posicion.Y > destino.Y)
            {
                if (posicion.Y - avance > destino.Y) posicion.Y = posicion.Y - avance;
                else posicion.Y = destino.Y;
            }
        }

        /// <summary>
        /// igual que antes pero te dice si ha ido a destino
        /// </summary>
        /// <param name="destino"></param>
        /// <param name="posicion"></param>
        /// <param name="avance"></param>
        /// <returns></returns>
        public static bool moveraDestino(Microsoft.Xna.Framework.Vector2 destino, ref Microsoft.Xna.Framework.Vector2 posicion, int avance)
        {
            // Exact float equality works here because moverVectoraPosicion assigns the destination
            // coordinates directly on the last step. The method returns true already on the call
            // that lands on destino.
            if (!destino.Equals(posicion)) moverVectoraPosicion(destino, ref posicion, avance);
            return destino.Equals(posicion);
        }

        public static Modos.Menus.IWidget cargaWidget(Microsoft.Xna.Framework.Content.ContentManager content, string datos, AlneDor.DataBase data)
        {

            // datos has the form type|x,y. Only "reproductor" is recognised, and it gets a widget
            // placed at the parsed point; any other type returns null. A "reproductor" entry
            // without the part after '|' throws.
            string[] divide = datos.Split(new char[] { '|' });
            switch (divide[0])
            {
                case "reproductor":
                    return new Modos.Menus.reproductor(content, data, textToVector2(divide[1]));
                default:
                    return null;
            }


        }



        /// <summary>
        /// cuenta las lineas de un texto
        /// </summary>
        /// <param name="texto"></param>
        /// <returns>lineas nuevas+1</returns>
        public static int contarLineas(string texto)
        {
            // Counts '\n' and '\r' separately, so "a\r\nb" gives 3, not 2; an empty string gives
            // 1.
            int contador = 0;
            for (int i = 0; i < texto.Length; i++)
                if (texto[i].Equals('\n') || texto[i].Equals('\r')) { contador++; }
            return contador + 1;

        }
        /// <summary>
        /// divide un texto y te devuelve cuantas lineas (contando la primera) salen
        /// </summary>
        /// <param name="font"></param>
        /// <param name="text"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int divideYcuenta(Microsoft.Xna.Framework.Graphics.SpriteFont font, ref string text, float max)
        {
            // Wraps first and writes the wrapped text back through ref, so the text the caller
            // keeps has the same breaks that were counted.
            text = WrapText(font, text, max);
            return contarLineas(text);
        }
        /// <summary>
        /// te la fecha bonita
        /// </summary>
        /// <param name="data">el diccionario necesario</param>
        /// <param name="Idioma">idioma en el que quieres que sera...</param>
        /// <returns></returns>
        public static string fecha(AlneDor.DataBase data, string Idioma)
        {
            // Builds a day and month string from the day number in datehour.Y. Over 151 gives a
            // failure message; 122 to 151 uses meses[4] with the day minus 121; 91 to 121 meses[3]
            // minus 90; 61 to 90 meses[2] minus 60; 30 to 60 meses[1] minus 29; up to 29 meses[0]
            // with the day unchanged. Example: day 95 gives 5 with meses[3]. Any Idioma other than
            // "esp" uses the English names.
            string[] meses = new string[1];
            if (Idioma.Equals("esp")) meses = new string[] { "febrero", "marzo", "abril", "mayo", "junio" };
            else meses = new string[] { "february", "march", "april", "may", "june" };
            Microsoft.Xna.Framework.Vector2 datehour = data.datos.devolverHorayDia();
            int diafinal = (int)datehour.Y;
            int diaenesemes = 0;
            string mes = meses[0];
            if (diafinal > 151) { if (Idioma.Equals("esp")) return "fallo-en-señal"; else return "signal failure"; }
            else
            {
                if (diafinal > 121) { mes = meses[4]; diaenesemes = diafinal - 121; }
                else if (diafinal > 90) { mes = meses[3]; diaenesemes = diafinal - 90; }
                else if (diafinal > 60) { mes = meses[2]; diaenesemes = diafinal - 60; }
                else if (diafinal > 29) { diaenesemes = diafinal - 29; mes = meses[1]; }
                else diaenesemes = diafinal;
                return diaenesemes.ToString() + "-" + mes + "-2013";
            }
        }
        /// <summary>
        /// te la hora bonita
        /// </summary>
        /// <param name="data">la data(tela)</param>
        /// <returns></returns>
        public static string hora(AlneDor.DataBase data)
        {
            Microsoft.Xna.Framework.Vector2 datehour = data.datos.devolverHorayDia();
            // The hour comes from datehour.X, truncated to int and padded to two digits, so 7
            // gives "07:00" and 14 gives "14:00". Minutes are always zero.
            string lahora = ((int)datehour.X).ToString();
            if (lahora.Length > 1) return lahora + ":00";
            else return "0" + lahora + ":00";
        }
        /// <summary>
        /// funcion utilizada en las fuentes cuando requieres un color especial
        /// </summary>
        /// <param name="color">el string a pasar a color</param>
        /// <returns>un color</returns>
        public static Microsoft.Xna.Framework.Color obtenerColorTexto(string color)
        {
            // Finds a named color by matching the public static properties of Color without regard
            // to case, so "royalblue" gives Color.RoyalBlue. A name that matches no property gives
            // Black.
            System.Reflection.PropertyInfo[] mp = typeof(Microsoft.Xna.Framework.Color).GetProperties(System.Reflection.BindingFlags.Public
    | System.Reflection.BindingFlags.Static);
            foreach (System.Reflection.PropertyInfo la in mp)
            {
                if (la.Name.Equals(color, StringComparison.OrdinalIgnoreCase))
                {
                    return (Microsoft.Xna.Framework.Color)la.GetValue(null, null);
                }
            }
            return Microsoft.Xna.Framework.Color.Black;
        }

        /// <summary>
        /// devuelve el primer evento valido ,si no devuelve "none"
        /// </summary>
        /// <param name="efectos"></param>
        /// <returns></returns>
        public static string ejecutaTodo(string[] efectos)
        {
            // Runs each entry through ejecutaEvento in order and returns the first result in a
            // known form; "none" matches no check, so invalid entries are skipped. Results
            // starting with '+', '@' or '!' lose that leading character, "menu" becomes
            // "menu/menu", and the rest return unchanged. Example: {"xyz","dlc/5"} skips "xyz" and
            // returns "dialogo/5#". With no match, the result is "none".
            for (int i = 0; i < efectos.Length; i++)
            {
                string efect = ejecutaEvento(efectos[i]);
                if (efect.StartsWith("+")) return efect.TrimStart(new char[] { '+' });
                if (efect.StartsWith("@")) return efect.TrimStart(new char[] { '@' });
                if (efect.StartsWith("!")) return efect.TrimStart(new char[] { '!' });
                if (efect.StartsWith("pcd")) return efect;
                if (efect.StartsWith("secpan")) return efect;
                if (efect.StartsWith("horda")) return efect;
                if (efect.Equals("salida")) return "salida";
                if (efect.Equals("menu")) return "menu/menu";
                if (efect.StartsWith("botica")) return efect;
                if (efect.StartsWith("amp")) return efect;
                if (efect.StartsWith("ama")) return efect;
                if (efect.StartsWith("gyw")) return efect;
                if (efect.StartsWith("fld")) return efect;
                if (efect.StartsWith("cred")) return efect;
                if (efect.StartsWith("manual")) return efect;
                if (efect.StartsWith("lgm")) return efect;
                if (efect.StartsWith("demo")) return efect;
                if (efect.StartsWith("exit")) return efect;
                if (efect.StartsWith("cfg")) return efect;
                if (efect.StartsWith("cfx")) return efect;
            }
            return "none";
        }

        /// <summary>
        /// devuelve el primer evento valido ,si no devuelve "none"
        /// version 2
        /// </summary>
        /// <param name="efects"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ejecutaTodo(string efects, AlneDor.DataBase data)
        {
            // listarEfectos turns the text into Efecto objects, and realizarEfectos produces the
            // strings, which are then filtered exactly as in the string-array overload.
            AlneDor.Efecto[] pru = AlneDor.Efecto.listarEfectos(efects);
            string[] efectos = AlneDor.Efecto.realizarEfectos(pru, data);
            for (int i = 0; i < efectos.Length; i++)
            {
                string efect = ejecutaEvento(efectos[i]);
                if (efect.StartsWith("+")) return efect.TrimStart(new char[] { '+' });
                if (efect.StartsWith("@")) return efect.TrimStart(new char[] { '@' });
                if (efect.StartsWith("!")) return efect.TrimStart(new char[] { '!' });
                if (efect.StartsWith("pcd")) return efect;
                if (efect.StartsWith("secpan")) return efect;
                if (efect.StartsWith("horda")) return efect;
                if (efect.Equals("salida")) return "salida";
                if (efect.Equals("menu")) return "menu/menu";
                if (efect.StartsWith("botica")) return efect;
                if (efect.StartsWith("amp")) return efect;
                if (efect.StartsWith("ama")) return efect;
                if (efect.StartsWith("gyw")) return efect;
                if (efect.StartsWith("fld")) return efect;
                if (efect.StartsWith("cred")) return efect;
                if (efect.StartsWith("manual")) return efect;
                if (efect.StartsWith("lgm")) return efect;
                if (efect.StartsWith("demo")) return efect;
                if (efect.StartsWith("exit")) return efect;
                if (efect.StartsWith("cfg")) return efect;
                if (efect.StartsWith("cfx")) return efect;
            }
            return "none";
        }

        /// <summary>
        /// version3
        /// </summary>
        /// <param name="efects"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ejecutaTodo(AlneDor.Efecto[] efects, AlneDor.DataBase data)
        {

            // Skips the parsing step of the text overload: the given Efecto objects go straight to
            // realizarEfectos, and the resulting strings pass through the same filter.
            string[] efectos = AlneDor.Efecto.realizarEfectos(efects, data);
            for (int i = 0; i < efectos.Length; i++)
            {
                string efect = ejecutaEvento(efectos[i]);
                if (efect.StartsWith("+")) return efect.TrimStart(new char[] { '+' });
                if (efect.StartsWith("@")) return efect.TrimStart(new char[] { '@' });
                if (efect.StartsWith("!")) return efect.TrimStart(new char[] { '!' });
                if (efect.StartsWith("pcd")) return efect;
                if (efect.StartsWith("secpan")) return efect;
                if (efect.StartsWith("horda")) return efect;
                if (efect.Equals("salida")) return "salida";
                if (efect.Equals("menu")) return "menu/menu";
                if (efect.StartsWith("botica")) return efect;
                if (efect.StartsWith("amp")) return efect;
                if (efect.StartsWith("ama")) return efect;
                if (efect.StartsWith("gyw")) return efect;
                if (efect.StartsWith("fld")) return efect;
                if (efect.StartsWith("cred")) return efect;
                if (efect.StartsWith("manual")) return efect;
                if (efect.StartsWith("lgm")) return efect;
                if (efect.StartsWith("demo")) return efect;
                if (efect.StartsWith("exit")) return efect;
                if (efect.StartsWith("cfg")) return efect;
                if (efect.StartsWith("cfx")) return efect;
            }
            return "none";
        }
        /// <summary>
        /// evalua y pasa el efecto con el que llegas
        /// </summary>
        /// <param name="evento">el texto con el efecto</param>
        /// <returns>el string que usas para evaluar en otro metodo</returns>
        private static string ejecutaEvento(string evento)
        {
            //evalua tipo de evento
            string[] valor = evento.Split(new char[] { '/' });
            // Chooses by the part before the first '/'. "ext" and "dlc" build new strings from the
            // second part and throw when it is missing. "men" and "menu" both give "menu", "exit"
            // and "salida" drop anything after the name, and the other known names return evento
            // whole. Anything else gives "none". Example: "dlc/7" gives "+dialogo/7#".
            switch (valor[0])
            {
                case "men": return "menu";
                case "none": return "none";
                case "ext":
                    return "@Portopia/" + valor[1];
                case "dlc": return "+dialogo/" + valor[1] + "#";
                case "!web":
                    // Returned whole, this begins with '!', which ejecutaTodo strips, so "!web/x"
                    // reaches the caller as "web/x".
                    return evento;
                case "pcd":
                    return evento;
                case "salida": return "salida";
                case "menu": return "menu";
                case "botica": return evento;
                case "amp": return evento;
                case "ama": return evento;
                case "gyw": return evento;
                case "fld": return evento;
                case "cred": return evento;
                case "manual": return evento;
                case "lgm": return evento;
                case "demo": return evento;
                case "exit": return "exit";
                case "cfg": return evento;
                case "cfx": return evento;
                default:
                    return "none";
            }
        }
        /// <summary>
        /// igual que passcursorwithjoystic pero usando la aceleracion,para los menus principales
        /// </summary>
        /// <param name="previo"></param>
        /// <param name="aceleración"></param>
        /// <param name="mando"></param>
        /// <param name="limits"></param>
        /// <returns></returns>
        public static Microsoft.Xna.Framework.Vector2 desplazamientoCursorPalanca(Microsoft.Xna.Framework.Vector2 previo, float aceleración, Microsoft.Xna.Framework.PlayerIndex mando, Microsoft.Xna.Framework.Rectangle limits)
        {
            // Moves previo by a fixed aceleración on each axis according to the sign of the left
            // stick, whatever its deflection. Screen Y grows downward while stick Y grows upward,
            // so the Y step is inverted. The result is clamped to limits, Right and Bottom
            // included. Example: limits (0,0,800,600), previo (798,10), aceleración 5 and the
            // stick pushed right give (800,10).
            float x = 0f, y = 0f;
            if (Microsoft.Xna.Framework.Input.GamePad.GetState(mando).ThumbSticks.Left.X > 0f) x = x + aceleración;
            else if (Microsoft.Xna.Framework.Input.GamePad.GetState(mando).ThumbSticks.Left.X < 0f) x = x - aceleración;
            if (Microsoft.Xna.Framework.Input.GamePad.GetState(mando).ThumbSticks.Left.Y > 0f) y = y - aceleración;
            else if (Microsoft.Xna.Framework.Input.GamePad.GetState(mando).ThumbSticks.Left.Y < 0f) y = y + aceleración;
            previo = previo + new Microsoft.Xna.Framework.Vector2(x, y);
            if (previo.X < limits.Left) previo.X = limits.X;
            if (previo.X > limits.Right) previo.X = limits.Right;
            if (previo.Y < limits.Top) previo.Y = limits.Top;
            if (previo.Y > limits.Bottom) previo.Y = limits.Bottom;
            return previo;
        }
        /// <summary>
        /// te da la posicion de un cursor cuando tienes la palanca monda y lirondo, con la velocidad al maximo que puedes llegar en un seg...
        /// </summary>
        /// <param name="previo"></param>
        /// <param name="mando"></param>
        /// <param name="limits"></param>
        /// <returns></returns>
        public static Microsoft.Xna.Framework.Vector2 desplazamientoCursorPalanca(Microsoft.Xna.Framework.Vector2 previo, Microsoft.Xna.Framework.PlayerIndex mando, Microsoft.Xna.Framework.Rectangle limits)
        {
            // Moves in proportion to the stick, at most 12 pixels per axis per call, so a stick at
            // (0.5,-1) moves the cursor by (6,12). Y is inverted and the result clamped as in the
            // other overload.
            float x = 0f, y = 0f;
            x = x + (Microsoft.Xna.Framework.Input.GamePad.GetState(mando).ThumbSticks.Left.X * 12);
            y = y - (Microsoft.Xna.Framework.Input.GamePad.GetState(mando).ThumbSticks.Left.Y * 12);
            previo = previo + new Microsoft.Xna.Framework.Vector2(x, y);
            if (previo.X < limits.Left) previo.X = limits.X;
            if (previo.X > limits.Right) previo.X = limits.Right;
            if (previo.Y < limits.Top) previo.Y = limits.Top;
            if (previo.Y > limits.Bottom) previo.Y = limits.Bottom;
            return previo;
        }

        /// <summary>
        /// devuelve tabla de numeros por numeros de datos separados por comas
        /// </summary>
        /// <param name="texto"> texto: 1,3,5,4,5,3</param>
        /// <returns> tabla de numeros</returns>
        public static int[] numerosbytexto(string texto)
        {
            // Splits on commas and parses each piece. Any piece that int.Parse rejects, whether
            // empty, not a number or too large for int, becomes 0: "1,x,3" gives {1,0,3} and ""
            // gives {0}.
            string[] datos = texto.Split(new char[] { ',' });
            int[] devuelve = new int[datos.Length];
            for (int i = 0; i < datos.Length; i++)
            {
                try
                {
                    devuelve[i] = int.Parse(datos[i]);
                }
                catch (Exception)
                {
                    devuelve[i] = 0;
                }
            }

            return devuelve;
        }
        /// <summary>
        /// lee un directorio y devuelve todos los archivos XNB que haya tuando y marchando... 100% sobre string[][] por que para otras cosas esta c3
        /// </summary>
        /// <param name="content"></param>
        /// <param name="directorio"></param>
        /// <returns></returns>
        public static string[][] cargardirectorio(Microsoft.Xna.Framework.Content.ContentManager content, string directorio)
        {
            // Loads every file in content.RootDirectory/directorio as a string[][] asset and joins
            // their rows into one array. Returns null when the folder is missing and an empty
            // array when it holds no files. Row order follows the file order GetFiles returns,
            // which is not guaranteed to be sorted.
            if (!System.IO.Directory.Exists(content.RootDirectory + "/" + directorio)) return null;
            else
            {
                string[] archs = System.IO.Directory.GetFiles(content.RootDirectory + "/" + directorio);
                if (archs == null) return null;
                else
                {
                    List<string[]> devuelve = new List<string[]>();
                    for (int i = 0; i < archs.Length; i++)
                    {
                        // The asset name is the path with the root prefix and the last four
                        // characters removed, so a.xnb under directorio loads as that folder's
                        // asset a. Any file that is not a string[][] asset makes Load throw.
                        string loade = archs[i].Remove(0, (content.RootDirectory + "/").Length);
                        loade = loade.Remove(loade.Length - 4, 4);
                        string[][] bnnnn = content.Load<string[][]>(loade);
                        foreach (string[] tb in bnnnn) devuelve.Add(tb);
                    }
                    return devuelve.ToArray();
                }
            }
        }
    }

}
