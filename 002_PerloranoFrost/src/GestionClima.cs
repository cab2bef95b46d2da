/*
 * Runs the game's weather as particle effects: the constructor loads every particle texture from
 * the content folder, and `AsignarComponentesparticula` must then create the `ParticleComponent`
 * before any effect is added or updated. Each effect is recorded by name in `particulasVivas` and
 * its emitter is appended to the component's emitter list, so entry i of both lists describes the
 * same effect. Text orders from `ExeClima` or `determinarClima` switch these emitters on or off,
 * or create them when missing. `update` moves the rain and snow emitters each frame, and
 * `oscuridad` turns the chosen weather name into a darkening overlay colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using X2DPE;
using X2DPE.Helpers;
using System.IO;
using AlneDor;
namespace Perlora_noFrost
{
    public class GestionClima
    {

        public ParticleComponent particulas;
        public Texture2D[] dibujosParticula;
        public String[] nombresDibujoParticula;

        /// <summary>
        /// Effect names in the order their emitters were added; the code finds emitter i of
        /// `particleEmitterList` through index i here.
        /// </summary>
        public List<String> particulasVivas;
        public Texture2D pixelBlanco;

        //registro en vigor de los climas que persisten (no ya solo "puntuales")
        public String[][] climHandler;
        //generador num
        private Random random = new Random(DateTime.Now.Millisecond);
        private Random azar = new Random(DateTime.Now.Millisecond);
        /// <summary>
        /// Width used as the range for the random horizontal spawn point of rain and snow; set to
        /// 1280 in the constructor.
        /// </summary>
        private int screenAncho;



        public GestionClima(ContentManager Content)
        {
            particulasVivas = new List<String>();
            screenAncho = 1280;
          
            // carga los dibujos de las particulas
            String[] archivos = System.IO.Directory.GetFiles("Content/graficos/particulas");

         
            dibujosParticula = new Texture2D[archivos.Count()];
            nombresDibujoParticula = new string[archivos.Count()];

            int i = 0;
            while (i < archivos.Count())
            {
                // Keeps the bare file name, e.g. "Content/graficos/particulas/nieve.png" splits
                // into Content, graficos, particulas, nieve.png, and index 3 then split on '.'
                // gives "nieve"; this relies on files sitting exactly three folders deep.
                String[] linea = (archivos[i].Split(new char[] { '\\', '/' }))[3].Split('.');
                nombresDibujoParticula[i]=linea[0];
                dibujosParticula[i] = Content.Load<Texture2D>("graficos\\particulas\\" + linea[0]);
                i++;
            }
            //carga datos del registro de clima
            if (System.IO.File.Exists("Content//datos/portopia//registroClima.xnb"))
                climHandler = Content.Load<String[][]>("datos\\portopia\\registroClima");
        }





        /// <summary>
        /// Must run before any AddParticle, update or order call, because all of them use
        /// `particulas`.
        /// </summary>
        public ParticleComponent AsignarComponentesparticula(Game game)
        {
            particulas = new ParticleComponent(game);
            return particulas;
        }


        //tratamientos particulares de algunos dibujos
        public void updateNieve(Emitter t2)
        {
            // Respawns the emitter at a random x across the screen width on the top edge, with
            // speed 2 or 3 and direction 150 to 189, so each flake falls at a slightly different
            // angle.
            t2.Position = new Vector2(((float)random.NextDouble() * screenAncho), 0);
            t2.ParticleSpeed = new RandomMinMax(2 + random.Next(2));
            t2.ParticleDirection = new RandomMinMax(150 + random.Next(40));

            if (t2.EmittedNewParticle)
            {
                // Turns the new particle's sprite half a turn from its travel direction, converted
                // to radians.
                float rotation = MathHelper.ToRadians(t2.LastEmittedParticle.Direction + 180);
                t2.LastEmittedParticle.Rotation = rotation;
            }
        }


        public void updateRain(Emitter t2)
        {
            t2.Position = new Vector2(((float)random.NextDouble() * screenAncho), 0);
            if (t2.EmittedNewParticle)
            {
                float rotation = MathHelper.ToRadians(t2.LastEmittedParticle.Direction + 180);
                t2.LastEmittedParticle.Rotation = rotation;
            }
        }


        //añade la particula en el lugar dado y establecido
        public void AddParticle(String nombreDibu, String particle, Vector2 origen)
        {
           
            // The name is recorded before the emitter is added, which keeps both lists the same
            // length and in the same order.
            particulasVivas.Add(particle);

            // Several textures can be given for one effect, separated by '|', e.g.
            // "gota|salpicadura" yields two textures stored under the single effect name.
            String[] efectosSeparados = nombreDibu.Split('|');
            Texture2D[] dibujos = new Texture2D[efectosSeparados.Length];
            for (int i = 0; i < efectosSeparados.Length; i++)
                dibujos[i] = recuperarPorNombre(efectosSeparados[i]);
        
            particulas.particleEmitterList.Add(ParticulasPrediseñadas.devuelveEfecto(dibujos, origen, particle));
           
        }

        public void AddParticle(String particle, Vector2 origen)
        {
           
        
        // The effect name doubles as the texture list here, so a plain "nieve" looks up the
        // texture named "nieve".
        particulasVivas.Add(particle);
        String nombreDibu = particle;
        String[] efectosSeparados = nombreDibu.Split('|');
        Texture2D[] dibujos = new Texture2D[efectosSeparados.Length];
        for (int i = 0; i < efectosSeparados.Length; i++)
            dibujos[i] = recuperarPorNombre(efectosSeparados[i]);

        particulas.particleEmitterList.Add(ParticulasPrediseñadas.devuelveEfecto( dibujos,origen, particle));

           
        

        }

        /// <summary>
        /// Linear, case-insensitive search over the loaded names; returns null when no texture
        /// matches, and that null is passed on to the effect builder.
        /// </summary>
        public Texture2D recuperarPorNombre(String nombre)
        {
          
            int i = 0;
            while (i < nombresDibujoParticula.Length)
            {
                if (nombresDibujoParticula[i].Equals(nombre, StringComparison.OrdinalIgnoreCase))
                    return dibujosParticula[i];
                i++;
            }
            return null;
        }

        public void update()
        {
            //primero update para clases especiales de particula
            String[] particulasVivasFijo= particulasVivas.ToArray();
            
                if (particulasVivasFijo.Length > 0)
                {
                    for (int i = 0; i < particulasVivasFijo.Length; i++)
                    {
                        
                        // "lluvia" and "tormenta" share the rain handling; other names get no
                        // per-frame treatment.
                        if (particulasVivasFijo[i].Equals("lluvia") || particulasVivasFijo[i].Equals("tormenta"))
                            updateRain(particulas.particleEmitterList[i]);
                        else if (particulasVivasFijo[i].Equals("nieve"))
                            updateNieve(particulas.particleEmitterList[i]);
                    }
                }
            
            }
        

        /// <summary>
        /// Flips every emitter whose name matches `tipo` exactly, case-sensitive, so calling it
        /// twice restores the original state.
        /// </summary>
        public void activar(String tipo)
        {
            String[] particulasVivasFijo = particulasVivas.ToArray();

            
                if (particulasVivasFijo.Length > 0)
                {
                    for (int i = 0; i < particulasVivasFijo.Length; i++)
                    {

                        if (particulasVivasFijo[i].Equals(tipo))
                            particulas.particleEmitterList[i].Active = !particulas.particleEmitterList[i].Active;
                    }
                }
            
        }

        public void ejecutarOrden(String orden,bool activar)
        {
            
            String[] ordenSplit;
            if (particulas.particleEmitterList != null && particulas.particleEmitterList.Count > 0)
            {
                for (int i = 0; i < particulasVivas.Count; i++)
                {
                    // Matching ignores case and stops at the first emitter with that name, which
                    // is set on or off rather than toggled.
                    if (orden.Equals(particulasVivas[i], StringComparison.OrdinalIgnoreCase))
                    {
                        particulas.particleEmitterList[i].Active = activar;
                        return;
                    }

                }
            }
            // An order to switch off an effect that is not running has nothing to stop.
            if (!activar) return;

                // A new effect can carry a position after '#', e.g. "fuego#100,200" adds "fuego"
                // at (100,200); without '#' it starts at (0,0).
                ordenSplit = orden.Split('#');
                if (ordenSplit.Length > 1)
                {
                    String[] cordenadasInt = ordenSplit[1].Split(',');
                    AddParticle(ordenSplit[0], new Vector2(int.Parse(cordenadasInt[0]), int.Parse(cordenadasInt[1])));
                }
                else
                    AddParticle(ordenSplit[0], Vector2.Zero);
            
        }
        /// <summary>
        /// Orders look like "particula+lluvia|off": the part before '+' picks the handler and only
        /// "particula" is acted on.
        /// </summary>
        public void ExeClima(String data)
        {
            String[] ordenes= data.Split('+');
            switch (ordenes[0])
            {
                case "particula":
                    ExeParticula(ordenes[1]);
                    break;
            }
        }

        private void ExeParticula(String data)
        {
            String[] ordenes= data.Split('|');
            // With no "|on" or "|off" suffix the order switches the effect on; any suffix other
            // than "on" switches it off.
            if (ordenes.Length < 2)
                ejecutarOrden(ordenes[0],true);
            else
                ejecutarOrden(ordenes[0], ordenes[1].Equals("on",StringComparison.OrdinalIgnoreCase));
        }


        public void parar()
        {
            // Sets the component's `parar` flag, which `devolveraccion` clears again.
            particulas.parar=true;
        }

        public void devolveraccion()
        {
            particulas.parar = false;
        }


        //devuelve si es nocturno 
        public String determinarClima(DataBase data, String[] ordenes)
        {

            // Every emitter is switched off first, so only the effect picked below can be running
            // afterwards.
            pararTodo();
            String climaTemp = "dia";
            int hora = data.datos.obtenerVariable("hora");
            String[] climas = ordenes[0].Split(';');

            for (int i = 0; i < climas.Length; i++)
            {
                String[] datosClima = climas[i].Split(':');
                if (datosClima.Length == 3)
                {
                    int minHora = int.Parse(datosClima[1]);
                    int maxHora = int.Parse(datosClima[2]);

                    // Segments are "name:from:to" in hours; with "noche:20:6;dia:7:19" and hora
                    // 23, "noche" wins through the wrap-around branch because 20 > 6 and 23 >= 20.
                    if (hora >= minHora && hora <= maxHora)
                    {

                        climaTemp = datosClima[0];
                        break;
                    }
                    else if (minHora > maxHora && (hora >= minHora || hora <= maxHora))
                    {

                        climaTemp = datosClima[0];
                        break;
                    }
                }
                else
                {
                    // A two-part segment such as "alba:6" matches only when the hour is exactly 6.
                    int minHora = int.Parse(datosClima[1]);
                    if (hora == minHora)
                    {
                        climaTemp = datosClima[0];
                        break;
                    }

                }

            }

            // Effects are "name:percent", tried in order with a fresh roll of 0 to 99 each;
            // "lluvia:30|nieve:10" picks rain when the roll is below 30, and only then stops
            // trying.
            String[] climasEf = ordenes[1].Split('|');
            for (int i = 0; i < climasEf.Length; i++)
            {
                String[] datosEfecto = climasEf[i].Split(':');
                int lineaRand = azar.Next(100);
                int minPorc = int.Parse(datosEfecto[1]);
                if (lineaRand < minPorc)
                {
                    // The effect name is appended to the time name, e.g. "noche" plus "lluvia"
                    // gives "nochelluvia", the form `oscuridad` expects.
                    climaTemp += datosEfecto[0];
                    ejecutarOrden(datosEfecto[0], true);
                    break;

                }

            }
            return climaTemp;
        }

        /// <summary>
        /// Returns black with an alpha for the overlay: 0 for day, 0.26 for rainy day, 0.55 for
        /// night, 0.66 for rainy night; any other name gives no darkening.
        /// </summary>
        public static Color oscuridad(String clima)
        {
            switch (clima)
            {
     
                case "dia":
                    return new Color(0,0,0, 0);
                    
                case "noche":
                    return new Color(0, 0, 0, 0.55f);
                    
                case "dialluvia":
                    return new Color(0, 0, 0, 0.26f);
                    
                case "nochelluvia":
                    return new Color(0,0, 0, 0.66f);
                    
            }

            return new Color(0,0,0, 0);
        }

        void pararTodo()
        {
            foreach (Emitter e in particulas.particleEmitterList)
            {

                e.Active = false;

            }
        }

    }
}
