/*
 * Pairs a hero's name and sprite name with a Ficha stat sheet. The named constructor takes the
 * sheet from a name-keyed table and prepares it with the registro table.
 */
namespace AlneDor
{
   public class Heroe
    {
        public Ficha estadisticas;
        public string dibujo;
        public string nombre;

        public Heroe()
        {
            estadisticas = default(Ficha);
            dibujo = null;
            nombre = null;
        }

        

        public Heroe(string Nombre, System.Collections.Generic.Dictionary<string, Ficha> inciales, string[][] registro)
        {
            dibujo = Nombre;
            nombre = Nombre;
            estadisticas = inciales[Nombre];
            estadisticas.InicializarMotorBusqueda(registro);
        }
    }
}
