/*
 * Declares the named modes that interrogation code switches between; the enum holds no values or
 * logic of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using AlneDor;

namespace Modos.Interrogatorio
{
    public enum modoEleccionInterrogatorio{
          /// <summary>
          /// As the first member, normal is the zero value, so any unset field of this type reads
          /// as normal.
          /// </summary>
          normal
        , algo
        , eleccion
        , eleccionRueda
        , animacionPura
        , eleccionTemporal
        , fundido
        , ejecutarIntro
        , imagen
    }
}
