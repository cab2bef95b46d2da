using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using AlneDor;

namespace Modos.ZalreLix
{
    #region Objetos Atrezzo
    /// <summary>
    /// Scenery that absorbs damage through layered states, where the first state not yet destroyed
    /// is the outer layer.
    /// </summary>
    public class Atrezzo
    {
        private string nombre;
        public string Nombre { get { return nombre; } }
        private Cobertura[] estados;
        private Rectangle Colision;
        public Rectangle colision { get { return Colision; } }
        /// <summary>
        /// Comprueba de que no existe ningun estado no destruido
        /// </summary>
        public bool totalmenteDestruido {
            get
            {
                for (int a = 0; a < estados.Length; a++)
                {
                    if (!estados[a].Destruido)
                        return false;
                }
                return true;
            } }

        /// <summary>
        /// Crea un nuevo Atrezzo a partir de un dato inptrodicido por la cadena de texto "datos"
        /// </summary>
        /// <param name="datos">Todos los datos necesarios para crear el atrezzo</param>
        /// <param name="content">El manejador de contenidos</param>
        /// <param name="temp">El almacen de imagenes con el que averiguar las imagenes de estado</param>
        public Atrezzo(string datos,ContentManager content, AlmacenImagenes temp)
        {
            string[] ls = datos.Split('|');
            nombre = ls[0];
            Colision = MetodosEstaticos.textToRectangle(ls[1]);
            // The type name in field 2 picks the row of tiposAtrezzo. The fields after the name in
            // that row each describe one state, written with '#' between its values.
            string[][] stc=content.Load<string[][]>("datos/peleas/tiposAtrezzo");
            for (int a = 0; a < stc.Length;a++ )
            if (stc[a][0].Equals(ls[2]))
            {
                estados = new Cobertura[stc[a].Length - 1];
                for (int b = 1; b < stc[a].Length; b++)
                    estados[b - 1] = new Cobertura(ls[2], stc[a][b].Split('#'),temp);
                // When no type matches, estados stays null and update, dibujar and recibirImpacto
                // all throw.
                return;
            }
        }

        /// <summary>
        /// Actua los tiempos en el contenedor de estados (necesario para saber la integridad, recuperacion y destruccion)
        /// </summary>
        /// <param name="time">Los tiempos de juego</param>
        public void update(GameTime time)
        {
            for (int a = 0; a < estados.Length; a++)
                if(!estados[a].Destruido){
                estados[a].update(time);
            }
        }
        /// <summary>
        /// Dibija segun el primer estado (integridad) no destruido de manera primordial
        /// </summary>
        /// <param name="pantalla">Donde dibujar</param>
        /// <param name="camx">Posicion de camara en X</param>
        /// <param name="camy">Posicion de camara en Y</param>
        public void dibujar(SpriteBatch pantalla,int camx,int camy)
        {
        for (int a = 0; a < estados.Length; a++)
            if (!estados[a].Destruido)
            {
                // The sprite is anchored at the bottom-left of the collision box.
                estados[a].dibujar(pantalla, new Vector2 (Colision.X,Colision.Bottom), camx, camy);
                return;
            }
        }

        /// <summary>
        /// Recibe el daño como int y lo divide en la integridad restante sobrante a partir del tiroteo
        /// </summary>
        /// <param name="damage">El daño</param>
        /// <returns>El daño sobrante</returns>
        public int recibirImpacto( int damage)
        {
            int daño = damage;
            for (int a = 0; a < estados.Length;a++)if (!estados[a].Destruido)
                {
                    if (daño < 1) break;
                    daño = estados[a].dañoAfecta(daño);
                }
            if (daño < 0) daño = 0;
            return daño;
        }
    }
    #endregion
}
