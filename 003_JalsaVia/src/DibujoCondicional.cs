using System;
using Modos;
using AlneDor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace JalsaVia
{
    /// <summary>
    /// Clase usada para detonar la dibujación de stickStack
    /// </summary>
    public class DibujoCondicional
    {
        /// <summary>
        /// Dibujo que se dibuja siempre que el detonador este activado.
        /// </summary>
        private stickStack dibujo1;
        /// <summary>
        /// dibujo que aparecería si el detonador de este dibujo se detona.
        /// </summary>
        private stickStack dibujo2;
        /// <summary>
        /// detonador es que lo que detonara si el dibujo2 se dibuja o no esta pendiente de detonacion.
        /// </summary>
        private string detonador;
        /// <summary>
        /// identificador guarda el nombre del objeto que será analizado.
        /// </summary>
        private string identificador;
        /// <summary>
        /// condicionador generalmente toma en este caso el valor de SI y es el que detonara la dibujacion del dibujo2.
        /// </summary>
        private string condicionador;
        /// <summary>
        /// metodo utilizado en detonante y findetonante, se utiliza solo si detonador es variable o contador,
        /// debe ser usado seguido de 'desplazar-' ejemplo: detonador='variable-44-99-...'. Esto afecta a el punto de inicio del dibujo2.
        /// </summary>
        //minimox y maximox es para establecer el minimo y el maximo en el eje de las x.
        private int minimox;
        private int maximox;
        /// <summary>
        /// minimoy y maximoy es para establecer el minimo y el maximo en el eje de las y
        /// </summary>
        private int minimoy;
        private int maximoy;
        /// <summary>
        /// detonante y findetonate tienen relevancia solo si el atributo detonador es igual a variable o a contador.
        /// y sirve para indicar al programa el punto maximo en el que el dibujo es indetonado (detonante) y el punto en el que el dibujo es altamente detonado (findetonante).
        /// </summary>
        private int detonante;
        /// <summary>
        /// detonante y findetonate tienen relevancia solo si el atributo detonador es igual a variable o a contador.
        /// y sirve para indicar al programa el punto maximo en el que el dibujo es indetonado (detonante) y el punto en el que el dibujo es altamente detonado (findetonante).
        /// </summary>
        private int findetonante;
        /// <summary>
        /// activado dice si el dibujo2 esta activado ente el mundo o no lo esta.
        /// </summary>
        private bool activado;
        /// <summary>
        /// desplazado se usa si el dibujo2 sedesplaza, y sirve para desplazar solo si isn activar el dibujo es distinto a la posicion actual de el dibujo2.
        /// </summary>
        private bool desplazado;
        /// <summary>
        /// sedesplaza yase dijo antes si es que es una variable es el punto donde comienza el dibujo2 y si es igual a contador es donde se sella el punto que establece la x maxima del dibujo2(de ahi la necesidad de establecer esos minimos y maximos).
        /// </summary>
        private bool sedesplaza;
        /// <summary>
        /// El constructor toma datos un arreglo de strings que es como el heap de los datos del dibujador, una interface grafica recuperada para facilitar la configuración de las dibujaciones condicionales.
        /// content es util para el sistema de manejador de archivos graficos optimizado para la consola, como el modo grafico guarda los dibujos en un solo archivo al cargarlos de una nos evitamos los caminos de intercambio de huella de memoria, lo cual en consola es vital.
        /// EL idioma es para escoger que texto debe ser dibujado, los datos cargados a atraves de datos a las variables de la instancia, y al final dibujo1 es siempre el objeto que sera instanciado siempre que se detone la dibujacion del disparador y si al final existe un dibujo2 (el chequeo del dibujo2 es parte propia del codigo) este sera cargado en algun punto.
        /// </summary>
        /// <param name="datos"></param>
        /// <param name="content"></param>
        public DibujoCondicional(string[] datos, ContentManager content,string idioma)
        {
            detonador = datos[0];
            identificador = datos[1];
            // Stays at -255 unless the desplazar branch runs and reads the limits from the trigger
            // text.
            maximox = -255;
            if (detonador.Equals("variable") || detonador.Equals("contador"))
            {
                string[] cadenas = detonador.Split('-');
                if (cadenas[0].Equals("desplazar"))
                {
                    sedesplaza = true;
                    minimox = int.Parse(cadenas[3]);
                    maximox = int.Parse(cadenas[4]);
                    minimoy = int.Parse(cadenas[5]);
                    maximoy = int.Parse(cadenas[6]);
                }
                if (cadenas.Length > 2)
                {
                    detonante = int.Parse(cadenas[1]);
                    findetonante = int.Parse(cadenas[2]);
                }
            }
            condicionador = datos[2];
            // datos must hold at least six entries, since index 5 is read just below even when
            // there is no second picture.
            dibujo1 = new stickStack(content, datos[3],idioma);
            // dibujo2 is built from datos[4] only when datos[5] is not "none"; otherwise it stays
            // null, and both Update and dibujar check for that before using it.
            if (datos[5]!="none")
                dibujo2 = new stickStack(content, datos[4],idioma);
        }
        /// <summary>
        /// El attualizador del objeto, si el dibujo2 esta detonado se dibujara, de lo contrario permanecera oculto hasta que la condicion de su detonador este activada positivamente.
        /// </summary>
        /// <param name="time"></param>
        /// <param name="data"></param>
        public void Update(GameTime time,DataBase data)
        {
            Vector2 desplazamiento = new Vector2();
            int ocaciones;
            // Any trigger other than "interruptor" or "variable" matches no case here and leaves
            // activado as it was.
            switch (detonador)
            {
                // For a switch, activado follows the stored switch value every frame, so it can
                // turn off again.
                case "interruptor":
                    if (condicionador.Equals("si"))
                        activado = data.datos.obtenerInterruptor(identificador);
                    else
                        activado = data.datos.obtenerInterruptor(identificador);
                    break;

                case "variable":
                    // The stored counter is read fresh every frame under the same identificador.
                    ocaciones = data.datos.obtenerVariable(identificador);
                    // Both ends are exclusive: with detonante 10 and findetonante 20, counter
                    // values 11 to 19 activate the picture, while 10 and 20 do not.
                    if (ocaciones > detonante && ocaciones < findetonante)
                    {
                        if (sedesplaza)
                        {
                            // Inside this branch ocaciones is greater than detonante, so act is at
                            // least 1 and the division cannot be by zero.
                            int ret = findetonante - detonante;
                            int act = ocaciones - detonante;//el rango actual donde se encuentra el objetivo actual de nuestra ecuacion
                            // With detonante 10, findetonante 20 and ocaciones 15, ret is 10, act
                            // is 5 and porcentaje is 10*100/5 = 200; integer division drops any
                            // remainder.
                            int porcentaje = (ret*100/act);
                        }
                        activado = true;
                    }
                    else
                        activado = false;
                    break;
            }
            // Both stacks are updated every frame whether or not the picture is active, so their
            // state keeps advancing while hidden.
            dibujo1.update(time);
            if (dibujo2 != null)
            {
                if(desplazado)
                dibujo2.modificarposicion(desplazamiento);
                dibujo2.update(time);
            }
        }
        /// <summary>
        /// Dibuja los objetos que hacen parte de este stickStack si esque se hallan detonado
        /// </summary>
        /// <param name="pantalla"></param>
        public void dibujar(SpriteBatch pantalla)
        {
            // Nothing is drawn until a trigger has set activado; dibujo2 is only ever drawn
            // together with dibujo1.
            if (activado)
            {
                dibujo1.dibujar(pantalla, 721);
                // dibujo2 is drawn after dibujo1 and gets the next value, so it lands on top of
                // the first picture.
                if(dibujo2!=null)
                    dibujo2.dibujar(pantalla, 722);
            }
        }
    }
}
