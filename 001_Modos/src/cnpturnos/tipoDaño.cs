/*
 * Declares four damage kinds, corte, perforacion, golpe and energia, as a plain enum.
 */
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Modos.cnpturnos
{
    public enum tipoDaño
    {
        corte, perforacion, golpe, energia
    }
}
