/*
 * Runs one scripted actor as a list of Movimiento steps, one per row of the given table, with a
 * 1-based pointer choosing the active step. update first checks accumulated damage against HP,
 * then advances the blink timer and runs the active step. The integer the step returns either
 * picks the next step directly or is one of a few fixed codes that show a message from
 * data.datos.dataRapida, run a shop, or make update return true. Damage and blinking are set from
 * outside through the damage methods, and crear and destruir toggle whether the actor updates and
 * draws.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using AlneDor;
namespace Modos.gamewatch
{
    class Follarin
    {
        /// <summary>
        /// -1 means no health is tracked, so damage never defeats the actor; the same default
        /// applies to the experience reward.
        /// </summary>
        int HP = -1;
        int XP = -1;

        public bool creado;

        /// <summary>
        /// Blink timer in ms: -1 is off, a hit sets it to 0, and it switches off once it passes
        /// 350.
        /// </summary>
        float _parpadeo = -1;
        int damage;
        public string Nombre;

        List<Movimiento> movimientos= new List<Movimiento>();

        public Rectangle colision
        {

            get
            {
                return movimientos[punteroMovimiento - 1].posicion;
            }


        }

        public string nombreActual
        {

            get
            {
                return movimientos[punteroMovimiento - 1].nombreActual;
            }

        }

        /// <summary>
        /// 1-based index into movimientos; colision, nombreActual, update and dibujar all read
        /// movimientos[punteroMovimiento - 1], so 0 or a value above the count throws.
        /// </summary>
        int punteroMovimiento = 1;



        public Follarin(string[][] follarin, ContentManager content, int dificultad,string nombre,ref Dictionary<string, SoundEffectInstance> sonidos)
        {

            // nombre has up to four '#'-separated fields: the name, "si" or anything else for
            // whether the actor starts created, "hp+xp", and the starting step.
            string[] subInfo = nombre.Split('#');

            Nombre = subInfo[0];

            if (subInfo.Length > 1) creado = (subInfo[1].Equals("si"));
            else creado = true;
            if (subInfo.Length > 2)
            {

                string[] subInfo2 = subInfo[2].Split('+');

                // Each difficulty level adds two HP: "10+5" at dificultad 3 gives HP 16 and XP 5.
                HP = int.Parse(subInfo2[0]) + dificultad*2;
                   XP = int.Parse(subInfo2[1]);
            }

                if (subInfo.Length > 3) punteroMovimiento = int.Parse(subInfo[3]);

            foreach (string[] mov in follarin)



                movimientos.Add(new Movimiento(mov, content, dificultad,ref sonidos));


        }

        public bool update(GameTime time, List<Follarin> follarines, bool[] botones, bool[] dir, DataBase data ,ref string mensajeaMostrar, Dictionary<string, Tienda> tiendas, ref Dictionary<string, SoundEffectInstance> sonidos)
        {

            // Defeat needs damage strictly above HP: with HP 16, 16 damage survives and 17
            // defeats. Damage is then reset, experiencia is raised by XP, and the actor stops
            // updating and drawing.
            if(HP>-1)
            if (damage > HP)
            {
                damage = 0;

                data.datos.aumentarVariable("experiencia", XP);

                creado = false;

            }

            if (creado)
            {
                

                // A hit shows about 350 ms of blinking, counted only on frames where the actor is
                // created and updated.
                if (_parpadeo > -1)
                {
                    _parpadeo += (float)time.ElapsedGameTime.TotalMilliseconds;
                }


                if (_parpadeo > 350)
                {
                    _parpadeo = -1;
                }


                int resultadoMov = movimientos[punteroMovimiento - 1].update(time, follarines, botones, dir, data,ref sonidos);

                if (resultadoMov != 0)
                {

                    // Code 1984 shows the pending dataRapida message, clears it to "none" and
                    // jumps to step 8.
                    if (resultadoMov.Equals( 1984))
                    {

                        int destinado = 8;
                        mensajeaMostrar = data.datos.dataRapida;
                        data.datos.dataRapida = "none";

                        if (destinado != punteroMovimiento) punteroMovimiento=destinado; 
                        
                    }

                    else

                    if (resultadoMov.Equals(166))
                    {

                        // The shop is picked by data.datos.datosRapidos["tienda"]; a missing key
                        // throws KeyNotFoundException. A result containing '/' is handed back
                        // through dataRapida instead of being shown, and update reports true.
                        mensajeaMostrar = tiendas[data.datos.datosRapidos["tienda"]].ejecutar(data);



                        if (mensajeaMostrar.Split('/').Length > 1)
                        {

                            data.datos.dataRapida = mensajeaMostrar;
                            mensajeaMostrar = null;
                            return true; ;

                        }



                    }

                    else

                    if (resultadoMov.Equals(1983))
                    {

                        mensajeaMostrar = data.datos.dataRapida;
                        data.datos.dataRapida = "none";
                    }
                    else

                   if (resultadoMov.Equals(108))
                    {
                        mensajeaMostrar = data.datos.dataRapida;
                        data.datos.dataRapida = "none";
                    }

                    else if (resultadoMov.Equals(109))
                    {
                        mensajeaMostrar = data.datos.dataRapida;
                        data.datos.dataRapida = "none";
                        // 109 shows the message and then moves to the next step; 255 only moves to
                        // the next step.
                        punteroMovimiento++;
                    }

                    else if (resultadoMov.Equals(255)) punteroMovimiento++;

                    else if (resultadoMov.Equals(1001))
                    {
                        return true;
                    }

                    else if (resultadoMov != punteroMovimiento)
                        punteroMovimiento = resultadoMov;
                }
            }

            // true is returned only for code 1001 and for a shop result containing '/'.
            return false;
        }

        public void dibujar(SpriteBatch pantalla)
        {
            if (creado) movimientos[punteroMovimiento - 1].dibujar(pantalla,(_parpadeo>-1));

        }

        public void aumentadaño(int cuanto)
        {
            damage += cuanto;
            _parpadeo = 0;
        }

        public void reducedaño(int cuanto)
        {
            // No lower bound is applied, so damage can go negative and then needs more hits before
            // it exceeds HP.
            damage -= cuanto;
        }

        public void cambiadaño(int cuanto)
        {
            damage = cuanto;
        }


        public void dañoglobal(int cuanto,AlneDor.DataBase data)
        {

            // Subtracts from the "hp" variable in data rather than from this actor's damage, but
            // still starts this actor's blink.
            data.datos.decrecerVariable("hp", cuanto);

            _parpadeo = 0;
        


        
        
        }

        public void crear()
        {

            // Only a destroyed actor is reset, to step 1 with blinking off; damage is left as it
            // was.
            if (!creado)
            {
                creado = true;
                punteroMovimiento = 1;
                _parpadeo = -1;
            }
        }

        public void destruir()
        {

            // Only hides and freezes the actor; damage and the step pointer stay as they are until
            // crear resets the pointer.
            creado = false;
            
        }


    }
}
