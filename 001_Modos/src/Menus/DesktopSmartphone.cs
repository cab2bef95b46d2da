/*
 * Loads a desktop-style menu from a content table and runs it: the constructor reads icon
 * destinations, label positions, labels in two languages and optional widgets, inicializar resets
 * the selection, update reads the pad each frame, and dibujar renders the current state. One
 * index, marcador, picks the cursor icon, the highlighted label and the destination name returned
 * on confirm. update lets every widget see the input first. Any widget result other than "none" or
 * "none+" is passed straight back to the caller; otherwise the menu moves its cursor or returns
 * "salida" or "chg/" plus the selected destination.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;



namespace Modos.Menus
{
    public class DesktopSmartphone : IElementoMenu
    {



        /// <summary>
        /// Stays empty when the table has no sixth row, so the widget loops in update and dibujar
        /// then do nothing.
        /// </summary>
        IWidget[] widgets = new IWidget[0];//widgets
        Vector2[] destinos;
        /// <summary>
        /// Destination names from row 0 of the table; the selected one is returned after "chg/" and
        /// is also used as the icon file name.
        /// </summary>
        string[] Destinos;
        Texture2D[] dibujosDestinos;
        Texture2D Fondo;
        Texture2D cursor;
        /// <summary>
        /// Label positions parsed from row 2; labels share the index marcador with the icons, so
        /// row 2 is expected to line up with row 0.
        /// </summary>
        Vector2[] textosDestinos;
        string[] contenidosEspañol;
        string[] contenidosIngles;



        SpriteFont textofont, fechafont;

        PlayerIndex mando;

        string Idioma,Fecha,Hora;

        int marcador;

        /// <summary>
        /// Gate for repeated direction input: set false after every cursor move or a "none+" widget
        /// result, and set true again by update once controlTeclado passes 250 ms.
        /// </summary>
        bool permitirTeclado;
        float controlTeclado;


        /// <summary>
        /// Pad state from the previous update, passed to the input helpers so they compare two
        /// successive frames.
        /// </summary>
        GamePadState previo;



        public DesktopSmartphone(ContentManager content, string idioma, AlneDor.DataBase Data,PlayerIndex Mando)
        {

            Idioma = idioma;
            mando = Mando;

            Fondo = content.Load<Texture2D>("graficos/fx/escritorio");
            cursor = content.Load<Texture2D>("graficos/fx/cursorEscritorio");


            // Row 0 holds destination names, row 1 icon positions as "x,y", row 2 label positions,
            // rows 3 and 4 Spanish and English label texts, and an optional row 5 widget
            // descriptions.
            string[][] registroEscritorio = content.Load<string[][]>("datos/portopia/registroDesktop");

            destinos = new Vector2[registroEscritorio[0].Length];
            Destinos = new string[registroEscritorio[0].Length];
            dibujosDestinos = new Texture2D[registroEscritorio[0].Length];

            for (int i = 0; i < registroEscritorio[0].Length; i++)
            {

                Destinos[i] = registroEscritorio[0][i];

                // An icon with no matching file gets a null entry, which dibujar skips; the
                // destination still exists and the cursor can still land on it.
                if (System.IO.File.Exists(content.RootDirectory+"/graficos/desktop/iconos/" + registroEscritorio[0][i]))

                    dibujosDestinos[i] = content.Load<Texture2D>("graficos/desktopIconos/" + registroEscritorio[0][i]);
                else dibujosDestinos[i] = null;

                string[] coordenadas = registroEscritorio[1][i].Split(',');

                // Coordinates are parsed as integers, so "120,340" gives (120, 340); a non-numeric
                // part throws FormatException.
                destinos[i] = new Vector2(int.Parse(coordenadas[0]), int.Parse(coordenadas[1]));
            }


            textosDestinos = new Vector2[registroEscritorio[2].Length];
            contenidosEspañol = new string[registroEscritorio[2].Length];
            contenidosIngles = new string[registroEscritorio[2].Length];

            for (int i = 0; i < registroEscritorio[2].Length; i++)
            {
                string[] coordenadas = registroEscritorio[2][i].Split(',');


                textosDestinos[i] = new Vector2(int.Parse(coordenadas[0]), int.Parse(coordenadas[1]));
                contenidosEspañol[i] = registroEscritorio[3][i];
                contenidosIngles[i] = registroEscritorio[4][i];
            }

            

            if (registroEscritorio.Length > 5)
            {
                widgets = new IWidget[registroEscritorio[5].Length];
                for (int i = 0; i < registroEscritorio[5].Length; i++)
                {
                    widgets[i] = MetodosEstaticos.cargaWidget(content, registroEscritorio[5][i], Data);
                }


            }

            textofont = content.Load<SpriteFont>("fuentes/escritorio");
            fechafont = content.Load<SpriteFont>("fuentes/escritoriofecha");

            // Date and time are read once here and never refreshed in update, so the shown values
            // stay fixed for the life of the menu.
            Fecha = MetodosEstaticos.fecha(Data,Idioma);
            Hora = MetodosEstaticos.hora(Data);







        }

        public void inicializar(DataBase data,string[] cord)
        {

            // Entering the menu always starts with the first destination selected.
            marcador = 0;

            // Capturing the pad here makes the first update compare against the state at entry
            // rather than one left over from an earlier visit.
            previo = GamePad.GetState(mando);


        }


        public void dibujar(SpriteBatch pantalla)
        {
            // Layer depths used: background 0.2, cursor 0.4, icons 0.5, label shadows 0.59, labels
            // 0.6, date and time 1.0.
            pantalla.Draw(Fondo, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);


            for (int i = 0; i < destinos.Length; i++) if (dibujosDestinos[i] != null) pantalla.Draw(dibujosDestinos[i], destinos[i], null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);

            for (int i = 0; i < textosDestinos.Length; i++)
            {

                Color font = Color.White;

                if (i== marcador) font = Color.Blue;

                string draw = "";
                // Only the exact lower-case "esp" picks Spanish; any other language code shows the
                // English text.
                if (Idioma.Equals("esp")) draw = contenidosEspañol[i];
                else
                    draw = contenidosIngles[i];



                pantalla.DrawString(textofont, draw, textosDestinos[i], font, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);

                // Unselected labels get two black copies offset by (-2,-2) and (+2,+2) at a depth
                // just under the label; the selected one is drawn blue with no shadow.
                if (i!=marcador)
                {
                    pantalla.DrawString(textofont, draw, textosDestinos[i]-new Vector2(2,2), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.59f);
                }

                if (i != marcador)
                {
                    pantalla.DrawString(textofont, draw, textosDestinos[i] + new Vector2(2, 2), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.59f);
                }

            }


            pantalla.DrawString(fechafont,Fecha , new Vector2(618, 78), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            pantalla.DrawString(fechafont, Hora, new Vector2(990, 78), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            // The cursor sits at the selected icon's top-left, so destinos must be non-empty; with
            // no destinations destinos[0] throws.
            pantalla.Draw(cursor, destinos[marcador], null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.4f);


            for (int i = 0; i < widgets.Length; i++) widgets[i].dibujar(pantalla);

        }

        public string update(GameTime time, AlneDor.DataBase Data,string[] cord)
        {



            if (!permitirTeclado)
            {
                // Example: at 60 fps about 16.7 ms are added per frame, so input reopens on the
                // 16th frame after a move, when the total passes 250.
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250f)
                {
                    permitirTeclado = true;
                    controlTeclado = 0f;
                }
            }


            // Both helpers read previo, so it is replaced only after both have used it.
            bool[] dir = MetodosEstaticos.dir(mando, previo, permitirTeclado);
            bool[] botones = MetodosEstaticos.botons(mando, previo);

            previo = GamePad.GetState(mando);

            // Widgets are polled in order, and the first result that is neither "none" nor "none+"
            // is returned at once, skipping the remaining widgets and the cursor handling for this
            // frame.
            for (int i = 0; i < widgets.Length; i++)
            {
                string resultado = widgets[i].update(time, Data, dir);

                if (!resultado.Equals("none"))

                {
                    if (resultado.Equals("none+"))
                    {

                        permitirTeclado = false;

                    }
                    else
                        return resultado;
                }
            }



            // dir[2] and dir[3] step the selection back and forward, clamped to 0 and
            // destinos.Length - 1; either press closes the input gate even when the index is
            // already at its limit.
            if (dir[2])
            {
                if (marcador > 0) marcador--;
                permitirTeclado = false;
            }

            if (dir[3])
            {

                if (marcador < destinos.Length - 1) marcador++;
                permitirTeclado = false;
            }

            // botones[3] is checked before botones[0], so if both are reported in the same frame
            // the menu exits rather than changing screen.
            if (botones[3]) return "salida";
            if (botones[0])
                return "chg/" + Destinos[marcador];

          

            return "none";
        }

    }
}
