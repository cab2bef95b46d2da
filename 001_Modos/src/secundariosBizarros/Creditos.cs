/*
 * Credits screen that scrolls a language-specific text image upward over a background, with
 * optional animated stickStack figures. "datos/creditos" gives the figure names in row 0 (or
 * "none"), and row 1 gives the background name and the exit command. Each update moves the text,
 * advances the figures and reads input. The first or third direction flag speeds the scroll up,
 * and the second or fourth slows it down. The exit command runs through
 * MetodosEstaticos.ejecutaTodo once the text has left the screen or when any of the first four
 * buttons is pressed.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using AlneDor;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Modos.secundariosBizarros
{
    public class Creditos : IModo
    {
        public bool terminado { get { return true; } }
        Texture2D letras;
        Texture2D fondo;
        GamePadState _previo;
        KeyboardState _kprevio;
        List<stickStack> elementos = new List<stickStack>();
        string Idioma;
        string salida;
        private bool permitirTeclado;
        private bool rapido;
        private bool lento;
        private float controlTeclado;
        int anchoinicio;
        int positiony;
        int avance;
        public Creditos(ContentManager content,string idioma,PlayerIndex mando)
        {
            // Starting from the current pad and keyboard states means buttons already held when
            // the credits open are not read as new presses.
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();
            Idioma = idioma;
            string[][] datos = content.Load<string[][]>("datos/creditos");
            if (datos[0][0] != "none")
                foreach (string personaje in datos[0]) elementos.Add(new stickStack(content,personaje, Idioma));
            else elementos = null;
            if (Idioma.Equals("esp")) letras = content.Load<Texture2D>("graficos/fondos/creditosesp");
            else letras = content.Load<Texture2D>("graficos/fondos/creditosing");
            fondo = content.Load<Texture2D>("graficos/fondos/" + datos[1][0]);
            salida = datos[1][1];
            // Centres the text image horizontally on x = 640; it starts at y = 600 and moves up
            // from there.
            anchoinicio = 640 - letras.Width / 2;
            positiony = 600;
            
        }
        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            // The base speed is 2 pixels per update. lento halves it to 1 and rapido doubles it,
            // so with both set it is (2 / 2) * 2 = 2. Neither flag is ever cleared, so a chosen
            // speed lasts until the credits end.
            avance = 2;
            if (lento) avance /= 2;
            if (rapido) avance *= 2;
            positiony -= avance;
            // Ends once the image's top edge is more than its own height above the screen, meaning
            // the whole image has scrolled off.
            if (positiony < -letras.Height) return MetodosEstaticos.ejecutaTodo(salida,data);
            
                
            if (elementos != null)
                foreach (stickStack elemento in elementos)
                {
                    elemento.update(time);
                }
            // After a direction is used, directions wait about 250 ms before permitirTeclado is
            // set again.
            if (!permitirTeclado){
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250){
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }
            bool[] botones = MetodosEstaticos.botons(mando, _previo, _kprevio,data);
            bool[] dir = MetodosEstaticos.dir(mando, _previo, _kprevio,data, permitirTeclado);
            // The previous states are updated only after both reads, so this frame's presses are
            // compared against last frame.
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();
            if (dir[0] || dir[2])
            {
                rapido = true;
                permitirTeclado = false;
            }
            else if (dir[1] || dir[3])
            {
                lento = true;
                permitirTeclado = false;
            }
            
            if (botones[0] || botones[1] || botones[2] || botones[3]) 
                return MetodosEstaticos.ejecutaTodo(salida,data);
            return "none";
            
        }
        public void dibujar(SpriteBatch pantalla){
            pantalla.Draw(fondo, new Vector2(0, 0), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            int num = 0;
            if (elementos != null)
                foreach (stickStack elemento in elementos)
                {
                    // Each figure receives its list index, starting at 0, when drawn.
                    elemento.dibujar(pantalla,num);
                    num++;
                }
            pantalla.Draw(letras, new Vector2(anchoinicio,positiony),null,Color.White,0,Vector2.Zero,1.0f,SpriteEffects.None,1.0f);
        }
    }
}
