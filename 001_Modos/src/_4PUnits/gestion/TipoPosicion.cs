/*
 * Declares four position kinds, condado, ducado, ciudad and nodo, as one plain enum.
 */
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Modos._4PUnits.gestion
{
    public enum TipoPosicion { condado, ducado, ciudad, nodo }
}
