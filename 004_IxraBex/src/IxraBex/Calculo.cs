/*
 * Static helpers for scaling whole-number percentages, placing textures on a fixed 1920x1080
 * canvas and rescaling it to 1280x720, and picking the first connected gamepad. They also test
 * whether a point lies inside a polygon or past a slanted edge. The edge tests
 * `superaTangenteDerecha` and `superaTangenteArriba` compare how far a point is along each axis
 * through `cruzartangente`, which in turn builds on `CalcularPorcentaje`. `InsidePolygon` sums
 * winding angles from `Angle2D`, and `entraEnZona` applies it to a rectangle's corners.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace IxraBex
{
    public static class Calculo
    {

        /// <summary>
        /// Returns `valor` as a percentage of `valormax`, truncated toward zero: (50, 13) gives
        /// 0.26, which becomes 26. A zero `valormax` produces a non-finite float before the cast
        /// instead of throwing.
        /// </summary>
        static public int CalcularPorcentaje(int valormax, int valor)
        {
            float total;
            total = (float)valor / (float)valormax;
            return (int)(total * 100);
        }
        /// <summary>
        /// Inverse of `CalcularPorcentaje`: returns `valor` percent of `valormax`, truncated, so
        /// (200, 26) gives 52.
        /// </summary>
        static public int DevolverPorcentaje(int valormax, int valor)
        {
            float total;
            total = ((float)valor / 100);
            return (int)(total * valormax);
        }
        /// <summary>
        /// Maps `valor` from a range of `valor1` onto a range of `valor2` through a whole-number
        /// percentage, so precision below one percent is lost: (50, 200, 13) gives 26% and then 52.
        /// </summary>
        static public int IgualarPorcentaje(int valor1, int valor2, int valor)
        {
            int porcentaje;
            int devolver;
            porcentaje = CalcularPorcentaje(valor1, valor);
            devolver = DevolverPorcentaje(valor2, porcentaje);
            return devolver;
        }
        /// <summary>
        /// True when `posicionx` is a larger share of `cateto1` than `posiciony` is of `cateto2`.
        /// Both shares are truncated to whole percents, so points within the same percent compare
        /// equal and return false.
        /// </summary>
        static public bool cruzartangente(int cateto1, int cateto2, int posicionx, int posiciony)
        {
            if (CalcularPorcentaje(cateto1, posicionx) > CalcularPorcentaje(cateto2, posiciony))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Top-left corner that centres the texture on a 1920x1080 canvas, using integer division:
        /// a 100x50 texture gives (910, 515).
        /// </summary>
        static public Vector2 centrar(Texture2D dibujo)
        {
            int x, y;
            x = (1920 / 2) - (dibujo.Width / 2);
            y = (1080 / 2) - (dibujo.Height / 2);
            return new Vector2(x, y);
        }
        /// <summary>
        /// Rectangle of the texture's own size whose centre is `posicion`.
        /// </summary>
        static public Rectangle centrar(Texture2D dibujo, Vector2 posicion)
        {
            int x, y;
            x = (int)((posicion.X) - (dibujo.Width / 2));
            y = (int)((posicion.Y) - (dibujo.Height / 2));
            return new Rectangle(x, y, dibujo.Width, dibujo.Height);
        }
        /// <summary>
        /// Scales each axis by 2/3 (1280/1920 and 720/1080): (960, 540) becomes (640, 360).
        /// </summary>
        static public Vector2 reescalar720p(Vector2 posicion)
        {
            return new Vector2((posicion.X * 1280) / 1920, (posicion.Y * 720) / 1080);
        }
        /// <summary>
        /// Also scales the texture size into the rectangle. Every integer division truncates, so
        /// odd sizes lose up to a pixel.
        /// </summary>
        static public Rectangle reescalar720p(Vector2 posicion, Texture2D juana)
        {
            return new Rectangle((int)((posicion.X * 1280) / 1920),
                                 (int)((posicion.Y * 720) / 1080),
                                 (juana.Width * 1280) / 1920,
                                 (juana.Height * 720) / 1080);

        }
        static public Rectangle reescalar720p(Rectangle posicion)
        {
            return new Rectangle((posicion.X * 1280) / 1920,
                                 (posicion.Y * 720) / 1080,
                                 (posicion.Width * 1280) / 1920,
                                 (posicion.Height * 720) / 1080);
        }
        /// <summary>
        /// Polls players One to Four in order and returns a fresh read of the first connected pad.
        /// If none is connected, it returns player One's state.
        /// </summary>
        static public GamePadState state()
        {
            PlayerIndex[] players = new PlayerIndex[]{
                PlayerIndex.One,
                PlayerIndex.Two,
                PlayerIndex.Three,
                PlayerIndex.Four
               };
            for (int i = 0; i < 4; i++)
            {
                GamePadState gpState = GamePad.GetState(players[i]);

                if (gpState.IsConnected)
                {
                    return GamePad.GetState(players[i]);

                }
            }
            return GamePad.GetState(PlayerIndex.One);
        }
        /// <summary>
        /// True only for points inside the vertical span of the edge from `puntoSuperior` to
        /// `puntoInferior`, on the larger-X side of that edge, and no further right than the edge's
        /// rightmost endpoint. A horizontal edge falls back to a plain X comparison. Example: edge
        /// (0,0)-(100,100) with point (60,40) gives cat4/cat3 = 60% &gt; cat1/cat2 = 40%, so true.
        /// Casts to int drop fractions before the percentages are taken.
        /// </summary>
        static public bool superaTangenteDerecha(Vector2 puntoSuperior, Vector2 puntoInferior, Vector2 posicion)
        {
            float cat1, cat2, cat3, cat4;
            if (puntoInferior.Y == puntoSuperior.Y)
            {
                return posicion.X > puntoSuperior.X;
            }

            if (posicion.Y > puntoInferior.Y || posicion.Y < puntoSuperior.Y)
                return false;
            cat1 = posicion.Y - puntoSuperior.Y;
            cat2 = puntoInferior.Y - puntoSuperior.Y;
            // Edge slopes toward larger X as Y grows; the point counts when it is further along in
            // X than in Y.
            if (puntoSuperior.X < puntoInferior.X)
            {
                if (posicion.X > puntoInferior.X)
                {
                    return false;
                }
                else
                {
                    cat3 = puntoInferior.X - puntoSuperior.X;
                    cat4 = posicion.X - puntoSuperior.X;
                    return cruzartangente((int)cat3, (int)cat2, (int)cat4, (int)cat1);
                }

            }
            else
            {
                if (posicion.X > puntoSuperior.X)
                {
                    return false;
                }
                else
                {
                    // Edge slopes toward smaller X; distances are measured leftward from the upper
                    // point, and the result is negated. Here equal percentages count as true,
                    // whereas the other branch treats them as false.
                    cat3 = puntoSuperior.X - puntoInferior.X;
                    cat4 = puntoSuperior.X - posicion.X;
                    return !cruzartangente((int)cat3, (int)cat2, (int)cat4, (int)cat1);
                }
            }
        }

        /// <summary>
        /// Same test with the axes swapped. A vertical edge compares Y directly. Otherwise the
        /// point must lie within the edge's X span, on the larger-Y side of the edge, and no
        /// further than the edge's largest Y. `cat1` and `cat2` are both zero or negative, so their
        /// percentage still comes out non-negative.
        /// </summary>
        static public bool superaTangenteArriba(Vector2 puntoDerecho, Vector2 puntoIzquierdo, Vector2 posicion)
        {
            float cat1, cat2, cat3, cat4;
            if (puntoDerecho.X == puntoIzquierdo.X)
            {
                return posicion.Y > puntoDerecho.Y;
            }

            if (posicion.X < puntoIzquierdo.X || posicion.X > puntoDerecho.X)
                return false;
            cat1 = posicion.X - puntoDerecho.X;
            cat2 = puntoIzquierdo.X - puntoDerecho.X;
            if (puntoDerecho.Y < puntoIzquierdo.Y)
            {
                if (posicion.Y > puntoIzquierdo.Y)
                {
                    return false;
                }
                else
                {
                    cat3 = puntoIzquierdo.Y - puntoDerecho.Y;
                    cat4 = posicion.Y - puntoDerecho.Y;
                    return cruzartangente((int)cat3, (int)cat2, (int)cat4, (int)cat1);
                }

            }
            else
            {
                if (posicion.Y > puntoDerecho.Y)
                {
                    return false;
                }
                else
                {
                    cat3 = puntoDerecho.Y - puntoIzquierdo.Y;
                    cat4 = puntoDerecho.Y - posicion.Y;
                    return !cruzartangente((int)cat3, (int)cat2, (int)cat4, (int)cat1);
                }
            }
        }

        /// <summary>
        /// Only the rectangle's four corners are tested, and the first corner found inside the
        /// polygon returns true.
        /// </summary>
        static public bool entraEnZona(Vector2[] posiciones, Rectangle PNJ)
        {
            if (InsidePolygon(new Vector2(PNJ.X, PNJ.Y), posiciones))
            {
                return true;
            }
            if (InsidePolygon(new Vector2(PNJ.X + PNJ.Width, PNJ.Y), posiciones))
            {
                return true;
            }
            if (InsidePolygon(new Vector2(PNJ.X, PNJ.Y + PNJ.Height), posiciones))
            {
                return true;
            }
            if (InsidePolygon(new Vector2(PNJ.X + PNJ.Width, PNJ.Y + PNJ.Height), posiciones))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Winding-angle test: sums the signed angle each edge subtends as seen from `p`, with the
        /// modulo closing the last vertex back to the first. The total is about ±2π inside and
        /// about 0 outside, so π splits the two cases, and `Abs` makes vertex order irrelevant. An
        /// empty array skips the loop and returns false.
        /// </summary>
        static public bool InsidePolygon(Vector2 p, Vector2[] polygon)
        {
            double angle = 0;

            Vector2 p1 = new Vector2();
            Vector2 p2 = new Vector2();

            for (int i = 0; i < polygon.Length; i++)
            {
                p1.X = polygon[i].X - p.X;
                p1.Y = polygon[i].Y - p.Y;

                p2.X = polygon[(i + 1) % polygon.Length].X - p.X;
                p2.Y = polygon[(i + 1) % polygon.Length].Y - p.Y;

                angle += Angle2D(p1.X, p1.Y, p2.X, p2.Y);
            }

            if (System.Math.Abs(angle) < System.Math.PI)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Difference between the directions of the two vectors, wrapped into [-π, π]. For example,
        /// theta1 = 3π/4 and theta2 = -3π/4 give -3π/2, which wraps to +π/2.
        /// </summary>
        static double Angle2D(double x1, double y1, double x2, double y2)
        {
            double theta1, theta2, dtheta;
            double PI2 = 2.0 * System.Math.PI;
            theta1 = System.Math.Atan2(y1, x1);
            theta2 = System.Math.Atan2(y2, x2);

            dtheta = theta2 - theta1;
            while (dtheta > System.Math.PI)
                dtheta -= PI2;
            while (dtheta < -System.Math.PI)
                dtheta += PI2;

            return dtheta;
        }

    }
}
