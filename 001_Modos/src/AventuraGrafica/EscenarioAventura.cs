/*
 * Holds one adventure scene: animated elements, interactive things of type Cosa, parallax
 * background layers and events. Update stores the camera value, advances every element and then
 * lets each Cosa reposition itself from those elements. datoCursor asks the Cosa objects in order
 * what lies under the cursor and returns the first hit's kind, internal name and localized name.
 * dibujar draws the elements and then the background layers, each shifted by its own parallax
 * offset.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using AlneDor;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Modos.AventuraGrafica{
    class EscenarioAventura{
        private Cosa[] cosas;
        private stickStack[] elementos;
        private Texture2D[] caras;
        private string[] caretos;
        private Texture2D[] simbolos;
        private string[] simbolitos;
        private SoundEffect Audios;
        private string[] sonidos;
        private Texture2D[] fondos;

        private Vector2[] limites;
        private Evento[] eventos;
        public Evento[] Eventos
        {
            get {return eventos;}
        }
        private Texture2D[] mascaras;
        public string[] heroes;
        private string nombre;
        public EscenarioAventura(string name, string[][] datos, ContentManager content){
            nombre = name;


        }
        /// <summary>
        /// Camera value saved by Update and read by dibujar, so the drawn parallax reflects the
        /// camera from the latest Update call.
        /// </summary>
        private int camara;
        public void Update(GameTime time, int Camera, Vector2[] posicionPersonajes, DataBase data){
            camara = Camera;
            // Elements are advanced before the Cosa objects read them, so each Cosa positions
            // itself from this frame's element state.
            for (int i = 0; i < elementos.Length; i++)elementos[i].update(time);
            for (int i = 0; i < cosas.Length; i++)
                cosas[i].actualizaPosicion(elementos,data);
        }
        /// <summary>
        /// The first Cosa in array order whose devuelto result is non-empty wins. With no hit the
        /// result is kind nada and two empty strings. "esp" selects the Spanish name and any other
        /// language code selects the English one.
        /// </summary>
        public DatoCursor datoCursor(Vector2 cursor,string idioma){
            string retorno = "";
            tipoelemento retorno2=tipoelemento.nada;
            string retorno3 ="";
            for (int i = 0; i < cosas.Length; i++)
            {
                string aux = cosas[i].devuelto(cursor,idioma,elementos);
                if (!aux.Equals("")){
                    retorno3 = cosas[i].nombre;
                    retorno2 = cosas[i].element;
                    if (idioma.Equals("esp")) retorno = cosas[i].nombreEspañol;
                    else retorno = cosas[i].nombreIngles;
                    break;
                }
            }
            return new DatoCursor(retorno2,retorno3,retorno);

        }
        public void dibujar(SpriteBatch Pantalla){
            for (int i = 0; i < elementos.Length; i++)elementos[i].dibujar92(Pantalla,camara);
            int longitudmax = 0;
            // Finds the widest background layer, the one that scrolls by the full camera value.
            for (int i = 0; i < fondos.Length; i++)if (fondos[i].Width > longitudmax) longitudmax = fondos[i].Width;
            for (int i=0;i<fondos.Length;i++){
                // Parallax offset: each layer slides in proportion to its extra width beyond the
                // 1280-pixel screen, so the widest layer moves by exactly the camera value.
                // Example: widest 2560, a layer 1920 wide, camara 640 gives dif = 640*640/1280 =
                // 320. If the widest layer is exactly 1280 wide no layer slides.
                int dif = longitudmax == 1280 ? 0 : (fondos[i].Width - 1280) *camara/(longitudmax-1280);
                // Each layer gets its own small depth that grows with its index, which keeps the
                // layers' relative order fixed.
                Pantalla.Draw(fondos[i], new Vector2(-dif, 0), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.000001f*i);
            }
        }


    }
}
