/*
 * Pairs an id with a tipoPerseguidor; the one-argument constructor ignores its argument and yields
 * id -1 with tipo ninguno.
 */
namespace Modos.ZalreLix
{
    public struct prosecutor
    {
        public int id;
        public tipoPerseguidor tipo;
        public prosecutor(int a, int b)
        {
            this.id = a;
            this.tipo = (tipoPerseguidor)b;
        }
        public prosecutor(int a)
        {
            this.id = -1;
            this.tipo = tipoPerseguidor.ninguno;
        }
    }
}
