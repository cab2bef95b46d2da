/*
 * Declares three comparison kinds, mayor, menor and igual, with no attached logic.
 */
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Modos._4PUnits
{
    public enum condicionado{
          mayor
        , menor
        , igual
    }
}
