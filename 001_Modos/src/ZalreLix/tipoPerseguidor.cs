/*
 * Declares the roles a pursuer can take, with no logic attached.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using AlneDor;

namespace Modos.ZalreLix
{
    public enum tipoPerseguidor{
         /// <summary>
         /// atacante is the zero value, so an uninitialized field of this type reads as atacante,
         /// not ninguno.
         /// </summary>
         atacante
        , flanqueador
        , apoyoalto
        , apoyobajo
        , ninguno
    }
}
