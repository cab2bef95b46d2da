using System;
using AlneDor;
namespace Modos.ZalreLix
{
    /// <summary>
    /// A per-name death trigger. Its effect runs on game over or on an ordinary death, never both,
    /// depending on the second data field.
    /// </summary>
    class EventoMuerte
    {
        private string efecto;
        private bool gameover;
        private string nombre;
        public EventoMuerte(string[]datos)
        {
            nombre = datos[0];
            // Only the exact text "gameover" marks the event as game over.
            gameover = datos[1].Equals("gameover");
            efecto = datos[2];
        }
        /// <summary>
        /// Busca si existe el evento para la muerte indicada y devuelve la acción a realizar si se produce
        /// </summary>
        public string efectoGameOver(string name, DataBase data)
        {
            // Returns "none" unless the name matches exactly and this is a game-over event.
            if (name.Equals(nombre))
                if (gameover)
                    return MetodosEstaticos.ejecutaTodo( efecto, data);
            return "none";
        }
        /// <summary>
        /// Busca si existe el evento para la muerte indicada y devuelve la acción a realizar si se produce
        /// </summary>
        public string realizar(string name, DataBase data)
        {
            // The mirror of efectoGameOver: it fires only for non-game-over events.
            if (!gameover)
                if (name.Equals(nombre))
                    return MetodosEstaticos.ejecutaTodo( efecto, data);
            return "none";
        }
    }
}
