/*
 * Edge-detected input checks: each compares the live pad or keyboard state with a snapshot the
 * caller saved on the previous frame, so a held button reports true only on the frame it goes
 * down.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AlneDor
{
    public static class ApoyoControl
    {
        public static bool boton(Buttons boton, GamePadState Previo, PlayerIndex mando)
        {
           return GamePad.GetState(mando).IsButtonDown(boton) && !(Previo.IsButtonDown(boton));
        }
        public static bool tecla(Keys boton, KeyboardState previo)
        {
            return Keyboard.GetState().IsKeyDown(boton)&&!previo.IsKeyDown(boton);
        }
        /// <summary>
        /// Any fresh press of A, B, X, Y, Back, Start, Escape or Enter counts.
        /// </summary>
        public static bool ExitCinema(GamePadState previo, PlayerIndex mando, KeyboardState state)
        {
            return boton(Buttons.A, previo, mando) || boton(Buttons.B, previo, mando) || boton(Buttons.X, previo, mando) || boton(Buttons.Y, previo, mando) || boton(Buttons.Back, previo, mando) || boton(Buttons.Start, previo, mando) || tecla(Keys.Escape, state) || tecla(Keys.Enter, state);
        }
    }
}
