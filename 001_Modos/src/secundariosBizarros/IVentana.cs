/*
 * Declares an internal window contract: drawing with an AlmacenImagenes and a string, its
 * elements, an attached IHacking, state flags, height, the lifecycle calls activar, cerrar,
 * suspender and anular, a collision-based result query and a float movement step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using Microsoft.Xna.Framework.Input;

namespace Modos.secundariosBizarros
{
    interface IVentana
    {
        void dibujar(SpriteBatch pantalla, AlmacenImagenes Almacen, string seña);


        elemento[] elementosVentana { get; }
        /// <summary>
        /// This property has a setter, so an IHacking can be attached to or swapped on a window
        /// after it exists.
        /// </summary>
        IHacking geohot { get; set; }
        string nombre { get; }
        bool activo { get;}
        bool secundario { get;}
        int Altura { get; }
        bool titular { get; set; }
        /// <summary>
        /// activar receives a height, while Altura is read-only, so only activation can supply the
        /// height from outside.
        /// </summary>
        void activar(int Altura);
        void cerrar();
        void suspender();
        void anular();
         string devolverResultado(Rectangle colision, DataBase data, string seña);
         void OperacionesCarro(float movimiento);

    }
    
}
