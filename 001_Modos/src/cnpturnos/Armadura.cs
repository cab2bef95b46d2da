/*
 * An armour type with no fields and an empty parameterless constructor.
 */
namespace Modos.cnpturnos
{  
    public class Armadura
    {
        public Armadura()
        {
        }
    }
}
