using AlneDor;
using Matematicas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Grafix;
using General_Perlora;
using Sintonizador;
using Temporizador;


namespace Modos._4PUnits.gestion
{
    /// <summary>
    /// Kinds of map position a unit can hold.
    /// </summary>
    public enum TipoPosicion { condado, ducado, ciudad, nodo }
}
