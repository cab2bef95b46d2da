/*
 * Draws the party heads-up display: a portrait, life bar and life text for each hero in 220-pixel
 * columns, turbo and tiredness bars for the active fighter, ability icons for the heroes after the
 * first, and controller button hints. The constructor reads the heroes array, whose entries have
 * the form name=state, loads all textures and maps hero names to combatant IDs. update copies the
 * combatants' current values into the HUD's fields each frame, and dibujar renders only what
 * update last stored.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Modos.ZalreLix
{
    class HUDMokseteros : IHud
    {
        SpriteFont font;
        Texture2D[] caritas;
        Texture2D[] botones;
        Texture2D[] huecos;
        Texture2D[] rellenos;
        /// <summary>
        /// Rows of activasVisibles, activasApintar and botones describe heroes from the second
        /// entry on: row i belongs to mosketeros[i + 1].
        /// </summary>
        bool[][] activasVisibles;
        bool[][] activasApintar;
        string[] mosketeros;
        //Barritas
        Texture2D barritaRoja;
        Texture2D fondorojo;
        Texture2D barritaAzul;
        Texture2D fondoAzul;
        Texture2D barritaVerde;
        Texture2D fondoVerde;

        Texture2D marco;
        /// <summary>
        /// porcentajeBarravida, vidaentexto and IDs are indexed like mosketeros, with one slot per
        /// hero including the first.
        /// </summary>
        int[] porcentajeBarravida;
        string[] vidaentexto;
        string mensajeCansancio;
        int porcentajeBarraTurbo;
        int turboaactual;
        int porcentajeCansancio;
        int[] IDs;
        bool mostrarBotones;

        public HUDMokseteros(ContentManager content, Dictionary<int, IKombatiente>combatientes, string[] heroes)
        {
            mosketeros = heroes;
            botones = new Texture2D[mosketeros.Length - 1];
            for (int i = 0; i < botones.Length; i++) botones[i] = content.Load<Texture2D>("graficos/hud/botones" + mosketeros[i + 1].Split('=')[0]);

#region cargarHabilidades
            huecos = new Texture2D[3];
            for (int i = 0; i < huecos.Length; i++) huecos[i] = content.Load<Texture2D>("graficos/hud/iconostransparentes" + (i + 1).ToString());

            rellenos = new Texture2D[3];
            for (int i = 0; i < rellenos.Length; i++) rellenos[i] = content.Load<Texture2D>("graficos/hud/iconosMejoraspasivas" + (i + 1).ToString());

            activasVisibles = new bool[mosketeros.Length - 1][];
            for (int i = 0; i < activasVisibles.Length; i++) activasVisibles[i] = new bool[3];

            activasApintar = new bool[mosketeros.Length - 1][];
            for(int i=0;i<activasApintar.Length;i++)
            {
                // Every entry after the first must contain '=', and the word after it decides
                // which of the three ability icons are painted at all.
                string[] botonestats = mosketeros[i + 1].Split('=');
                // 'bien' paints all three, 'mal' none, and 'dopado' and 'despierto' the first two;
                // any other word leaves the row null.
                switch (botonestats[1])
                {
                    case "bien":
                        activasApintar[i] = new bool[] { true, true, true };
                        break;
                    case "mal":
                        activasApintar[i] = new bool[3];
                        break;
                    case "dopado":
                        activasApintar[i] = new bool[3];
                        activasApintar[i][0] = true;
                        activasApintar[i][1] = true;
                        break;
                    case "despierto":
                        activasApintar[i] = new bool[3];
                        activasApintar[i][0] = true;
                        activasApintar[i][1] = true;
                        break;
                    default:
                        break;
                }
            }
#endregion
            font = content.Load<SpriteFont>("fuentes/hudfont");
            barritaRoja = content.Load<Texture2D>("graficos/hud/barravida");
            fondorojo = content.Load<Texture2D>("graficos/hud/barravidafondo");
            barritaAzul = content.Load<Texture2D>("graficos/hud/barraturbo");
            fondoAzul = content.Load<Texture2D>("graficos/hud/barraturbofondo");
            barritaVerde = content.Load<Texture2D>("graficos/hud/barracansancio");
            fondoVerde = content.Load<Texture2D>("graficos/hud/barracansanciofondo");
            marco = content.Load<Texture2D>("graficos/hud/bordeblanco");
            caritas = new Texture2D[mosketeros.Length];
            for (int i = 0; i < mosketeros.Length; i++) caritas[i] = content.Load<Texture2D>("graficos/caras/" + mosketeros[i].Split('=')[0]);

            porcentajeBarravida = new int[mosketeros.Length];
            IDs = new int[mosketeros.Length];
            vidaentexto = new string[mosketeros.Length];

            // Matching compares the whole entry, including any '=state' part, with the combatant's
            // nombre; heroes with no match keep ID 0.
            foreach (IKombatiente kombati in combatientes.Values)
            {
                for (int j = 0; j < mosketeros.Length; j++)
                {
                    if(mosketeros[j].Equals(kombati.nombre))IDs[j]=kombati.ID;
                }
            }
        }


        public void update(ref Dictionary<int, IKombatiente>combatientes,int jugadorActivo,PlayerIndex mando)
        {
            // All ability slots are cleared each frame, so only values set below show, and the
            // slots of a player-controlled hero stay off.
            for (int i = 0; i < activasVisibles.Length; i++)
            {
                for (int j = 0; j < activasVisibles[i].Length; j++) activasVisibles[i][j] = false;
            }
            mostrarBotones = false;
            // Button hints show only while the left trigger of the given controller is pressed at
            // all.
            if (GamePad.GetState(mando).Triggers.Left > 0)mostrarBotones = true;
            //Barritas
            //Vida
            for(int i=0;i<mosketeros.Length;i++)
            {
                if( combatientes.ContainsKey(IDs[i]))
                {
                    porcentajeBarravida[i] = combatientes[IDs[i]].porcentajeVida;
                    vidaentexto[i] = combatientes[IDs[i]].textoVida;
                    // Ability slots are read only for non-player heroes and go into row i - 1,
                    // which is this hero's row given the offset between the arrays.
                    if (!combatientes[IDs[i]].jugador)
                    {
                        activasVisibles[i - 1][0] = combatientes[IDs[i]].preparadoTurbo;
                        activasVisibles[i - 1][1] = combatientes[IDs[i]].habilidadesActivas>0;
                        activasVisibles[i - 1][2] = combatientes[IDs[i]].habilidadesActivas>1;
                    }
                    
                }
                else
                {
                    // A hero absent from combatientes shows an empty bar and the text 'death'.
                    porcentajeBarravida[i] = 0;
                    vidaentexto[i] = "death";
                }
            }
            //Turbo
            if (combatientes.ContainsKey(jugadorActivo))
            {
                turboaactual = combatientes[jugadorActivo].turbo;
                porcentajeCansancio = combatientes[jugadorActivo].porcentajeAtaque;
                mensajeCansancio=combatientes[jugadorActivo].mensajejeAtaque;
                // Turbo is shown against a maximum of 13 using integer division: turbo 7 gives 700
                // / 13 = 53 percent.
                porcentajeBarraTurbo = (turboaactual *100/ 13);
            }
            else
            {
                // Without an active player both bars fall to zero, while turboaactual and
                // mensajeCansancio keep their last values and still appear in the texts.
                porcentajeBarraTurbo = 0;
                porcentajeCansancio = 0;
            }
        }

        public void dibujar(SpriteBatch Pantalla)
        {
            Vector2 posCodigoebanisata = new Vector2(102, 75);
            Vector2 posInicialBarras = new Vector2(184, 75);
            Vector2 posInicialTexto = new Vector2(205, 80);
            for (int i = 0; i < mosketeros.Length; i++)
            {
                // Bar width in pixels scales with the percentage: a 200-pixel bar at 45 percent
                // gives 90, and the source rectangle crops the texture to that width instead of
                // squashing it.
                int finalBarra = (barritaRoja.Width * porcentajeBarravida[i]) / 100;
                // Each hero's column sits 220 pixels right of the previous one, and the portrait
                // is drawn at 74 by 83 pixels.
                Pantalla.Draw(caritas[i], new Rectangle((int)posCodigoebanisata.X + 220 * i, (int)posCodigoebanisata.Y, 74, 83), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
                Pantalla.Draw(fondorojo, new Rectangle((int)posInicialBarras.X + 220 * i, (int)posInicialBarras.Y, fondorojo.Width, fondorojo.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.95f);
                Pantalla.Draw(barritaRoja, new Rectangle((int)posInicialBarras.X + 220 * i, (int)posInicialBarras.Y, finalBarra, barritaRoja.Height), new Rectangle?(new Rectangle(0, 0, finalBarra, barritaRoja.Height)), Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.97f);
                Pantalla.Draw(marco, new Rectangle((int)posInicialBarras.X + 220 * i, (int)posInicialBarras.Y, marco.Width, marco.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
                Pantalla.DrawString(font, vidaentexto[i], new Vector2(posInicialTexto.X + 220 * i, posInicialTexto.Y), Color.White, 0, Vector2.Zero,1f, SpriteEffects.None,1f);
            }
            //Turbo
            int finalBarraTurbo = porcentajeBarraTurbo * barritaAzul.Width / 100;
            string textoTurbo = turboaactual.ToString() + "/13";
            // The turbo bar sits 40 pixels below the first hero's life bar and takes its
            // background size and bar height from the red textures.
            Pantalla.Draw(fondoAzul, new Rectangle((int)posInicialBarras.X, (int)posInicialBarras.Y + 40, fondorojo.Width, fondorojo.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.95f);
            Pantalla.Draw(barritaAzul, new Rectangle((int)posInicialBarras.X, (int)posInicialBarras.Y + 40, finalBarraTurbo, barritaRoja.Height), new Rectangle?(new Rectangle(0, 0, finalBarraTurbo, barritaRoja.Height)), Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.97f);
            Pantalla.Draw(marco, new Rectangle((int)posInicialBarras.X, (int)posInicialBarras.Y + 40, marco.Width, marco.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
            Pantalla.DrawString(font, textoTurbo, new Vector2(posInicialTexto.X, posInicialTexto.Y + 40), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                 //Cansancio
            int finalBarraCansancio = porcentajeCansancio * barritaVerde.Width / 100;
            // The tiredness bar sits 80 pixels below the first life bar and shows the active
            // fighter's porcentajeAtaque with its message.
            Pantalla.Draw(fondoVerde, new Rectangle((int)posInicialBarras.X, (int)posInicialBarras.Y + 80, fondorojo.Width, fondorojo.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.95f);
            Pantalla.Draw(barritaVerde, new Rectangle((int)posInicialBarras.X, (int)posInicialBarras.Y + 80, finalBarraCansancio, barritaRoja.Height), new Rectangle?(new Rectangle(0, 0, finalBarraCansancio, barritaRoja.Height)), Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.97f);
            Pantalla.Draw(marco, new Rectangle((int)posInicialBarras.X, (int)posInicialBarras.Y + 80, marco.Width, marco.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 1f);
            Pantalla.DrawString(font, mensajeCansancio, new Vector2(posInicialTexto.X, posInicialTexto.Y + 80), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            //Habilidades
            Vector2 posHabilidades = new Vector2(404, 114);
            // Icon x is 404 + 220 * i + 45 * j, so row i starts at 184 + 220 * (i + 1), the bar
            // column of hero i + 1, and its three icons are 45 pixels apart.
            for (int i = 0; i < activasVisibles.Length; i++)
            {
                for (int j = 0; j < activasVisibles[i].Length; j++)
                {
                    if (activasApintar[i][j])
                    {
                        Texture2D colorteKinder;
                        // A painted slot shows the filled icon when the ability is ready and the
                        // hollow one otherwise.
                        if (activasVisibles[i][j])colorteKinder = rellenos[j];
                        else colorteKinder = huecos[j];
                        Pantalla.Draw(colorteKinder, new Vector2(posHabilidades.X + 220 * i+45*j, posHabilidades.Y), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.97f);
                    }
                    
                }
            }
            //Botones
            if (mostrarBotones)
            {
                // Button hints sit 40 pixels under the ability icons of the same hero.
                for (int i = 0; i < botones.Length; i++)
                {
                    Pantalla.Draw(botones[i], new Vector2(posHabilidades.X + 220 * i, posHabilidades.Y +40), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.97f);
                }
            }
        }
    }
}
