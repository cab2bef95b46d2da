/*
 * Shows the achievements screen. The constructor reads positions and asset names from the
 * infologros table and the completed flags from the DataBase. update turns directional or button
 * input into one of three stored commands, run through MetodosEstaticos.ejecutaTodo. dibujar draws
 * the background with a mark at each completed position. Row 0 of the table holds positions; row 1
 * holds the two backgrounds, the mark and the three commands in that order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Modos.logros
{
    public class LogroManual : IModo
    {
        Texture2D fondo, marca;
        GamePadState _previo; KeyboardState _kprevio;

        string Idioma;
        string salida;
        string pase;
        string vuelta;
        bool permitirTeclado;
        float controlTeclado;
        int anchoinicio, positiony, avance;
        Vector2[] Destinos;
        bool[] chocopollas;

        /// <summary>
        /// Always reports true.
        /// </summary>
        public bool terminado
        {
            get { return true; }
        }

        public LogroManual(ContentManager content, string idioma, PlayerIndex mando, DataBase data)
        {
            // Initial pad and keyboard states are taken here so the first update has a previous
            // state to compare against.
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();
            Idioma = idioma;

            string[][] logros = content.Load<string[][]>("infologros");

            Destinos = new Vector2[logros[0].Length];
            for (int i = 0; i < Destinos.Length; i++)
            {
                Destinos[i] = MetodosEstaticos.textToVector2(logros[0][i]);
            }

            // Only "esp" selects logros[1][0]; any other language uses logros[1][1].
            if (idioma.Equals("esp")) fondo = content.Load<Texture2D>("graficos/fondos/" + logros[1][0]); else fondo = content.Load<Texture2D>("graficos/fondos/" + logros[1][1]);

            marca = content.Load<Texture2D>("graficos/fx/" + logros[1][2]);
            salida = logros[1][3];
            pase = logros[1][4];
            vuelta = logros[1][5];
            // Indexed in step with Destinos in dibujar, so it needs at least as many entries as
            // row 0 has positions.
            chocopollas = data.LogrosRealizados();
        }

        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            // Directions are passed to MetodosEstaticos.dir with permitirTeclado false until more
            // than 250 ms have built up, and true from then on.
            if (!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250f) { permitirTeclado = true; controlTeclado = 0f; }
            }
            bool[] botones = MetodosEstaticos.botons(mando, _previo, _kprevio, data);
            bool[] dir = MetodosEstaticos.dir(mando, _previo, _kprevio, data, permitirTeclado);
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();

            // Checks run in order. dir[0] or dir[2] wins over dir[1] or dir[3], and those win over
            // button 3. With none of them set, the result is "none".
            if (dir[0] || dir[2])
            {
                return MetodosEstaticos.ejecutaTodo(salida, data);
            }
            else if (dir[1] || dir[3])
            {
                return MetodosEstaticos.ejecutaTodo(pase, data);
            }
            else if (botones[3])
            {
                return MetodosEstaticos.ejecutaTodo(vuelta, data);
            }
            return "none";
        }
        
        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(fondo, new Vector2(0, 0), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            for (int i = 0; i < Destinos.Length; i++)
            {
                // Marks use layer depth 1 and the background uses 0.
                if (chocopollas[i])pantalla.Draw(marca, Destinos[i], null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            }
        }
    }
}
