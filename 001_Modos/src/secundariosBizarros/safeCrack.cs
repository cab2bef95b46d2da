/*
 * Runs a toggle puzzle of 16 slots, each showing one of two random six-character strings depending
 * on whether it is switched on. The results string lists the slot indexes that must be on. Clicks
 * go through resolver: in play, a click on a slot toggles it, confirm checks the answer and cancel
 * closes. After a check the outcome is shown; confirm then closes on success or returns to the
 * grid on failure. Solucionado reports success, and Contraseña only returns the value given to the
 * constructor.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Modos.secundariosBizarros;

namespace Modos.secundariosBizarros
{
    class safeCrack : IHacking
    {
        string[] valores1, valores2;
        bool[] accionados;
        int[] resultados;
        Texture2D ventana;
        Rectangle[] posiciones;
        SpriteFont font;
        bool confirmado, correcto;
        string languaje;
        public string Contraseña
        {
            get
            {
                return contraseña;
            }
        }
        string contraseña;
        public bool Solucionado { get { return correcto; } }

        public safeCrack(Texture2D window, Random Lucky, string results, SpriteFont hckLett, string Idioma, string seña)
        {
            contraseña = seña;
            languaje = Idioma;
            ventana = window;
            valores1 = new string[16];
            valores2 = new string[16];
            accionados = new bool[16];
            posiciones = new Rectangle[16];
            for (int i = 0; i < valores1.Length; i++)
            {
                valores1[i] = crearvalor(Lucky);
                valores2[i] = crearvalor(Lucky);
            }
            // MetodosEstaticos.numerosbytexto turns the results text into an int array, and
            // confirmacion reads each entry as a slot index.
            resultados = MetodosEstaticos.numerosbytexto(results);
            for (int i = 0; i < posiciones.Length; i++)
            {
                // Two columns of eight 350x30 rows: slots 0-7 start at x 190 and slots 8-15 at x
                // 540, stepping 30 down from y 250. For example, slot 9 is at (540, 280).
                if (i < 8)
                    posiciones[i] = new Rectangle(190, 250 + i * 30, 350, 30);
                else
                    posiciones[i] = new Rectangle(540, 250 + (i - 8) * 30, 350, 30);
            }
            font = hckLett;
        }

        private string crearvalor(Random azar)
        {
            StringBuilder being = new StringBuilder();
            for (int i = 0; i < 6; i++)
                being.Append((char)azar.Next(65, 165));
            return being.ToString();
        }

        public void dibujar(SpriteBatch Pantalla)
        {
            Pantalla.Draw(ventana, new Vector2(150, 150), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
            string sancho;
            if (!confirmado)
            {
                for (int i = 0; i < posiciones.Length; i++)
                {
                    Color fondo = Color.ForestGreen;
                    // Slots that are switched on are drawn in red with their second string; the
                    // rest are drawn in green with their first.
                    if (accionados[i])
                        fondo = Color.Red;
                    Pantalla.DrawString(font, i.ToString() + ".", new Vector2(posiciones[i].X, posiciones[i].Y), fondo, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                    float extra = font.MeasureString(i.ToString() + ".").X;
                    sancho = "";
                    if (accionados[i])
                        sancho = valores2[i];
                    else
                        sancho = valores1[i];
                    Pantalla.DrawString(font, sancho, new Vector2(posiciones[i].X + extra, posiciones[i].Y), fondo, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
                }
            }
            else
            {
                sancho = "";
                if (correcto)
                {
                    // Only "esp" gives the Spanish messages; any other language gives English.
                    if (languaje.Equals("esp"))
                        sancho = "¡Hackeo finalizado con éxito!";
                    else
                        sancho = "hack attemp success!";
                }
                else
                {
                    if (languaje.Equals("esp"))
                        sancho = "Hackeo incorrecto";
                    else
                        sancho = "hack attemp failed!";
                }
                Pantalla.DrawString(font, sancho, new Vector2(posiciones[0].X, posiciones[0].Y), Color.ForestGreen, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.81f);
            }
        }

        public string resolver(Vector2 cursor)
        {
            if (!confirmado)
            {
                // A 1x1 rectangle lets Rectangle.Contains test the cursor point. Slots are tested
                // before buttons; the slot area ends at y 490, so it never overlaps the confirm
                // button.
                Rectangle cusrórbr = new Rectangle((int)cursor.X, (int)cursor.Y, 1, 1);
                for (int i = 0; i < posiciones.Length; i++)
                {
                    if (posiciones[i].Contains(cusrórbr))
                    {
                        accionados[i] = !accionados[i];
                        return "none";
                    }
                }
                Rectangle confirmar = new Rectangle(654, 570, 182, 40);
                Rectangle cancelar = new Rectangle(867, 150, 53, 40);
                if (confirmar.Contains(cusrórbr))
                {
                    return confirmacion();
                }
                if (cancelar.Contains(cusrórbr))
                {
                    return "cerrar";
                }
            }
            else
            {
                Rectangle cusrórbr = new Rectangle((int)cursor.X, (int)cursor.Y, 1, 1);
                Rectangle cancelar = new Rectangle(867, 150, 53, 40);
                Rectangle confirmar = new Rectangle(654, 570, 182, 40);
                if (confirmar.Contains(cusrórbr))
                {
                    // Confirm clears confirmado. On success it returns "cerrar"; on failure the
                    // grid comes back with every toggle as it was, because accionados is not
                    // reset.
                    confirmado = false;
                    if (correcto)
                        return "cerrar";
                }
                if (cancelar.Contains(cusrórbr))
                {
                    return "cerrar";
                }
            }
            return "none";
        }

        private string confirmacion()
        {
            confirmado = true;
            // Each slot must be on exactly when its index appears in resultados, and the first
            // mismatch returns "fracaso". For example, with resultados {2,5}, slots 2 and 5 on and
            // all others off gives "exito", while also turning on slot 7 fails. Entries outside
            // 0-15 match no slot, so they have no effect.
            for (int i = 0; i < accionados.Length; i++)
            {
                bool viendoInt = false;
                for (int j = 0; j < resultados.Length; j++)
                    if (resultados[j] == i)
                        viendoInt = true;
                if (viendoInt)
                { if (!accionados[i]) return "fracaso"; }
                else
                    if (accionados[i])
                        return "fracaso";
            }
            correcto = true;
            return "exito";
        }
    }
}
