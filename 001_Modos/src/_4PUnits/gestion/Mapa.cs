/*
 * Runs a vertically scrolling campaign map. The constructor loads the map image, per-faction
 * marker textures and the armies. update advances the armies, the walk animation and the hero
 * selection each frame. dibujar paints map, markers and armies shifted by the camera. update must
 * use the previous gamepad state before storing the new one, since both the army updates and the
 * trigger handling compare against it. terminarturno becomes true once no army has lugar "camino".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace Modos._4PUnits.gestion
{
    public class Mapa : IModo
    {
        private string[] heroes;
        /// <summary>
        /// Index into heroes, chosen with the triggers and passed to every army's Update.
        /// </summary>
        private int activo;
        
        //Utilidades
        private SpriteFont font;
        /// <summary>
        /// Milliseconds accumulated since the last animation frame step.
        /// </summary>
        private double controlTime;

        private Texture2D Mapita;
        /// <summary>
        /// Rows are the five factions in constructor order. Columns 0 and 1 hold condado and ducado
        /// markers, columns 2 and 3 their "Up" overlays. Absent files leave null cells.
        /// </summary>
        private Texture2D[,] elementos;

        /// <summary>
        /// Always reports true, whatever the map state.
        /// </summary>
        public bool terminado
        {
            get
            {
                return true;
            }
        }

        private Posicion[] posiciones;
        private EjercitoMapa[] ejercitos;

        /// <summary>
        /// Vertical scroll in pixels, subtracted from every drawn Y.
        /// </summary>
        int camara = 0;
        private bool terminarturno;

        #region Constructor
        public Mapa(ContentManager Content, PlayerIndex mando, string Idioma)
        {
            font = Content.Load<SpriteFont>("fuentes/modoInterrogatorio");
            Mapita = Content.Load<Texture2D>("graficos/mapa/MapitaMario3");
            
            string[][] temporal = Content.Load<string[][]>("datos/registrosbatalla/posicionesMapa");
            string[][] registros = Content.Load<string[][]>("datos/registrosbatalla/registros");
            heroes = registros[0];

            posiciones = new Posicion[temporal.Length];
            elementos = new Texture2D[5,4];
            
            for (int i = 0; i < posiciones.Length; i++)
            {
                posiciones[i] = new Posicion(temporal[i]);
            }

            // For example, i 2 and j 1 load "ducadovikingo" into [2,1] and "ducadoUpvikingo" into
            // [2,3], each only when its .xnb file exists.
            for (int i = 0; i < 5; i++)
			{
			    for (int j = 0; j < 2; j++)
			    {
			        string pertenece = "";
			        string tipo="";
			        switch (i)
			        {
			            case 0: pertenece = "elrich";break;
			            case 1: pertenece = "arturo";break;
			            case 2: pertenece = "vikingo";break;
			            case 3: pertenece = "paladin";break;
			            case 4: pertenece = "rebelde";break;
			        }
                    switch (j)
			        {
			            case 0: tipo = "condado";break;
			            case 1: tipo = "ducado";break;
			        }

                    if(File.Exists(Content.RootDirectory+"/graficos/elementosMapa/"+tipo+pertenece+".xnb"))
                    elementos[i,j]=Content.Load<Texture2D>("graficos/elementosMapa/"+tipo+pertenece);
                    if(File.Exists(Content.RootDirectory+"/graficos/elementosMapa/"+tipo+"Up"+pertenece+".xnb"))
                        elementos[i,j+2] = Content.Load<Texture2D>("graficos/elementosMapa/"+tipo+"Up"+pertenece);
			    }    
			}

            string[][] listadoejercitos = Content.Load<string[][]>("datos/registrosBatalla/listaejercitos");
            ejercitos = new EjercitoMapa[listadoejercitos.Length];

            for(int i=0; i<listadoejercitos.Length;i++)
                ejercitos[i] = new EjercitoMapa(new DataEjercito(listadoejercitos[i]), posiciones, Content);
        }
        #endregion

        #region Update
        public string update(GameTime time, DataBase data, PlayerIndex mando)
        {
            // Armies compare against the pad state of the previous frame, so this loop must run
            // before previo is overwritten below.
            for (int i = 0; i < ejercitos.Length; i++)
                    ejercitos[i].Update(time, posiciones, mando, heroes, activo, previo);

            controlTime += time.ElapsedGameTime.TotalMilliseconds;
            // The frame advances once the accumulated time passes 100 ms and wraps 0, 1, 2, 3, 0.
            // Resetting to 0 drops any leftover time.
            if (controlTime > 100)
            {
                controlTime = 0;
                frameactual += 1;
                frameactual = frameactual % 4;
            }

            avance(mando);
            ajustarCamara();

            previo = GamePad.GetState(mando);

            // The turn counts as over only when no army is on a path.
            bool flagged = true;
            for (int i = 0; i < ejercitos.Length; i++)
            {
                if (ejercitos[i].lugar == "camino")
                    flagged = false;
            }

            terminarturno = flagged;

            return "none";
        }
        #endregion
        private int frameactual;
        private GamePadState previo;
        public void dibujar(SpriteBatch Pantalla)
        {
            // Layer depths of 0 for the map, 0.1 for markers, 0.2 for armies and 0.3 for overlays
            // set the stacking when the batch sorts by depth.
            Pantalla.Draw(Mapita, new Vector2(0, -camara), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            if (posiciones != null)
            {
                for (int i = 0; i < posiciones.Length; i++)
                    dibujarPosicion(Pantalla, posiciones[i]);
            }

            if (ejercitos != null)
            {
                for (int i = 0; i < ejercitos.Length; i++)
                    dibujarPosicion(Pantalla, ejercitos[i]);
            }
        }

        private void dibujarPosicion(SpriteBatch Pantalla, Posicion posicion)
        {
            if (posicion != null) { 
                bool normalflag = true;
                int imagen = 0;
                int bubble = 0;
                // An unknown bando keeps row 0. ciudad shares the condado column, and nodo is not
                // drawn at all.
                switch (posicion.bando)
	            {
	                case "elrich":imagen = 0;break;
	                case "arturo":imagen = 1;break;
	                case "vikingo":imagen = 2;break;
	                case "paladin":imagen = 3;break;
	                case "rebelde":imagen = 4;break;                     
	            }

                switch (posicion.tipo)
                {
                    case TipoPosicion.ciudad: bubble = 0; break;
                    case TipoPosicion.condado: bubble = 0; break;
                    case TipoPosicion.ducado: bubble = 1; break;
                    case TipoPosicion.nodo: normalflag = false; break;
                }

                    if (normalflag) { 
                        // Each marker is centered on Pos; null cells from absent files are
                        // skipped.
                        if (elementos[imagen, bubble] != null)
                        Pantalla.Draw(elementos[imagen, bubble], new Vector2(posicion.Pos.X - (elementos[imagen, bubble].Width / 2), posicion.Pos.Y - (elementos[imagen, bubble].Height / 2)-camara), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.1f);
                        if (elementos[imagen, bubble+2] != null)
                            Pantalla.Draw(elementos[imagen, bubble+2], new Vector2(posicion.Pos.X - (elementos[imagen, bubble+2].Width / 2), posicion.Pos.Y - (elementos[imagen, bubble+2].Height / 2)-camara), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.3f);
                    }
              }
        }

        private void dibujarPosicion(SpriteBatch Pantalla, EjercitoMapa ejercito)
        {
            int yuy = frameactual;
            // Only armies on a path animate; the others show frame 0.
            if (ejercito.lugar != "camino")
                yuy = 0;
            // The sheet holds four frames side by side, so Width/8 is half a frame and centers it
            // horizontally, while the sprite's bottom sits 6 pixels below posicion. With Width 128
            // and frame 2, the source rectangle starts at x 64 and is 32 wide.
            if (ejercito != null)
                Pantalla.Draw(ejercito.dibujo,new Vector2(ejercito.posicion.X-(ejercito.dibujo.Width/8),ejercito.posicion.Y-ejercito.dibujo.Height+6-camara), new Rectangle(yuy*ejercito.dibujo.Width/4,0,ejercito.dibujo.Width/4,ejercito.dibujo.Height),Color.White,0,Vector2.Zero,1,ejercito.encarado,0.2f);
        }

        private void ajustarCamara()
        {
            // Without armies, the camera instead creeps down one pixel per frame until the map
            // bottom shows.
            if (ejercitos != null)
            {
                for (int i = 0; i < ejercitos.Length; i++)
                    if (ejercitos[i].Activo)
                    {
                        // Assumes a view 720 pixels tall with its middle at 360.
                        int pantallaenmedio = 360;
                        // limite is the army's vertical center. On a 1500-high map, limite 900
                        // gives camara 540, limite 1200 exceeds 1140 and clamps to 780, and
                        // exactly 360 leaves camara unchanged. With several active armies, the
                        // last one wins.
                        int limite = ((int)(ejercitos[i].posicion.Y - (ejercitos[i].dibujo.Height / 2)))/1;
                        if (limite > Mapita.Height - 360)
                            camara = Mapita.Height - 720;
                        else if (limite > pantallaenmedio)
                            camara = limite - pantallaenmedio;
                        else if (limite < pantallaenmedio)
                            camara = 0;
                    }
                   
            }
            else if (camara < Mapita.Height - 720)
                camara += 1;
        }

        private void avance(PlayerIndex mando)
        {
            // Only the press edge counts, so holding a trigger moves the selection once. With
            // three heroes, right from 2 wraps to 0 and left from 0 wraps to 2.
            if (GamePad.GetState(mando).Triggers.Right > 0 && previo.Triggers.Right == 0)
            {
                if (activo < heroes.Length - 1)
                    activo++;
                else activo = 0;
            }

            if (GamePad.GetState(mando).Triggers.Left > 0 && previo.Triggers.Left == 0)
            {
                if (activo > 0)
                    activo--;
                else activo = heroes.Length - 1;
            }
        }
    }
}
