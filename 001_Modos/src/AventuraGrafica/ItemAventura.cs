/*
 * Holds an adventure item's name, an inventory string and its texture, with no behaviour of its
 * own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.AventuraGrafica
{
    class ItemAventura
    {
        public string nombre;
        public string inventario;
        public Texture2D dibujo;
    }
}
