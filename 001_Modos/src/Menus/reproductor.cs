/*
 * Music-player widget: a bar that shows the selected song name scrolling across it, with
 * directions to change songs. Changing the selection restarts a short countdown. Only when the
 * selection then stays unchanged for over 500 ms does update return "mus/" plus the song name, so
 * stepping quickly through the list requests just the final song.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using AlneDor;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Modos.Menus
{
    class reproductor : IWidget
    {
        string[] listadoCanciones;
        int marcador;
        int marcadorPrevio = 0;
        Texture2D barra;
        Texture2D mascarabarra;
        Texture2D pixelBlanco;
        float controlTime;
        Vector2 Posicion;
        SpriteFont font;
        int MarcadorPosicion;
        public reproductor(ContentManager content,DataBase data,Vector2 posicion)
        {
            Posicion = posicion;
            listadoCanciones = data.datos.canciones;
            barra = content.Load<Texture2D>("graficos/widgets/barra");
            mascarabarra = content.Load<Texture2D>("graficos/widgets/mascarabarra");
            pixelBlanco = content.Load<Texture2D>("graficos/fx/pixelblanco");
            font = content.Load<SpriteFont>("fuentes/MP3font");
            MarcadorPosicion = data.datos.estanCantando;
        }
        public string update(GameTime time, DataBase data,bool[] dir)
        {
            // A selection change made on the previous call shows up here as a mismatch and
            // restarts the countdown at 1. Any further change during the countdown resets it
            // again.
            if (marcadorPrevio != marcador) 
                controlTime = 1;
            // controlTime 0 means idle. Starting at 1 keeps it positive so it accumulates; for
            // example, at 16 ms per frame it passes 500 after about 32 frames.
            if (controlTime > 0){
                controlTime += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTime > 500){
                    marcadorPrevio = marcador;
                    controlTime = 0;
                    return "mus/" + listadoCanciones[marcador];
                }
            }

            // Syncing here means the countdown only restarts on a real change, not on every frame
            // while it runs.
            marcadorPrevio = marcador;
            if (dir[0])
                if (marcador > 0){
                    marcador--;
                    MarcadorPosicion = 0;
                    // "none+" reports that the selection moved; the scroll offset is reset so the
                    // new name starts from the left.
                    return "none+";
                }
            if (dir[1])
                if (marcador < listadoCanciones.Length - 1){
                    marcador++;
                    MarcadorPosicion = 0;
                    return "none+";
                }
            MarcadorPosicion++;
            // The name keeps sliding right by one pixel per update and wraps to 0 once the offset
            // exceeds the mask width minus 300.
            if (MarcadorPosicion > (mascarabarra.Width-300))
                MarcadorPosicion = 0;
            return "none";
        }
        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(barra, Posicion, null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.5f);
            // The name is skipped when the list is null or empty; the bar and its mask are still
            // drawn.
            if(listadoCanciones!=null && listadoCanciones.Length>0)
                pantalla.DrawString(font, listadoCanciones[marcador], Posicion + new Vector2(MarcadorPosicion, barra.Height / 2 - font.MeasureString(" ").Y / 2 ), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.55f);
            pantalla.Draw(mascarabarra, Posicion, null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.6f);
        }
    }
}
