/*
 * Builds one Evento per row of a jagged string table, keeping row order, and exposes the array
 * through a getter-only property.
 */
namespace AlneDor
{
    public class ListadoEventos
    {
        private Evento[] eventos;
        public Evento[] Eventos
        {
            get { return eventos; }
        }


        public ListadoEventos(string[][] data)
        {
            eventos = new Evento[data.Length];
            for (int x = 0; x < eventos.Length; x++)
            {
                eventos[x] = new Evento(data[x]);
            }
        }
        
    }
}
