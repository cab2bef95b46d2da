/*
 * Carries one AI decision to other units: animation name, action name, target position and action
 * category. The two constructors differ only in how the category is given.
 */
using System;
using Microsoft.Xna.Framework;
using Modos;

namespace Modos.ZalreLix
{
    public struct SendIA
    {
        /// <summary>
        /// Struct para comunicar la IA con los demás compañeros.
        /// </summary>
        public string animacion, accion;
        public Vector2 destino;
        public tipoAccion clase;
        public SendIA(Vector2 Localizacion, string acto, string dibujo, string tipo)
        {
            animacion = dibujo;
            accion = acto;
            destino = Localizacion;
            if (tipo != null)
                clase = (tipoAccion)Enum.Parse(typeof(tipoAccion), tipo, false);
            else
                clase = tipoAccion.ataque;
        }
        public SendIA(Vector2 Localizacion, string acto, string dibujo, tipoAccion tipo)
        {
            animacion = dibujo;
            accion = acto;
            destino = Localizacion;
            clase = tipo;
        }
    }
}
