/*
 * Numeric keypad screen. A cursor moves over a 4 by 3 grid of digits plus "ent" and "del";
 * pressing the button appends a digit, deletes the last one, or submits. The screen's row in
 * registroPantallas is found by name in column 0. Its columns give background, cursor image, grid
 * origin, text position, sound or "none", maximum length, the valid code, the success and failure
 * effects, and "conditions#automatic effect". Every update first tests those conditions and runs
 * the automatic effect as soon as all hold. Submitting compares the typed text with the valid code
 * and runs the matching effect.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using AlneDor;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion



namespace Modos.secundariosBizarros
{
    public class PantallaNumerica : IModo
    {
        public bool terminado { get { return true; } }
        private Texture2D Fondo;
        private Texture2D cursor;
        private Vector2 Inicio;
        private Vector2 salidaTexto;
        private int horizontalCursor;
        private int verticalCursor;
        private int limiteNum;
        private Vector2[,] nombresPos;
        private string[,] datos;
        private SpriteFont Numeracos;
        private string efectoBueno;
        private string efectoMalo;
        private string efectoAuto;
        private string condiciones;
        private string valido;
        private SoundEffectInstance plick;
        private StringBuilder numeroPantalla;
        private PlayerIndex Mando;
        private GamePadState previo;
        private bool permitirTeclado;
        private float controlTeclado;
        public PantallaNumerica(ContentManager content, string nombre, PlayerIndex mando)
        {
            // datos[i, j] labels the cell drawn at nombresPos[i, j]; the first index picks one of
            // 4 rows and the second one of 3 columns.
            nombresPos = new Vector2[4, 3];
            datos = new string[4, 3] { { "1", "2", "3" }, { "4", "5", "6" }, { "7", "8", "9" }, { "ent", "0", "del" } };
            numeroPantalla = new StringBuilder();
            Mando = mando;

            string[][] temporal = content.Load<string[][]>("datos/secundarios/pantallitas/registroPantallas");
            string[] datosregistro = null;
            // If several rows share the name, the last one wins. If none matches, datosregistro
            // stays null and the lookups below throw.
            for (int i = 0; i < temporal.Length; i++)
                if (temporal[i][0].Equals(nombre))
                    datosregistro = temporal[i];
            AlmacenImagenes imagenes = new AlmacenImagenes(content, "fondosSecundarios");
            Fondo = imagenes.obtenerTextura(datosregistro[1]);
            cursor = imagenes.obtenerTextura(datosregistro[2]);

            Vector2 inicio = MetodosEstaticos.textToVector2(datosregistro[3]);
            salidaTexto = MetodosEstaticos.textToVector2(datosregistro[4]);
            Inicio = inicio;
            // Cells are 72 px apart horizontally and 70 px vertically; for example, an origin of
            // (100, 200) puts "del" at [3, 2] at (244, 410).
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 3; j++)
                    nombresPos[i, j] = new Vector2(inicio.X + j * 72, inicio.Y + i * 70);
            if (datosregistro[5].Equals("none")){
                plick = null;
            }
            else plick = content.Load<SoundEffect>("audios/efectosSecundarios/"+datosregistro[5]).CreateInstance();
            limiteNum = int.Parse(datosregistro[6]);
            valido = datosregistro[7];
            efectoBueno = datosregistro[8];
            efectoMalo = datosregistro[9];
            // Text before '#' holds the conditions and text after it the automatic effect; without
            // a '#', index 1 throws.
            string[] auxefectos= datosregistro[10].Split('#');
            efectoAuto = auxefectos[1];
            condiciones = auxefectos[0];
            Numeracos = content.Load<SpriteFont>("fuentes/agendaNumeros");
            previo = GamePad.GetState(Mando);
        }

        /// <summary>
        /// horizontalCursor is the first (row) index, 0..3, moved by dir[0]/dir[1]; verticalCursor
        /// is the second (column) index, 0..2, moved by dir[2]/dir[3]. Every move that succeeds
        /// clears permitirTeclado, starting the 250 ms lockout in update.
        /// </summary>
        private void navegacionNumeros(bool[] dir)
        {
            if (dir[2])
                if (verticalCursor > 0){
                    verticalCursor--;
                    permitirTeclado = false;
                }
            if (dir[3])
                if (verticalCursor < nombresPos.GetLength(1) - 1){
                    verticalCursor++;
                    permitirTeclado = false;
                }
            if (dir[0]) 
                if (horizontalCursor > 0){
                    horizontalCursor--;
                    permitirTeclado = false;
                }
            if (dir[1])
            if (horizontalCursor < nombresPos.GetLength(0) - 1){
                horizontalCursor++;
                permitirTeclado = false;
            }
        }
        private string ejecutarCursor(DataBase data)
        {
            string resul = datos[horizontalCursor, verticalCursor]+"";
            if (resul.Equals("ent"))
                return ejecutar(data);
            else if (resul.Equals("del")){
                // "del" on an empty entry does nothing; otherwise only the last digit is removed.
                if(numeroPantalla+""!="")
                    numeroPantalla.Remove(numeroPantalla.Length-1,1);
                return "none";
            }
            else{
                // Digits beyond limiteNum are ignored; with a limit of 4, pressing 5 after "1234"
                // leaves "1234".
                if(numeroPantalla.Length<limiteNum)
                    numeroPantalla.Append(resul);
                return "none";
            }
        }
        private string ejecutar(DataBase data)
        {
            // Exact string comparison, so leading zeros matter: a code of "0451" is not matched by
            // typing "451".
            if (valido.Equals(numeroPantalla + ""))
                return MetodosEstaticos.ejecutaTodo(efectoBueno,data);
            else 
                return MetodosEstaticos.ejecutaTodo(efectoMalo, data);
        }
        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            // Checked before any input each frame, so the automatic effect takes priority over the
            // keypad as soon as its conditions hold.
            if (Condicion.cumpleTodas(condiciones, data))
                return MetodosEstaticos.ejecutaTodo(efectoAuto, data);

            if (!permitirTeclado){
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250){
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }
            
            bool[] dir = MetodosEstaticos.dir(mando, previo,permitirTeclado);
            bool[] botones = MetodosEstaticos.botons(mando, previo);
            previo = GamePad.GetState(mando);
            navegacionNumeros(dir);
            // Button 0 activates the selected cell; button 3 returns "salida" without running any
            // effect.
            if (botones[0])
                return ejecutarCursor(data);
            else if (botones[3])
                return "salida";
            return "none";
        }

        public void dibujar(SpriteBatch Pantalla)
        {
            Pantalla.Draw(Fondo, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.2f);
            // The cursor image is drawn at the top-left corner of the selected cell.
            Pantalla.Draw(cursor, nombresPos[horizontalCursor, verticalCursor], null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.8f);
            if (numeroPantalla + "" != null)
                Pantalla.DrawString(Numeracos, numeroPantalla + "", salidaTexto, Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.6f);
        }
    }
}
