/*
 * A radial option picker driven by one controller's stick. The constructor splits each option text
 * into two names and keeps parallel arrays of pictures and result codes. `update` reads the stick
 * through `MetodosEstaticos.stickToTabla`, treats a positive reading as a 1-based option number,
 * and returns that option's result code when the first button is down, otherwise -1. `dibujar`
 * reuses the stick value stored by the last `update` to highlight and label the chosen slot, then
 * draws every picture and the background circle. Calling `update` before `dibujar` each frame
 * keeps the highlight and the selection in step.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;

namespace Modos.Interrogatorio
{
    class EleccionRueda
    {
        string idioma;
        PlayerIndex mando;
        string[] name,englishname;
        Texture2D[] dibus;
        int[] resultados;
        Texture2D circulo,circulopeke;
        SpriteFont Font;
        string opcionActiva="";
        int thumbstick=0;
        /// <summary>
        /// Last valid zero-based selection; it is not reset when the stick is released, so `update`
        /// relies on `opcionActiva` being emptied to avoid returning a stale result.
        /// </summary>
        int indiceActivo=-1;

        public EleccionRueda(string[] opciones, Texture2D[] opcionesDibujos, int[] destinos, Texture2D circuloFondo,Texture2D circulopequeño,
            PlayerIndex Mando,string lenaguaje,SpriteFont font)
        {
            Font = font;
            mando = Mando;
            idioma = lenaguaje;
            name = new string[opciones.Length];
            englishname = new string[opciones.Length];
            for (int i = 0; i < opciones.Length; i++)
            {
                // Each option must contain '#', or `aux[1]` throws IndexOutOfRangeException; "A#B"
                // gives `name` "A" and `englishname` "B", and any text after a second '#' is
                // dropped.
                string[] aux = opciones[i].Split('#');
                name[i] = aux[0];
                englishname[i] = aux[1];
            }
            dibus = opcionesDibujos;
            resultados = destinos;
            circulo = circuloFondo;
            circulopeke = circulopequeño;
        }

        public int update(bool[] botones)
        {
            thumbstick = MetodosEstaticos.stickToTabla(this.mando);
            if (thumbstick > 0)
            {
                // Stick readings above the option count change nothing, so the previous selection
                // and `opcionActiva` stay as they were; with 3 options a reading of 5 keeps
                // whatever 1..3 was last set.
                if (!(thumbstick > this.name.Length))
                {
                    indiceActivo = thumbstick - 1;
                    opcionActiva = name[indiceActivo];
                }
            }
            else
                opcionActiva = "";

            // `botones` needs at least one element; an option whose name is the empty string can
            // never be returned because it looks like no selection.
            if (botones[0] && opcionActiva != "")
                return resultados[indiceActivo];
            else
                return -1;
        }
        public void dibujar(SpriteBatch Pantalla)
        {
            Vector2 center = new Vector2(440, 160);
            // Same 1..`name.Length` range check as `update`, so only a valid slot is highlighted
            // and labelled.
            if (thumbstick > 0 && thumbstick < this.name.Length + 1)
            {
                Pantalla.Draw(
                   circulopeke,
                   MetodosEstaticos.posicionItem(center, 400, 100)[thumbstick - 1],
                   null,
                   Color.White,
                   0,
                   Vector2.Zero,
                   1,
                   SpriteEffects.None,
                   .9f
                   );

                string nombre = "";
                // Case-insensitive match on "esp" picks the first name; every other language code
                // falls back to the name after '#'.
                if (this.idioma.Equals("esp", StringComparison.OrdinalIgnoreCase))
                    nombre = this.name[thumbstick - 1];
                else
                    nombre = this.englishname[thumbstick - 1];

                // Centres the label on `center` + (200,200) by subtracting half its measured size;
                // a label 80 wide and 20 high is drawn at X = 440+200-40 = 600, Y = 160+200-10 =
                // 350.
                Pantalla.DrawString(Font, nombre, new Vector2(center.X+200-Font.MeasureString(nombre).X/2,center.Y+200-Font.MeasureString(nombre).Y/2),
                    Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .96f);
            }

            // Pictures are placed by their index in the `posicionItem` result, so that result must
            // hold at least `dibus.Length` positions.
            for (int i = 0; i < dibus.Length; i++)
            {
                Pantalla.Draw(
                             dibus[i],
                             MetodosEstaticos.posicionItem(center, 400, 100)[i],
                             null,
                             Color.White,
                             0,
                             Vector2.Zero,
                             1,
                             SpriteEffects.None,
                             .95f
                             );
            }

            // The depths 0.8, 0.9, 0.95 and 0.96 stack background, highlight, pictures and label
            // only if the SpriteBatch sorts by depth; in Deferred mode the call order decides and
            // this circle is drawn last.
            Pantalla.Draw(
                circulo,
                center,
                null,
                Color.White,
                0,
                Vector2.Zero,
                1,
                SpriteEffects.None,
                .8f
                );
        }
    }
}
