using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using Microsoft.Xna.Framework.Input;

namespace Modos.logros
{
    /// <summary>
    /// The basic achievements screen (command "lgb"): a plain text list of every achievement in
    /// data.Logros with its name, points and description, coloured by whether it is done, over a
    /// language-specific background. Up and down scroll the list one achievement at a time, and B
    /// runs the back effects.
    /// Data: "infologrosbasicos" (content root, beside LogroManual's "infologros").
    ///   Row 0: [0] Spanish background, [1] English background (both under graficos/fondos/),
    ///          [2] font under fuentes/, [3] effects run by B (e.g. "ama/menuprincipal").
    ///   Row 1: [0] list area "x,y,width,height", [1] colour of done achievements, [2] colour of
    ///          pending ones (Color names such as "gold" or "gray").
    ///   Example: { { "logrosbasicosesp", "logrosbasicosing", "letrasmenu", "ama/menuprincipal" },
    ///              { "100,80,1080,560", "gold", "gray" } }
    /// Textures: graficos/fondos/ + row0[0] or row0[1]. Font: fuentes/ + row0[2].
    /// Names and descriptions come from the Logros asset through DataBase (index 0 Spanish,
    /// index 1 English), and done means LogrosRealizados() is true for it.
    /// </summary>
    public class LogrosBasicos : IModo
    {
        Texture2D fondo;
        SpriteFont fuente;
        GamePadState _previo; KeyboardState _kprevio;

        string vuelta;
        bool permitirTeclado;
        float controlTeclado;
        Rectangle area;
        Color colorHecho, colorPendiente;
        string[] titulos;
        string[] descripciones;
        bool[] hechos;
        int primero;

        public bool terminado
        {
            get { return true; }
        }

        public LogrosBasicos(ContentManager content, string idioma, PlayerIndex mando, DataBase data)
        {
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();

            string[][] info = content.Load<string[][]>("infologrosbasicos");

            // Any language other than "esp" uses the English background and texts.
            bool espanol = idioma.Equals("esp");
            if (espanol) fondo = content.Load<Texture2D>("graficos/fondos/" + info[0][0]); else fondo = content.Load<Texture2D>("graficos/fondos/" + info[0][1]);
            fuente = content.Load<SpriteFont>("fuentes/" + info[0][2]);
            vuelta = info[0][3];

            area = MetodosEstaticos.textToRectangle(info[1][0]);
            colorHecho = MetodosEstaticos.obtenerColorTexto(info[1][1]);
            colorPendiente = MetodosEstaticos.obtenerColorTexto(info[1][2]);

            hechos = data.LogrosRealizados();
            titulos = new string[data.Logros.Length];
            descripciones = new string[data.Logros.Length];
            for (int i = 0; i < data.Logros.Length; i++)
            {
                Logro logro = data.Logros[i];
                // A name or description with no English part falls back to the Spanish one.
                int n = (espanol || logro.nombre.Length < 2) ? 0 : 1;
                int d = (espanol || logro.descripcion.Length < 2) ? 0 : 1;
                titulos[i] = logro.nombre[n] + "  (" + logro.puntos + ")";
                descripciones[i] = MetodosEstaticos.WrapText(fuente, logro.descripcion[d], area.Width);
            }
            primero = 0;
        }

        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            if (!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250f) { permitirTeclado = true; controlTeclado = 0f; }
            }
            bool[] botones = MetodosEstaticos.botons(mando, _previo, _kprevio, data);
            bool[] dir = MetodosEstaticos.dir(mando, _previo, _kprevio, data, permitirTeclado);
            _previo = GamePad.GetState(mando);
            _kprevio = Keyboard.GetState();

            // Up shows the previous achievement at the top of the list and down the next one; the
            // top one never goes past the last achievement.
            if (dir[0])
            {
                if (primero > 0) primero--;
                permitirTeclado = false;
            }
            else if (dir[1])
            {
                if (primero < titulos.Length - 1) primero++;
                permitirTeclado = false;
            }
            if (botones[3])
            {
                return MetodosEstaticos.ejecutaTodo(vuelta, data);
            }
            return "none";
        }

        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(fondo, new Vector2(0, 0), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            float y = area.Y;
            for (int i = primero; i < titulos.Length; i++)
            {
                // Each entry is the title line, the wrapped description under it and a blank
                // line; drawing stops at the first entry that does not fit in the area.
                float alto = fuente.MeasureString(titulos[i]).Y + fuente.MeasureString(descripciones[i]).Y + fuente.LineSpacing;
                if (y + alto > area.Bottom && i > primero) break;
                Color color = hechos[i] ? colorHecho : colorPendiente;
                pantalla.DrawString(fuente, titulos[i], new Vector2(area.X, y), color, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                y += fuente.MeasureString(titulos[i]).Y;
                pantalla.DrawString(fuente, descripciones[i], new Vector2(area.X, y), color, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                y += fuente.MeasureString(descripciones[i]).Y + fuente.LineSpacing;
            }
        }
    }
}
