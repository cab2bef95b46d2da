/*
 * Loads every file under the content folder's datos\dialogos directory into a Conversacion at
 * construction. It also keeps a parallel array of bare file names, so obtenerConversacion can find
 * a conversation by name without regard to case. The two arrays share indexes: name i belongs to
 * conversation i. If the directory does not exist, both arrays stay null.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.IO;

namespace AlneDor
{
    public class BaseDatos
    {
        private Conversacion[] conversaciones;
        private String[] Conversaciones;

        public BaseDatos(ContentManager Content)
        {
            cargaNombres(Content);
        }

        private void cargaNombres(ContentManager Content)
        {
            if (Directory.Exists(Content.RootDirectory + @"\datos\dialogos"))
            {
                String[] conv;
                conv = Directory.GetFiles(Content.RootDirectory + @"\datos\dialogos");
                conversaciones = new Conversacion[conv.Length];
                Conversaciones = new String[conv.Length];

                for (int i = 0; i < conversaciones.Length; i++)
                {
                    String[] nombre;
                    String RutaConDot;
                    String Ruta;
                    StringBuilder temp;

                    nombre = conv[i].Split('\\');
                    temp = new StringBuilder();
            
                    //creacion de la ruta a partir de la direccion(esxcluyendo el dir del contenido
                    for (int j = 1; j < nombre.Length; j++)
                    {
                        temp.Append(nombre[j] + @"\");
                    }
                    // With a root of Content, Content\datos\dialogos\saludo.xnb becomes
                    // datos\dialogos\saludo.xnb\, with a trailing backslash.
                    RutaConDot = temp.ToString();

                    String[] validar;
                    //Eliminar la extencion
                    validar = RutaConDot.Split('.');
                    // The text before the first dot, datos\dialogos\saludo, is the asset name
                    // passed to Content.Load.
                    conversaciones[i] = new Conversacion(Content.Load<string[][]>(validar[0]));

                    RutaConDot = temp.ToString();
                    //ELIMINAR LA extension y el directorio anterior
                    String[] ruta;
                    ruta = RutaConDot.Split('\\');
                    // Segment 2 of the rebuilt path is the file name, saludo.xnb, and its part
                    // before the dot becomes the lookup key.
                    Ruta = ruta[2];

                    //SI contiene extencion de archivo
                    String[] rutaP;
                    rutaP = Ruta.Split('.');
                    Conversaciones[i] = rutaP[0];
                }
            }
        }

        public int ConversacionesLength()
        {
            return conversaciones.Length;
        }

        public Conversacion obtenerConversacion(string conversacion)
        {            
            
            // Linear scan: the first case-insensitive match wins, and an unknown name returns
            // null.
            for (int i = 0; i < Conversaciones.Length; i++)
            {
                if (Conversaciones[i].Equals(conversacion, StringComparison.CurrentCultureIgnoreCase))
                    return conversaciones[i];
            }
            return null;
        }
    }
}
