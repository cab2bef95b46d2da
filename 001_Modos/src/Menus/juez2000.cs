/*
 * Shows a judge menu screen. The constructor loads the background, the judge, the loading-bar and
 * face textures, and two string tables. update throttles input and only ever returns "back" or
 * "none". dibujar draws the current bar frame, the current judge frame and the face chosen by
 * suspect. update must run each frame so that previo keeps following the pad. inicializar does
 * nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using Microsoft.Xna.Framework.Input;

namespace Modos.Menus
{
    class Juez2000:IElementoMenu
    {
        /// <summary>
        /// Starts false. update adds elapsed milliseconds to controlTeclado and sets this flag true
        /// once more than 250 ms have built up, and nothing here sets it false again.
        /// </summary>
        private bool permitirTeclado;
        private float controlTeclado;

        Texture2D fondo, juez, itm;
        Texture2D[] juezGif;
        Texture2D[] barra;
        Texture2D[] caras;
        Texture2D[] barrafinal;
        string[][] listadoItemsJuez;
        PlayerIndex Mando;
        GamePadState previo;
        string item;
        string sospechoso;
        int framesBarra;
        int framesJuez, suspect;
        bool loading;

        public Juez2000(ContentManager content, PlayerIndex mando)
        {
            Mando = mando;
            fondo = content.Load<Texture2D>("graficos/menu/juez/fondo");
            juez = content.Load<Texture2D>("graficos/menu/juez/muerte");
            juezGif = new Texture2D[2];
            for (int i = 0; i < juezGif.Length; i++) juezGif[i] = content.Load<Texture2D>("graficos/menu/juez/muerte" + (i + 1));
            // Loads ten loading-bar frames, barritacargando0 to 9, and below them four filling
            // frames, barritallenandose0 to 3. dibujar indexes both arrays with framesBarra.
            barra = new Texture2D[10];
            for (int i = 0; i < barra.Length; i++) barra[i] = content.Load<Texture2D>("graficos/menu/juez/barritacargando" + i);
            barrafinal = new Texture2D[4];
            for (int i = 0; i < barrafinal.Length; i++) barrafinal[i] = content.Load<Texture2D>("graficos/menu/juez/barritallenandose" + i);
            previo=GamePad.GetState(mando);
            // Only the first row of registrojuez is used here. Each entry names a texture under
            // graficos/caras, so a row of three names yields three faces.
            string[][] datos=content.Load<string[][]>("datos/menu/registrojuez");
            listadoItemsJuez = content.Load<string[][]>("datos/menu/juezdatos");
            caras = new Texture2D[datos[0].Length];
            for (int i = 0; i < caras.Length; i++) caras[i] = content.Load<Texture2D>("graficos/caras/" + datos[0][i]);
        }

        /// <summary>
        /// The DataBase and cord arguments are not read. The returned string is the command passed
        /// back to the menu owner.
        /// </summary>
        public string update(GameTime time, DataBase data, string[] cord)
        {
            if (!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250f) { permitirTeclado = true; controlTeclado = 0f; }
            }
            bool[] dir = MetodosEstaticos.dir(Mando, previo, permitirTeclado);
            bool[] boto = MetodosEstaticos.botons(Mando, previo);
            // Refreshed after both input reads, so the next frame compares against this frame's
            // pad state.
            previo = GamePad.GetState(Mando);
            if (boto[3])
                return "back";
            return "none";
        }
        public void dibujar(SpriteBatch Pantalla)
        {
            if(itm!=null)Pantalla.Draw(itm, new Vector2(534, 239), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.90f);
            Pantalla.Draw(fondo, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.10f);
            // While loading is false, framesBarra must stay below 4, because barrafinal has four
            // frames against barra's ten.
            if(loading) Pantalla.Draw(barra[framesBarra], new Vector2(488, 564), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.90f);
            else Pantalla.Draw(barrafinal[framesBarra], new Vector2(488, 564), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.90f);
            // suspect indexes caras, so it must stay below the length of the first row of
            // registrojuez.
            Pantalla.Draw(caras[suspect], new Vector2(488, 350), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.90f);
            if(loading)Pantalla.Draw(juezGif[framesJuez], new Vector2(838, 291), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.90f);
            else Pantalla.Draw(juez, new Vector2(838, 291), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.90f);
        }
        public void inicializar(DataBase data, string[] cord) { } 
    }
}
