using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using AlneDor;

namespace Modos.secundariosBizarros
{
    /// <summary>
    /// End-of-demo screen: a still background per language that waits for the player and then
    /// runs the effect list chosen by the button, e.g. "demo/x" to open the purchase screen or
    /// "exit/x" to leave the game.
    /// Data: datos/finales/ + nombre (the game asks for "final"). Only row 0 is read:
    ///   [0] Spanish background, [1] English background (both under graficos/fondos/),
    ///   [2] effects run by A or Enter, [3] effects run by B.
    ///   Example: { "findemoesp", "findemoing", "demo/compra", "exit/salir" }
    /// Textures: graficos/fondos/ + row0[0] when idioma is "esp", graficos/fondos/ + row0[1]
    /// otherwise. No fonts.
    /// </summary>
    public class finalDemo : IModo
    {
        Texture2D fondo;
        string aceptar; // Efectos de A o Enter
        string salida; // Efectos de B
        // The ctor gets no pad, so no previous state is taken here: they start released, and a
        // button already held when the screen appears counts as a new press.
        GamePadState _previo;
        KeyboardState _kprevio;

        public bool terminado
        {
            get { return true; }
        }

        public finalDemo(string nombre, ContentManager content, string idioma)
        {
            string[][] datos = content.Load<string[][]>("datos/finales/" + nombre);
            // Any language other than "esp" uses the English background.
            if (idioma.Equals("esp")) fondo = content.Load<Texture2D>("graficos/fondos/" + datos[0][0]);
            else fondo = content.Load<Texture2D>("graficos/fondos/" + datos[0][1]);
            aceptar = datos[0][2];
            salida = datos[0][3];
        }

        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            bool[] botones = MetodosEstaticos.botons(mando, _previo, _kprevio, data);
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();

            // A (or its key) and Enter accept; B leaves. Accept is checked first.
            if (botones[0] || botones[8])
                return MetodosEstaticos.ejecutaTodo(aceptar, data);
            else if (botones[3])
                return MetodosEstaticos.ejecutaTodo(salida, data);
            return "none";
        }

        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(fondo, new Vector2(0, 0), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
        }
    }
}
