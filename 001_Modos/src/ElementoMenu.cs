/*
 * Builds one menu entry from a single '|'-separated text record, chooses the Spanish or the other
 * language variant of its textures and label, and draws it in a normal or a highlighted form. The
 * caller decides which form to draw each frame by calling dibujar or dibujarActivo. When the entry
 * is chosen, devuelveEfecto runs its stored effect string through AlneDor.Efecto.realizarEfectos
 * and then MetodosEstaticos.ejecutaTodo, and returns the resulting text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Modos
{
    struct ElementoMenu
    {
        Texture2D _escogido;
        Texture2D _noescogido;
        Boolean Activo;
        Vector2 _posicion;
        string _adevolver;
        string _texto;
        SpriteFont Font;
        /// <summary>
        /// The record needs at least six '|' fields: selected texture, unselected texture,
        /// position, effect string, Spanish label and other-language label. Both texture fields
        /// hold two names split by '#'.
        /// </summary>
        public ElementoMenu(ContentManager content, string dato, SpriteFont font, Boolean castellano)
        {
            this.Font = font;
            this.Activo = false;
            String[] splitted = dato.Split(new char[] { '|' }); ;

            // With a texture field of "a#b", castellano loads "a"; otherwise it loads "b".
            if (castellano)
            {
                this._escogido = content.Load<Texture2D>("graficos/elementosmenu/" + splitted[0].Split(new char[] { '#' })[0]);
                this._noescogido = content.Load<Texture2D>("graficos/elementosmenu/" + splitted[1].Split(new char[] { '#' })[0]);
            }
            else
            {
                this._escogido = content.Load<Texture2D>("graficos/elementosmenu/" + splitted[0].Split(new char[] { '#' })[1]);
                this._noescogido = content.Load<Texture2D>("graficos/elementosmenu/" + splitted[1].Split(new char[] { '#' })[1]);
            }
            this._posicion = MetodosEstaticos.textToVector2(splitted[2]);
            this._adevolver = splitted[3];
            if (castellano) this._texto = splitted[4];
            else this._texto = splitted[5];
        }

        public void dibujar(SpriteBatch pantalla)
        {
            Texture2D final = this._noescogido;
            pantalla.Draw(final, this._posicion, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            Color col = Color.White;
            // The label starts 25 px right of the entry and 10 px below the texture's bottom edge.
            // At position (100,50) with a 40 px texture, it goes at (125,100). A label of exactly
            // "none-" draws no text.
            if (!this._texto.Equals("none-")) pantalla.DrawString(this.Font, this._texto, new Vector2(this._posicion.X + 25, this._posicion.Y + 10 + final.Height), col, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
        }

        public void dibujarActivo(SpriteBatch pantalla)
        {
            Texture2D final = this._escogido;
            pantalla.Draw(final, this._posicion, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            // Only the texture and the label colour differ from dibujar.
            Color col = Color.DarkBlue;
            if (!this._texto.Equals("none-")) pantalla.DrawString(this.Font, this._texto, new Vector2(this._posicion.X + 25, this._posicion.Y + 10 + final.Height), col, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
        }

        public string devuelveEfecto(AlneDor.DataBase data)
        {
            return MetodosEstaticos.ejecutaTodo(AlneDor.Efecto.realizarEfectos(this._adevolver, data));
        }
        public void Activar()
        {
            this.Activo = true;
        }
    }
}
