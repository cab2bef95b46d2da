/*
 * Declares seven static string-to-int tables in TablasModificadores, which stay null until
 * assigned, plus small enums for horizontal and vertical direction, fire mode and element kind.
 * Cosa defaults tipoelemento to algo when its definition has no sixth field.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


internal class TablasModificadores
{
    internal static Dictionary<string, int> tablaA;
    internal static Dictionary<string, int> tablaB;
    internal static Dictionary<string, int> tablaC;
    internal static Dictionary<string, int> tablaD;
    internal static Dictionary<string, int> tablaE;
    internal static Dictionary<string, int> tablaF;
    internal static Dictionary<string, int> tablaG;
}

namespace Modos
{
    public enum horizontal
    {
        nada, izquierda, derecha
    }
    public enum modofuego
    {
        ninguno, rafaga, rafagaDispersa, tiro, tiroBANG
    }
    public enum vertical
    {
        nada, alto, bajo
    }
    public enum tipoelemento
    {
        algo,salida,nada//salida: fin del nivel.
    }
}
