namespace Modos.ZalreLix
{
    /// <summary>
    /// The tactical state. Only normal lets a fighter take turns in update.
    /// </summary>
    public enum estadoGuerrero
    {
        normal,//acciones comunes
        golpeado,//no se puede mover a la vez de animar
        aturdido,//no se puede hacer nada, el control lo lleva de repente la IA.
    }
    public enum tipoImpacto
    {
        impacto,
        corte,
        perforacion,
        energia,
        nada,
        bloqueado
    }
    public enum tipoAccion
    {
        /// <summary>
        /// Action classes. IcoA use this class only.
        /// </summary>
        ataque, special, disparo, zona, colision, suicidio,disparodoble,apoyo//LOS IcoA TENDRÁN ESTA CLASE ÚNICAMENTE. "ACCIONES CLARAS"
    }
}
