/*
 * Runs an in-game phone contacts screen with two modes: a 4×3 keypad where up to nine characters
 * are typed and dialled, and two columns of unlocked contacts. The constructor unlocks the
 * contacts whose indices come in the numbers string, or 0, 1 and 2 by default, and fills the first
 * column with up to four of them before using the second. Each update ticks an input cooldown,
 * reads the pad through MetodosEstaticos, moves the cursor and handles buttons. A call looks up
 * the typed or selected number, unlocks it if needed, runs its response as semicolon-separated
 * Efecto strings and passes on any result that starts with "dlc/". Leaving returns "back/" plus a
 * record of the unlocked indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using AlneDor;

namespace Modos.Menus
{
    /// <summary>
    /// IElementoMenu driven by inicializar, update and dibujar; numerosOletras selects keypad
    /// (true) or contact list (false) and decides how horizontalCursor and verticalCursor are read.
    /// </summary>
    class Agenda:IElementoMenu
    {
        //posiciones textos e imagenes
        Vector2[,] numerosPos;
        /// <summary>
        /// Name positions: row i (entry within a list) moves 105 px down from y 195 and column j
        /// (list 0 or 1) moves 300 px right from x 580, so [1,1] is (880, 300).
        /// </summary>
        Vector2[,] nombresPos;
        /// <summary>
        /// Face positions on the same grid as nombresPos but 118 px left and 4 px up; the list-mode
        /// cursor is drawn here too.
        /// </summary>
        Vector2[,] nombresCarasPos;

        /// <summary>
        /// Keypad labels indexed [horizontalCursor, verticalCursor]; the first index is the screen
        /// row, so [3,0] is "call" and [3,2] is "del".
        /// </summary>
        string[,] datos = new string[4, 3]{ { "1", "2", "3" },
                                            { "4", "5", "6" },
                                            { "7", "8", "9" },
                                            { "call", "0", "del" } };

        /// <summary>
        /// Every contact from the agenda data in file order; indices in the numbers string and in
        /// listadoAgenda are positions in this array.
        /// </summary>
        NumeroAgenda[] numerosDeAgenda;

        /// <summary>
        /// Rebuilt from nombres1 and nombres2 on each access as a two-element jagged array in which
        /// an empty list becomes null; callers index it [verticalCursor][horizontalCursor] and must
        /// check a list for null first.
        /// </summary>
        NumeroAgenda[][] numerosDeAgendaDesbloqueados { get {
                NumeroAgenda[] rep;
                if (nombres1.Count == 0)
                    rep = null;
                else
                    rep = nombres1.ToArray();
                NumeroAgenda[] rep2;
                if (nombres2.Count == 0)
                    rep2 = null;
                else
                    rep2 = nombres2.ToArray();

                NumeroAgenda[][] rep3 =new NumeroAgenda[2][] { rep, rep2 };
                return rep3;
            } }
        //nombres y fotos a mostrar
        List<NumeroAgenda> nombres1= new List<NumeroAgenda>();
        /// <summary>
        /// Second column of unlocked contacts; it only receives entries once nombres1 holds four.
        /// </summary>
        List<NumeroAgenda> nombres2= new List<NumeroAgenda>();

        //logica especial 
        bool numerosOletras;
        /// <summary>
        /// Cleared by any cursor move and set again by update after more than 250 ms; passed to
        /// MetodosEstaticos.dir each frame.
        /// </summary>
        bool permitirTeclado;
        int horizontalCursor;
        int verticalCursor;

        //graficos
        Texture2D fondo;
        Texture2D cursor1;
        Texture2D cursor2;

        //Texto
        StringBuilder numeroPantalla;

        //Mando
        PlayerIndex mando;

        //Idioma
        string Idioma;

        //Hora y fecha
        string Fecha;
        string Hora;

        //Fuentes
        SpriteFont agenda;
        SpriteFont peke;
        SpriteFont Numeracos;
        SpriteFont fechafont;
        //Control de mando backups
        GamePadState previo;
        /// <summary>
        /// Milliseconds accumulated while permitirTeclado is false; reset to 0 when the wait ends.
        /// </summary>
        float controlTeclado;

        //Registro de numeros desbloqueados
        StringBuilder listadoAgenda;

        //Inicializacion
        public Agenda(ContentManager content,string idioma,PlayerIndex Mando,DataBase data,string numbers)
        {
            // Unlock record: "agenda+" followed by index digits, returned after "back/" when the
            // menu is left.
            listadoAgenda = new StringBuilder();
            fechafont = content.Load<SpriteFont>("fuentes/escritoriofecha");
            Fecha = MetodosEstaticos.fecha(data, idioma);
            Hora = MetodosEstaticos.hora(data);
            listadoAgenda.Append("agenda+");
            // When stringToNumeros yields null, contacts 0, 1 and 2 are unlocked and "012" is
            // recorded in place of numbers, keeping the record in step with posibles.
            int[] posibles=MetodosEstaticos.stringToNumeros(numbers);
            if (posibles == null)
            {
                posibles = new int[3] { 0, 1, 2 };
                listadoAgenda.Append("012");
            }
            else
                listadoAgenda.Append(numbers);

            Idioma = idioma;
            mando = Mando;
            //Se importan todos los graficos y demás
            fondo = content.Load<Texture2D>("graficos/fx/fondoAgenda");
            cursor1 = content.Load<Texture2D>("graficos/fx/cursorAgenda1");
            cursor2 = content.Load<Texture2D>("graficos/fx/cursorAgenda2");
            agenda = content.Load<SpriteFont>("fuentes/agenda");
            Numeracos = content.Load<SpriteFont>("fuentes/agendaNumeros");
            peke = content.Load<SpriteFont>("fuentes/agendapequeña");

            string[][] numeros = content.Load<string[][]>("datos/menu/agenda");
            // Keypad key [i,j] sits at (192 + 72j, 267 + 70i); for example "call" at [3,0] lands
            // at (192, 477).
            numerosPos = new Vector2[4, 3];
            Vector2 pos1 = new Vector2(192f, 267f);
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    numerosPos[i, j] = new Vector2(pos1.X + j * 72, pos1.Y + i * 70);
                }
            }

            nombresPos = new Vector2[4, 2];
            Vector2 cara1 = new Vector2(580f, 195f);
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    nombresPos[i, j] = new Vector2(cara1.X + j * 300, cara1.Y + i * 105);
                }
            }

            nombresCarasPos = new Vector2[4, 2];
            Vector2 nombre1Cara = new Vector2(462f, 191f);
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    nombresCarasPos[i, j] = new Vector2(nombre1Cara.X + j * 300, nombre1Cara.Y + i * 105);
                }
            }

            numerosDeAgenda = new NumeroAgenda[numeros.Length];
            for (int i = 0; i < numeros.Length; i++)
                numerosDeAgenda[i] = new NumeroAgenda(numeros[i], content);

            // The first four listed indices go to nombres1 and the rest to nombres2, e.g.
            // 0,1,2,5,7 gives nombres1 = 0,1,2,5 and nombres2 = 7; an index outside
            // numerosDeAgenda throws here.
            for (int i = 0; i < posibles.Length; i++)
            {

                numerosDeAgenda[posibles[i]].desbloqueado = true;
                if (i < 4)
                    nombres1.Add(numerosDeAgenda[posibles[i]]);
                else
                    nombres2.Add(numerosDeAgenda[posibles[i]]);
            }


                // Starts on the keypad with an empty display and a pad snapshot in previo for the
                // first update.
                numerosOletras = true;
                numeroPantalla = new StringBuilder();
                previo = GamePad.GetState(mando);
        }

        //Logicas de agenda
        private string llamar(DataBase data)
        {
            //agenarda
            if (!numerosOletras)
                numeroPantalla = new StringBuilder(numerosDeAgendaDesbloqueados[verticalCursor][horizontalCursor].numero);

            // Exact text match against each contact's numero; numeroPantalla holds the typed
            // characters or, in list mode, the selected contact's number copied just above, so
            // both modes dial the same way.
            for (int i = 0; i < this.numerosDeAgenda.Length; i++)
            {
                if (this.numerosDeAgenda[i].numero.Equals(this.numeroPantalla.ToString()))
                {
                    // Dialling a locked number unlocks it: it goes to nombres2 once nombres1 holds
                    // four, otherwise to nombres1, and its index is appended as decimal text to
                    // listadoAgenda.
                    if (!this.numerosDeAgenda[i].desbloqueado)
                    {
                        this.numerosDeAgenda[i].desbloqueado = true;
                        if (nombres1.Count == 4)
                        {
                            this.nombres2.Add(numerosDeAgenda[i]);
                            listadoAgenda.Append(i);
                        }
                        else
                        {
                            this.nombres1.Add(numerosDeAgenda[i]);
                            listadoAgenda.Append(i);
                        }
                    }
                    // A matched number returns its response, which is "none" when no condition set
                    // passes; an unmatched number also gives "none".
                    return ejecutarLlamada(this.numerosDeAgenda[i],data);
                }
            }
            return "none";
        }

        private string ejecutarLlamada(NumeroAgenda numero,DataBase data)
        {
            // Returns the first respuesta[i] whose condiciones[i] pass Condicion.cumpleTodas with
            // data, so earlier responses win; condiciones needs at least as many entries as
            // respuesta.
            for (int i = 0; i < numero.respuesta.Length; i++)
            {
                if (Condicion.cumpleTodas(numero.condiciones[i], data))
                {
                    return numero.respuesta[i];
                }
            }
            return "none";
        }

        private string ejecutarCursor(DataBase data)
        {
            // On the keypad the key under the cursor decides what happens; in list mode confirming
            // always dials the selected contact.
            if (numerosOletras)
            {
                string a = this.datos[this.horizontalCursor, this.verticalCursor].ToString();
                // A call runs the response's effects through exeCall and keeps only a "dlc/"
                // result, otherwise "none".
                if (a.Equals("call"))
                    return ejecutaTodo(exeCall(llamar(data), data));
                else if (a.Equals("del"))
                {
                    if (this.numeroPantalla.ToString() != "")
                        this.numeroPantalla.Remove(this.numeroPantalla.Length - 1, 1);
                    return "none";
                }
                else
                {
                    // Caps the display at nine characters; a tenth key press is ignored.
                    if (this.numeroPantalla.Length < 9)
                        this.numeroPantalla.Append(a);
                    return "none";
                }
            }
            else
                return ejecutaTodo(exeCall(llamar(data), data));
        }

        private string ejecutaAgenda(DataBase data)
        {
            // Returns the selected contact's response without unlocking it or running effects;
            // needs a non-null list at verticalCursor.
            return ejecutarLlamada(numerosDeAgendaDesbloqueados[verticalCursor][horizontalCursor],data);
        }

        private string ejecucion(DataBase data)
        {
            if (this.numerosOletras)
                return ejecutarCursor(data);
            else
                return ejecutaAgenda(data);
        }

        private void navegacion(bool[] dir)
        {
            // Any movement starts the 250 ms wait counted in update.
            bool hayMovimiento = dir[0] || dir[1] || dir[2] || dir[3];
            if (hayMovimiento)
                permitirTeclado = false;
            if (numerosOletras)
                navegacionNumeros(dir);
            else
                navegacionAgenda(dir);
        }

        private void navegacionNumeros(bool[] dir)
        {
            // Here verticalCursor is the column (0–2) and horizontalCursor the row (0–3). Pushing
            // past the right column or the bottom row switches to the contact list with both
            // cursors at 0; at the left or top edge the cursor stays.
            if (dir[2])
            {
                if (this.verticalCursor > 0)
                    this.verticalCursor--;
            }
            if (dir[3])
            {
                if (this.verticalCursor < this.numerosPos.GetLength(1) - 1)
                    this.verticalCursor++;
                else
                {
                    this.numerosOletras = false;
                    this.horizontalCursor = 0;
                    this.verticalCursor = 0;
                }
            }

            if (dir[0])
            {
                if (this.horizontalCursor > 0)
                    this.horizontalCursor--;
            }

            if (dir[1])
            {
                if (horizontalCursor < this.numerosPos.GetLength(0) - 1)
                    this.horizontalCursor++;
                else
                {
                    this.numerosOletras = false;
                    this.horizontalCursor = 0;
                    this.verticalCursor = 0;
                }
            }
        }

        private void navegacionAgenda(bool[] dir)
        {
            // Moving left from the first column returns to the keypad without resetting
            // horizontalCursor, which still fits the keypad's four rows; right and down only move
            // onto a slot that holds a contact.
            if (dir[2])
            {
                if (this.verticalCursor > 0)
                    this.verticalCursor--;
                else this.numerosOletras = true;
            }
            if (dir[3])
            {
                if (desplazamientoVertical())
                    this.verticalCursor++;
            }
            if (dir[0])
            {
                if (this.horizontalCursor > 0)
                    this.horizontalCursor--;
            }

            if (dir[1])
            {
                if (desplazamientoHorizontal())
                    this.horizontalCursor++;
            }
        }

        //Lo necesario


        public void dibujar(SpriteBatch Pantalla)
        {
            //fondo
            Pantalla.Draw(fondo, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.2f);
            //cursor
            if (numerosOletras)
                Pantalla.Draw(cursor1, this.numerosPos[this.horizontalCursor, this.verticalCursor], null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
            else
                Pantalla.Draw(cursor2, this.nombresCarasPos[this.horizontalCursor, this.verticalCursor], null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);

            //Texto login
            string conf = "";
            string salir = "";
            // Any language other than "esp" shows English labels.
            if (this.Idioma.Equals("esp"))
            {
                conf = "confirmar";
                salir = "salir";
            }
            else
            {
                conf = "confirm";
                salir = "exit";
            }
            Pantalla.DrawString(peke, conf, new Vector2(219f, 569f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            Pantalla.DrawString(peke, salir, new Vector2(396f, 569f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.5f);
            //numero actual

            Pantalla.DrawString(Numeracos, this.numeroPantalla.ToString(), new Vector2(199f, 187f), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
            //nombres y fotos

            for (int i = 0; i < numerosDeAgendaDesbloqueados.Length; i++)
            {
                // List i is drawn as a column and entry j as a row, so the indices swap when
                // reading nombresCarasPos and nombresPos; a null (empty) list is skipped.
                if (numerosDeAgendaDesbloqueados[i] != null)
                {
                    for (int j = 0; j < numerosDeAgendaDesbloqueados[i].Length; j++)
                    {
                        Pantalla.Draw(numerosDeAgendaDesbloqueados[i][j].dibujo, nombresCarasPos[j, i], null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
                        if (Idioma.Equals("esp"))
                            Pantalla.DrawString(agenda, numerosDeAgendaDesbloqueados[i][j].nombreEspañol, nombresPos[j, i], Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
                        else
                            Pantalla.DrawString(agenda, numerosDeAgendaDesbloqueados[i][j].nombreIngles, nombresPos[j, i], Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
                    }
                }
            }

            // Date and time are computed once in the constructor and are not refreshed by
            // inicializar.
            Pantalla.DrawString(fechafont, Fecha, new Vector2(618f, 78f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            Pantalla.DrawString(fechafont, Hora, new Vector2(990f, 78f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

        }
        public void inicializar(DataBase data, string[] cord)
        {
            // Resets for re-entry: empty display, cursor on key "1", keypad mode; unlocked
            // contacts and listadoAgenda are kept, and previo is refreshed for the next update.
            this.numeroPantalla = new StringBuilder();
            this.verticalCursor = 0;
            this.horizontalCursor = 0;
            this.numerosOletras = true;
            previo = GamePad.GetState(mando);
        }

        /// <summary>
        /// Logica draw update que controla 
        /// - Botones de control
        /// - Logicas de mando y teclado
        /// - Retorno de resultados en el update del menuManager
        /// </summary>
        /// <param name="time">Cantidad de tiempo desde el ultimo update</param>
        /// <returns></returns>
        public string update(GameTime time, DataBase data, string[] cord)
        {
            // After a move, directions are read with permitirTeclado false until more than 250 ms
            // build up, about 15 to 16 frames at 16.7 ms each.
            if (!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250)
                {
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }
            // Both readers take the old previo before it is overwritten, so this order must stay.
            bool[] direcciones = MetodosEstaticos.dir(mando, previo, permitirTeclado);
            bool[] botones = MetodosEstaticos.botons(mando, previo);
            previo = GamePad.GetState(mando);
            // Movement is applied before buttons, so a confirm in the same frame acts on the moved
            // cursor.
            navegacion(direcciones);

            // Leaving returns the unlock record, e.g. "back/agenda+0125".
            if (botones[3])
                return "back/" + listadoAgenda;
            
            // Deletes the last character like the "del" key, in either mode.
            if (botones[1])
                if (this.numeroPantalla.ToString() != "")
                    this.numeroPantalla.Remove(this.numeroPantalla.Length - 1, 1);
            if (botones[0])
                return ejecutarCursor(data);
            return "none";
        }

        string[] exeCall(string resultado,DataBase data)
        {
            // Runs each ';'-separated part as an Efecto with data in order and collects every
            // result; when llamar found nothing, "none" itself is passed as the only part.
            string[] ejecuciones = resultado.Split(';');
            string[] retorno = new string[ejecuciones.Length];
            for (int i = 0; i < ejecuciones.Length; i++)
                    retorno[i] = new Efecto(ejecuciones[i]).realizar(data);
            return retorno;
        }

        #region Apaños
        /// <summary>
        /// NO TE ACERQUES
        /// </summary>

        string ejecutaTodo(string[] Datos)
        {
            // Returns the first result starting with "dlc/"; any other results are dropped.
            for (int i = 0; i < Datos.Length; i++)
                if (Datos[i].StartsWith("dlc/"))
                    return Datos[i];

            return "none";
        }

        bool desplazamientoVertical()
        {
            // True only when the next column exists, is non-empty and has an entry on the current
            // row; e.g. with four contacts in nombres1 and two in nombres2, moving right from row
            // 3 is refused.
            return verticalCursor + 1 < numerosDeAgendaDesbloqueados.Length && numerosDeAgendaDesbloqueados[verticalCursor + 1] != null && horizontalCursor < numerosDeAgendaDesbloqueados[verticalCursor + 1].Length && numerosDeAgendaDesbloqueados[verticalCursor + 1][horizontalCursor] != null;
        }

        bool desplazamientoHorizontal()
        {
            // True only when the current column has an entry one row further down, so the cursor
            // stops on its last contact.
            return (numerosDeAgendaDesbloqueados[verticalCursor] != null &&
                   horizontalCursor + 1 < numerosDeAgendaDesbloqueados[verticalCursor].Length &&
                   numerosDeAgendaDesbloqueados[verticalCursor][horizontalCursor + 1] != null);
        }
        #endregion
    }
}
