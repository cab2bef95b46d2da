/*
 * Declares the weapon contract: one method builds a PaqueteGolpe from an Ataque, its Personaje, a
 * distance and a Random, and read-only properties describe names, munitions, legal attacks,
 * cargador, defensa and bonuses.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlneDor;
using Modos.cnpturnos;

namespace Modos.bridanex
{
    public interface IArma{
   
        /// <summary>
        /// The Random comes from the caller, so the weapon draws from the caller's generator rather
        /// than one it owns.
        /// </summary>
        PaqueteGolpe ataque(Ataque atak
            , Personaje lanzador
            , int distancia
            , Random azar);

        string tipo { get; }
        
        string nombre { get; }
        
        string nombrespañol { get; }
        
        string nombreingles { get; }
        
        string[] municionesAceptadas { get; }
        
        string[] ataqueslegales { get; }
        
        int cargador { get; }
        
        int defensa { get; }
        
        ElementoBonificador[] bonifs { get; }
    }
}
