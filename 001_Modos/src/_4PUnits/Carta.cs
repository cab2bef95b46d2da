/*
 * Holds one card's number, suit, face flag and mode; a new card starts with volteada true and modo
 * enbaza.
 */
namespace Modos._4PUnits
{
    public class Carta
    {
        public modoCarta modo;
        public bool volteada;
        public int numero;
        public paloCarta palo;

        public Carta(int Numero, paloCarta Palo)
        {
            this.volteada = true;
            this.modo = modoCarta.enbaza;
            this.numero = Numero;
            this.palo = Palo;
        }

        /// <summary>
        /// Copies every field, all of them value types, so later changes to the copy leave the
        /// source card untouched.
        /// </summary>
        public Carta(Carta carta)
        {
            this.volteada = carta.volteada;
            this.modo = carta.modo;
            this.numero = carta.numero;
            this.palo = carta.palo;
        }
    }
}
