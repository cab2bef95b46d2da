namespace Modos.bridanex
{
    /// <summary>
    /// Armour data: bonuses, a movement penalty, defence against any weapon and durability before
    /// it is removed.
    /// </summary>
    public class Armadura
    {
        /// <summary>
        /// Listado de bonificadores de esta armadura
        /// </summary>
        public ElementoBonificador[] bonifs;
        /// <summary>
        /// penalizador sobre la velocidad de movimiento total de la cartsa
        /// </summary>
        public int penal;
        /// <summary>
        /// defensa que genera ante el impacto de ataques de cualquier arma
        /// </summary>
        public int defensa;
        /// <summary>
        /// durabilidad total de la armadura antes de desaparecer de la pj
        /// </summary>
        public int dureza;
        /// <summary>
        /// tipo de armadura para los brazos o el torso
        /// </summary>
        public string tipo;
        
    }
}
