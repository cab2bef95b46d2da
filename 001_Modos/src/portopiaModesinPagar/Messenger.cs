/*
 * Plays a scripted chat scene: it loads SmsMessenger entries from a named data file and reveals
 * them one step at a time with typing and note sounds. A timer alternates between a 3000 ms wait
 * and a 500 ms wait before each reveal. An entry whose script starts with "exe" runs an effect
 * through Efecto and returns its result string to the caller. Any other non-"none" script is split
 * on '+' and pauses the timer until it completes, either by moving the cursor to a target or by
 * waiting for the current message to finish. The pasos counter is shared by reveal, animation,
 * sequence handling and drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlneDor;
using System;

namespace Modos.portopiaModesinPagar
{
    public class Messenger : IModo
    {
        SoundEffectInstance nota;
        SoundEffectInstance teclado;
        SoundEffectInstance click;
        Texture2D fondo1, fondo2,fondo3;
        Texture2D cursor;
        Texture2D[] barritas;
        Texture2D[] frases;
        SmsMessenger[] messages;
        string[] secuencia;
        /// <summary>
        /// Cursor position, moved toward targets by "cursor" sequences.
        /// </summary>
        Vector2 punto = new Vector2(800, 800);

        string[,] textos;
        double controlTiempo;
        double controlanimacion;
        string idioma;
        PlayerIndex Mando;
        int pasos;
        int anim;
        int frecuencia;
        bool rival;
        GamePadState previo;
        bool Enscuencia;

        /// <summary>
        /// Always reports finished, whatever the scene state.
        /// </summary>
        public bool terminado
        {
            get { return true; }
        }

        public Messenger(ContentManager Content, string mensajes, string Idioma,PlayerIndex mando)
        {
            rival = false;
            pasos = 0;
            idioma = Idioma;
            Mando = mando;
            // Each row of the loaded table becomes one message.
            string[][] strings = Content.Load<string[][]>("datos/messenger/" + mensajes);
            messages = new SmsMessenger[strings.Length];
            for (int i = 0; i < strings.Length; i++)
                messages[i] = new SmsMessenger(idioma, strings[i], Content);

            #region GRAFICOS

            Mando = mando;
            idioma = Idioma;            
            nota = Content.Load<SoundEffect>("audios/nota").CreateInstance();           
            teclado = Content.Load<SoundEffect>("audios/teclado").CreateInstance();           
            click = Content.Load<SoundEffect>("audios/click").CreateInstance();           
            fondo1 = Content.Load<Texture2D>("graficos/intro2/fondomsn");            
            cursor = Content.Load<Texture2D>("graficos/intro2/cursor");
            barritas = new Texture2D[9];
            for (int i = 0; i < 9; i++)
                barritas[i] = Content.Load<Texture2D>("graficos/intro2/barritacargando" + (i + 1));
            for (int i = 0; i < 3; i++)
                barritas[i] = Content.Load<Texture2D>("graficos/intro2/frasesconsolacomandos000" + (i + 1));
            teclado.Play();
            previo = GamePad.GetState(mando);
            #endregion
        }
        public string update(GameTime time, DataBase data,PlayerIndex mando)
        {
            // The fourth flag jumps to the last message (index 0 when there are none) and cancels
            // any running sequence.
            bool[] secuencias = MetodosEstaticos.botons(mando,previo);
            if (secuencias[3])
            {
                pasos = Math.Max(0, messages.Length - 1);
                Enscuencia = false;
            }
            if (pasos < messages.Length)
            {
                if (!Enscuencia)
                {
                    // Entries marked archivo silence the typing sound if it is still playing.
                    if (messages[pasos].archivo)
                        if (teclado.State != SoundState.Stopped)
                            teclado.Stop();
                    // The part after '¬' names the effect; returning here skips the timer,
                    // animation and sequence steps for this frame.
                    if (messages[pasos].secuencia.StartsWith("exe"))
                    {
                        string efecto = Efecto.realizarEfecto(messages[pasos].secuencia.Split('¬')[1], data);
                        pasos++;
                        return efecto;
                    }
                    else if (messages[pasos].secuencia != "none")
                    {
                        // pasos advances when the sequence starts, so later code refers to the
                        // owning message as messages[pasos - 1].
                        secuencia = messages[pasos].secuencia.Split('+');
                        Enscuencia = true;
                        pasos++;
                        // Token 4 of an "arrancaAnimacion" sequence sets the animation rate in
                        // frames per second.
                        if (secuencia[0].Equals("arrancaAnimacion"))
                            frecuencia = int.Parse(secuencia[4]);
                    }
                }
            }
            if (!Enscuencia)
            {
                controlTiempo += time.ElapsedGameTime.TotalMilliseconds;
                float control;
                // After a reveal with rival false, the next one waits more than 3000 ms; after one
                // with rival true, it waits more than 500 ms.
                if (rival)
                    control = 500;
                else
                    control = 3000;
                if (controlTiempo > control)
                {
                    if (pasos < messages.Length)
                    {
                        // A reveal with rival false stops typing and plays the note; one with
                        // rival true plays the note and restarts typing, and each reveal flips
                        // rival.
                        if (!rival)
                        {
                            pasos++;
                            teclado.Stop();
                            nota.Play();
                        }
                        else
                        {
                            pasos++;
                            nota.Play();
                            teclado.Play();
                        }
                        rival = !rival;
                    }
                    // The timer resets even after the last message, so it keeps cycling without
                    // revealing anything.
                    controlTiempo = 0;
                }
            }
            if (frecuencia>0)
            {
                controlanimacion += time.ElapsedGameTime.TotalMilliseconds;
                // Integer division: with frecuencia 4 the threshold is 250 ms, and any rate above
                // 1000 gives 0, so it advances every frame; frecuencia is never reset once set.
                bool animar = controlanimacion > 1000 / frecuencia;
                if (animar)
                {
                    // Advances the frame counter of the most recently revealed message.
                    if (pasos > 0)
                        messages[pasos-1].ContadorFrames++;
                    controlanimacion = 0;
                }


            }
            // Runs every frame once any sequence has started; the "done" marker turns it into a
            // no-op.
            if (secuencia != null)
                ejecutarSecuencia(ref secuencia);
                
            return "none";
        }
        public void dibujar(SpriteBatch pantalla)
        {
            // Background uses layer depth 0.1, and the cursor is drawn at 0.75.
            pantalla.Draw(fondo1, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 0.1f);


            // Receives pasos, the reveal counter, along with the colours and the value 230.
            SmsMessenger.dibujarTodos(pantalla, new Color(32, 21, 130), new Color(255, 102, 204),230,messages,pasos);

            pantalla.Draw(cursor, punto, null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 0.75f);
        }    

       private void ejecutarSecuencia(ref string[] secuencia)
        {
            if (!secuencia[0].Equals("done"))
            {
                if (secuencia[0].Equals("cursor"))
                {
                    Vector2 final = MetodosEstaticos.textToVector2(secuencia[1]);
                    // Moves the cursor 8 units per frame; on arrival it clicks, resumes the timer
                    // and marks the sequence done.
                    if (MetodosEstaticos.moveraDestino(final, ref punto, 8))
                    {
                        click.Play();
                        Enscuencia = false;
                        secuencia[0] = "done";
                    }
                }
                else
                {
                    // Non-cursor sequences end when the message that started them reports Acabado.
                    if (messages[pasos - 1].Acabado)
                    {
                        Enscuencia = false;
                    }
                }
            }
        }
    }
}
