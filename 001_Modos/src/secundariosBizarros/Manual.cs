/*
 * Shows a manual as a sequence of full-screen page images and turns pages from pad or keyboard
 * input. The constructor reads a named descriptor and takes an image-folder prefix and three
 * command strings from its first row. It then loads every file in that folder for the chosen
 * language as a page. Each update returns "none" while browsing. It returns the result of running
 * a command string when the reader steps before the first page, steps past the last, or presses
 * the return button.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using System.IO;

namespace Modos.secundariosBizarros
{
    public class Manual : IModo
    {
        private GamePadState _previo;

        private string Idioma;

        private string salida;

        private string retorno;

        private string truereturn;

        private List<Texture2D> escenas = new List<Texture2D>();

        private int marcador;

        private KeyboardState _kprevio;

        public bool terminado
        {
            get
            {
                return true;
            }
        }

        public Manual(string info, ContentManager content, string idioma, PlayerIndex mando)
        {
            // info is dash-separated: the first part names the descriptor, and any further part
            // opens the manual on its last page.
            string[] parameter = info.Split('-');
            _previo = GamePad.GetState(mando);
            Idioma = idioma;
            string[][] flata = content.Load<string[][]>("datos/manuales/"+parameter[0]);
            string tipo = flata[0][0];
            salida = flata[0][1];
            retorno = flata[0][2];
            truereturn = flata[0][3];
            string[] ubis = Directory.GetFiles(content.RootDirectory + "/graficos/" + tipo + idioma);
            foreach(string sop in ubis)
            {
                string[] remain = sop.Split('.');
                remain[0] = remain[0].Replace('\\','/');
                string[] exas = remain[0].Split('/');
                // Turns a file path into an asset name by dropping the extension and the root:
                // with root "Content", "Content/graficos/manualesp/p1.xnb" becomes
                // "graficos/manualesp/p1". The root must be a single path segment for segments 1
                // to 3 to line up.
                escenas.Add(content.Load<Texture2D>(exas[1] + "/" + exas[2] + "/" + exas[3]));

            }
            if (parameter.Length > 1)
                marcador = escenas.Count - 1;
        }

        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            // At start, and after each page turn, keyboard directions are passed to dir as not
            // allowed for 250 ms, which throttles page flipping from a held key.
            if (!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250)
                {
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }

            bool[] botons = MetodosEstaticos.botons(mando, _previo, _kprevio, data);

            bool[] direcciones = MetodosEstaticos.dir(mando, _previo, _kprevio, data, permitirTeclado);

            // Saved after reading, so the next call hands botons and dir this frame's states as
            // the previous ones.
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();

            if (direcciones[1] || direcciones[2] || botons[5])
            {
                marcador--;
                if (marcador < 0)
                    return MetodosEstaticos.ejecutaTodo(retorno, data);
                permitirTeclado = false;
            }
            else if(direcciones[0] || direcciones[3] || botons[4])
            {
                marcador++;
                if (marcador > escenas.Count-1)
                    return MetodosEstaticos.ejecutaTodo(salida, data);
                permitirTeclado = false;
            }
            // Checked after the page step, so it only applies when that step did not already leave
            // the manual.
            if (botons[3])
                return MetodosEstaticos.ejecutaTodo(truereturn, data);

            else
                return "none";
        }

        private float controlTeclado;

        private bool permitirTeclado;

        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(escenas[marcador], new Vector2(0, 0), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0);
        }
    }
}
