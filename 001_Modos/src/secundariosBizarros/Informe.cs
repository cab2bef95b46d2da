/*
 * Builds a scrollable report screen from a data table. Row 0 gives the background, font, final
 * effect and text colour, and each later row is a command run in order at construction. Commands
 * may change the database, add animated stick drawings, add wrapped text, or open a block of
 * evenly spaced lines and variables closed by "fin". While building, _limite keeps the lowest Y
 * reached, which decides whether and how far the right stick scrolls. Pressing one of two buttons
 * runs the final effect.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
namespace Modos.secundariosBizarros
{
    public class Informe : IModo
    {
        SpriteFont font;
        Texture2D fondo;
        string efectofinal;
        Color colorfuente;
        List<stickStack> _dibujos = new List<stickStack>();
        
        List<String> _lineas = new List<String>();
        List<Vector2> _posicionLineas =  new List<Vector2>();
        GamePadState previo;

        /// <summary>
        /// Lowest content Y seen so far; scrolling only starts once it passes the 720-pixel screen
        /// height.
        /// </summary>
        float _limite = 0;

        /// <summary>
        /// Furthest scroll offset; for example, a limit of 1000 gives 280, which is reached after
        /// 56 frames at 5 pixels each.
        /// </summary>
        private int maxcarro
        {
            get { return (int)_limite - 720;  }
        }
        /// <summary>
        /// Scroll offset subtracted from every drawn position; 0 shows the top.
        /// </summary>
        float carro = 0;
        public Informe(ContentManager content, PlayerIndex mando, AlneDor.DataBase data, String idioma, String nombre)
        {
            Boolean colorreg = false;
            Vector2 colorvector = Vector2.Zero;
            int interlineado = 0;
            string[][] stream = content.Load<string[][]>("datos/secundarios/informes/" + nombre); 
            fondo = content.Load<Texture2D>("graficos/fondos/" + stream[0][0]);
            // The font must be loaded before the command rows, because text rows wrap and measure
            // with it.
            font = content.Load<SpriteFont>("fuentes/informes/" + stream[0][1]);
            colorfuente = MetodosEstaticos.obtenerColorTexto(stream[0][3]);
            efectofinal = stream[0][2];
            previo = GamePad.GetState(mando);
            for (int i = 1; i < stream.Length; i++)
            {
                // Outside a block only calculo, stick, textopartido and lineas are read; inside
                // one only fin, linea and var are read, and any other command name is skipped.
                // lineas sets the block's start position and spacing, which are shared by ref with
                // the line handlers.
                if (!colorreg)
                {
                    switch (stream[i][0]) { 
                        case "calculo": Operaciones(data, stream[i]); break;
                        case "stick": AñadirStick(content, stream[i], idioma, data); break;
                        case "textopartido": AñadirTexto(content, stream[i], idioma, data); break;
                        case "lineas":
                          colorreg = true;
                          colorvector = MetodosEstaticos.textToVector2(stream[i][1]);
                          interlineado = int.Parse(stream[i][2]);
                          break;
                    }
                    
                }
                else
                {
                    switch (stream[i][0])
                    { 
                        case "fin": colorreg = false; break;
                        case "linea": añadirLinea(content, stream[i], idioma, data, ref colorvector, interlineado); break;
                        case "var": añadirvariable(content, stream[i], idioma, data, ref colorvector, interlineado); break;
                        
                    }
                    
                }
            }   
        }

        public string update(GameTime time, AlneDor.DataBase data, PlayerIndex mando)
        {
            // botons receives the previous state before previo is replaced, which lets it compare
            // this frame with the last one.
            Boolean[] aps = MetodosEstaticos.botons(mando, previo);
            previo = GamePad.GetState(mando);
            if (_limite > 720) {
                if (GamePad.GetState(mando).ThumbSticks.Right.Y < 0.0f) {
                    carro -= 5;
                    if (carro < 0) carro = 0;
                }
                if (GamePad.GetState(mando).ThumbSticks.Right.Y > 0.0f)
                {
                    carro += 5;
                    if (carro > maxcarro) carro = maxcarro;
                }
            }
            foreach (stickStack c in _dibujos) {
                c.update(time);
            }
            // The final effect runs when either the first or the fourth flag from botons is set;
            // otherwise "none" is returned.
            if (aps[0] || aps[3]) return MetodosEstaticos.ejecutaTodo(efectofinal, data); else return "none";
        }

        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(fondo, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
            for (int i = 0; i < _dibujos.Count; i++) {
                // Sticks get the scroll offset as their camera Y, and text lines are drawn at
                // depth 1.0 over the background at 0.0.
                _dibujos[i].dibujar92(pantalla,0,(int)carro);
            }
            for (int i = 0; i < _lineas.Count; i++)
            {
                pantalla.DrawString(font,_lineas[i],_posicionLineas[i] - new Vector2(0,carro),colorfuente,0,Vector2.Zero,1, SpriteEffects.None,1.0f);
            }
        }

        public bool terminado { get { return true; } }

        private void calcular(AlneDor.DataBase data, String datos) {
            String[] operacion = datos.Split('|');
            // Each field is "condition|effect"; the effect changes data only if the condition
            // holds. Because this runs during construction, conditions on later rows see the
            // change.
            if(AlneDor.Condicion.cumpleTodas(operacion[0],data)) AlneDor.Efecto.realizarEfectos(operacion[1],data);
        } 
        private void Operaciones(AlneDor.DataBase data ,String[] datos){
            // Calcular varios datos
            for(int j = 1; j < datos.Length; j++)  calcular(data, datos[j]);
        } 
        /// <summary>
        /// Row fields: 1 condition, 2 stick name. An added stick extends the limit to the bottom of
        /// its bounding rectangle.
        /// </summary>
        private void AñadirStick(ContentManager content,String[] datos, String idioma, AlneDor.DataBase data){
            if (AlneDor.Condicion.cumpleTodas(datos[1],data)) {
                stickStack añadir = new stickStack(content, datos[2],idioma);
                _dibujos.Add(añadir);
                int valortemp = añadir.Colisionable.Bottom;
                if (valortemp > _limite) _limite = valortemp;
            } 
             
        }
        private void AñadirTexto(ContentManager content, String[] datos, String idioma, AlneDor.DataBase data)
        {
            if (AlneDor.Condicion.cumpleTodas(datos[1], data))
            {
                Vector2 añadirposi = MetodosEstaticos.textToVector2(datos[2]);
                float limadd = 0;
                String letra = "";
                // Any language other than "esp" uses the English text in column 5.
                if (idioma.Equals("esp")) letra = datos[4];
                else letra = datos[5];
                letra =  MetodosEstaticos.WrapText(font, letra, int.Parse(datos[3]));
                // The limit becomes the starting Y plus the wrapped text's measured height plus
                // one extra line spacing per counted line.
                limadd = añadirposi.Y + font.MeasureString(letra).Y + font.LineSpacing * MetodosEstaticos.contarLineas(letra); 
                if (limadd > _limite) _limite = limadd;
                _posicionLineas.Add(añadirposi);
                _lineas.Add(letra);
            }
           
        }
        private void añadirLinea(ContentManager content, String[] datos, String idioma, AlneDor.DataBase data, ref Vector2 vector, int interlineado)
        {
            if (AlneDor.Condicion.cumpleTodas(datos[1], data))
            {
                Vector2 añadirposi = vector;

                // Lines extend the limit only to their top Y, not to their bottom.
                if (añadirposi.Y > _limite) _limite = añadirposi.Y;

                _posicionLineas.Add(añadirposi);
                String letra = "";
                if (idioma.Equals("esp")) letra = datos[2];
                else letra = datos[3]; 
                _lineas.Add(letra);
                // The cursor moves down only when the line is kept, so skipped lines leave no gap;
                // for example, from Y 200 with spacing 30, two kept lines sit at 200 and 230 and
                // the next one starts at 260.
                vector.Y = vector.Y + interlineado;
            }
        }
        private void añadirvariable(ContentManager content, String[] datos, String idioma, AlneDor.DataBase data, ref Vector2 vector, int interlineado)
        {
            if (AlneDor.Condicion.cumpleTodas(datos[1], data))
            {
                Vector2 añadirposi = vector;

                if (añadirposi.Y > _limite) _limite = añadirposi.Y;

                _posicionLineas.Add(añadirposi);
                // Shows the current value of the named database variable as text, laid out and
                // spaced like a line.
                String letra = data.datos.obtenerVariable(datos[2]).ToString(); 
                _lineas.Add(letra);
                vector.Y = vector.Y + interlineado;
            }
        }
    }
}
