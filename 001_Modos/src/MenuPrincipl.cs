/*
 * Builds a menu screen from a content asset holding three string arrays and runs it one frame at a
 * time. The constructor loads animated drawings from the first array, menu entries from the second
 * (dropping entries whose conditions fail) and an optional song name from the third. update
 * compares input with the states saved on the previous call and moves the highlighted entry. On
 * confirm it returns the chosen entry's effect string, otherwise "none".
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using AlneDor;

namespace Modos
{
    public class MenuPrincipl : IModo
    {
        private GamePadState _previo;
        private KeyboardState _kprevio;
        private string Idioma;
        private bool permitirTeclado;
        private float controlTeclado;

        private List<stickStack> elementos= new List<stickStack>();
        private List<ElementoMenu> elementosContextuales = new List<ElementoMenu>();

        private int menuActivo;

        public bool terminado
        {
            get { return true; }
        }

        public MenuPrincipl(String nombre,DataBase data,ContentManager content, PlayerIndex mando,String idioma, bool reinicio)
        {
            // A restart resets the shared data and blocks pausing; pausing is allowed again only
            // when an entry is confirmed in update.
            if (reinicio)
            {
                data.reiniciar(content);
                data.datos.puedepausarse = false;
            }

            Idioma = idioma;

            SpriteFont fuente = content.Load<SpriteFont>("fuentes/letrasmenu");
            string[][] menus = content.Load<string[][]>("datos/menuprincipal/"+nombre);

            foreach (string dibujo in menus[0])
            {
                 elementos.Add(new stickStack(content, dibujo, Idioma));
            }

            foreach (string texto in menus[1])
            {
                string[] partes = texto.Split('|');
                // Entries with more than six '|' fields carry conditions in the seventh and are
                // kept only if Condicion.cumpleTodas accepts them against data; shorter entries
                // are always kept. The last argument is true only for the exact code "esp".
                if (partes.Length > 6)
                {
                    if (Condicion.cumpleTodas(partes[6], data)) elementosContextuales.Add(new ElementoMenu(content, texto, fuente, Idioma.Equals("esp")));
                }
                else elementosContextuales.Add(new ElementoMenu(content, texto, fuente, Idioma.Equals("esp")));
            }
            
            if (!menus[2][0].Equals("none"))
            {
                data.datos.cancionActiva=menus[2][0];
            }

            // Saving the input here gives the first update a previous state to compare against.
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();
        }

        public string update(GameTime time, DataBase data,PlayerIndex mando)
        {
            foreach (stickStack item in elementos)
            {
                item.update(time);
            }

            // permitirTeclado starts false and is cleared after every move, so it comes back only
            // once more than 250 ms build up; at 16.7 ms per frame that takes 15 frames.
            if (!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250)
                {
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }

            bool[] direcciones = MetodosEstaticos.dir(mando, _previo, _kprevio, data, permitirTeclado);
            bool[] botones = MetodosEstaticos.botons(mando, _previo, _kprevio, data);
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();

            // Directions 0 and 2 step up and 1 and 3 step down, wrapping at both ends: with four
            // entries, up from 0 goes to 3 and down from 3 goes to 0.
            if (direcciones[0] || direcciones[2])
            {
                menuActivo--;
                if (menuActivo < 0)
                    menuActivo = elementosContextuales.Count - 1;
                permitirTeclado = false;

            }
            else if (direcciones[1] || direcciones[3])
            {
                menuActivo++;
                if (menuActivo > elementosContextuales.Count - 1)
                    menuActivo = 0;
                permitirTeclado = false;
            }

            // Buttons 0 and 8 confirm; the count check keeps an empty menu from indexing its list.
            if ((botones[0] || botones[8]) && elementosContextuales.Count > 0)
            {
                data.datos.puedepausarse = true;
                return elementosContextuales[menuActivo].devuelveEfecto(data);
            }
            else
                return "none";
        }

        public void dibujar(SpriteBatch pantalla)
        {
            int cont = 0;
            foreach (stickStack item in elementos)
            {
                item.dibujar(pantalla, cont);
                cont++;
            }
            cont = 0;
            foreach (ElementoMenu texto in elementosContextuales)
            {
                if (cont == menuActivo)
                    texto.dibujarActivo(pantalla);
                else
                    texto.dibujar(pantalla);
                cont++;
            }
        }
    }
}
