/*
 * Builds a scene object from a '|' delimited definition and answers cursor queries about it. The
 * constructor fills the names, either a collision rectangle or a polygon, a footprint rectangle,
 * the element type and the collidable flag with an optional break condition. devuelto returns the
 * Spanish or English name when the cursor touches the area, unless a stickStack of the same name
 * is undrawn. actualizaPosicion re-evaluates the break condition and drags the area after a moving
 * stickStack of the same name.
 */
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Modos
{
    public struct Cosa
    {
        private string condicionruptura;//si se cumple, el objeto deja de ser interactivo
        public string nombre;
        public string nombreEspañol;
        public string nombreIngles;
        public tipoelemento element;
        private Rectangle area;//área de colisión
        private Rectangle areaPosicion;//área que se pisa
        private Vector2[] polygon;
        public bool colisionable;//para dibujarlo en la guarrada o no
        public Vector2[] Polygon { get { return polygon; } }
        public Rectangle AreaPosicion { get { return areaPosicion; } }
        public Rectangle Area { get { return area; } }
        /// <summary>
        /// Fields by index: 0 name, 1 Spanish name, 2 English name, 3 area, 4 footprint or "none",
        /// optional 5 element type, optional 6 collidable flag. For "a|b|c|1,2#3,4#5,6|none" the
        /// area field splits on '#' into three parts, so polygon gets three vertices, area stays
        /// empty, element falls back to algo and colisionable is false.
        /// </summary>
        public Cosa(string crear)
        {
            string[] components = crear.Split('|');
            nombre = components[0];
            nombreIngles = components[2];
            nombreEspañol = components[1];
            string[] areaComp = components[3].Split('#');
            //373,63,968,998,
            if (areaComp.Length == 1)
            {//es un área cuadrangular
                string[] areaElements = components[3].Split(',');
                area = new Rectangle(int.Parse(areaElements[0]), int.Parse(areaElements[1]), int.Parse(areaElements[2]), int.Parse(areaElements[3]));
                polygon = null;
            }
            else
            {
                polygon = new Vector2[areaComp.Length];
                for (int i = 0; i < polygon.Length; i++)
                {//127,172#198,207#238,236#270,255#318,454#488#204#423,137
                    string[] line = areaComp[i].Split(',');
                    polygon[i] = new Vector2(int.Parse(line[0]), int.Parse(line[1]));
                }
                // With a polygon the rectangle stays empty, so enPosicion can never match this
                // object.
                area = new Rectangle();
            }
            if (!components[4].Equals("none", System.StringComparison.OrdinalIgnoreCase))
            {
                string[] areaPos = components[4].Split(',');
                areaPosicion = new Rectangle(int.Parse(areaPos[0]), int.Parse(areaPos[1]), int.Parse(areaPos[2]), int.Parse(areaPos[3]));
            }
            else
                areaPosicion = new Rectangle();
            // Enum.Parse is case-insensitive here and throws on a name that is not a tipoelemento
            // member.
            if (components.Length > 5)
                element = (tipoelemento)System.Enum.Parse(typeof(tipoelemento), components[5], true);
            else
                element = tipoelemento.algo;
            condicionruptura = null;
            if (components.Length > 6)
            {
                // Field 6 holds a flag word, optionally followed by '@' and the break condition;
                // only exactly "si" before the '@' makes the object collidable.
                string[] par = components[6].Split('@');
                if (par.Length > 1)
                    condicionruptura = components[6].Split('@')[1];
                if (par[0].Equals("si"))
                {
                    colisionable = true;
                }
                else
                {
                    colisionable = false;
                }
            }
            else
                colisionable = false;
        }

        public string devuelto(Vector2 cursor, string idioma, stickStack[] dibus)
        {
            if (enPosicion(cursor))
            {
                // An object whose name matches a stickStack, ignoring case, is only named while
                // that stickStack is drawn; with no matching stickStack the name is returned as
                // usual.
                foreach (stickStack st in dibus)
                    if (st.nombre.Equals(nombre, System.StringComparison.CurrentCultureIgnoreCase))
                        if (!st.Dibujado)
                            return "";
                if (idioma.Equals("esp"))
                    return nombreEspañol;
                else
                    return nombreIngles;
            }
            else
                return "";
        }

        public string devuelto(Rectangle cursor, string idioma, stickStack[] dibus)
        {
            if (dibus != null)
                if (cursor.Intersects(area))
                {
                    foreach (stickStack st in dibus)
                        if (st.nombre.Equals(nombre, System.StringComparison.OrdinalIgnoreCase))
                            if (!st.Dibujado)
                                return "";

                    if (idioma.Equals("esp"))
                        return nombreEspañol;
                    else
                        return nombreIngles;
                }
            return "";
        }
        private bool enPosicion(Vector2 cursor)
        {
            // The comparisons are strict, so a cursor lying exactly on an edge of the rectangle
            // counts as outside.
            return cursor.X > area.X && cursor.X < area.X + area.Width && cursor.Y > area.Y && cursor.Y < area.Y + area.Height;
        }

        public void actualizaPosicion(stickStack[]dibus, AlneDor.DataBase data)
        {
            // When a break condition exists, colisionable is recomputed on every call as the
            // negation of Condicion.cumpleTodas for that string.
            if (condicionruptura != null)
                colisionable = !AlneDor.Condicion.cumpleTodas(condicionruptura, data);
            if (dibus != null)
            {
            foreach (stickStack st in dibus)
            {
                if (st.nombre.Equals(nombre, System.StringComparison.CurrentCultureIgnoreCase) && st.estaMoviendose)
                {
                    Rectangle pedir = st.Colisionable;
                    int sobrante = 0;
                    // Example: area.Width 60 and a collision width of 20 give sobrante 20, so
                    // area.X becomes Posicionado.X - 20; a narrower area keeps sobrante 0. area.Y
                    // places the area's bottom edge at Posicionado.Y.
                    if (area.Width > pedir.Width)
                        sobrante = (area.Width - pedir.Width) / 2;
                    area.X = (int)st.Posicionado.X - sobrante;
                    area.Y = (int)st.Posicionado.Y - area.Height;
                }
            }
            }
        }
    }
}
