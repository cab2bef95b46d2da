/*
 * Builds a graphical adventure scene from loaded content and draws its characters. The constructor
 * loads one EscenarioAventura for each scenario name, in the order given. It then creates one
 * Personaje for each hero listed by the first scenario, taking the matching row from a character
 * registry. It also loads a shared font and two textures, and reads the controller's state.
 * Drawing is passed on to each character in hero order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using AlneDor;
using Modos.bridanex;

namespace Modos.AventuraGrafica
{
    public class Aventura
    {
        enum ModoJuegoAventura { juego, item, secuencia, texto };
        EscenarioAventura[] escenario;
        Personaje[] personaje;
        int camara;
        Texture2D cursor;
        Texture2D pixelBlanco;
        SpriteFont fuenteComun;
        /// <summary>
        /// Gamepad snapshot taken from the given controller when the scene is built.
        /// </summary>
        GamePadState previo;
        public Aventura(ContentManager Content,string []Escenario,string Idioma,DataBase datos,PlayerIndex mando)
        {
            // Each registry row is one character record, and its field 0 holds the character's
            // name.
            string [][]registroPersonajes=Content.Load<string[][]>("datos/registroAventura/personajes");
            escenario = new EscenarioAventura[Escenario.Length];
            for (int i = 0; i < Escenario.Length; i++)
            {
                // The scenario name is used twice: it builds the content path and is passed to the
                // scenario's constructor. The escenario array keeps the same order as the
                // argument.
                escenario[i] = new EscenarioAventura(Escenario[i], Content.Load<string[][]>("datos/resgistrosAventura/escenarios/" + Escenario[i]),Content);
            }
            // The cast is sized from the first scenario's heroes only. This means Escenario must
            // hold at least one name, or escenario[0] throws.
            personaje = new Personaje[escenario[0].heroes.Length];
            for (int i = 0; i < escenario[0].heroes.Length; i++)
            {
                for (int h = 0; h < registroPersonajes.Length; h++)
                {
                    // A registry entry matches when its first field, the name, is the hero's name.
                    // A hero with no matching entry leaves a null slot, which dibujar would hit.
                    if (registroPersonajes[h][0].Equals(escenario[0].heroes[i]))
                    {
                        // The whole registry row is handed to Personaje, and the search stops at
                        // the first match.
                        personaje[i] = new Personaje(Content, registroPersonajes[h]);
                        break;
                    }
                }
            }
            fuenteComun = Content.Load<SpriteFont>("fuentes/fuenteComun");
            pixelBlanco = Content.Load<Texture2D>("graficos/fx/pixelblanco");
            cursor = Content.Load<Texture2D>("graficos/fx/cursor");
            previo = GamePad.GetState(mando);
        }
        public string update(GameTime time,DataBase data,PlayerIndex mando)
        {

            return "notimplementedyet";
        }
        public void dibujar(SpriteBatch pantalla)
        {
            if (personaje != null)
            {
                // Characters are drawn one after another, in the order of the first scenario's
                // hero list.
                for (int i = 0; i < personaje.Length; i++) personaje[i].dibujar(pantalla);
            }
        }
    }
}
