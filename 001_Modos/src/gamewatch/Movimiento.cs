/*
 * A move on a watch-style screen: a placed sprite, an optional sound and action-reaction rules
 * built from a text row. Each update runs the rules in order, stops at the first that returns a
 * nonzero code and hands that code back. It plays the move's sound when a rule reports it was
 * executed. Sound instances sit in a dictionary shared by reference across moves, so each sound
 * name is loaded once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
namespace Modos.gamewatch
{
    class Movimiento
    {
        /// <summary>
        /// -5 marks that the volume has not been read from the settings yet; the first update
        /// replaces it.
        /// </summary>
        float volfx;
        public bool ejecutado;
        string nombre;
        Texture2D _dibujo;
        Vector2 _posicion;
        string sonido;
        float intensidad = 1;
        List<AccionReaccion> listadoAcciones = new List<AccionReaccion>();
        public string nombreActual { get { return nombre; } }
        public Rectangle posicion
        {
            get
            {
                int width = 100; ;
                int height = 100;
                if (_dibujo != null)
                {
                    // The hit area is the texture scaled by 1280/1920, so a 300 by 150 texture
                    // gives 200 by 100; without a texture it is 100 by 100.
                    width = _dibujo.Width * 1280 / 1920;
                    height = _dibujo.Height * 1280 / 1920;
                }
                return new Rectangle((int)_posicion.X, (int)_posicion.Y, width, height);
            }
        }

        public Movimiento(string[] datos, ContentManager content, int dificultad,ref Dictionary<string,SoundEffectInstance> sonidos)
        {
            volfx = -5;
            
            _posicion = MetodosEstaticos.textToVector2(datos[0]);
            if (datos[1].Equals("none")) _dibujo = null;
            else _dibujo = content.Load<Texture2D>("graficos/watchkekos/"+datos[1]);
            if (datos[2].Equals("none")) sonido = null;
            else
            {
                sonido = datos[2];
                if (!sonidos.ContainsKey(sonido))
                    sonidos.Add(datos[2], content.Load<SoundEffect>("audios/gandwatch/"+datos[2]).CreateInstance());
            }

            nombre = datos[3];
            for (int i = 4; i < datos.Length; i++)
            {
                string[] acciones = datos[i].Split('!');
                // Each extra column is "a!b" and the two halves are passed in reverse order;
                // posicion is read here, so the texture must already be loaded.
                listadoAcciones.Add(new AccionReaccion(acciones[1], acciones[0], posicion, dificultad));
            }
        }
        public int update(GameTime time, List<Follarin> follarines, bool[] botones,bool[] dir, AlneDor.DataBase data,ref Dictionary<string,SoundEffectInstance> sonidos)
        {
            if (volfx == -5)
            {
                // With the setting at 90 the value is 10 and the volume 0.1; at 2 or below the
                // value is 98 or more and the volume is 0.
                int tmpvolvalue = 100 - data.datos.obtenerVariable("volumensonidofx");
                if (tmpvolvalue < 98) volfx = 1f / tmpvolvalue;
                else volfx = 0;
            }
            ejecutado = false;
            for (int i = 0; i < listadoAcciones.Count; i++)
            {
                int tatuaje = listadoAcciones[i].ejecucion(follarines.ToArray(), time, botones,dir, data);
                if (listadoAcciones[i].ejecutado) ejecutado = true;
                // The first nonzero code ends the loop, so later rules do not run that frame.
                if (tatuaje != 0)
                {
                    if (ejecutado && sonido != null)
                    {
                        sonidos[sonido].Volume = volfx;
                        sonidos[sonido].Play();
                    }
                    return tatuaje;
                }
            }
            // Stopping first makes the sound restart from the beginning.
            if (ejecutado && sonido != null && sonidos.ContainsKey(sonido))
            {
                sonidos[sonido].Volume = volfx;
                sonidos[sonido].Stop();
                sonidos[sonido].Play();
            }
            return 0;
        }
        public void dibujar(SpriteBatch pantalla, bool parpadeo)
        {
            // Blinking steps intensity 0.5, 0, 1 and repeats, one step per draw.
            if (parpadeo)
            {
                if (intensidad < 0.5) intensidad = 1;
                else intensidad -= 0.5f;
            }
            else
                intensidad = 1;
            // Drawn at 65 percent of the texture size, so a 300 wide sprite is 195 wide on screen.
            if (_dibujo != null)
                pantalla.Draw(
                    _dibujo,
                      new Rectangle((int)_posicion.X, (int)_posicion.Y, _dibujo.Width*65/100, _dibujo.Height*65/100)
                    , null,
                    new Color(intensidad, intensidad, intensidad, intensidad),
                    0,
                    Vector2.Zero,
                    SpriteEffects.None,
                    0.9f);
        }

    }
}
