using Grafix;
using AlneDor;
using Matematicas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Temporizador;

namespace Modos.cnpturnos
{
    /// <summary>
    /// Damage categories a hit can carry.
    /// </summary>
    public enum tipoDaño
    {
        corte, perforacion, golpe, energia
    }
}
