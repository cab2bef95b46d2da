using System;
using AlneDor;

namespace Modos.gamewatch
{
    /// <summary>
    /// Este es el conjunto que hace que la tienda funcione. De la tienda solo tienes que llamar al "ejecutar" para que te diga qué ha pasado.
    /// </summary>
    public class Tienda
    {
        /// <summary>
        /// Products are checked in array order, so the order of the rows in the data decides which
        /// offer wins when several match.
        /// </summary>
        private Producto[] productos;
        public Tienda(string[][] datos)
        {
            this.productos = new Producto[datos.Length];
            int i = 0;
            foreach (var item in datos)
            {
                productos[i] = new Producto(item);
                i++;
            }
        }
        /// <summary>
        /// Ejecuta la tienda, en busca de un producto.
        /// </summary>
        public string ejecutar(DataBase data)
        {
            foreach (var item in this.productos)
            {
                // Only the first product whose conditions hold is offered, even if the player
                // cannot pay for it; later products are never tried.
                if (item.comprobar(data)) return item.obtener(data);
            }
            // "none" is the answer when no product's conditions are met.
            return "none";
        }
    }
    /// <summary>
    /// Este es un producto de la tienda.
    /// </summary>
    struct Producto
    {
        int dinero;
        string condicones;
        string efectos;
        string textoSiCuela;
        string textoSiNoCuela;
        /// <summary>
        /// Each row needs at least five fields: conditions, effects, text on success, text on
        /// failure, price. A price that is not an integer makes int.Parse throw.
        /// </summary>
        public Producto(string[] datos)
        {
            this.condicones = datos[0];
            this.efectos = datos[1];
            this.textoSiCuela = datos[2];
            this.textoSiNoCuela = datos[3];

            this.dinero = int.Parse(datos[4]);
        }
        public string obtener(DataBase data)
        {
            if (data.datos.obtenerVariable("dinero") >= this.dinero)
            {
                // The money is taken before the effects run, so the effects see the balance after
                // the purchase.
                data.datos.decrecerVariable("dinero", this.dinero);
                string maybeText = MetodosEstaticos.ejecutaTodo(this.efectos, data);
                // An effect that returns text overrides the success text; "none" means the effects
                // had nothing to say.
                if (maybeText.Equals("none")) return this.textoSiCuela;
                else return maybeText;
            }
            else return this.textoSiNoCuela;
        }
        public bool comprobar(DataBase data) { return Condicion.cumpleTodas(this.condicones, data); }

    }
}
