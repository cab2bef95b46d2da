/*
 * Holds one chat-style message, either a name and text pair or an image, and draws a list of them
 * stacked vertically. The constructor reads a language-dependent data row and may turn the text
 * into a control sequence whose "arrancaAnimacion" form loads an animation frame set. medidaTexto
 * wraps the name and text and works out how tall the message is. dibujarTodos draws the first
 * messages of an array in order, feeding each one's height into the next one's y offset.
 * ContadorFrames is advanced by outside code and picks the image frame, clamped to the last one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Perlora_noFrost;

namespace Modos.portopiaModesinPagar
{
    public class SmsMessenger
    {
        private string texto;
        private string nombre;
        private string mensaje;
        private Texture2D[] imagen;
        private SpriteFont fuenteNombre;
        private SpriteFont fuenteTexto;
        private bool UsaVector;
        /// <summary>
        /// Height of the name block, used by dibujar as the y offset of the text below it.
        /// </summary>
        private float altura2;
        private Vector2 Posicion=Vector2.Zero;
        public int ContadorFrames;
        public int limite;
        public string secuencia;
        /// <summary>
        /// Image messages report the current frame's height; text messages re-run medidaTexto,
        /// which re-wraps nombre and texto on every read.
        /// </summary>
        public float altura
        {
            get 
            {
                if(imagen!=null)
                {
                    int frame = ContadorFrames;
                    if (ContadorFrames > imagen.Length - 1)
                        frame = imagen.Length - 1;
                    return imagen[frame].Height;
                }
                else
                    return medidaTexto(); 
            }
        }
        public bool archivo
        {
            get
            {
                return imagen != null;
            }
        }
        public bool Acabado
        {
            // True once the outside frame counter passes limite, which the animation branch sets
            // to its frame count.
            get { return ContadorFrames>limite; }
        }
        public SmsMessenger(string idioma, string[] datos, ContentManager content)
        {
            secuencia = "none";
            fuenteNombre = content.Load<SpriteFont>("fuentes/fuenteNombreMessenger");
            fuenteTexto = content.Load<SpriteFont>("fuentes/fuenteTextoMessenger");
            bool es = idioma.Equals("esp");
            // A leading '#' names a single image under graficos/intro2; name and text become
            // "none-" so dibujar skips them.
            if (datos[0].StartsWith("#"))
            {
                string sublimado = datos[0].TrimStart('#');
                imagen = new Texture2D[] { content.Load<Texture2D>("graficos/intro2/" + sublimado) };
                nombre = "none-";
                texto = "none-";
            }
            else
            {
                imagen = null;
                string pòrdevolver = "";
                // Only "esp" reads column 0; every other language reads column 1. The chosen cell
                // must hold "name|text".
                if (es) pòrdevolver = datos[0]; else pòrdevolver = datos[1];
                string[] tuti = pòrdevolver.Split('|');
                nombre = tuti[0];
                texto = tuti[1];
            }
            // Texts with these prefixes are kept in secuencia, and dibujar draws no text for them.
            if (texto.StartsWith("cursor")|| texto.StartsWith("arrancaAnimacion")||texto.StartsWith("exe¬"))
            {
                secuencia = texto;
                if (texto.StartsWith("arrancaAnimacion"))
                {
                    // Expected form: arrancaAnimacion+count+assetPrefix+position. A count of 3
                    // loads prefix0 to prefix2, and the image is drawn at the parsed position
                    // instead of the fixed column.
                    string[] tries = texto.Split('+');
                    limite = int.Parse(tries[1]);
                    imagen = new Texture2D[int.Parse(tries[1])];
                    for(int a=0;a<imagen.Length;a++)
                        imagen[a] = content.Load<Texture2D>("graficos/messenger/" + tries[2] + a);
                   Posicion = MetodosEstaticos.textToVector2(tries [3]);
                    UsaVector = true;
                }
            }

            medidaTexto();
        }
        /// <summary>
        /// Each break in the wrapped name adds a line of height. añadido is not reset, so the
        /// second height also counts the name's breaks. A one-line name and a text with two breaks
        /// give altura2 = one line, plus three more lines for the text.
        /// </summary>
        private float medidaTexto()//Obtiene también las dimensiones del SMS
        {
            float altura = 0;
            int añadido = 0;
            float threshold = 840;
            nombre = MetodosEstaticos.WrapText(fuenteNombre, nombre, threshold);
            char[] neme = nombre.ToCharArray();
            for (int a = 0; a < neme.Length; a++)
                if (neme[a].Equals('\n') || neme[a].Equals('\r')) añadido++;

            altura += (int)(fuenteTexto.MeasureString(" ").Y * (añadido+1));

            texto = MetodosEstaticos.WrapText(fuenteNombre, texto, threshold);
            neme = texto.ToCharArray();
            for (int a = 0; a < neme.Length; a++)
                if (neme[a].Equals('\n') || neme[a].Equals('\r')) añadido++;

            altura2 = altura;
            altura += (int)(fuenteNombre.MeasureString(" ").Y * (añadido+1));
            return altura;
        }
        public void dibujar(SpriteBatch pantalla, Color Uno, float altura, float ajustealturilla)
        {
            // Each message in a list gets a slightly different layer depth from its index, so
            // overlapping messages sort in a fixed order.
            float prio = 0.4f+(0.001f*ajustealturilla);
            int frame = ContadorFrames;
            // Holding the last image once the counter runs past the frames keeps a finished
            // animation on screen.
            if (imagen != null && ContadorFrames > imagen.Length - 1)
                frame = imagen.Length - 1;
            if (imagen != null)
            {
                Vector2 origen = new Vector2(202, altura);
                if (UsaVector)
                {
                    origen = Posicion;
                    prio = 0.55f + (0.001f * ajustealturilla);
                }
                pantalla.Draw(imagen[frame], origen, null, Color.White, 0, Vector2.Zero, 1, 0, prio);
            }
            else if (secuencia == "none")
            {

                if (nombre != "" && nombre != "none-") pantalla.DrawString(fuenteNombre, nombre, new Vector2(190, altura), Color.Black, 0, Vector2.Zero, 1, 0, 0.5f);
                if (texto != "" && texto != "none-") pantalla.DrawString(fuenteTexto, texto, new Vector2(197, altura + altura2), Uno, 0, Vector2.Zero, 1, 0, 0.5f);
            }
        }
        /// <summary>
        /// pasos must not exceed mensajes.Length. Colors alternate Uno, Dos, Uno..., starting with
        /// Uno.
        /// </summary>
        public static void dibujarTodos(SpriteBatch pantalla,Color Uno,Color Dos,float altura,SmsMessenger[] mensajes,int pasos)
        {
            float alt_aux = altura;
            bool akira = true;
            for (int a = 0; a < pasos; a++)
            {
                Color localCupcake = Color.Black;
                if (akira)
                    localCupcake = Uno;
                else
                    localCupcake = Dos;
                mensajes[a].dibujar(pantalla, localCupcake, alt_aux,a);
                alt_aux += mensajes[a].altura;
                akira = !akira;
            }
        }
    }
}
