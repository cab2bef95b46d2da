/*
 * Runs one battle between two armies by switching between two phases. While a flag is set, a card
 * interface gathers orders until it yields a resolved turn; a drawing object then plays that turn
 * out and hands control back when it finishes. Around either phase, units of both sides are tired
 * and given timed perks before, and get morale effects and normalization after. Update reports
 * "none" while both armies stand and "salida" once either is defeated. The constructor must load
 * the allied army before its faction texture, whose path is built from that army.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Modos._4PUnits
{
    public class Batalla:IModo
    {
        /// <summary>
        /// True while the card interface collects orders; false while the stored turn result is
        /// played out.
        /// </summary>
        bool interfaz;
        string[][] perks;
        DibujarBatalla lienzo;
        special[] heroe;//DEPRECATED
        special[] enemigo;//DEPRECATED
        Texture2D fondo;
        Texture2D[] items;
        InterfaceCartas InterfazDeControl;	
		Random azar;
        Ejercito aliado;
        Ejercito rival;
        ListarSpecial listadeMagias;
        Unidad[] cambios;
        /// <summary>
        /// Turn returned by the interface, kept across frames so the drawing phase can keep
        /// consuming it until it reports completion.
        /// </summary>
        turnoResuelto resultado;

        public bool terminado
        {
            get
            {
                return true;
            }
        }
        public Batalla(ContentManager Content,PlayerIndex mando, string idioma, string ally, string enemy)
		{
            listadeMagias = new ListarSpecial(Content);
            perks = Content.Load<string[][]>("datos/registrosBatalla/listaPerks");
            // Seeded with the current millisecond, so the seed lies between 0 and 999.
            azar = new Random(DateTime.Now.Millisecond);
            fondo = Content.Load<Texture2D>("graficos/batalla/fondoPrueba");
            items = new Texture2D[3];
            items[0] = Content.Load<Texture2D>("graficos/batalla/alma");
            string[][] ejercitolist = Content.Load<string[][]>("datos/registrosBatalla/listaEjercitos");
            DataEjercito aliedEj = null;
            DataEjercito enemyEj = null;
            // Column 1 of each row is compared without case to both names; if several rows match,
            // the last wins, and if none does the reference stays null and is passed on as is.
            for (int i = 0; i < ejercitolist.Length; i++)
            {
                if (ejercitolist[i][1].Equals(ally, StringComparison.InvariantCultureIgnoreCase)) aliedEj = new DataEjercito(ejercitolist[i]);
                if (ejercitolist[i][1].Equals(enemy, StringComparison.InvariantCultureIgnoreCase)) enemyEj = new DataEjercito(ejercitolist[i]);
            }
            aliado = new Ejercito(Content, aliedEj, idioma);
            rival = new Ejercito(Content, enemyEj, idioma);
            items[1] = Content.Load<Texture2D>("graficos/battlepower/elrich");
            items[2] = Content.Load<Texture2D>("graficos/battlepower/" + aliado.bando);

            Unidad[] DEPRECATEDhandles = new Unidad[4] { aliado.atacante, aliado.defensor, rival.defensor, rival.atacante };
            InterfazDeControl = new InterfaceCartas(Content, aliado, rival, mando, idioma, DEPRECATEDhandles,listadeMagias);
            // Random.Next with the current second as bound returns 0 when that second is 0,
            // otherwise a value below it.
            lienzo = new DibujarBatalla(DEPRECATEDhandles, azar.Next(DateTime.Now.Second), mando,items, Content.Load<SpriteFont>("fuentes/batalla"),listadeMagias);
            interfaz = true;
		}
        /// <summary>
        /// avanza paralelamente todos los elementos de la batalla.
        /// en caso de este turno detectar el fin de la batalla retornara el resultado,
        /// mientras sea none la batalla no habra acabado
        /// </summary>
        public string update(GameTime time, AlneDor.DataBase data, PlayerIndex mando)
        {
            ajustesParaUpdate();
            
            // Rebuilt every frame so the interface sees whichever units are attacker and defender
            // right now.
            Unidad[] DEPRECATEDhandles = new Unidad[4] { aliado.atacante, aliado.defensor, rival.atacante, rival.defensor };
            if (interfaz)
            {
                turnoResuelto turnosresueltos = (InterfazDeControl.update(time, mando,aliado,rival,DEPRECATEDhandles));
                if (turnosresueltos != null)
                {
                    interfaz = false;
                    resultado = turnosresueltos;
                }
            }
            else
            {
                // A true return means playback of the turn is over, so orders are gathered again.
                if (lienzo.Update(time, ref aliado, ref rival, resultado)) interfaz = true;
            }
            ajusttesFinales();
            if (!lienzo.iniciar) lienzo.retirarHuidos(aliado, rival, time);
            // The allied side is checked first, so a frame where both fall takes the defeat
            // branch; both branches end in "salida".
            if (aliado.derrota()) return estadisticasBatalla(false);
            else if (rival.derrota()) return estadisticasBatalla(true);
            return "none";
        }
        public void dibujar(SpriteBatch pantalla)
        {
            pantalla.Draw(fondo, new Rectangle(0, 0, 1280, 720), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.000001f);
            lienzo.Dibujar(pantalla,InterfazDeControl);
            // Cards are drawn only during the order phase.
            if (interfaz) InterfazDeControl.dibujarInterfaz(pantalla);
        }

        /// <summary>
        /// Each pass decrements both attacker and defender exhaustion once per unit of that army,
        /// so with 5 allied units the allied attacker loses 5 per frame; each unit then tires and
        /// applies its timed perks from the loaded perk table.
        /// </summary>
        private void ajustesParaUpdate()
        {
            for (int i = 0; i < aliado.Unidades.Length; i++)
            {
                aliado.atacante.agotamiento--;
                aliado.defensor.agotamiento--;
                aliado.Unidades[i].cansarse();
                aliado.Unidades[i].aplicarTempoPerks(perks);
            }
            for (int i = 0; i < rival.Unidades.Length; i++)
            {
                rival.atacante.agotamiento--;
                rival.defensor.agotamiento--;
                rival.Unidades[i].cansarse();
                rival.Unidades[i].aplicarTempoPerks(perks);
            }
        }
        /// <summary>
        /// Morale is computed for both armies before any unit is normalized.
        /// </summary>
        private void ajusttesFinales()
        {
            aliado.calcularEfectosMoral();
            rival.calcularEfectosMoral();
            for (int i = 0; i < aliado.Unidades.Length; i++)
            {
                aliado.Unidades[i].normalizar();
            }
            for (int i = 0; i < rival.Unidades.Length; i++)
            {
                rival.Unidades[i].normalizar();
            }
        }
        /// <summary>
        /// The battle is an overlay, so won or lost it ends with "salida".
        /// </summary>
        private string estadisticasBatalla(bool ganador)
        {
            return "salida";
        }
    }
}
