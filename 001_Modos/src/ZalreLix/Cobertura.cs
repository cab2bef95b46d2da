/*
 * A destructible cover piece with an animation of frames loaded by name. dañoAfecta marks the
 * piece as collapsing when a hit exceeds its threshold daño, and it returns the damage left after
 * subtracting the cover value. Once the piece is collapsing, update moves one frame every 50 ms,
 * and after the last frame the piece reports Destruido. Being a struct, it keeps these changes
 * only in the copy on which the methods are called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Modos.ZalreLix
{
    public struct Cobertura
    {
        string nombre;
        string estado;
        Texture2D[] dibujo;
        int frames;
        int daño;
        int frameactual;
        int valorCobertura;
        bool destruido;
        bool destruyendose;
        float controlTime;

        public int Valor
        {
            get
            {
                return valorCobertura;
            }
        }

        public string Estado
        {
            get
            {
                return estado;
            }
        }

        public bool Destruido
        {
            get
            {
                return destruido;
            }
        }

        public Cobertura(string name,string[] datos, AlmacenImagenes imagenes)
        {
            nombre = name;
            estado = datos[0];
            frames = int.Parse(datos[1]);
            dibujo = new Texture2D[frames];
            for (int i = 0; i < dibujo.Length; i++)
            {
                // Frame names are 1-based: name "barril", state "a" and 3 frames load "barrila1"
                // to "barrila3".
                dibujo[i] = imagenes.obtenerTextura(nombre + estado + (i+1).ToString());
            }
            daño =  int.Parse(datos[2]);
            valorCobertura = int.Parse(datos[3]);

            destruido = false;
            destruyendose = false;
            frameactual = 0;
            controlTime = 0;
        }

        void afectado( int damage)
        {
            // Each hit overwrites the flag, so a later hit at or below daño clears it again before
            // update sees it.
            destruyendose = damage > daño;
        }

        int reduccionDaño(int damage)
        {
            // With a cover value of 5, damage 3 gives 0, damage 5 gives 0 and damage 8 gives 3.
            if (valorCobertura > damage)
                return 0;
            else
                return damage - valorCobertura;
        }

        public int dañoAfecta(int damage)
        {
            afectado(damage);
            return reduccionDaño(damage);
        }

        public void dibujar(SpriteBatch pantalla, Vector2 posicion,int camx, int camy)
        {
            // Depth grows with Y, and posicion is the piece's bottom edge, since the frame's
            // height is subtracted to get its top.
            float depht = posicion.Y*0.001f;
            Vector2 pos = new Vector2(posicion.X - camx, posicion.Y - dibujo[frameactual].Height - camy);
            pantalla.Draw(dibujo[frameactual], pos, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, depht);
        }

        public void update(GameTime time)
        {
            if (!destruido)
            {
                if (destruyendose)
                {
                    controlTime += (float)time.ElapsedGameTime.TotalMilliseconds;
                    if (controlTime > 50)
                    {
                        frameactual++;
                        controlTime = 0;
                    }
                    // Once frameactual passes the last index, destruido stops any further updates.
                    if (frameactual > frames-1)
                    {
                        destruido = true;
                    }
                }
            }
        }

    }
}
