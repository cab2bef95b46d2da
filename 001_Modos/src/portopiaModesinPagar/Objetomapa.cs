using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;

namespace Modos.portopiaModesinPagar
{
    /// <summary>
    /// Estructura usada para representar cada objeto individualmente, sus datos y su 
    /// principio activo, leido desde un string y cargado con un contentmanager
    /// </summary>
    public struct ObjetoMapa
    {
        /// <summary>
        /// Nombre del objeto. no se muestra durante el juego.
        /// </summary>
        public string nombre;
        /// <summary>
        /// Nombre español de le objeto, se muestra en el juego.
        /// </summary>
        public string nombreEspañol;
        /// <summary>
        /// Nombre en ingles del objeto. se muestra en el juego.
        /// </summary>
        public string nombreIngles;
        /// <summary>
        /// descripcion en español. se muestra en el juego desde correo.
        /// </summary>
        public string descripciónespañol;
        /// <summary>
        /// descripcion en inglés del objeto. se muestra en el juego desde correo.
        /// </summary>
        public string descricionIngles;
        /// <summary>
        /// texto de activacion del objeto. se puede omitir si se desea.
        /// </summary>
        public string listadoEventos;
        /// <summary>
        /// Enuncia que este objeto ya tiene script asociado. Es obsoleto ahora. 
        /// </summary>
        public string fuente;
        /// <summary>
        /// Tipo de objeto, para la mecanica del juego y otros menus. Pros en notas inferiores.
        /// </summary>
        public string tipo;
        /// <summary>
        /// Detonador de auto-ejecucion
        /// </summary>
        public string detonador;
        /// <summary>
        /// Grafico que representa el objeto en los menus.
        /// </summary>
        public Texture2D dibujo;
        /// <summary>
        /// Consecuencias del objeto en PverlegPortopia, si lo tiene.
        /// </summary>
        public Efecto[] consecuencias;

        /// <summary>
        /// Constructor del juego y carga de datos en una estructura. con los datos
        /// proporcionados por el megatag y con el contentManager.
        /// </summary>
        /// <param name="datos">listado de datos provenientes del megatag en formato "sustantivo"@datoEnEntero
        /// donde sustantivo es el nombre del dato y datoEnEntero es el valor que adquiere de la clase enum. Se implementa en "resultToString" de TempObject</param>
        /// <param name="Content">gestor de contenido usado para cargar la miniatura</param>
        public ObjetoMapa(string[] datos, ContentManager Content)
        {
            detonador = "none";
            nombre = datos[0];
            // The type is lowercased so the thumbnail comparisons below match regardless of the
            // data's case.
            tipo = datos[1].ToLowerInvariant();
            nombreEspañol = datos[2];
            nombreIngles = datos[3];
            descripciónespañol = datos[4];
            descricionIngles = datos[5];

            //operaciones para estructurar el arbol de eventos
            
            if (datos.Length > 6) listadoEventos = datos[6];
            else listadoEventos = null;
            string[] extra;
            string tipoDestino;
            
            // An event text starting with "@" names a source, not effects, and nothing else is
            // parsed from it.
            if (listadoEventos != null && listadoEventos.StartsWith("@"))
            {
                fuente = listadoEventos.TrimStart('@'); listadoEventos = null;
            }
            else fuente = null;
            // "!" is a bare effect list. "¡" is "trigger|effects"; without '|' extra[1] throws.
            // Any other prefix gives no effects.
            if (listadoEventos != null && listadoEventos.StartsWith("!")) consecuencias = Efecto.listarEfectos(listadoEventos.TrimStart('!'));
            else if (listadoEventos != null && listadoEventos.StartsWith("¡"))
            {
                extra = listadoEventos.TrimStart('¡').Split('|');
                consecuencias = Efecto.listarEfectos(extra[1]);
                detonador = extra[0];
            }
            else consecuencias = null;
            


            //carga de texturas del objeto (en el menu)
            tipoDestino = tipo;
            // These types use a per-object thumbnail named after the object; every other type
            // shares a thumbnail named after its type.
            if (tipo == "evidencia" || tipo == "foto" || tipo == "basura") tipoDestino = nombre;
            // A missing asset throws ContentLoadException, so each possible type or name needs a
            // thumbnail.
            dibujo = Content.Load<Texture2D>("graficos/miniaturas/"+tipoDestino);
        }

        /// <summary>
        /// DEterminar si el objeto ha sido recogido a no
        /// </summary>
        /// <param name="data">la base de datos del juego que tiene estos datos asignados</param>
        /// <returns>true or false</returns>
        public bool poseido(DataBase data)
        {
            return data.datos.obtenerInterruptor(nombre);
        }
        /// <summary>
        /// Metodo para dibujar el objeto en el menu en el red list
        /// </summary>
        /// <param name="Pantalla">donde se han de dibujar</param>
        /// <param name="posReal">la posicion del listado</param>
        /// <param name="pixelblanco"> textura del pixel usada para dibujar los rectangulos</param>
        /// <param name="Selected"> boleano que indica si esta seleccionado actualmente para resaltar el nombre</param>
        /// <param name="font">font source usada para dibujar el nombre del objeto</param>
        public void dibujar(SpriteBatch Pantalla, Texture2D pixelblanco, SpriteFont font, bool español, bool Selected, int posReal)
        {
            string linea="";
            if (español) linea = nombreEspañol; else linea = nombreIngles;
            // Rows are 56 pixels tall from y 222; for example posReal 2 sits at y 334.
            int altura =222+ posReal * 56;
            Rectangle rect = new Rectangle(435, altura, 400, 56);
            MetodosEstaticos.dibujarCuadro(Pantalla, rect, linea, dibujo, pixelblanco, Selected, font);
        }
        /// <summary>
        /// This overload draws in the given rectangle; altura is computed but not used.
        /// </summary>
        public void dibujar(SpriteBatch Pantalla, Texture2D pixelblanco, SpriteFont font, bool español, bool Selected, int posReal,Rectangle angle)
        {
            string linea = "";
            if (español) linea = nombreEspañol; else linea = nombreIngles;
            int altura = 212 + posReal * 56;
            Rectangle rect = angle;
            MetodosEstaticos.dibujarCuadro(Pantalla, rect, linea, dibujo, pixelblanco, Selected, font);
        }

        /// <summary>
        /// Enum para representar los 4 tipos de objeto que son usados en muchas partes diferentes y que 
        /// mayoritariamente representan la opcion del menu asociado *"objetos".
        /// </summary>
        public enum tipoDeObjeto
        {
            foto = 0, documento = 1, multimedia = 2, evidencia = 3
        }
    }
}
