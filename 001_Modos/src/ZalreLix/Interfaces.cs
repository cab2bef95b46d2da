/*
 * Declares the combat contracts: animations, the IA controller, the fighter, graphic effects,
 * moving elements and the HUD. A fighter such as CombatienteBasico owns an IAinterface and calls
 * its update every normal frame with the repetition count from its graphics, taking destination,
 * animation and action from the returned SendIA. Fighters are passed around keyed by ID in a
 * Dictionary, which both IAinterface.update and IElemento.update receive by reference.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Modos.ZalreLix
{
    /// <summary>
    /// Interfaz que implementa los componentes necesarios para realizar las animaciones del Ralvavex
    /// Las animaciones del Kombate. corresponden con la implementación de esta clase
    /// </summary>
    public interface IAnimacion
    {
        float mostrarTiempo { get; }//sólo como opcional!
        int numFrames { get; }
        int frameActual { get; }
        string Nombre { get; }
        /// <summary>
        /// Same two-phase order as the fighter graphics: phase one takes a speed score and returns
        /// a count, and phase two receives the position.
        /// </summary>
        int updateFase1(GameTime time, int velocidad);
        void updateFase2(Vector2 position);
        void dibujar(SpriteBatch pantalla, int camx, int camy);
        void dibujar(SpriteBatch pantalla, int camx, int camy,int Z,Texture2D shadow);
        void inicializar();
        void inicializar(int framecount, float tiempo);
        int alto { get; }
        int ancho { get; }
    }
    //***************************IA INTERFACES**************************//
    public interface IAinterface
    {
        /// <summary>
        /// CombatienteBasico passes its graphics' repetition count as the first argument and its
        /// shared Random as transformacion, then copies destino and animacion from the result.
        /// </summary>
        SendIA update(int repeticiones, ref Dictionary<int,IKombatiente> luchadores, ref Atrezzo[] coberturas, IKombatiente actual, Rectangle area,PlayerIndex mando,bool[] botones, Random transformacion, GameTime time);
        bool quieto { get; }
        /// <summary>
        /// CombatienteBasico exposes this as its actuando property.
        /// </summary>
        bool Realizado { get; }
        string encarado { get; set; }
        /// <summary>
        /// CombatienteBasico sends "marear" or "aturdido" here after a hit.
        /// </summary>
        void aturdido(string estado);
        /// <summary>
        /// Name of the animation CombatienteBasico loads in finalizar after reinicializar.
        /// </summary>
        string ostiado { get; }
        /// <summary>
        /// CombatienteBasico writes the sheet's idle animation here whenever the two differ.
        /// </summary>
        string setAnimacionParado { get; set; }
        void setAceleracion(int speed);
        void setAceleracion(int speed, int height, bool lanzado);
        int aceleracion { get; }
        /// <summary>
        /// Cleared to "none" through IKombatiente.rebotar.
        /// </summary>
        string rebotado { get; set; }
        bool Moviendose { get;  }
        int Z { get; }
        void reinicializar();
        void setZ(int zeta);
        /// <summary>
        /// Receives a new prosecutor when the owning fighter compacts its pursuer slots.
        /// </summary>
        void cambiarEstadoProsecutor(prosecutor estadoProsecutor);
        void girar(string donde);
        void reasignar(int asignacion);
        string accionMuerte();
        bool PreparadoTurbo { get; }
    }
    //***************************INTERFAZ DE PERSONAJE***************************
    public interface IKombatiente
    {
        int habilidadesActivas { get; }
        bool imposibleArrojar { get; set; }
        bool preparadoTurbo { get; }
        string nombre { get; }
        void finalizar();
        SoundEffectInstance tish { get; set; }
        string rebotado { get; }
        string bando { get; }
        estadoGuerrero situacion { get; }
        int ID { get; }
        bool vivo { get; }
        bool jugador { get; set; }
        bool jugable { get; }
        bool actuando { get; }
        bool arrojado { get; }
        int aceleracion { get; }
        string encarado { get; set; }
        int frameActual { get; }
        Rectangle colision { get; }
        Vector2 pos { get; }
        Awesome ficha { get; set; }
        /// <summary>
        /// In CombatienteBasico the result is "def" for a dodge or a hit with no reported effect,
        /// and "none" otherwise.
        /// </summary>
        string recibirImpacto(Ataque golpe,IKombatiente agresor);
        string recibirImpactoArea(Ataque golpe, IKombatiente agresor, int areafectada);
        /// <summary>
        /// In CombatienteBasico this returns null unless the fighter is in the normal state and its
        /// IA chose an action.
        /// </summary>
        Accion update(GameTime time, ref Dictionary<int, IKombatiente> luchadores, ref Atrezzo[] coberturas, Rectangle area, PlayerIndex mando, bool[] botones);
        void dibujar(SpriteBatch pantalla, int camx, int camy);
        Texture2D cadaver { get; }
        void rebotar();
        void causaRetardada(Ataque efecto);
        /// <returns>
        /// Devuelve un array con todos los ataques del arma principal
        /// </returns>
        Ataque[] ataquesArmaPrincipal();
        /// <returns>
        /// Devuelve un array con todos los ataques del arma indicada en el parámetro del método
        /// </returns>
        Ataque[] ataquesArmaElegida(int arma);
        /// <returns>
        /// Devuelve la tirada de ataque realizada contra un IKombatiente defensor
        /// </returns>
        int tirada(IKombatiente defensor, Ataque atk);
        void elevar(int zeta);
        int Perdonado { get; }
        /// <summary>
        /// In CombatienteBasico the result holds the slot given to the pursuer, or prosecutor(0)
        /// when all four slots are taken.
        /// </summary>
        prosecutor adjudicarPerseguidores(int luchador);
        void cambiarestadoProsecutor(prosecutor nuevoEstado);
        void lanzarAtaque(Ataque atk);
        int lanzarDado(int limite);
        int obtenerInteligencia { get; }
        IKombatiente reasignar(int id);
        string devolverMuerte();
        void morir();
        bool blancoYaAsignado { get; set; }
        /// <summary>
        /// CombatienteBasico clamps the value it returns to 0..13.
        /// </summary>
        int turbo { get; set; }
        int penalizacionAtaque { get; }
        bool poseePerk(string perk);
        void personalizar();
        int porcentajeVida { get; }
        string textoVida { get; }
        void RecuperarAtaque();
        int porcentajeAtaque { get; }
        string mensajejeAtaque { get; }
    }
    /// <summary>
    /// Interfaz para realizar efectos en el juego
    /// </summary>
    interface IEfectoGrafico
    {
        void dibujar(SpriteBatch pantalla, AlmacenImagenes imagenes);
        bool update(GameTime time, ref List<IElemento> elementos);
    }
    /// <summary>
    /// Interfaz para restringir los movimientos y realizar daños y efectos al modificar sus posiciones.
    /// </summary>
    interface IElemento
    {
        int dueño { get; }
        bool update(GameTime time, ref Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo, Rectangle area, AlmacenAudios sonidos);
        void Dibujar(SpriteBatch Pantalla, AlmacenImagenes disparos,int camX,int camY);
    }
    interface IHud
    {
        void update(ref Dictionary<int,IKombatiente> combatientes, int jugadorActivo, PlayerIndex mando);
        void dibujar(SpriteBatch Pantalla);
    }
}
