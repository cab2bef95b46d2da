/*
 * Declares three separate enums for card code, personalidad, modoCarta and paloCarta; none refers
 * to the others.
 */
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Modos._4PUnits
{
    public enum personalidad { 
          berserker
        , cobarde
        , bravo
        , defensor
        , estratega
    }
    public enum modoCarta {
         enbaza
        , descarte
        , enjuego
    }
    /// <summary>
    /// Members map to 0 through 3 in declaration order, and casting an int outside that range
    /// yields an unnamed value.
    /// </summary>
    public enum paloCarta {
          oro
        , escudos
        , espadas
        , magia
    }
}
