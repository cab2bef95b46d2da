/*
 * Drives one battle character in real time. Each update call turns movement and fire-mode input
 * into position, facing, sprite choice and animation frame. It also fires pooled projectiles at an
 * enemy chosen from the array it is given, and updates those projectiles with a polygon. dibujar
 * then renders the current sprite frame and every projectile. Shots are timed by an accumulated
 * millisecond counter and aimed at another character's obtenerDiana point, and each shot takes the
 * next entry in fixed pools of sound instances and disparo objects. The fire flag set at the end
 * of one update decides whether the next update shoots.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Modos
{
    class MunecoFENLEMEXRealTime
    {
        private int municion;
        private int cargadores;

        private bool heroe;

        private bool jugador;

        private Vector2 blanco = Vector2.Zero;

        /// <summary>
        /// Index into the enemies array passed to update; the right stick steps it within bounds,
        /// and rafagaDispersa may advance it with wrap-around.
        /// </summary>
        private int punteroBlanco;

        private bool herida;

        private bool iniciaDisparo;

        private int FrecuenciaDeFuego = 7;

        private SoundEffectInstance[] shoots = new SoundEffectInstance[10];

        /// <summary>
        /// Milliseconds since the last fire window; it is reset each time the interval elapses,
        /// whether or not a shot was taken.
        /// </summary>
        private double tiempoDeFuego;

        private int punteroFuego;

        private int cadenaDisparos;

        private Texture2D fuegoQuieto;

        private Texture2D fuegoAndar;

        private Texture2D correr;

        private Texture2D quieto;

        private Texture2D cargada;

        private Texture2D impacto;

        private Texture2D apuntarquieto;

        private Texture2D apuntarcamina;

        private int maxframes = 4;

        private Vector2 posicion;

        private float rotation;

        private bool fire;

        private double tiempo;

        private SpriteEffects effects;

        private int frameactual;

        private disparo[] disparos = new disparo[12];

        public Vector2 Posicion
        {
            get
            {
                return posicion;
            }
        }

        public Rectangle colision
        {
            get
            {
                // The hit box sits on the feet: it starts at posicion, rises a fifth of quieto's
                // height and is a quarter of its width wide, so a 200×300 texture gives a 50×60
                // box.
                return new Rectangle((int)posicion.X, (int)(posicion.Y - (quieto.Height / 5)), (quieto.Width / 4), (quieto.Height / 5));
            }
        }

        System.Random dado = new System.Random();

        /// <summary>
        /// Loads only the quieto, fuegoAndar and impacto textures plus the projectile; correr,
        /// fuegoQuieto, apuntarquieto and apuntarcamina stay null, whereas the four-argument
        /// constructor loads all of them.
        /// </summary>
        public MunecoFENLEMEXRealTime(string nombre, ContentManager Content, Vector2 posicionInicial)
        {
            municion = 20;
            heroe = false;
            posicion = posicionInicial;
            // Ten separate instances of the same effect let successive shots overlap instead of
            // sharing one playing instance.
            for (int i = 0; i < shoots.Length; i++)
                shoots[i] = Content.Load<SoundEffect>("audios/batalla/" + nombre +"bang").CreateInstance();
            quieto = Content.Load<Texture2D>("graficos/batalla/" + nombre + "quieto");
            fuegoAndar = Content.Load<Texture2D>("graficos/batalla/" + nombre + "fuegoAndar");
            impacto = Content.Load<Texture2D>("graficos/batalla/" + nombre + "impacto");
            cargada = quieto;
            Texture2D proyectil = Content.Load<Texture2D>("graficos/batalla/" + nombre + "proyectil");
            // Twelve projectiles share the loaded textures and are reused in turn by disparar
            // through punteroFuego.
            for (int i = 0; i < disparos.Length; i++)
            {
                disparos[i] = new disparo(proyectil, impacto, false);
            }
        }

        public MunecoFENLEMEXRealTime(string nombre, ContentManager Content, Vector2 posicionInicial, bool hero)
        {
            municion = 20;
            heroe = hero;
            posicion = posicionInicial;
            for (int i = 0; i < shoots.Length; i++)
                shoots[i] = Content.Load<SoundEffect>("audios/batalla/" + nombre + "bang").CreateInstance();
            quieto = Content.Load<Texture2D>("graficos/batalla/" + nombre + "quieto");
            fuegoAndar = Content.Load<Texture2D>("graficos/batalla/" + nombre + "fuegoAndar");
            correr = Content.Load<Texture2D>("graficos/batalla/" + nombre + "correr");
            fuegoQuieto = Content.Load<Texture2D>("graficos/batalla/" + nombre + "fuegoQuieto");
            impacto = Content.Load<Texture2D>("graficos/batalla/" + nombre + "impacto");
            apuntarquieto = Content.Load<Texture2D>("graficos/batalla/" + nombre + "apuntarquieto");
            apuntarcamina = Content.Load<Texture2D>("graficos/batalla/" + nombre + "apuntarcamina");
            cargada = quieto;
            Texture2D proyectil = Content.Load<Texture2D>("graficos/batalla/" + nombre + "proyectil");
            for (int i = 0; i < disparos.Length; i++)
            {
                disparos[i] = new disparo(proyectil, impacto, false);
            }
        }

        public void update(GameTime time, vertical movVertical, horizontal movHorizontal, modofuego fuego, MunecoFENLEMEXRealTime[] malos, vertical palancaDerecha, Vector2[] poligono)
        {
            // Single-shot mode: leaving tiro clears iniciaDisparo, and tiro while it is clear
            // becomes tiroBANG; once disparar sets iniciaDisparo, later tiro updates stay tiro and
            // do not fire until the mode changes.
            if (!fuego.Equals(modofuego.tiro))
                iniciaDisparo = false;

            if (!iniciaDisparo && fuego.Equals(modofuego.tiro))
                fuego = modofuego.tiroBANG;

            // Textures are compared by reference: the running strip has 8 frames and every other
            // sprite 4, judged on the sprite picked by the previous update.
            if (cargada.Equals(correr))
                maxframes = 8;
            else
                maxframes = 4;
            //parte animacion disparo.
            tiempoDeFuego += time.ElapsedGameTime.TotalMilliseconds;
            int pro = FrecuenciaDeFuego;
            if (fuego == modofuego.tiroBANG)
                pro = -2;
            // With the default rate of 7, the gap is 1000/7 = 142 ms in integer division; tiroBANG
            // sets pro to -2, giving -500, which the non-negative counter always exceeds, so the
            // single shot is not delayed.
            if (tiempoDeFuego > 1000 / pro)
            {
                // fire holds the value written by the previous call's mode switch, so a shot comes
                // one update after the mode asked for it.
                if (fire && !iniciaDisparo)
                {
                    if (fuego == modofuego.tiro)
                        iniciaDisparo = true;
                    disparar();
                    // In rafagaDispersa, about half the shots move the target pointer on to the
                    // next enemy, wrapping back to the first after the last.
                    int p = dado.Next(2);
                    if (fuego == modofuego.rafagaDispersa && p == 0)
                    {
                        punteroBlanco++;
                        punteroBlanco %= malos.Length;
                    }
                }
                tiempoDeFuego = 0;
            }

            for (int i = 0; i < disparos.Length; i++)
            {
                disparos[i].Update(time, poligono);
            }

            // Cleared before the mode switch below, so only modes that set it again arm the next
            // update's shot.
            fire = false;

            //animacion en movimiento.
            tiempo += time.ElapsedGameTime.TotalMilliseconds;
            // Frames advance at 12 per second (83 ms in integer division) outside fire modes and
            // at 24 (41 ms) in any fire mode, wrapping at maxframes.
            int f = 12;
            if (fuego != modofuego.ninguno)
                f = 24;
            if (tiempo > 1000 / f)
            {
                tiempo = 0;
                frameactual++;

                frameactual %= maxframes;
            }

            //cuestion teclado.
            float velocidad = 0f;

            // Movement is 3 px per update with no fire mode and 1 px in every fire mode; rafaga,
            // rafagaDispersa and tiroBANG arm fire, while tiro does not.
            switch (fuego)
            {
                case modofuego.ninguno:
                    velocidad = 3f;
                    break;
                case modofuego.rafaga:
                    velocidad = 1f;
                    fire = true;
                    break;
                case modofuego.rafagaDispersa:
                    velocidad = 1f;
                    fire = true;
                    break;
                case modofuego.tiro:
                    velocidad = 1f;
                    break;
                case modofuego.tiroBANG:
                    fire=true;
                    velocidad=1f;
                    fire=true;
                    break;
            }
            switch (movHorizontal)
            {
                case horizontal.derecha:
                    posicion.X += velocidad;
                    break;
                case horizontal.izquierda:
                    posicion.X -= velocidad;
                    break;
                case horizontal.nada:
                    break;
            }
            switch (movVertical)
            {
                case vertical.bajo:
                    posicion.Y += velocidad;
                    break;
                case vertical.alto:
                    posicion.Y -= velocidad;
                    break;
                case vertical.nada:
                    break;
            }

            //variacion con pulsacion parada

            bool umi = movHorizontal == horizontal.nada && movVertical == vertical.nada;
            // Standing still picks a standing sprite; in ninguno, effects is left unchanged, so
            // the character keeps its last facing.
            if (umi)
            {
                switch (fuego)
                {
                    case modofuego.ninguno:
                        cargada = quieto;
                        break;
                    case modofuego.rafaga:
                        cargada = fuegoQuieto;
                        effects = SpriteEffects.None;
                        break;
                    case modofuego.rafagaDispersa:
                        cargada = fuegoQuieto;
                        effects = SpriteEffects.None;
                        break;
                    case modofuego.tiro:
                        cargada = apuntarquieto;
                        effects = SpriteEffects.None;
                        break;
                    case modofuego.tiroBANG:
                        cargada = fuegoQuieto;
                        effects = SpriteEffects.None;
                        break;
                }
            }

            //variacion con pulsacion en movimiento

            else
            {
                switch (fuego)
                {
                    // Only running in ninguno can flip the sprite: left flips it, right restores
                    // it, and pure vertical movement keeps the previous facing; every fire mode
                    // faces right.
                    case modofuego.ninguno:
                        cargada = correr;
                        if (movHorizontal == horizontal.izquierda)
                            effects = SpriteEffects.FlipHorizontally;
                        if (movHorizontal == horizontal.derecha)
                            effects = SpriteEffects.None;
                        break;
                    case modofuego.rafaga:
                        cargada = fuegoAndar;
                        effects = SpriteEffects.None;
                        break;
                    case modofuego.rafagaDispersa:
                        cargada = fuegoAndar;
                        effects = SpriteEffects.None;
                        break;
                    case modofuego.tiro:
                        cargada = apuntarcamina;
                        effects = SpriteEffects.None;
                        break;
                    case modofuego.tiroBANG:
                        cargada = fuegoAndar;
                        effects = SpriteEffects.None;
                        break;
                }
            }
            // Runs last, so the blanco used by the next shot comes from the enemies' positions as
            // they stand at the end of this call.
            obtainBlanco(malos, palancaDerecha);
        }

        public void dibujar(SpriteBatch pantalla)
        {
            // When flipped, the sprite is drawn half the standing width further left; a 120 px
            // quieto shifts it 60 px.
            float espejo = 0;
            if (effects.Equals(SpriteEffects.FlipHorizontally))
                espejo = quieto.Width / 2;
            // Depth follows Y, so Y 450 gives 0.45, the same scale Cadaver uses; values stay
            // within 0 to 1 only while Y is below 1000.
            float capa = posicion.Y * 0.001f;

            // posicion is the sprite's bottom-left: the rectangle starts one standing-sprite
            // height above it and uses quieto's width as the frame width for every sprite.
            Rectangle posiciondibujo = new Rectangle((int)(posicion.X - espejo), (int)(posicion.Y - quieto.Height), quieto.Width, cargada.Height);
            Rectangle recorteFrame;
            // Sprites wider than one frame are horizontal strips where frame n starts at n times
            // the frame width, so frame 2 of 120 px frames starts at x = 240; narrower sprites
            // always show their first cell.
            if (cargada.Width > quieto.Width)
                recorteFrame = new Rectangle(frameactual * quieto.Width, 0, quieto.Width, cargada.Height);
            else
                recorteFrame = new Rectangle(0, 0, quieto.Width, cargada.Height);
            pantalla.Draw(cargada, posiciondibujo, recorteFrame, Color.White, 0f, Vector2.Zero, effects, capa);
            foreach (disparo e in disparos)
                e.Draw(pantalla);
        }

        void disparar()
        {
            // Sound cycles through instances 0 to 5 of the ten, each at 40% volume.
            shoots[cadenaDisparos].Volume = 0.4f;
            shoots[cadenaDisparos].Play();
            cadenaDisparos++;
            cadenaDisparos %= 6;
            float move = dado.Next(10) - 5;
            // Vertical spread: the aim point moves between -25 and 24 px from the target's centre.
            float z = dado.Next(50) - 25;
            Vector2 x = Vector2.Zero;
            // Facing right, the muzzle is 25 px past the standing frame's right edge and 25 px
            // above a third of its height; flipped, it is at posicion.X and 20 px above that
            // height.
            if (effects.Equals(SpriteEffects.None))
                x = new Vector2(posicion.X + quieto.Width + 25, posicion.Y - (quieto.Height / 3) - 25);
            else
                x = new Vector2(posicion.X, posicion.Y - quieto.Height / 3 - 20);
            Vector2 y = new Vector2(blanco.X, blanco.Y + z);
            // The index wraps at 12, the pool size, so the oldest projectile is the one
            // relaunched.
            disparos[punteroFuego].lanzar(x, y, effects);
            punteroFuego++;
            punteroFuego %= 12;
            municion -= 1;
            iniciaDisparo = true;
        }

        void obtainBlanco(MunecoFENLEMEXRealTime[] malos, vertical palanca)
        {
            // Stick up moves to the previous enemy and down to the next, clamped to 0 and
            // Length-1; malos must hold at least one entry because it is indexed on every call.
            if (palanca == vertical.alto && punteroBlanco > 0)
                punteroBlanco--;
            else if (palanca == vertical.bajo && punteroBlanco < malos.Length - 1)
                punteroBlanco++;
            blanco = malos[punteroBlanco].obtenerDiana();
        }

        public Vector2 obtenerDiana()
        {
            // The aim point is the middle of the standing sprite: half its width to the right of
            // posicion and half its height up.
            return new Vector2(posicion.X + quieto.Width / 2, posicion.Y - (quieto.Height / 2));
        }


    }
}
