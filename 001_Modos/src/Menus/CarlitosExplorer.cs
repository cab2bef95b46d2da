/*
 * Simulates a web browser inside a menu. The "registroWeb" data lists pages, each with a
 * condition, a name and a background colour, and each page's paragraphs come from their own data
 * asset. Pages and paragraphs whose conditions Condicion.cumpleTodas rejects against the DataBase
 * are left out. update scrolls the current page with the left stick and opens a navigator list to
 * switch pages. When a paragraph with a link sits under the scroll point, confirming runs its
 * effects and shows a short download banner. dibujar stacks the paragraphs by scroll offset and
 * draws the sliding navigator and the banner from the same fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using AlneDor;


namespace Modos.Menus
{
    class CarlitosExplorer:IElementoMenu
    {
        #region declaraciones
        /// <summary>
        /// Current y of the navigator slide-in: reset to 100 when opened and raised 18 per frame;
        /// each navigator element is drawn at the smaller of this and its own target y.
        /// </summary>
        float altura=100f;
        /// <summary>
        /// Registry rows: field 0 is the condition text, field 1 the page name (also its asset name
        /// and the shown address), field 2 the background colour text.
        /// </summary>
        private string[][] DatosPaginas;
        /// <summary>
        /// ordenPaginas[a] holds the paragraph rows of page a, with the same index as DatosPaginas.
        /// </summary>
        private string[][][] ordenPaginas;
        private Texture2D pixelblanco;
        private Texture2D mascara;
        //navegacion
        private Vector2 navigator = new Vector2(133, 136);
        private Vector2 blancos = new Vector2(380, 150);
        private Vector2 lineas = new Vector2(400, 164);
        private Texture2D navegador;
        private Texture2D espacioEnblanco;

        //cosas web
        private AlmacenImagenes imagenes;
        private AlmacenImagenes Mascaras;
        private AlmacenFuentes fuentesWeb;
        //completamente necesarios
        private List<string> paginasActivas = new List<string>();
        private List<string[][]> dataPaginasActivas = new List<string[][]>();
        /// <summary>
        /// Scroll offset in pixels into the page, moved in steps of 10; it is also the page offset
        /// tested for a linked paragraph.
        /// </summary>
        private int carro = 0;
        private int posicionPagina = 0;
        /// <summary>
        /// Sum of the current page's paragraph heights, which bounds scrolling.
        /// </summary>
        private int tamañoPagina = 0;
        //cosas necesarias
        private int control = 0;
        /// <summary>
        /// Follows carro while the view scrolls, but keeps growing up to tamañoPagina after carro
        /// has stopped.
        /// </summary>
        private int carroAuxiliar = 0;
        PlayerIndex mando;
        private GamePadState previo;
        string Idioma;
        string Fecha;
        string Hora;
        SpriteFont fechafont;
        SpriteFont fuentebasica;
        List<ParrafoWeb> parrafos = new List<ParrafoWeb>();
        bool navegacion=false;
        Color fondoColor = Color.White;
        /// <summary>
        /// Cleared after each navigator move and set again once controlTeclado accumulates 250 ms;
        /// it is passed to MetodosEstaticos.dir.
        /// </summary>
        bool permitirTeclado = false;
        bool mostrarOpcion;
        float controlTeclado = 0;
        /// <summary>
        /// 0 means no banner; a link press sets it to 1, then update adds elapsed milliseconds
        /// until it passes 3000 and resets it. Puntos cycles from 0 to 800 ms to drive the dot
        /// count.
        /// </summary>
        float tiempoDescarga = 0f;
        float Puntos = 0f;
        #endregion


        /*
         * 
         * INICIO:  Espacio reservado para funciones de la clase.
         * 
         */
        
        public CarlitosExplorer(ContentManager content, PlayerIndex Mando,string idioma,DataBase data)
        {
            // The order matters: the active pages and the image and font stores must exist before
            // obtenerPagina, which reads paginasActivas[posicionPagina] and builds paragraphs from
            // those stores, so at least one page must be active.
            fechafont = content.Load<SpriteFont>("fuentes/escritoriofecha");
            Fecha = MetodosEstaticos.fecha(data,idioma);
            Hora = MetodosEstaticos.hora(data);
            pixelblanco = content.Load<Texture2D>("graficos/fx/pixelblanco");
            DatosPaginas = content.Load<string[][]>("datos/menu/registroWeb");
            ordenPaginas = new string[DatosPaginas.Length][][];
            for (int a = 0; a < DatosPaginas.Length; a++)
            {
                // One paragraph asset per registry row, named after its page.
                ordenPaginas[a] = content.Load<string[][]>("datos/paginasWeb/" + DatosPaginas[a][1]);
            }
            obtenerPaginasActivas(data);
            imagenes = new AlmacenImagenes(content, "imagenesWeb");
            Mascaras = new AlmacenImagenes(content, "mascarasWeb");
            fuentesWeb = new AlmacenFuentes(content, "fuentesWeb");
            fuentebasica = fuentesWeb.obtenerFuente("basica");
            mando = Mando;
            previo = GamePad.GetState(mando);
            Idioma = idioma;
            obtenerPagina(data);
            navegador = content.Load<Texture2D>("graficos/fx/navegador");
            espacioEnblanco = content.Load<Texture2D>("graficos/fx/barrablanca");
        }

        private void asignarParrafos(DataBase data)
        {
            parrafos = new List<ParrafoWeb>();
            // The page is found by name in the full registry, not the active list; a name that is
            // not found maps to row 0.
            string[][] s = ordenPaginas[obtenerNumeroPaginaLista(paginasActivas[posicionPagina])];
                for (int c= 0; c < s.Length; c++)
                {
                    // Rows with more than five fields carry a condition in field 5 and are kept
                    // only when it holds; shorter rows are always kept.
                    if (s[c].Length > 5)
                    {
                        if (Condicion.cumpleTodas(s[c][5], data)) parrafos.Add(new ParrafoWeb(s[c], imagenes, fuentesWeb, Idioma));
                    }
                    else
                    {
                        parrafos.Add(new ParrafoWeb(s[c], imagenes, fuentesWeb, Idioma));
                    }
                }
        }

        /// <summary>
        /// Loads the page at posicionPagina: scroll and banner reset, background from field 2 of
        /// its registry row, mask looked up by page name (dibujar skips a null one), paragraphs
        /// rebuilt, then heights summed; heights 120, 300 and 80 give tamañoPagina 500.
        /// </summary>
        private void obtenerPagina(DataBase data)
        {
            carro = 0;
            tiempoDescarga = 0f;
            Puntos = 0f;
            carroAuxiliar = 0;
            fondoColor = MetodosEstaticos.obtenerColorTexto(obtenerDatosPaginaLista(paginasActivas[posicionPagina])[2]);
            mascara = Mascaras.obtenerTextura(paginasActivas[posicionPagina]);
            asignarParrafos(data);
            tamañoPagina = 0;
            foreach (ParrafoWeb p in parrafos)
            {
                tamañoPagina += p.Tamaño;
            }
        }

        private void obtenerPaginasActivas(DataBase data)
        {
            // paginasActivas is rebuilt from scratch, so repeated calls keep registry order
            // without duplicates.
            paginasActivas = new List<string>();
            for (int a = 0; a < DatosPaginas.Length; a++) if(Condicion.cumpleTodas(Condicion.listacondiciones(DatosPaginas[a][0]),data))
                    {
                        paginasActivas.Add(DatosPaginas[a][1]);
                        dataPaginasActivas.Add(ordenPaginas[a]);
                    }
        }

        public void inicializar(DataBase data, string[] cord)
        {
            posicionPagina = 0;
            carro = 0;
            carroAuxiliar = 0;
            tiempoDescarga = 0f;
            Puntos = 0f;
            carroAuxiliar = 0;
            obtenerPaginasActivas(data);
            // cord[4], when non-empty, names the page to open; otherwise posicionPagina stays at
            // the first active page.
            if (cord[4]!=null&&cord[4]!="")
            {
                asignarPagina(cord[4]);
            }
            obtenerPagina(data);
            asignarParrafos(data);
            // Taken last, so the next update compares against the pad state at entry.
            previo = GamePad.GetState(mando);
        }
        public string update(GameTime time,DataBase data, string[] cord)
        {
            // Only runs while the banner is active; Puntos wraps past 800 ms to restart the dots.
            if (tiempoDescarga > 0)
            {
                tiempoDescarga += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (tiempoDescarga > 3000)
                {
                    tiempoDescarga = 0;
                    Puntos = 0;
                }
                Puntos += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (Puntos > 800)
                    Puntos = 0;
            }
            if (!permitirTeclado)
            {
                controlTeclado += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (controlTeclado > 250)
                {
                    permitirTeclado = true;
                    controlTeclado = 0;
                }
            }
            // previo is passed before being refreshed, so both helpers see the previous frame's
            // state.
            bool[] direccion = MetodosEstaticos.dir(mando, previo,permitirTeclado);
            bool[] botones = MetodosEstaticos.botons(mando,previo);
            previo = GamePad.GetState(mando);
            // The stick's Y is read raw with no previous-state test, so scrolling repeats every
            // frame while the stick is held.
            bool bajadora = GamePad.GetState(mando).ThumbSticks.Left.Y < 0;
            bool subidora = GamePad.GetState(mando).ThumbSticks.Left.Y > 0;
            if (!navegacion)
            {
                // botones[3] leaves the browser; botones[2] opens the navigator and restarts its
                // slide from 100.
                if (botones[3])
                    return "back";
                if (botones[2])
                {
                    altura = 100f;
                    navegacion = true;
                }
                if (subidora)
                {
                    // Scrolling up needs carro of at least 10, so carro never goes below 0;
                    // carroAuxiliar snaps back to carro.
                    if (carro > 9)
                    {
                        carro -= 10;
                        carroAuxiliar = carro;
                    }
                }
                else if (bajadora)
                {
                    // Scrolling down stops once carro reaches tamañoPagina - 259; with
                    // tamañoPagina 1000, carro goes from 740 to 750 and stops, while carroAuxiliar
                    // keeps stepping up to 1000.
                    if (carro < tamañoPagina - 259)
                    {
                        carro += 10;
                        carroAuxiliar += 10;
                    }
                    else if (carroAuxiliar < tamañoPagina)
                        carroAuxiliar += 10;
                }
                // Checked every frame so dibujar can show the link marker; botones[0] on a linked
                // paragraph returns the effect result straight to the caller.
                mostrarOpcion = posibilidadEfectoCarro();
                if (mostrarOpcion)
                    if (botones[0])
                        return ejecutarEfectosCarro(data);
            }
            else
            {
                mostrarOpcion = false;
                // From 100 at 18 per frame, altura passes 720 after 35 frames (730) and stays
                // there.
                if (altura < 720) altura += 18f;
                if (botones[3])
                    navegacion = false;
                // direccion[0] moves up the list and direccion[1] down, bounded by the list ends;
                // each move clears permitirTeclado.
                if (direccion[0])
                    if (posicionPagina > 0)
                    {
                        posicionPagina--;
                        permitirTeclado = false;
                    }
                if (direccion[1])
                    if (posicionPagina < paginasActivas.Count - 1)
                    {
                        posicionPagina++;
                        permitirTeclado = false;
                    }
                // Confirming closes the navigator and loads the highlighted page; botones[3] only
                // closes it.
                if (botones[0])
                {
                    navegacion = false;
                    obtenerPagina(data);
                }
            }
            return "none";
        }
        public void dibujar(SpriteBatch Pantalla)
        {
            // A white pixel stretched over the screen and tinted with the page colour at depth 0,
            // with the mask above it at 0.4.
            Pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 720), null, fondoColor, 0, Vector2.Zero, SpriteEffects.None, 0f);
            if(mascara!=null)Pantalla.Draw(mascara, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.4f);
            // Each paragraph starts where the previous one ended, beginning at 350 minus carro:
            // heights 120 and 300 with carro 50 place them at 300 and 420. The page offset equal
            // to carro therefore sits at y 350, the point posibilidadEfectoCarro tests.
            int bloqueTamaño = 350;
            foreach (ParrafoWeb par in parrafos)
            {
                par.DibujarParrafo(Pantalla, bloqueTamaño - carro);
                bloqueTamaño += par.Tamaño;
            }
            Pantalla.DrawString(fechafont, Fecha, new Vector2(618, 73), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1);
            Pantalla.DrawString(fechafont, Hora, new Vector2(990,73), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1);
            if (navegacion)
            {
                float Y = altura;
                // Each element slides down with altura until it reaches its own target, then stays
                // there.
                if (Y > navigator.Y) Y = navigator.Y;
                Vector2 pos = new Vector2(navigator.X, Y);
                Pantalla.Draw(navegador, pos, null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.75f);
                string[] paginas = paginasActivas.ToArray<string>();
                for(int a=0;a<paginas.Length;a++)
                {
                    Color colorPag = Color.White;
                    if (a == posicionPagina)
                        colorPag = Color.SkyBlue;
                    float Y2 = altura, Y3 = altura;
                    // Row a stops at blancos.Y plus a bar heights; with 40-pixel bars, row 2 stops
                    // at 230.
                    if (Y2 > blancos.Y + espacioEnblanco.Height * a) Y2 = blancos.Y + espacioEnblanco.Height * a;
                    if (Y3 > lineas.Y + espacioEnblanco.Height * a) Y3= lineas.Y + espacioEnblanco.Height * a;
                    Vector2 pos2 = new Vector2(blancos.X, Y2);
                    Pantalla.Draw(espacioEnblanco, pos2, null, colorPag, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.76f);
                    Pantalla.DrawString(fuentebasica, "http://" + paginas[a] + ".com", new Vector2(lineas.X, Y3), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.78f);
                }
            }
            if (mostrarOpcion)
                Pantalla.Draw(pixelblanco, new Rectangle(900, 300, 150, 150), null, Color.Blue, 0, Vector2.Zero, SpriteEffects.None, 1);
            if (tiempoDescarga > 0)
            {
                Vector2 posicionTituloDescarga = new Vector2(150, 625);
                string textoTitulo = "Http://_ request procesing. Downloading";
                Pantalla.Draw(pixelblanco, new Rectangle(135, 610, 560, 36), null, new Color(0f,.66f,1f,.5f), 0, Vector2.Zero, SpriteEffects.None, .9f);
                Pantalla.DrawString(fuentebasica, textoTitulo, posicionTituloDescarga, Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.91f);
                // One dot per started 200 ms of Puntos: 450 ms gives 3 dots, and at most 4 are
                // drawn before Puntos wraps.
                for(int a=0;a<Puntos/200;a++)
                Pantalla.DrawString(fuentebasica, ".", new Vector2(posicionTituloDescarga.X +fuentebasica.MeasureString(textoTitulo).X+fuentebasica.MeasureString(".").X*a, posicionTituloDescarga.Y), Color.Black, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.91f);
            }
        }

        /// <summary>
        /// Walks the paragraphs with their running page offset and returns true when carro lies
        /// within a paragraph's span [start, start + height] and that paragraph has a link. The
        /// ends are inclusive, so at a boundary either neighbour can match; with heights 100 and
        /// 200 and carro 150, the second paragraph is tested.
        /// </summary>
        private bool posibilidadEfectoCarro()
        {
            int tamañoQuieto = 0;
            foreach (ParrafoWeb par in parrafos)
            {
                if (carro >= tamañoQuieto && carro <= tamañoQuieto + par.Tamaño)
                    if (par.enlace != null)
                        return true;
                tamañoQuieto += par.Tamaño;
            }
            return false;
        }

        /// <summary>
        /// Uses the same search as posibilidadEfectoCarro, so it finds the same paragraph when
        /// called after it. tiempoDescarga going from 0 to 1 starts the banner; null is returned
        /// when no linked paragraph matches.
        /// </summary>
        private string ejecutarEfectosCarro(DataBase data)
        {
            int tamañoQuieto = 0;
            ParrafoWeb[] pars = parrafos.ToArray<ParrafoWeb>();
            for (int a = 0; a < pars.Length; a++)
            {
                if (carro >= tamañoQuieto && carro <= tamañoQuieto + pars[a].Tamaño)
                    if (pars[a].enlace != null)
                    {
                        tiempoDescarga++;
                        return MetodosEstaticos.ejecutaTodo(Efecto.realizarEfectos(pars[a].enlace,data));
                    }
                tamañoQuieto += pars[a].Tamaño;
            }
            return null;
        }


        /*
         * 
         * FIN:  Espacio reservado para funciones de la clase.
         * 
         */

        /*
         * 
         * INICIO:  Espacio reservado para funciones auxiliares de la pagina.
         * 
         */

        private string[] obtenerDatosPaginaLista(string pagina)
        {
            // Returns the registry row whose name matches, or null when none does.
            for (int a = 0; a < DatosPaginas.Length; a++)
                if (DatosPaginas[a][1].Equals(pagina))
                    return DatosPaginas[a];
            return null;
        }

        private int obtenerNumeroPaginaLista(string pagina)
        {
            // Returns the matching registry index, or 0 when none matches.
            for (int a = 0; a < DatosPaginas.Length; a++)
                if (DatosPaginas[a][1].Equals(pagina))
                    return a;
            return 0;
        }

        private void asignarPagina(string pagina)
        {
            string[] lista = paginasActivas.ToArray<string>();
            // With repeated names the last match wins; with no match posicionPagina is left
            // unchanged.
            for(int a=0;a<lista.Length;a++)if(lista[a].Equals(pagina))posicionPagina = a;
        }
        /*
         * 
         * FIN:  Espacio reservado para funciones auxiliares de la pagina.
         * 
         */
    }

}
