/*
 * Lets the player rebind keyboard keys by clicking a box on screen and then pressing the new key.
 * The constructor reads one "x,y,width,height" rectangle per content row and keeps the array
 * returned by data.teclas, so every rebinding is written straight into it. Each update first
 * leaves if the pad's A, Start or B is held. Otherwise it stores a key for an armed box and then
 * hit-tests the mouse. A fresh click on the last rectangle saves the keys as one '&'-joined string
 * and returns the exit value. dibujar labels each box with its key name and swaps the cursor image
 * while the mouse is over a box.
 */
#region Using Statements
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using AlneDor;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Modos{
    public class AsignarTeclas : IModo{
        public bool terminado { get { return false; } }
        private Texture2D fondo;
        private Texture2D arrow;
        private Texture2D select;
        private SpriteFont font;
        private Rectangle[] posiciones;
        private Keys[] teclas;
        KeyboardState _previo;
        private bool isclick;
        private bool señalizado;
        private string Exit;
        private int asignado;
        public AsignarTeclas(ContentManager content,DataBase data,string exit){
            // -1 means no box is waiting for a key; any other value is the index of the box whose
            // key will be replaced.
            asignado = -1;
            font = content.Load<SpriteFont>("fuentes/logrosFont");
            Exit = exit;
            fondo = content.Load<Texture2D>("graficos/fx/fondokeyboard");
            arrow = content.Load<Texture2D>("graficos/fx/arrow");
            select = content.Load<Texture2D>("graficos/fx/select");
            teclas = data.teclas;
            string[][] hola = content.Load<string[][]>("datos/teclas");
            posiciones = new Rectangle[hola.Length];
            for (int i = 0; i < hola.Length; i++){
                        string[] punticos = hola[i][0].Split(',');
                        posiciones[i] = new Rectangle(int.Parse(punticos[0]), int.Parse(punticos[1]), int.Parse(punticos[2]), int.Parse(punticos[3]));
            }
            // Seeding isclick with the current button state means a click still held when this
            // screen opens is not taken as a new click.
            isclick = Mouse.GetState().LeftButton == ButtonState.Pressed;
        }
        public string update(GameTime time, DataBase data,PlayerIndex mando){
            if (!(GamePad.GetState(mando).Buttons.A != ButtonState.Pressed && GamePad.GetState(mando).Buttons.Start != ButtonState.Pressed && GamePad.GetState(mando).Buttons.B != ButtonState.Pressed))
                return Exit;
            // While a box is armed, obtenerTecla returns Escape until a new key goes down, so the
            // box stays armed across frames; for the same reason Escape itself can never be bound
            // here.
            if (asignado > -1){
                Keys quenosdan = obtenerTecla();
                if (!quenosdan.Equals(Keys.Escape)){
                    teclas[asignado] = quenosdan;
                    asignado = -1;
                }
            }
            int marco = localizarClick();

            señalizado = false;
            if (marco > -1){
                señalizado = true;
                // Only the press edge counts: the button is down now but isclick says it was up on
                // the previous update.
                if (Mouse.GetState().LeftButton == ButtonState.Pressed && !isclick){
                    //Salir
                    if (marco.Equals(posiciones.Length - 1)){
                        // The last rectangle is the exit button rather than a key slot, which is
                        // why only indexes below posiciones.Length - 1 can be armed.
                        guardarCambios(data);
                        return Exit;
                    }
                    else if(asignado == -1)
                        asignado = marco;
                }
            }
            isclick = Mouse.GetState().LeftButton == ButtonState.Pressed;
            return "none";
        }
        /// <summary>
        /// Returns the index of the first rectangle that strictly contains the mouse, so a pointer
        /// exactly on an edge is a miss, or -1 when none does.
        /// </summary>
        private int localizarClick(){
            int resultado = 0;
            foreach (Rectangle rect in posiciones)
            {
                if (Mouse.GetState().X > rect.X && Mouse.GetState().X < rect.Right && Mouse.GetState().Y > rect.Y && Mouse.GetState().Y < rect.Bottom)
                    return resultado;
                resultado++;
                
            }
            return -1;
        }
        public void dibujar(SpriteBatch pantalla){
            pantalla.Draw(fondo, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            // Labels only the first teclas.Length rectangles, so the trailing exit rectangle gets
            // no key name; posiciones must have at least as many entries as teclas.
            for (int i = 0; i < teclas.Length;i++ )
                pantalla.DrawString(font, Enum.GetName(typeof(Keys), teclas[i]), new Vector2(posiciones[i].X + 15, posiciones[i].Y + 15), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.8f);

            Texture2D letra = arrow;
            if (señalizado) letra = select;
            pantalla.Draw(letra, new Vector2(Mouse.GetState().X, Mouse.GetState().Y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.9f);

        }
        public void guardarCambios(DataBase data){
            data.saveTeclas(convertirTeclas());
        }
        /// <summary>
        /// Joins the key names with '&amp;' and no trailing separator, for example {A, Space} gives
        /// "A&amp;Space".
        /// </summary>
        public string convertirTeclas(){
            StringBuilder salida = new StringBuilder();
            for (int i = 0; i < teclas.Length; i++){
                salida.Append(Enum.GetName(typeof(Keys), teclas[i]));
                if (i < teclas.Length - 1) salida.Append('&');
                
            }
            return salida.ToString();
        
        }
        /// <summary>
        /// Returns the first currently pressed key, other than Enter, Escape or F1, that _previo
        /// does not show as down; Escape is the "nothing new" signal checked in update.
        /// </summary>
        public Keys obtenerTecla()
        {
            KeyboardState tecladoActual = Keyboard.GetState();
            Keys[] clavesPresionadas = tecladoActual.GetPressedKeys();

            foreach (Keys clave in clavesPresionadas)
            {
                if (clave != Keys.Enter && clave != Keys.Escape && clave!=Keys.F1)
                {
                    if (tecladoActual.IsKeyDown(clave) && !_previo.IsKeyDown(clave))
                    {
                        return clave;
                    }
                }
            }

            return Keys.Escape;
        }


    }
}
