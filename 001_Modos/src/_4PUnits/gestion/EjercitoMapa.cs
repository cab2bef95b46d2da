/*
 * Moves an army token across a map made of named Posicion nodes. The constructor places the token
 * on the node whose name matches the army's location. On each Update, a token between nodes steps
 * one unit along its last direction until its coordinates exactly equal a node's. On a node, it
 * records that node's name, and if the army is the hero currently selected, gamepad input may
 * start it along one of the directions the node allows.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Modos._4PUnits.gestion
{
    public class EjercitoMapa
    {
        /// <summary>
        /// Last direction chosen ('n', 's', 'e', 'o'); it stays set so that avanzar keeps moving
        /// the same way between nodes, and before any choice it matches no case.
        /// </summary>
        char direccion;

        public Vector2 posicion;

        public Texture2D dibujo;
        public string nombre;
        public string lugar;
        public bool Activo;

        public SpriteEffects encarado = SpriteEffects.None;

        public EjercitoMapa(DataEjercito ejercito, Posicion[] posiciones, ContentManager Content)
        {
            Activo = false;
            nombre = ejercito.nombre;
            lugar = ejercito.posicion;

            // If several nodes match, the last one wins; if none match, posicion stays at
            // Vector2.Zero.
            for (int i = 0; i < posiciones.Length; i++)
            {
                if (posiciones[i].nombre.Equals(lugar, StringComparison.CurrentCultureIgnoreCase))
                {
                    posicion = posiciones[i].Pos;
                }
            }

            // The texture is looked up by the army's name, so every army needs a matching asset.
            dibujo = Content.Load<Texture2D>("graficos/mapa/heroes/" + nombre);
        }

        public void Update(GameTime time, Posicion[] pos, PlayerIndex mando, string[] heroes, int activo,GamePadState previo)
        {

            // Activo follows the hero slot selected by index activo, recomputed each call.
            if (heroes[activo].Equals(nombre))
                Activo = true;
            else
                Activo = false;

            // Node detection needs exact coordinate equality, so the token counts as off-node
            // until a unit step lands precisely on a node.
            if (DataLugarLugar(pos) == null)
                avanzar(pos);
            else
            {
                bool EsPJ = false;
                // While resting on a node, lugar takes that node's name.
                lugar = DataLugarLugar(pos).nombre;
                for (int i = 0; i < heroes.Length; i++)
                    if (heroes[i].Equals(nombre))
                    {
                        EsPJ = true;
                        if (heroes[activo].Equals(nombre))
                        {
                            control(DataLugarLugar(pos).direccion, direcciones(previo,mando));
                        }
                    }
                // Armies not listed among the heroes go to IAControl instead of reading the
                // gamepad.
                if (!EsPJ)
                    IAControl(DataLugarLugar(pos).direccion, pos);
            }

        }
        /// <summary>
        /// Returns the matching node name as it is stored in posiciones (matched ignoring case), or
        /// "camino" when the token is between nodes.
        /// </summary>
        public string nombreLugar(Posicion[] posiciones)
        {
            for(int i=0;i < posiciones.Length;i++)
            {
                if (posiciones[i].nombre.Equals(lugar, StringComparison.CurrentCultureIgnoreCase))
                {
                    return posiciones[i].nombre;
                }
            }
            return "camino";
        }

        /// <summary>
        /// Returns the node at exactly the token's coordinates, or null.
        /// </summary>
        public Posicion DataLugarLugar(Posicion[] posiciones)
        {
            for (int i = 0; i < posiciones.Length; i++)
            {
                if (posiciones[i].Pos.X == posicion.X && posiciones[i].Pos.Y == posicion.Y)
                {
                    return posiciones[i];
                }
            }
            return null;
        }

        /// <summary>
        /// One unit per call in the remembered direction; lugar becomes "camino" even when
        /// direccion is unset and nothing moves.
        /// </summary>
        public void avanzar(Posicion[] posiciones)
        {
            lugar = "camino";
            switch (direccion)
            {
                case 'n':
                    posicion.Y -= 1;
                    break;
                case 's':
                    posicion.Y += 1;
                    break;
                case 'e':
                    posicion.X += 1;
                    break;
                case 'o':
                    posicion.X -= 1;
                    break;

            }
        }

        /// <summary>
        /// Input is checked in the order north, south, east, west, and only the first pressed
        /// direction counts; if the node forbids it (pos index 0 to 3 in that same order), nothing
        /// moves even when another direction is also held.
        /// </summary>
        public void control(bool[] pos, bool[] direcciones)
        {

            if (direcciones[0])
            {
                if (pos[0])
                {
                    direccion = 'n';
                    posicion.Y -= 1;
                }
            }
            else if (direcciones[1])
            {
                if (pos[1])
                {
                    direccion = 's';
                    posicion.Y ++;
                }
            }
            else if (direcciones[2])
            {
                if (pos[2])
                {
                    direccion = 'e';
                    // Facing east flips the sprite horizontally, and facing west restores it;
                    // north and south keep the current facing.
                    encarado = SpriteEffects.FlipHorizontally;
                    posicion.X += 1;
                }
            }
            else if (direcciones[3])
            {
                if (pos[3])
                {
                    direccion = 'o';
                    encarado = SpriteEffects.None;
                    posicion.X -= 1;
                }
            }
            
        }
        public void IAControl(bool[] pos, Posicion[] posiciones)
        {
            
        }

        /// <summary>
        /// Steps north only while Y is above zero.
        /// </summary>
        public void movimientoPrueba()
        {
            if (posicion.Y > 0)
            {
                posicion.Y -= 1;
            }
        }
        /// <summary>
        /// Any stick deflection or D-pad press counts, giving flags in the order north, south,
        /// east, west.
        /// </summary>
        public bool[] direcciones(GamePadState previo, PlayerIndex mando)
        {
            bool[] direcciones = new bool[4];

            direcciones[0] = (GamePad.GetState(mando).ThumbSticks.Left.Y > 0 || GamePad.GetState(mando).DPad.Up == ButtonState.Pressed);
            
            direcciones[1] = (GamePad.GetState(mando).ThumbSticks.Left.Y < 0 || GamePad.GetState(mando).DPad.Down == ButtonState.Pressed);
            
            direcciones[2] = (GamePad.GetState(mando).ThumbSticks.Left.X > 0 || GamePad.GetState(mando).DPad.Right == ButtonState.Pressed);

            direcciones[3] = (GamePad.GetState(mando).ThumbSticks.Left.X < 0 || GamePad.GetState(mando).DPad.Left == ButtonState.Pressed);
            
            return direcciones;
        }

    }
}
