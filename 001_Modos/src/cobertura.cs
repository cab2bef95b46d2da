using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Modos
{
    /// <summary>
    /// Cover zone made of four corners, then a texture name, all separated by '|'.
    /// </summary>
    public class cobertura
    {
        Vector2[] vectores = new Vector2[4];
        Texture2D dibujo;
        Texture2D impacto;
        public cobertura(string cover, ContentManager content)
        {
            string[] datos = cover.Split('|');
            string[] tmp;
            for (int i = 0; i < vectores.Length; i++)
            {
                // Each corner is "x,y" and is parsed with the current culture.
                tmp = datos[i].Split(',');
                vectores[i]=new Vector2(float.Parse(tmp[0]),float.Parse(tmp[1]));
            }
            dibujo = content.Load<Texture2D>("graficos/batalla/" + datos[4]);
            impacto = content.Load<Texture2D>("graficos/batalla/" + datos[4]+"impacto");
        }
        /// <summary>
        /// ¿el rectangulo puede ser cubierto completamente por esta cobertura?
        /// (se trata de revisar que los vectores esten dentro de la cobertura)
        /// </summary>
        /// <param name="rectangulo">objetivo de la operación</param>
        public bool cubierto(Rectangle rectangulo)
        {
            // Each corner is pushed 25 pixels outward, assuming the order top-left, top-right,
            // bottom-left, bottom-right, so full cover is judged on a larger area.
            Vector2[] secundario = new Vector2[4];
            secundario[0] = new Vector2(vectores[0].X - 25, vectores[0].Y - 25);
            secundario[1] = new Vector2(vectores[1].X + 25, vectores[1].Y - 25);
            secundario[2] = new Vector2(vectores[2].X - 25, vectores[2].Y + 25);
            secundario[3] = new Vector2(vectores[3].X + 25, vectores[3].Y + 25);
            return Calculo.entraEnZona(secundario,rectangulo);
        }
        /// <summary>
        /// ¿Ha entrado el rectángulo a esta zona de cobertura?
        /// </summary>
        public bool chocado(Rectangle rectangulo)
        {
            return Calculo.entraEnZona(vectores, rectangulo);
        }
        public void draw(SpriteBatch Pantalla)
        {
        }
    }
}
