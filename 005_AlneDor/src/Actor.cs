/*
 * Wraps a graphic element built from a named texture with a display name and a scene id, which
 * stays 0 until Inicializar sets position and scene.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using IxraBex;

namespace AlneDor
{
    class Actor : ElementoGrafico
    {
        private string nombre;
        public string Nombre { get { return nombre; } }
        public int IdEscenario;
        
        public Actor(string name, string textura, DataGrafica graficos) : base(graficos.nuevoElemento(textura))
        {
            nombre = name;
            IdEscenario = 0;
        }

        public void Inicializar(int id, Vector2 posicion)
        {
            Posicion = posicion;
            IdEscenario = id;
        }
    }
}
