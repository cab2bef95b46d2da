using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Modos
{
    /// <summary>
    /// Estructura que dibuja un proyectil de cualquier tipo que ha sido lanzado hacia alguna pared o similar. 
    /// punto hacia el cual ha de moverse, despliegue de impacto, etc.
    /// </summary>
    public struct disparo
    {
        bool terreno;
        bool fallo;
        bool golpea;
        System.Random azar;
        int frameimpacto;
        bool destruido;
        bool disparado;
        Texture2D grafico, impacto;
        Vector2 destino, posicion;
        SpriteEffects Efecto;
        float rotacion, tiempo;

        /// <summary>
        /// Constructor con las texturas de proyectil e impacto
        /// </summary>
        /// <param name="proyectil">textura del proyectil en vuelo</param>
        /// <param name="impact">textura con los fotogramas del impacto</param>
        /// <param name="choca">indica si choca con algo indebido</param>
        public disparo(Texture2D proyectil, Texture2D impact, bool choca)
        {
            terreno = false; fallo = false; golpea = true;
            // A Random is created for each shot; several created within the same tick can share a
            // seed.
            azar = new Random();
            frameimpacto = 0;
            impacto = impact;
            disparado = false;
            destino = Vector2.Zero;
            posicion = Vector2.Zero;
            grafico = proyectil;
            tiempo = 0f;
            rotacion = 0f;
            Efecto = SpriteEffects.None;
            destruido = false;
        }

        /// <summary>
        /// Metodo usado para establecer este disparo.
        /// </summary>
        /// <param name="inicio">posicion de inicio</param>
        /// <param name="final">posicion que se establece como final. Siempre se lanzan horizontales ya que usan perspectiva cavalier</param>
        /// <param name="effect"> efecto de espejado que afecta al movimiento del disparo.</param>
        public void lanzar(Vector2 inicio, Vector2 final, SpriteEffects effect)
        {
            //nueva formulacion del destino final incluyendo el tamaño del proyectil y por tanto una relacion entre ambos puntos.
            destino = new Vector2(final.X + 120, final.Y);
            posicion = inicio;
            Vector2 v = destino - posicion;
            // Atan2(x, -y) measures the angle from straight up, matching the sprite's orientation.
            rotacion = (float)Math.Atan2(v.X, -v.Y);
            disparado = true;
            Efecto = effect;
        }
        /// <summary>
        /// Metodo que actualiza la posicion del proyectil cada 16 milisegundos y cuando termina reproduce la secuencia de impacto 
        /// con la textura correspondiente al tipo de disparo.
        /// </summary>
        /// <param name="time">tiempo de juego transcurrido</param>
        /// <param name="poligono">zona del terreno contra la que se comprueba el impacto</param>
        public void Update(GameTime time, Vector2[] poligono)
        {
            tiempo += (float)time.ElapsedGameTime.TotalMilliseconds;
            
            if (destruido)
            {
                // Impact frames advance every 33 ms. After frame 2 the effect resets, so three
                // frames show.
                if (tiempo > 33)
                {
                    frameimpacto++;
                    tiempo = 0;
                }
                if (frameimpacto > 2)
                {                    
                     tiempo = 0; frameimpacto = 0; destruido = false;
                }
            }
            else
            {
                if (tiempo > 16)
                {
                    // X moves 40 px per step. Y moves 40 divided by the slope's magnitude, so both
                    // axes arrive together; for example dx 400, dy 100 gives Y steps of 10.
                    float velocidad = 40f;
                    
                    //encontrar pendiente, encontrar destino, 
                    Vector2 dis = destino - posicion;
                    // When dy is zero the slope is infinite and the Y step becomes 0, which is
                    // what a horizontal shot needs.
                    float pendiente = dis.X / dis.Y;
                    float multiplicador = velocidad / pendiente;
                    if (multiplicador < 0) multiplicador *= -1;
                    if (posicion.X < destino.X)
                    {
                        if ((posicion.X + velocidad) > destino.X)posicion.X = destino.X; else posicion.X += velocidad;
                    }
                    if (posicion.X > destino.X)
                    {
                        if ((posicion.X - velocidad) < destino.X)posicion.X = destino.X; else posicion.X -= velocidad;
                    }
                    if (posicion.Y < destino.Y)
                    {
                        if ((posicion.Y + multiplicador) > destino.Y)posicion.Y = destino.Y; else posicion.Y += multiplicador;
                    }
                    if (posicion.Y > destino.Y)
                    {
                        if ((posicion.Y - multiplicador) < destino.Y)posicion.Y = destino.Y; else posicion.Y -= multiplicador;
                    }
                    // Landing happens once: disparado is cleared so the impact does not restart on
                    // later ticks.
                    if (posicion.Equals(destino))
                    {
                        terreno = Calculo.entraEnZona(poligono, new Rectangle((int)posicion.X, (int)posicion.Y, grafico.Width, grafico.Height));
                        if (disparado)destruido = true;
                        disparado = false;
                    }
                    tiempo = 0;
                }
            }
        }

        /// <summary>
        /// Metodo que dibuja el sprite del disparo y el impacto cunado sucede
        /// </summary>
        /// <param name="Pantalla">lote de sprites donde se dibuja</param>
        public void Draw(SpriteBatch Pantalla)
        {
            float text;
            if (disparado)
            {
                // Random depth jitter of -151 to 148 around Y orders the projectile among sprites
                // at similar height.
                float aleat = azar.Next(300) - 151;
                text = (posicion.Y + aleat)*0.001f;
                Pantalla.Draw(grafico, new Rectangle((int)posicion.X, (int)posicion.Y, grafico.Width, grafico.Height), new Rectangle(0, 0, grafico.Width, grafico.Height), Color.White, rotacion, Vector2.Zero, Efecto, text);
            }
            if (destruido)
            {
                int posx = 20; int posy = impacto.Height/2;
                text = 0.002f;
                float rot=MathHelper.Pi;
                // A terrain hit draws upside down at a fixed offset; otherwise the impact keeps
                // the flight rotation.
                if (!terreno)
                {
                    rot = rotacion;posx = 40; posy = -25;
                }
                // The texture holds three frames side by side, and the source rectangle selects
                // frameimpacto's third.
                Pantalla.Draw(impacto, new Rectangle((int)posicion.X + posx, (int)posicion.Y + posy, impacto.Width / 2, impacto.Height*2), new Rectangle((frameimpacto * (impacto.Width / 3)), 0, impacto.Width / 3, impacto.Height), Color.White, rot, Vector2.Zero, Efecto, text);
            }
        }

    }
}
