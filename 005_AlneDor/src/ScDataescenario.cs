/*
 * Wraps a scenario's string table, either given directly or loaded as "datos/escenarios" + carga.
 * No separator is added, so carga such as "/bosque" must carry its own.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace AlneDor
{
    public struct ScDataescenario
    {
        public string[][] datos;
        
        public ScDataescenario(string carga, ContentManager Content)
        {
            datos = Content.Load<string[][]>("datos/escenarios" + carga);
        }

        public ScDataescenario(string[][] Data)
        {
            datos = Data;
        }
    }
}
