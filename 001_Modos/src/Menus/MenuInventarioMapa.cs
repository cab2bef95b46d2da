/*
 * This is a gamepad-driven inventory menu for map objects. Owned objects are grouped by category,
 * and the current category's list is shown in a window of eight rows. Objects can be inspected in
 * a large view, used, or combined with another object. The constructor loads the textures, fonts,
 * layout and object table and builds the first inventory. After that, update runs every frame and
 * returns a route string ("none", "back", an item name or an effect destination), and dibujar
 * paints either the list or the large view. The inventory lists, the selection pointers and any
 * pending effects are shared state between these methods, and inventory rebuilds re-clamp the
 * pointers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Modos.portopiaModesinPagar;
namespace Modos.Menus
{
    class MenuInventarioMapa : IElementoMenu
    {
        /// <summary>
        /// Holds the name of the first item picked for a combination, or null when no combination
        /// is pending. dibujarMensaje also reads it to switch the on-screen captions.
        /// </summary>
        string combinatorio;
        string Textodescripcion;
        /// <summary>
        /// Parallel to descripciones: entry i is the large image whose file name, without
        /// extension, is descripciones[i].
        /// </summary>
        Texture2D[] imagenDescripcion;
        string[] descripciones;
        string[][] coincidencias;
        ObjetoMapa[] datosObjeto;
        List<ObjetoSatisfacerSibaritismo> oss=new List<ObjetoSatisfacerSibaritismo>();
        /// <summary>
        /// Holds one list per entry of categorias, each containing indices into datosObjeto for the
        /// objects currently possessed.
        /// </summary>
        List<int>[] inventario;
        /// <summary>
        /// punteroItem is the absolute index of the selection in the current category.
        /// marcadorPuntero is its row (0 to 7) in the visible window, and marcadorPosicion is the
        /// first visible index, so punteroItem equals marcadorPosicion plus marcadorPuntero.
        /// </summary>
        int punteroItem;
        int marcadorPuntero;
        int marcadorPosicion;
        int eleccioncategoria;
        int carro=0;
        string[] categorias;
        string[] fuentesAdicionales;
        PlayerIndex mando;
        string idioma;
        string Fecha;
        string Hora;
        GamePadState previo;
        /// <summary>
        /// Accumulates elapsed milliseconds. Each time it passes 360, controlTiempo becomes true
        /// and is handed to the direction reader.
        /// </summary>
        float controlTime;
        bool controlTiempo;
        /// <summary>
        /// When true, the large detail view of the selected item is shown instead of the list.
        /// </summary>
        bool modoMostrar;
        Texture2D pixelblanco;
        Texture2D fondo;
        Texture2D mascara;
        Texture2D fondoitem;
        SpriteFont font;
        SpriteFont tempFont;
        SpriteFont fechafont;
        int numeroLineas=0;
        /// <summary>
        /// Marks where the detail view starts drawing. Its width is the wrap width for the
        /// description lines.
        /// </summary>
        Rectangle enseñameloTodo;
        Vector2[] posicionesTextos;
        string[] showTextos;
        string combination;
        /// <summary>
        /// Holds effect strings returned by realizarEfectos. They wait here until the next update,
        /// which runs them once and clears the field.
        /// </summary>
        string[] efectosActivar = null;
        AlmacenFuentes fuentesSibaritas;
        AlmacenImagenes multidioma;
        public MenuInventarioMapa(Microsoft.Xna.Framework.Content.ContentManager Content, AlneDor.DataBase data,PlayerIndex Mando, string Idioma)
        {
            fechafont = Content.Load<SpriteFont>("fuentes/escritoriofecha");
            Fecha = MetodosEstaticos.fecha(data, Idioma);
            Hora = MetodosEstaticos.hora(data);
            if(System.IO.File.Exists(Content.RootDirectory+"/graficos/fx/mascaraWord"))
            mascara = Content.Load<Texture2D>("graficos/fx/fmascaraWord");
            // This background is optional; without it, dibujar stretches pixelblanco over the
            // screen instead.
            if (System.IO.File.Exists(Content.RootDirectory + "/graficos/fx/fondomostraritems.xnb"))
                fondoitem = Content.Load<Texture2D>("graficos/fx/fondomostraritems");
            fondo = Content.Load<Texture2D>("graficos/fx/fondoinventario");
            pixelblanco = Content.Load<Texture2D>("graficos/fx/pixelblanco");
            mando = Mando;
            idioma = Idioma;
            if (System.IO.File.Exists(Content.RootDirectory + "/datos/portopia/menu/coincidencias.xnb"))
            coincidencias = Content.Load<string[][]>("datos/portopia/menu/coincidencias");
            string[][] data2 = Content.Load<string[][]>("datos/portopia/registro");
            fuentesSibaritas = new AlmacenFuentes(Content,"sibaritismos");
            multidioma = new AlmacenImagenes(Content, "sibaritismos");
            font = Content.Load<SpriteFont>("fuentes/fuenteRegistro");
            string[][] data3 = Content.Load<string[][]>("datos/registroMenu");
            // The first layout cell is "x,y,w,h"; for example, "100,120,600,400" gives the detail
            // rectangle at (100,120), 600 wide and 400 high.
            string[] data5 = data3[2][0].Split(',');
            // Each caption entry holds '#'-separated variants that dibujarMensaje chooses between.
            // The positions entry is split on '|' in the same order, one position per caption.
            showTextos = data3[2][1].Split('|');
            string[] data7 = data3[2][2].Split('|');
            enseñameloTodo = new Rectangle(int.Parse(data5[0]), int.Parse(data5[1]), int.Parse(data5[2]), int.Parse(data5[3]));
            posicionesTextos = new Vector2[data7.Length];
            for (int i = 0; i < data7.Length; i++)
                posicionesTextos[i] = MetodosEstaticos.textToVector2(data7[i]);
            categorias =data2[0][0].Split('|');
            string[][] datat = Content.Load<string[][]>("datos/Portopia/ListadoItemsMapa");
            // An object's position in this array is the id stored in inventario and compared when
            // drawing the selection.
            datosObjeto = new ObjetoMapa[datat.Length];
            for(int i=0;i<datosObjeto.Length;i++)
            {
                datosObjeto[i] = new ObjetoMapa(datat[i], Content);
            }
            
            if (System.IO.Directory.Exists("Content/graficos/objetosGrandes")) {
                string[] rutas = System.IO.Directory.GetFiles("Content/graficos/objetosGrandes");
                imagenDescripcion = new Texture2D[rutas.Length];
                descripciones = new string[rutas.Length];
                for (int i = 0; i < rutas.Length; i++) {
                    // This expects the form Content/graficos/objetosGrandes\name.ext (or with '/'
                    // before the name); any other layout throws on the fixed indexes.
                    string[] fin = rutas[i].Split(new char[] { '/' }, 3);
                    // For example, "Content/graficos/objetosGrandes\llave.xnb" splits into
                    // "Content", "graficos" and "objetosGrandes\llave.xnb", which gives the asset
                    // "graficos/objetosGrandes/llave".
                    StringBuilder builder = new StringBuilder();
                    builder.Append(fin[1]);
                    builder.Append("/");
                    string[] fin2 = fin[2].Split(new char[] { '\\', '/' });
                    builder.Append(fin2[0]);
                    builder.Append("/");
                    // The name is cut at the first '.', and obtenerGrafico matches it exactly
                    // against an object's nombre.
                    string fin3 = fin2[1].Split('.')[0];
                    builder.Append(fin3);
                    imagenDescripcion[i] = Content.Load<Texture2D>(builder.ToString());
                    descripciones[i] = fin3;
                }
            }
            tempFont = font;
            
                // This must come after categorias and datosObjeto are filled, because the
                // inventory is built from both.
                InicializarInventario(data);
                previo = GamePad.GetState(mando);
            
        }
        /// <summary>
        /// Applies one frame of input to the list and returns "back", the selected item's name (on
        /// the combine button), or "none".
        /// </summary>
        String actualizarMenuItem(bool[] botones,bool[] dir,AlneDor.DataBase data)
        {
            tempFont = font;
            if (inventario != null) {
                // Moving up keeps the selection inside the window by first moving the row toward
                // 0; only at the top row does it scroll the window.
                if (dir[0]) {
                    if (punteroItem > 0) {
                        punteroItem--;
                        if (marcadorPuntero > 0)
                            marcadorPuntero--;
                        else if (marcadorPosicion > 0)
                            marcadorPosicion--;
                    }
                } else if (dir[1]) {
                    if (punteroItem < inventario[eleccioncategoria].Count - 1) {
                        punteroItem++;
                        // Eight rows are visible. With 10 items and the selection on row 7 at
                        // offset 0, a further down press gives pointer 8, row 7, offset 1, so
                        // items 1 to 8 are shown.
                        if (marcadorPuntero < 7)
                            marcadorPuntero++;
                        else if (marcadorPosicion < inventario[eleccioncategoria].Count - 1)
                            marcadorPosicion++;
                    }
                } else if (dir[2]) {
                    if (categorias.Length > 1) {
                        if (eleccioncategoria > 0) {
                            // Left jumps to the nearest lower category that has items; if none is
                            // found, the category stays the same.
                            for (int i = eleccioncategoria - 1; i > -1; i--) {
                                if (inventario[i].Count > 0) {
                                    eleccioncategoria = i;
                                    break;
                                }
                            }
                        }
                    }
                    // The selection is reset to the top even when no other category was found.
                    cambiarGrupoItems();
                } else if (dir[3]) {
                    if (categorias.Length > 1) {
                        if (eleccioncategoria < categorias.Length - 1) {
                            for (int i = 1; eleccioncategoria + i < categorias.Length; i++) {
                                if (inventario[eleccioncategoria + i].Count > 0) {
                                    eleccioncategoria += i;
                                    break;
                                }
                            }
                        }
                    }
                    cambiarGrupoItems();
                }
            }
            if(botones[0])
            {
                    if (inventario[eleccioncategoria].Count>0)
                    {
                        obtenerTextoPreparado();
                        modoMostrar = true;
                    }
            }
            else if(botones[2])
            {
                if (inventario[eleccioncategoria].Count > 0) {
                    String valorDevuelto= datosObjeto[inventario[eleccioncategoria][punteroItem]].nombre;
                    // The first press stores this item's name. The second press clears the store
                    // and fires the current item's consequences only if its detonador equals the
                    // stored name. Both presses return the current item's name.
                    if (combinatorio == null)
                        combinatorio = valorDevuelto;
                    else {
                        string temp = combinatorio;
                        combinatorio = null;
                    if (inventario[eleccioncategoria].Count > 0) {
                            if (datosObjeto[inventario[eleccioncategoria][punteroItem]].detonador.Equals(temp)) {
                                efectosActivar=AlneDor.Efecto.realizarEfectos(datosObjeto[inventario[eleccioncategoria][punteroItem]].consecuencias, data);
                                // A rebuild is needed because the effects may change which objects
                                // are possessed.
                                InicializarInventario(data);
                            }
                        }
                    }
                    return valorDevuelto;
                }
            }
            else if(botones[1])
            {
                if (inventario[eleccioncategoria].Count > 0) {
                    // Using an item fires its consequences without any condition.
                    efectosActivar=AlneDor.Efecto.realizarEfectos(datosObjeto[inventario[eleccioncategoria][punteroItem]].consecuencias, data);
                    InicializarInventario(data);
                }
            }
            else if (botones[3])
                    return "back";
            return "none";
        }

        private void cambiarGrupoItems()
        {
            punteroItem = 0;
            marcadorPosicion = 0;
            marcadorPuntero = 0;
        }

        
        /// <summary>
        /// Rebuilds every category list from scratch. Each object whose poseido check passes is
        /// filed under the category that matches its tipo.
        /// </summary>
        void InicializarInventario(AlneDor.DataBase data)
        {
            this.inventario = new List<int>[categorias.Length];
            for (int i = 0; i < inventario.Length; i++)
                inventario[i] = new List<int>();
            for(int i=0;i<datosObjeto.Length;i++)
            {
                if(datosObjeto[i].poseido(data))
                {
                    if (!inventario[MetodosEstaticos.devolverPosicionTabla(categorias, datosObjeto[i].tipo)].Contains(i))
                        inventario[MetodosEstaticos.devolverPosicionTabla(categorias, datosObjeto[i].tipo)].Add(i);
                }
            }
            // Clamps the selection after items disappear, shrinking the window offset before the
            // row. For example, with 5 items at pointer 4, losing one leaves pointer 3.
            while (punteroItem > 0 && punteroItem >= inventario[eleccioncategoria].Count) {
                punteroItem--;
                if (marcadorPosicion > 0)
                    marcadorPosicion--;
                else if (marcadorPuntero > 0)
                    marcadorPuntero--;
            }
            // Keeps the window full by shifting it up while fewer than eight items follow the
            // offset; the row moves down to match, so the pointer is unchanged. For example, 9
            // items at offset 2, row 3 becomes offset 1, row 4.
            while (marcadorPosicion > 0 && marcadorPosicion + 8 > inventario[eleccioncategoria].Count) {
                marcadorPosicion--;
                marcadorPuntero++;
            }
        }
        public string update(GameTime time, AlneDor.DataBase Data, string[] cord)
        {
            controlTime += (float)time.ElapsedGameTime.TotalMilliseconds;
            if(controlTime>360)
            {
                controlTime = 0;
                controlTiempo = true;
            }
            // controlTiempo is cleared whenever the left stick is off centre, so it only becomes
            // true again after another 360 ms accumulate.
            bool[] dir = MetodosEstaticos.dir(mando, previo, controlTiempo);
            if (GamePad.GetState(mando).ThumbSticks.Left != Vector2.Zero)
                controlTiempo = false;
            bool[] botones = MetodosEstaticos.botons(mando, previo);
            bool up = GamePad.GetState(mando).ThumbSticks.Left.Y > 0;
            bool down = GamePad.GetState(mando).ThumbSticks.Left.Y < 0;
            // previo is updated after dir and botons have compared against it, so each of those
            // calls sees the previous frame's state.
            previo = GamePad.GetState(mando);
            // The detail view takes all input, and only botones[3] closes it.
            if (modoMostrar) {
                if (botones[3])
                    modoMostrar = false;
                return "none";
            }
            else {
                // Pending effects run once and are then cleared. The route that ejecutaTodo
                // returns, if any, is handed to the menu.
                if (efectosActivar != null) {
                    string ruta = ejecutaTodo(efectosActivar);
                    efectosActivar = null;
                    if (!ruta.Equals("none")) return ruta;
                }
            }
            return actualizarMenuItem(botones, dir, Data);
        }

        /// <summary>
        /// Draws either the detail view or the list; the date and time are drawn in both modes.
        /// </summary>
        public void dibujar(SpriteBatch Pantalla)
        {
            if (modoMostrar)//Mostrando el texto en versión grande
            {
                Vector2 enseñamelotodoVector = new Vector2(enseñameloTodo.X, enseñameloTodo.Y);
                if(mascara!=null)
                    Pantalla.Draw(mascara, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None,.6f);
                if(fondoitem!=null)
                Pantalla.Draw(fondoitem, new Rectangle(0, 0, 1280, 720), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, .3f);
                else
                Pantalla.Draw(pixelblanco, new Rectangle(0, 0, 1280, 720), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, .3f);
                // The large image may be null when no file in objetosGrandes has this object's
                // name; in that case only the text is drawn.
                Texture2D temp=obtenerGrafico(datosObjeto[inventario[eleccioncategoria][punteroItem]].nombre);
                if (temp != null)
                    Pantalla.Draw(temp, enseñamelotodoVector, null, Color.White, 0, 
                        Vector2.Zero, 1, SpriteEffects.None, .4f);
                float incremento = 0;
                // Each description line is stacked below the previous one, with a gap of its largo
                // plus 15 pixels.
                foreach (ObjetoSatisfacerSibaritismo o in this.oss) {
                    o.dibujar(Pantalla, fuentesSibaritas, multidioma, new Vector2(enseñamelotodoVector.X, enseñamelotodoVector.Y + incremento), enseñamelotodoVector);
                    incremento += o.largo + 15;
                }
            }
            else //Mostrando el menu completo
            {
                if(posicionesTextos!=null)
                for (int i = 0; i < posicionesTextos.Length; i++)
                    dibujarMensaje(i, Pantalla);
                Pantalla.Draw(fondo, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .2f);
                int one = 8;
                int[] seg = inventario[eleccioncategoria].ToArray();
                ObjetoMapa[] omap = new ObjetoMapa[seg.Length];
                for (int i = 0; i < seg.Length; i++) {
                    omap[i] = datosObjeto[seg[i]];
                }
                if (inventario != null) {
                    if (inventario[eleccioncategoria] != null) {
                        // The end of the visible range is the item count when there are fewer than
                        // eight items, otherwise the offset plus 8. For example, 12 items at
                        // offset 3 draws items 3 to 10 on rows 0 to 7.
                        if (one > inventario[eleccioncategoria].Count)
                            one = inventario[eleccioncategoria].Count;
                        else
                            one = marcadorPosicion + 8;
                        for (int i = marcadorPosicion; i < one; i++) {
                            DibujarCasillero(inventario[eleccioncategoria][i], Pantalla, i - marcadorPosicion,
                                enAltura(i - marcadorPosicion));
                        }
                    }
                }
            }
            // Fecha and Hora are computed once, in the constructor.
            Pantalla.DrawString(fechafont, Fecha, new Vector2(618, 78), new Color(255, 255, 255, 255),
                    0, Vector2.Zero, 1, SpriteEffects.None, 1);
            Pantalla.DrawString(fechafont, Hora, new Vector2(990, 78), new Color(255, 255, 255, 255),
                    0, Vector2.Zero, 1, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Each row is 56 pixels high, starting at y = 182; row 2, for example, is at y = 294.
        /// </summary>
        private Rectangle enAltura(int index)
        {
            return new Rectangle(134, 182 + index * 56, 716, 56);
        }

        /// <summary>
        /// Rebuilds the inventory and resets the selection, then checks categories 1 onward and
        /// moves to the first one that has items. It stays on category 0 only when none of those
        /// has any.
        /// </summary>
        public void inicializar(AlneDor.DataBase Data, string[] cord)
        {
            InicializarInventario(Data);
            punteroItem = 0;
            marcadorPuntero = 0;
            marcadorPosicion = 0;
            eleccioncategoria = 0;
            if (eleccioncategoria < categorias.Length - 1)
            {
                for (int i = 1; i < categorias.Length; i++)
                {
                    if (inventario[eleccioncategoria + i].Count > 0)
                    {
                        eleccioncategoria += i;
                        break;
                    }
                }
            }
            previo = GamePad.GetState(mando);
        }

       
        /// <summary>
        /// Uses the object's own font when fuentesSibaritas has it, otherwise the shared font. The
        /// highlight flag compares this object's id with the id at punteroItem; this works because
        /// a category never holds the same id twice.
        /// </summary>
        private void DibujarCasillero(int dat,SpriteBatch Pantalla, int pos,Rectangle angle)
        {
            SpriteFont temp = null;
            if (datosObjeto[dat].fuente != null)
                temp = fuentesSibaritas.obtenerFuente(datosObjeto[dat].fuente);
            if (temp == null)
                temp = font;
            datosObjeto[dat].dibujar(Pantalla,pixelblanco, temp,
                idioma.Equals("esp", StringComparison.InvariantCultureIgnoreCase),
                dat == inventario[eleccioncategoria].ToArray()[punteroItem], pos, angle);
        }
        string ejecutaTodo(string[] efectos)
        {
            for(int i=0;i<efectos.Length;i++)
            {
                string tempef = ejecutaEvento(efectos[i]);
                if (tempef.StartsWith("+"))
                    return tempef.TrimStart('+');
                else if (tempef.StartsWith("@"))
                    return tempef.TrimStart('@');
                else if (tempef.Equals("menu"))
                    return "menu/menu";
            }
            return "none";
        }

        string ejecutaEvento(string evento)
        {
            // The keyword is the text before the first '/'. Unknown keywords give "none", and
            // "ext" and "dlc" take the segment after the slash.
            string[] temp = evento.Split('/');
            switch(temp[0])
            {
                case "men": return "menu";
                case "none": return "none";
                case "ext": return "@Portopia/" + temp[1];
                case "dlc": return "+dialogo/" + temp[1];
            }
            return "none";
        }

        /// <summary>
        /// Performs a linear search that returns the first exact, case-sensitive name match, or
        /// null.
        /// </summary>
        private Texture2D obtenerGrafico(string nombre)
        {
            if (descripciones != null) {
                for (int i = 0; i < descripciones.Length; i++)
                    if (descripciones[i].Equals(nombre))
                        return imagenDescripcion[i];
            }
            return null;
        }
        
        void obtenerTextoPreparado()
        {
            string temp="";
            // The language test here is case-sensitive, while DibujarCasillero ignores case.
            if (idioma.Equals("esp"))
                temp = datosObjeto[inventario[eleccioncategoria][punteroItem]].descripciónespañol;
            else
                temp = datosObjeto[inventario[eleccioncategoria][punteroItem]].descricionIngles;
            // "none-" marks an empty description, which still produces one empty line object.
            if (temp.Equals("none-"))
                temp = "";
            if(datosObjeto[inventario[eleccioncategoria][punteroItem]].fuente!=null)
                tempFont=fuentesSibaritas.obtenerFuente(datosObjeto[inventario[eleccioncategoria][punteroItem]].fuente);
            oss.Clear();
            // Each '|' segment becomes its own line object, wrapped to the detail rectangle's
            // width.
            foreach(string linea in temp.Split('|'))
                oss.Add(new ObjetoSatisfacerSibaritismo(linea, enseñameloTodo.Width,fuentesSibaritas));
        }

        void actualizarCarro(bool up,bool down)
        {
            int tempLineas=numeroLineas * (int)tempFont.MeasureString(" ").Y;
            if (tempLineas> enseñameloTodo.Height)
            {
                if (carro > 0)
                    carro--;
                if (carro < tempLineas - 578)
                    carro++;
            }
        }
        void dibujarMensaje(int index,SpriteBatch Pantalla)
        {
            string mostrado = "";
            // Variant 0 is Spanish and variant 1 is any other language. When an entry has more
            // than two variants and a combination is pending, variants 2 and 3 are used instead;
            // for example, English with a pending combination picks caja[3].
            string[] caja = showTextos[index].Split('#');
            int plus = 0;
            if(caja.Length>2)
            {
                if (combinatorio!=null)
                    plus += 2;
            }
            if (!idioma.Equals("esp"))
                plus++;
            mostrado = caja[plus];
            // The white text is drawn at depth .45, and two black copies offset by 2 pixels
            // diagonally are drawn at .4 to outline it.
            Pantalla.DrawString(font, mostrado, posicionesTextos[index],
                    Color.White, 0, Vector2.Zero, 1, SpriteEffects.None,.45f);
            Pantalla.DrawString(font, mostrado,
                new Vector2(posicionesTextos[index].X - 2, posicionesTextos[index].Y - 2),
                    Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, .4f);
            Pantalla.DrawString(font, mostrado,
                new Vector2(posicionesTextos[index].X + 2, posicionesTextos[index].Y + 2),
                    Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, .4f);
        }
    }
}
