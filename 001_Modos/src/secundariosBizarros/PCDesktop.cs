/*
 * Simulates a computer desktop driven by a gamepad cursor: icons open windows, windows return
 * results, and a window may offer a hacking puzzle. Each update scrolls every window with the
 * right stick and moves the cursor. It then runs one of three modes: keyboard prompt while
 * stopped, puzzle while hacking, or normal handling. In normal handling, a foreground (titular)
 * window takes the clicks; without one, the cursor picks desktop icons. A "loggin" icon or result
 * opens an on-screen keyboard, and the typed text is kept as the password handed to windows.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;


namespace Modos.secundariosBizarros
{
    public class PCDesktop:IModo
    {
        IHacking carmack;
        Rectangle limitesPantalla;
        Rectangle limitesventana;
        Vector2 posCursor;
        IVentana[] ventanas;
        Texture2D fondo;
        Texture2D cursor;
        Texture2D login;
        Texture2D botony;
        /// <summary>
        /// Pad state from the previous frame, used to detect newly pressed buttons.
        /// </summary>
        GamePadState previo;
        PlayerIndex Mando;
        string Idioma;
        string fecha;
        string tempseña;
        string textomuestra;
        string textosub;
        DataVentana[] ventasActivas;
        AlmacenImagenes Iconos;
        int marcador;
        /// <summary>
        /// Ordering value given to each window on activation; runs 1 to 20 and wraps.
        /// </summary>
        int cuenta;
        /// <summary>
        /// 0 means no keyboard request is pending, 1 means one is open and awaiting completion.
        /// </summary>
        int asyncState;
        SpriteFont fuenteItems;
        /// <summary>
        /// Set while the keyboard prompt replaces all other input.
        /// </summary>
        bool stoped;
        bool hacking;
        IAsyncResult result;

        public bool terminado
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// True when any active window holds a non-null puzzle.
        /// </summary>
        bool hackeable
        {
            get
            {
                for (int i = 0; i < ventanas.Length; i++)
                    if (ventanas[i].activo && ventanas[i].geohot != null) return true;
                return false;
            }
        }

        public PCDesktop(ContentManager content,string idioma, AlneDor.DataBase data,PlayerIndex mando,string escritorio)
        {
            cuenta = 1;
            posCursor = new Vector2(500, 500);
            Mando = mando;
            previo = GamePad.GetState(Mando);
            // Row 0 of the registry holds screen bounds in column 1 and window bounds in column 2,
            // each as "x,y,width,height".
            string[][] ordenVentanas = content.Load<string[][]>("datos/portopia/registro");
            string[] ScreenLimitesdata=ordenVentanas[0][1].Split(',');
            string[] windowLimitesData = ordenVentanas[0][2].Split(',');
            limitesPantalla = new Rectangle(int.Parse(ScreenLimitesdata[0]), int.Parse(ScreenLimitesdata[1]), int.Parse(ScreenLimitesdata[2]), int.Parse(ScreenLimitesdata[3]));
            limitesventana = new Rectangle(int.Parse(windowLimitesData[0]), int.Parse(windowLimitesData[1]), int.Parse(windowLimitesData[2]), int.Parse(windowLimitesData[3]));
            Idioma = idioma;
            fecha = MetodosEstaticos.fecha(data, Idioma);
            string[][] datosescritorio = content.Load<string[][]>("datos/PCdata/escritorios/" + escritorio);
            // Row 0 of the desktop file lists one icon per cell.
            ventasActivas = new DataVentana[datosescritorio[0].Length];
            for (int i = 0; i < datosescritorio[0].Length; i++)
            {
                ventasActivas[i] = new DataVentana(datosescritorio[0][i]);
            }
            Iconos = new AlmacenImagenes(content, "IconosPC");
            fondo = content.Load<Texture2D> ("graficos/escritorioPC/"+escritorio);
            login = content.Load<Texture2D>("graficos/escritorioPC/login");
            cursor = content.Load<Texture2D>("graficos/escritorioPC/cursor");
            botony = content.Load<Texture2D>("graficos/escritorioPC/botony");
            fuenteItems = content.Load<SpriteFont>("fuentes/itemsescritoriopc");
            // Every later row describes one window, and column 1 picks its kind; any kind other
            // than "normal", "mail" or "search" leaves that slot null.
            ventanas = new IVentana[datosescritorio.Length-1];
            
            for (int i = 1; i < datosescritorio.Length; i++)
            {
                switch (datosescritorio[i][1])
                { 
                    case "normal":
                        ventanas[i-1] = new ventana_Comun(content, data, coleccionVentanas(datosescritorio[i]),Idioma,0,datosescritorio[i],fondo);
                        break;
                    case "mail":
                        ventanas[i-1] = new ventana_email(content, data, coleccionVentanas(datosescritorio[i]), Idioma, 0, datosescritorio[i],fondo);
                        break;
                    case "search":
                        ventanas[i-1] = new ventana_search(content, data, Idioma, 0, datosescritorio[i],fondo);
                        break;
                }
            }
        }

        public string update(GameTime time, AlneDor.DataBase data, PlayerIndex mando)
        {
            string estado = "none";
            bool[] botonesActivos = MetodosEstaticos.botons(mando, previo);
            float influenciaCarro = 0;
            // Only the stick's sign is kept, so any upward tilt gives 1 and any downward tilt -1.
            if (GamePad.GetState(mando).ThumbSticks.Right.Y > 0) influenciaCarro = 1;
            else if (GamePad.GetState(mando).ThumbSticks.Right.Y < 0) influenciaCarro = -1;
            foreach (IVentana algo in ventanas)
            {
                algo.OperacionesCarro(influenciaCarro);
            }
            posCursor = MetodosEstaticos.desplazamientoCursorPalanca(posCursor, mando, limitesPantalla);
            // Stored only after the button edges were read, so the next frame compares against
            // this one.
            previo = GamePad.GetState(mando);
            // A 10 by 10 hit box at the cursor's top-left corner.
            Rectangle tmpcursor = new Rectangle((int)posCursor.X, (int)posCursor.Y, 10, 10);
            
            if (!stoped)
            {
                if (hacking)
                {
                    // A puzzle solved on its own copies its password and ends hacking; this frame
                    // still returns "none".
                    if (carmack.Solucionado)
                    {
                        tempseña = carmack.Contraseña;
                        hacking = false;
                    }
                    if (botonesActivos[0])
                    {
                        string respuesta = carmack.resolver(posCursor);
                        // "cerrar" leaves the puzzle without a password; "exito" copies the
                        // password without leaving puzzle mode.
                        if (respuesta.Equals("cerrar")) hacking = false;
                        if (respuesta.Equals("exito")) tempseña=carmack.Contraseña;
                    }
                    return "none";
                }
                else
                {
                    // May switch hacking on for the next frame and picks which puzzle will be
                    // used.
                    preHackeo(botonesActivos, posCursor);
                    if (existeTitular())//si existe una ventana titular
                    {
                        for (int i = 0; i < ventanas.Length; i++)
                        {
                            if (ventanas[i].titular)
                            {
                                // Button 3 on a secondary foreground window cancels it.
                                if (ventanas[i].secundario)
                                    if (botonesActivos[3])
                                        ventanas[i].anular();
                            }
                        }
                        if (botonesActivos[0])//el jugador desea interactuar
                        {
                            for (int i = 0; i < ventanas.Length; i++)
                            {
                                if (ventanas[i].titular)
                                {
                                    // Only a non-secondary foreground window is asked for a
                                    // result, with the cursor box, data and any typed password.
                                    if (!ventanas[i].secundario) estado = ventanas[i].devolverResultado(tmpcursor, data, tempseña);
                                    else 
                                    {
                                        if(botonesActivos[3])ventanas[i].anular();
                                        estado = "none"; 
                                    }
                                }
                            }
                            // This rectangle is the close control; the foreground window is closed
                            // after its result has already been read.
                            if ((tmpcursor.Intersects(new Rectangle(956, 102, 50, 61))) && botonesActivos[0]) cerrarventana();
                            // A "loggin+..." result carries prompt text after the first '+'; the
                            // keyboard takes over and the result is not returned.
                            if (estado.StartsWith("loggin"))
                            {
                                signacionesSeña(estado.Split('+')[1]);
                                stoped = true;
                                return "none";
                            }
                            else
                                return estado;
                        }
                        else return "none";
                    }
                    else
                    {
                        // With no foreground window, button 3 leaves the desktop.
                        if (botonesActivos[3]) return "salida";
                        // The first icon under the cursor wins.
                        for (int i = 0; i < ventasActivas.Length; i++)
                        {
                            if (tmpcursor.Intersects(ventasActivas[i].Posicion))
                            {
                                estado = ventasActivas[i].nombre;
                                break;
                            }
                        }
                        // Clicking a "loggin" icon opens the keyboard prompt instead of a window.
                        if (estado.StartsWith("loggin") && botonesActivos[0])
                        {
                            signacionesSeña(estado.Split('+')[1]);
                            stoped = true;
                            return "none";
                        }
                        // Clicking any other icon opens the window whose name matches it.
                        if (!estado.Equals("none") && botonesActivos[0])
                        {
                            activarVentana(estado);
                        }
                        return "none";
                    }
                }
            }
            else
            {
                // While stopped, only the keyboard prompt is serviced.
                asignarAsincrono();
                return "none";
            }
        }
        public void dibujar(SpriteBatch pantalla)
        {
            // Background at depth 0 and cursor at depth 1 bracket the other draws.
            pantalla.Draw(fondo, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0);
            pantalla.Draw(cursor, posCursor, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            for (int i = 0; i < ventasActivas.Length; i++)
            {
                string enEspañol = "";
                if (Idioma.Equals("esp")) enEspañol = ventasActivas[i].textoesp;
                else enEspañol = ventasActivas[i].textoing;
                pantalla.Draw(Iconos.obtenerTextura(ventasActivas[i].dibujo), ventasActivas[i].Posicion, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.00002f);
                // The label sits 10 pixels right of the icon's left edge and 10 below its bottom.
                pantalla.DrawString(fuenteItems, enEspañol, new Vector2(ventasActivas[i].Posicion.X + 10, ventasActivas[i].Posicion.Bottom + 10), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.00002f);
            }
            for (int i = 0; i < ventanas.Length; i++)
            {
                if (ventanas[i].activo)
                {
                    ventanas[i].dibujar(pantalla, Iconos, tempseña);
                }
            }
            if (hackeable)
            {
                // The hack button appears only while a puzzle is available.
                pantalla.Draw(botony, new Vector2(474, 72), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.8f);
                pantalla.DrawString(fuenteItems, "hack", new Vector2(539, 79), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.00002f);
            }
            if (hacking && carmack!=null)
            {
                carmack.dibujar(pantalla);
                
            }
        }
        /// <summary>
        /// Clears the password and activates each window whose name matches without case, using the
        /// next ordering value (20 wraps to 1). It suspends every other window.
        /// </summary>
        private void activarVentana(string ventana)
        {
            tempseña = null;
            for (int i = 0; i < ventanas.Length; i++)
                if (ventanas[i].nombre.Equals(ventana, StringComparison.InvariantCultureIgnoreCase))
                { 
                    ventanas[i].activar(cuenta);
                    cuenta++;
                    if (cuenta > 20) cuenta = 1;
                    for (int ii = 0; ii < ventanas.Length; ii++)
                        if (ii != i) ventanas[ii].suspender();
                }
        }
        /// <summary>
        /// Drops the puzzle and password and closes the foreground window. The other window with
        /// the greatest Altura above 0 becomes the new foreground; on ties the lowest index wins,
        /// and if none is above 0 none is promoted.
        /// </summary>
        private void cerrarventana()
        {
            hacking = false;
            tempseña = null;
            carmack = null;
            for (int i = 0; i < ventanas.Length; i++)
                if (ventanas[i].titular)
                {
                    int indexoreocupacion = -1;
                    int marcador = 0;
                    ventanas[i].cerrar();
                    for (int ii = 0; ii < ventanas.Length; ii++)
                        if (ii != i)
                        {
                            if (ventanas[ii].Altura > marcador)
                            {
                                marcador = ventanas[ii].Altura;
                                indexoreocupacion = ii;
                            }
                        }
                    if(indexoreocupacion>-1)ventanas[indexoreocupacion].titular = true;
                }
        }
        private bool existeTitular()
        {
            for (int i = 0; i < ventanas.Length; i++)
                if (ventanas[i].titular)
                    return true;
            return false;
        }
        /// <summary>
        /// Drops the first three columns of a window row, so a 5-column row yields its last 2
        /// entries.
        /// </summary>
        public string[] coleccionVentanas(string[] datos)
        {
            string[] tmpcoleccion = new string[datos.Length - 3];
            for (int i = 3; i < datos.Length; i++)
            {
                tmpcoleccion[i - 3] = datos[i];
            }
            return tmpcoleccion;
        }
        /// <summary>
        /// texto en español o ingles, otro asignador sería otra clave de acceso a la ventana
        /// </summary>
        private void asignarAsincrono()
        {
            // Both steps and the dispatcher update run only while the system guide is hidden.
            if (!Guide.IsVisible)
            {
                switch (asyncState)
                {
                    case 0:
                        // Starts the asynchronous keyboard with the prepared title and subtitle
                        // and an empty default text.
                        result = Guide.BeginShowKeyboardInput(Mando, textomuestra, textosub, "", null, null);

                        asyncState = 1;
                        break;

                    case 1:
                        if (result.IsCompleted)
                        {
                            // The typed text becomes the password and normal input resumes.
                            tempseña = Guide.EndShowKeyboardInput(result);
                            asyncState = 0;
                            stoped = false;
                        }
                        break;
                }

                GamerServicesDispatcher.Update();
            }
        }

        private void signacionesSeña(string mensajecompleto)
        {
            string d=mensajecompleto;
            // Needs at least five '|' parts: Spanish takes parts 1 and 3, any other language parts
            // 2 and 4. For example, "x|A|B|C|D" gives title A and subtitle C in Spanish.
            string[] tmp=d.Split('|');//["esp","ing","esp","ing"]
            if (Idioma.Equals("esp"))textomuestra = tmp[1];
            else textomuestra = tmp[2];
            if (Idioma.Equals("esp")) textosub = tmp[3];
            else textosub = tmp[4];
        }

        /// <summary>
        /// si a esta cerca de un elemento hackeable habilita una opcion
        /// al seleccionar esa opcion se apaga la ejecución
        /// al arrancar se escoge la activa
        /// </summary>
        private void preHackeo(bool[] botones,Vector2 cursor)
        { 
            if(hackeable)
            {
                // Button 2 starts hacking; the puzzle is taken from the last active window in
                // array order.
                if (botones[2]) hacking = true;
                for (int i = 0; i < ventanas.Length; i++)
                {
                    if (ventanas[i].activo)
                    {
                        carmack = ventanas[i].geohot;
                    }
                }
            }
        }
    }
}
