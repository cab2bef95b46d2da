/*
 * Holds a damage result, amount and percentage; the constructor takes them in the order resultado,
 * cantidad, afeccion, porcentaje.
 */
namespace Modos.bridanex
{
    public class PunteroDaño
    {
        public string resultado;
        public string afeccion;
        public int cantidad;
        public int porcentaje;
public PunteroDaño(string a,int b,string c,int d){
this.resultado = a;
this.cantidad = b;
this.porcentaje = d;
this.afeccion = c;
}
    }
}
