using System;
using System.Collections.Generic;

namespace AlneDor
{
    public struct Logro
    {
        public bool poseido;
        public bool asignado;
        public string[] nombre;
        public string[] descripcion;
        public int puntos;

        //las condiciones son realmente los requisitos para obtener el logro
        public string[] condiciones;

        // las cumplidas son que de los requisitos cuales facilita el scvm
        //por defecto siempre se comienzan falsas ya que es imposible añadir condiciones al constructor
        //de la estructura
        public bool[] cumplidas;

        /// <summary>
        /// Row layout: names split on '#', descriptions split on '#', an integer point value, then
        /// conditions split on '|'. Every condition starts unmet, so a fresh achievement is never
        /// owned.
        /// </summary>
        public Logro(string[] datos)
        {
            asignado = false;
            poseido = false;
            nombre = datos[0].Split('#');
            descripcion = datos[1].Split('#');
            puntos = int.Parse(datos[2]);
            condiciones = datos[3].Split('|');
            cumplidas = new bool[condiciones.Length];
        }

        //este metodo sirve para hacer que los logros poseidos salten automaticamente al juego si se cumplen todas las condiciones
        //es decir si estan en estado true true
        //solo hay que ejecutarlo una vez y ya quedan los logros activos
        public void IniciaLogro()
        {
            // A default-constructed struct has a null array, so it gets an all-false array sized
            // to the conditions. An achievement with one or more conditions therefore ends up
            // unowned.
            if (cumplidas == null) cumplidas = new bool[condiciones.Length];
            bool resultado = true;
            foreach(bool condicion in cumplidas)
            {
                if (!condicion) resultado = false;
            }

            poseido = resultado;
            asignado = resultado;
        }


         /// <summary>
         /// Takes the caller's array as its own state, so later changes to that array show through
         /// here. An empty array counts as all conditions met.
         /// </summary>
         public void IniciaLogro(bool[] interruptores)
        {
            cumplidas = interruptores;
            bool resultado = true;
            foreach(bool condicion in interruptores)
            {
                if (!condicion) resultado = false;
            }

            poseido = resultado;
            asignado = resultado;
        }

        /// <summary>
        /// Stores the caller's array directly; its length is not checked against the conditions.
        /// </summary>
        public void asignaCondiciones(bool[] cond)
        {
            cumplidas =  cond;
        }

        //util para visualizar en el menú logros 
        public void asignaCondiciones()
        {
            cumplidas = new bool[condiciones.Length];
        }

        // util para hacer este efecto
        public static Logro[] obtenerDeLista(string[][] eventos)
        {
           // Achievements come back in the same order as the source rows, and that order is what
           // pairs them with the condition arrays in asignarBoolean.
           List<Logro> Logrillos = new List<Logro>();
            foreach(string[] logro in eventos)
            {
                Logrillos.Add(new Logro(logro));
            }
            return Logrillos.ToArray();
        }

        // sirve para asignar los logros que poseen los interruptores que gestionan
        public void asignar()
        {
            asignado = true;
        }

        //asigna a cada logro sus condiciones de un interruptor controlador
        public static void asignarBoolean(Logro[] logros, bool[][] eventos)
        {
            int index = 0;
            // Logro is a struct, so the loop variable is a copy. The writes go through
            // logros[index] so they land in the array, and eventos[index] must exist for every
            // achievement.
            foreach(Logro logro in logros)
            {
                if (eventos != null)  logros[index].asignaCondiciones(eventos[index]);
                else logros[index].asignaCondiciones();
                index++;
            }
        }

        // hace que un logro se active en caso de que se cumplan todas las condiciones
        public void activaLogro()
        {
            // Only poseido changes here; asignado keeps its value. An empty condition array makes
            // the achievement owned.
            bool resultado = true;
            foreach (bool condicion in cumplidas)
            {
                if (!condicion) resultado = false;
            }
            poseido = resultado;
        }

    }
}
