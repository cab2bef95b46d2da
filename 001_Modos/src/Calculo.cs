/*
 * Static helpers used by the game modes. They convert values to and from whole percentages, center
 * and rescale sprites from 1920x1080 coordinates to 1280x720, and pick a gamepad state. They also
 * test where points and rectangles lie against sloped edges, polygons and circles. Percentages are
 * the shared building block: IgualarPorcentaje chains the two conversions, and cruzartangente
 * compares two percentages. Several of the edge tests rely on these. All percent math truncates
 * toward zero, so results are whole percents.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Modos
{
    public static class Calculo
    {
        /// <summary>
        /// Calcula que porcentaje un valor representa dentro de otro.
        /// </summary>
        /// <param name="valormax">El valor máximo.</param>
        /// <param name="valor">El valor que va a ser usado.</param>
        /// <returns>El porcentaje de valor/valormax por cien.</returns>
        public static int CalcularPorcentaje(int valormax, int valor)
        {
            // The ratio is computed in float, then multiplied by 100 and truncated. (200, 50)
            // gives 0.25, then 25. (3, 2) gives 66.67, which truncates to 66.
            float tasa = (float)valor / (float)valormax;
            return (int)(tasa * 100);
        }

        /// <summary>
        /// Calcula un numero dependiendo del porcentaje que se quiere obtener.
        /// </summary>
        /// <param name="valormax">El valor máximo.</param>
        /// <param name="valor">El porcentaje.</param>
        /// <returns>El número que representa el porcentaje del máximo especifiado.</returns>
        public static int DevolverPorcentaje(int valormax, int valor)
        {
            // Inverse of CalcularPorcentaje. (200, 25) gives 0.25 × 200 = 50, and any fraction is
            // truncated.
            float tasa = (float)valor / 100.0f;
            return (int)(tasa * valormax);
        }

        /// <summary>
        /// Maps valor from a scale of valor1 onto a scale of valor2 through an integer percent, so
        /// precision is cut to whole percents. (100, 1920, 50) gives 50% and then 960. (3, 100, 1)
        /// gives 33.
        /// </summary>
        public static int IgualarPorcentaje(int valor1, int valor2, int valor)
        {
            int porcentaje = CalcularPorcentaje(valor1, valor);
            int resultado = DevolverPorcentaje(valor2, porcentaje);
            return resultado;
        }

        /// <summary>
        /// Returns true when posicionx is a larger truncated percent of cateto1 than posiciony is
        /// of cateto2, and ties return false. (100, 50, 60, 20) compares 60 with 40, so it returns
        /// true.
        /// </summary>
        public static bool cruzartangente(int cateto1, int cateto2, int posicionx, int posiciony)
        {
            int valorx = Calculo.CalcularPorcentaje(cateto1, posicionx);
            int valory = Calculo.CalcularPorcentaje(cateto2, posiciony);
            if (valorx > valory)
            {
                return true;
            }
            else return false;
        }

        public static Vector2 centrarFullHD(Texture2D dibujo)
        {
            // The screen center is (960, 540). Width/2 uses integer division, so a width of 101
            // gives 50 and x = 910.
            int x = 960 - dibujo.Width / 2;
            int y = 540 - dibujo.Height / 2;
            return (new Vector2(x, y));
        }

        public static Vector2 centrarHD(Texture2D dibujo)
        {
            // Same centering, but around (640, 360), the center of a 1280x720 screen.
            int x = 640 - dibujo.Width / 2;
            int y = 360 - dibujo.Height / 2;
            return (new Vector2(x, y));
        }

        public static Rectangle centrar(Texture2D dibujo, Vector2 posicion)
        {
            // Gives a rectangle of the texture's own size whose center is posicion. The half sizes
            // are integer-divided before they are subtracted from the float position.
            int x = (int)(posicion.X - dibujo.Width / 2);
            int y = (int)(posicion.Y - dibujo.Height / 2);
            return new Rectangle(x, y, dibujo.Width, dibujo.Height);
        }

        public static Vector2 reescalar720p(Vector2 posicion)
        {
            // Both axes scale by 2/3, because 1280/1920 and 720/1080 are equal. (300, 150) becomes
            // (200, 100).
            return new Vector2(posicion.X * 1280 / 1920, posicion.Y * 720 / 1080);
        }

        public static Rectangle reescalar720p(Vector2 posicion, Texture2D juana)
        {
            // Position math runs in float and is then truncated, while size math is integer. A
            // width of 100 gives 128000 / 1920 = 66.
            return new Rectangle((int)(posicion.X * 1280 / 1920), (int)(posicion.Y * 720 / 1080), juana.Width * 1280 / 1920, juana.Height * 720 / 1080);
        }

        public static Rectangle reescalar720p(Rectangle posicion)
        {
            // Every value is multiplied before it is divided. Dividing 1280 by 1920 first would
            // give 0 in integer math and zero out the rectangle.
            return new Rectangle(posicion.X*1280/1920,posicion.Y*720/1080,posicion.Width*1280/1920,posicion.Height*720/1080);
        }
        public static GamePadState state()
        {

            // Controllers are polled from One to Four, and the first connected one wins. If none
            // is connected, One's state is still returned, so callers must check IsConnected
            // themselves.
            foreach (PlayerIndex mando in new PlayerIndex[] { PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four })
            {
                if (GamePad.GetState(mando).IsConnected)
                {
                    GamePadState result = GamePad.GetState(mando);
                    return result;
                }
            }
            return GamePad.GetState(PlayerIndex.One);

        }

        /// <summary>
        /// Tests the point against the edge from puntoSuperior down to puntoInferior, and true
        /// means the point lies left of or on that edge. A horizontal edge just compares X. With
        /// sup (0,0), inf (100,100) and pos (20,50), the horizontal share from inf is 80/100 = 80%
        /// and the vertical share is 50%, so the result is true. The edge there is at x = 50. With
        /// pos (80,50), the result is 20% against 50%, which is false.
        /// </summary>
        public static bool superaTangenteDerecha(Vector2 puntoSuperior, Vector2 puntoInferior, Vector2 posicion)
        {
            if (puntoInferior.Y == puntoSuperior.Y) return posicion.X > puntoSuperior.X;
            float cateto2 = puntoInferior.Y - posicion.Y;
            float cateto1 = puntoInferior.Y - puntoSuperior.Y;
            if (puntoSuperior.X < puntoInferior.X)
            {

                // For an edge that leans right going down, a point right of the lower end, or left
                // of the upper end (checked next), is rejected before the percent test.
                if (posicion.X > puntoInferior.X) return false;
                float cateto1b = puntoInferior.X - puntoSuperior.X;
                float cateto2b = puntoInferior.X - posicion.X;
                if (cateto2b > cateto1b) return false;
                return cruzartangente((int)cateto1b, (int)cateto1, (int)cateto2b, (int)cateto2);

            }
            else
            {

                if (posicion.X > puntoSuperior.X) return false;
                float cateto1b = puntoSuperior.X - puntoInferior.X;
                float cateto2b = posicion.X - puntoInferior.X;
                // For an edge that leans left going down, the comparison is negated. With sup
                // (100,0), inf (0,100) and pos (40,80), it compares 40% with 20%, and
                // cruzartangente gives true, so the method returns false. Here the point lies
                // right of the edge, which is at x = 20.
                return !cruzartangente((int)cateto1b, (int)cateto1, (int)cateto2b, (int)cateto2);

            }
        }

        /// <summary>
        /// True when the point lies below the edge (larger Y) within its X span. A vertical edge
        /// just compares Y. cateto1a and cateto2a are both measured from puntoDerecho, so when it
        /// is the rightmost point both are negative and their ratio is still a positive fraction.
        /// </summary>
        public static bool superaTangenteArriba(Vector2 puntoDerecho, Vector2 puntoIzquierdo, Vector2 posicion)
        {
            if (puntoDerecho.X == puntoIzquierdo.X) return posicion.Y > puntoDerecho.Y;
            if (posicion.X < puntoIzquierdo.X || posicion.X > puntoDerecho.X) return false;
            float cateto2a = posicion.X - puntoDerecho.X;
            float cateto1a = puntoIzquierdo.X - puntoDerecho.X;
            if (puntoDerecho.Y < puntoIzquierdo.Y)
            {

                if (posicion.Y > puntoIzquierdo.Y) return false;
                float cateto1b = puntoIzquierdo.Y - puntoDerecho.Y;
                float cateto2b = posicion.Y - puntoDerecho.Y;
                // With der (100,0), izq (0,100) and pos (80,50), the horizontal share is -20/-100
                // = 20% and the vertical share is 50%. That gives true, because the edge is at y =
                // 20 there.
                return cruzartangente((int)cateto1b, (int)cateto1a, (int)cateto2b, (int)cateto2a);

            }
            else
            {
                if (posicion.Y > puntoDerecho.Y) return false;
                float cateto1b = puntoDerecho.Y - puntoIzquierdo.Y;
                float cateto2b = puntoDerecho.Y - posicion.Y;
                // With der (100,100), izq (0,0) and pos (80,90), the vertical share is 10/100 =
                // 10% and the horizontal share is 20%. cruzartangente gives false, and the
                // negation returns true.
                return !cruzartangente((int)cateto1b, (int)cateto1a, (int)cateto2b, (int)cateto2a);

            }
        }

        /// <summary>
        /// Only the four corners of the rectangle are tested, so a polygon that overlaps the
        /// rectangle without holding a corner gives false.
        /// </summary>
        public static bool entraEnZona(Vector2[] posiciones, Rectangle PNJ)
        {
            if (InsidePolygon(new Vector2(PNJ.X, PNJ.Y), posiciones)) return true;
            if (InsidePolygon(new Vector2(PNJ.X + PNJ.Width, PNJ.Y), posiciones)) return true;
            if (InsidePolygon(new Vector2(PNJ.X, PNJ.Y + PNJ.Height), posiciones)) return true;
            if (InsidePolygon(new Vector2(PNJ.X + PNJ.Width, PNJ.Y + PNJ.Height), posiciones)) return true;
            return false;
        }

        /// <summary>
        /// Winding-angle test: it adds up the signed angle each edge subtends at p, and the modulo
        /// closes the last vertex back to the first. The total is about ±2π inside and about 0
        /// outside, and π splits the two. Abs makes the vertex order irrelevant, and an empty
        /// polygon gives 0, so false.
        /// </summary>
        public static bool InsidePolygon(Vector2 p, Vector2[] polygon)
        {
            double angle = 0;
            Vector2 p1 = new Vector2();
            Vector2 p2 = new Vector2();
            for (int i = 0; i < polygon.Length; ++i)
            {
                p1.X = polygon[i].X - p.X;
                p1.Y = polygon[i].Y - p.Y;
                p2.X = polygon[(i + 1) % polygon.Length].X - p.X;
                p2.Y = polygon[(i + 1) % polygon.Length].Y - p.Y;
                angle += Angle2D(p1.X, p1.Y, p2.X, p2.Y);
            }

            if (Math.Abs(angle) < Math.PI)
                return false;
            else
                return true;
        }

        static double Angle2D(double x1, double y1, double x2, double y2)
        {
            double dtheta, theta1, theta2;

            // 8·atan(1) equals 2π.
            double TWOPI = 8.0 * Math.Atan(1.0);
            theta1 = Math.Atan2(y1, x1);
            theta2 = Math.Atan2(y2, x2);
            // The raw difference is wrapped into [-π, π] so that each step takes the short turn.
            // 170° to -170° gives -340°, which becomes +20°.
            dtheta = theta2 - theta1;
            while (dtheta > Math.PI)
                dtheta -= TWOPI;
            while (dtheta < -Math.PI)
                dtheta += TWOPI;

            return (dtheta);
        }

        public static int AccurateDistance(Vector2 p1, Vector2 p2)
        {
            // Euclidean distance truncated to an int. (0,0) to (3,4) gives 5, and (0,0) to (1,1)
            // gives 1.414, which becomes 1.
            return (int)Math.Sqrt(((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y)));
        }

        static public bool colisionCirculo(Vector2 centroCirculo, int radio, Rectangle rectangulo)
        {
            // Only the rectangle's corners are measured, and truncation counts: with radius 5, a
            // corner at 5.9 becomes 5, which is not < 5.
            Vector2[] posiciones = positions(rectangulo);
            bool resultado = false;
            for (int i = 0; i < posiciones.Length; i++)   
                if (AccurateDistance(centroCirculo, posiciones[i]) < radio) resultado = true;
        return resultado;
        }
        
        static public bool colisionCirculo(Vector2 centroCirculo, int radio, Vector2 otroCirculo, int otroRadio)
        {
            // Two circles that only touch give false, because the truncated distance must be
            // strictly less than the sum of the radii.
            return (AccurateDistance(centroCirculo, otroCirculo) < radio + otroRadio);
        }

        public static Vector2[] positions(Rectangle rect)
        {
            // Corner order is top-left, bottom-left, top-right, bottom-right. Bottom and Right
            // equal Y + Height and X + Width.
            Vector2[] posiciones = new Vector2[4];
            posiciones[0] = new Vector2(rect.X, rect.Y);
            posiciones[1] = new Vector2(rect.X, rect.Bottom);
            posiciones[2] = new Vector2(rect.Right, rect.Top);
            posiciones[3] = new Vector2(rect.Right, rect.Bottom);
           
            return posiciones;
        }


        /// <summary>
        /// pos must hold four points: [0] top-left, [1] top-right, [2] bottom-left, [3]
        /// bottom-right. The rectangle's top edge is checked against pos[0].Y, its bottom against
        /// pos[2].Y, and its top corners against the right and left sides. Every check runs, and
        /// each one can only clear the result.
        /// </summary>
        public static bool dentroDeTangentes(Vector2[] pos, Rectangle pnj)
        {
            bool resultado = true;
            if (pnj.Top < pos[0].Y) resultado = false;
            if (TangentederechaRapida(pos[1], pos[3], new Vector2(pnj.Right, pnj.Top))) resultado = false;
            if (pnj.Bottom > pos[2].Y) resultado = false;
            if (TangenteIzquierdaRapida(pos[0], pos[2], new Vector2(pnj.Left, pnj.Top))) resultado = false;
            return resultado;
        }

        public static bool TangentederechaRapida(Vector2 arriba, Vector2 abajo, Vector2 posicion)
        {
            float altura = abajo.Y - arriba.Y;
            // porcentaje1 is how far down the edge the point sits. porcentaje2 is how far right of
            // arriba it sits, as a share of the horizontal run, and it stays 0 for points not
            // right of arriba.
            int porcentaje1 = Calculo.CalcularPorcentaje((int)altura, (int)(posicion.Y - arriba.Y));
            int porcentaje2 = 0;
            float longitud = abajo.X-arriba.X;
            if(posicion.X>arriba.X)porcentaje2 = Calculo.CalcularPorcentaje((int)longitud, (int)(posicion.X-arriba.X));
            if (posicion.X > abajo.X) return true;
            // With arriba (100,0), abajo (200,100) and pos (160,50), the result is 60 > 50, so
            // true, because the edge is at x = 150. With pos (140,50), 40 gives false. Any point
            // right of abajo is true.
            return (porcentaje2 > porcentaje1);
        }

        public static bool TangenteIzquierdaRapida(Vector2 arriba, Vector2 abajo, Vector2 posicion)
        {
            float altura = abajo.Y - arriba.Y;
            int porcentaje1 = Calculo.CalcularPorcentaje((int)altura, (int)(posicion.Y - arriba.Y));
            int porcentaje2 = 0;
            float longitud = abajo.X - arriba.X;
            // Mirror of the right-side test. With arriba (100,0), abajo (0,100) and pos (40,50),
            // the horizontal share is -60/-100 = 60% against 50%, so true, because the edge is at
            // x = 50. Any point left of abajo returns true first.
            if (posicion.X < arriba.X) porcentaje2 = Calculo.CalcularPorcentaje((int)longitud, (int)(posicion.X - arriba.X));
            if (posicion.X < abajo.X) return true;
            return (porcentaje2 > porcentaje1);
        }
    }
}
