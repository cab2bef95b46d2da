using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Modos.ZalreLix 
{
    /// <summary>
    /// Fires two shots from one attack: the first after frame 1, the second after frame 3 and 16
    /// pixels lower, then removes itself.
    /// </summary>
    class DisparoDoble: IElemento
    {
        private int id;
        private int correcion;
        private int ataquin;
        private string direccion;
        private string bando;
        private string pang;
        private string bala;
        private IKombatiente Inicial;
        private tipoImpacto tipogolpe;
        private Ataque atak;
        private bool primerdisparo;
        private ElementDome masterdome;

        public int dueño
        {
            get
            {
                return id;
            }
        }

        public DisparoDoble(int ID, IKombatiente inicial,string bang,string dibu,int correccionAltura,int ataque,ElementDome dome)
        {
            id = ID;
            atak = inicial.ataquesArmaElegida(1)[ataque];
            ataquin = ataque;
            tipogolpe = atak.tipo;
            // The 66 offset is taken off the height correction only for the first shot's base.
            correcion = correccionAltura - 66;
            bando = inicial.bando;
            Inicial = inicial;
            pang = bang;
            bala = dibu;
            masterdome = dome;
        }

             public bool update(GameTime time, ref Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo, Rectangle area, AlmacenAudios sonidos)
        {
            // Returning true removes this element.
            if (!combatientes.ContainsKey(id)) return true; // En caso de que el propietario haya desaparecido el disparo no existe
            if (combatientes[id].frameActual > 1 && !primerdisparo)
            {
                masterdome.voidañadirElementoDirectamente(new Disparo(id, Inicial, pang, bala, correcion,ataquin, sonidos)); // No quiero que la bala salga de su dueño, prefiero que le siga un poco, lo suficiente como para golpearle
                primerdisparo = true;
            }
            if (combatientes[id].frameActual > 3)
            {
                masterdome.voidañadirElementoDirectamente(new Disparo(id, Inicial, pang, bala, correcion+16, ataquin, sonidos)); // No quiero que la bala salga de su dueño, prefiero que le siga un poco, lo suficiente como para golpearle
                return true;
            }
            else return false;
                      
        }

        public void Dibujar(SpriteBatch Pantalla, AlmacenImagenes disparos,int camX, int camY)
        {
            
        }
    }
    /// <summary>
    /// Side-view projectile. It moves 50 pixels per update, hits the first opposing fighter, and
    /// loses strength as it passes through scenery.
    /// </summary>
    class Disparo : IElemento
    {
        private bool destruyendose;
        private tipoImpacto tipogolpe;
        private int ajusteAlturaColision; // La altura de la que partirá la imagen del disparo
        private Ataque atak; // El ataque que suelta quien lanza el disparo
        private Rectangle zonaverde; // Superficie de la pantalla con lar medidas del disparo
        private Texture2D shoot; // Imagen que muestra el disparo
        private int id; 
        private int correcion; // corrección de altura
        private string direccion; // izquierda o derecha?
        private string bando; // A que facción o tribu pertenece
        private string pang; // Nombre del efecto de sonido
        private string bala; // Nombre de la imagen del disparo en si
        private List<Golpe> animacionesOstia = new List<Golpe>(); // Animaciones que surgen cuando el disparo impacta contra algo o alguien
        private List<Rectangle> coberturasGolpiadas = new List<Rectangle>(); // coberturas del entorno a los que ha dado pero no ha roto
        private bool asignado; // El disparo es una entidad engañosa, carece de las situaciones iniciales hasta que dispara, si no se espera a lanzarse. Este campo sirve entonces para indicar a la maquina de estados del juego si puede ser enviado a su destino o no
        private float altura; // Por plano
        private IKombatiente parastia; // Es quien lanza el disparo

        public int dueño
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Delayed shot: it spends ammunition now but only takes position and sound once the
        /// owner's animation passes frame 2.
        /// </summary>
        public Disparo(int ID, IKombatiente inicial,string bang,string dibu,int correccionAltura,int ataque)
        {
            id = ID;
            atak = inicial.ataquesArmaElegida(1)[ataque];
            inicial.lanzarAtaque(atak); // Descuento la munición que consume mi ataque si lo hubiera
            tipogolpe = atak.tipo;
            correcion = correccionAltura;
            bando = inicial.bando;
            parastia = inicial;
            pang = bang;
            bala = dibu;
        }

        public Disparo(int ID, IKombatiente inicial, string bang, string dibu, int correccionAltura,int ataque, AlmacenAudios sonidos) // Este constructor lanza el disparo de inmediato
        {
            id = ID;
            atak = inicial.ataquesArmaElegida(1)[ataque];
            inicial.lanzarAtaque(atak); // Descuento la munición que consume mi ataque si lo hubiera
            tipogolpe = atak.tipo;
            correcion = correccionAltura;
            bando = inicial.bando;
            parastia = inicial;
            pang = bang;
            if(pang != "none") sonidos.obtenerAudio(pang).Play(); // Solo si el ataque emite un ruido este se emitirá
            // Example: a collision height of 20 and a correction of 10 draw the sprite 90 pixels
            // above the hitbox top.
            ajusteAlturaColision = inicial.colision.Height * 4 + correcion; // Indica altura aproximada en la que iniciará el disparo en la imagen
            direccion = inicial.encarado;
            if (direccion.Equals("i"))
            {
                Rectangle a = inicial.colision;
                // Starts two widths ahead of the shooter's hitbox, so the shooter cannot hit
                // itself.
                zonaverde = new Rectangle(a.X - a.Width * 2, a.Y, a.Width, a.Height);
            }
            else
            {
                Rectangle a = inicial.colision;
                zonaverde = new Rectangle(a.X + a.Width * 2, a.Y, a.Width, a.Height);
            }
            // Layer depth follows the shooter's Y, slightly in front, so sprites lower on screen
            // draw over it.
            altura = inicial.pos.Y * 0.001f + 0.0001f;
            asignado = true;
            bala = dibu;
        }
         
        public bool update(GameTime time, ref Dictionary<int, IKombatiente> combatientes, Atrezzo[] atrezzo, Rectangle area, AlmacenAudios sonidos)
        {
            if (!asignado)
            {
                if (!combatientes.ContainsKey(id)) return true; // En caso de que el propietario haya desaparecido el disparo no existe
                if (combatientes[id].frameActual > 2)
                {
                    if (pang != "none") sonidos.obtenerAudio(pang).Play(); // Solo si el ataque emite un ruido este se emitirá
                    ajusteAlturaColision = combatientes[id].colision.Height*4 + correcion; // Indica altura aproximada en la que iniciará el disparo en la imagen
                    direccion = combatientes[id].encarado;
                    if (direccion.Equals("i"))
                    {
                        Rectangle a = combatientes[id].colision;
                        zonaverde = new Rectangle(a.X - a.Width * 2, a.Y, a.Width, a.Height);
                    }
                    else
                    {
                        Rectangle a = combatientes[id].colision;
                        zonaverde = new Rectangle(a.X + a.Width * 2, a.Y, a.Width, a.Height);
                    }
                    altura = combatientes[id].pos.Y * 0.001f + 0.0001f;
                    asignado = true;
                }
            }
            else
            {
                if (!destruyendose)
                {
                    int dir = 0;
                    if (direccion.Equals("i")) dir = -50; else dir = 50;
                    zonaverde = new Rectangle(zonaverde.X + dir, zonaverde.Y, zonaverde.Width, zonaverde.Height);
                    foreach (IKombatiente ikom in combatientes.Values)
                    {
                        // Skips its owner, its own side and "fantasma" fighters.
                        if (ikom.ID != id && !ikom.bando.Equals(bando) && ikom.bando != "fantasma")
                        {
                            if (ikom.colision.Intersects(zonaverde))
                            {
                                string defensa = ikom.recibirImpacto(atak, parastia);
                                // A "def" answer turns the impact effect into a blocked one.
                                if (defensa.Equals("def")) tipogolpe = tipoImpacto.bloqueado;
                                destruyendose = true;
                                añadirAnimacion(ikom.ID, combatientes,sonidos);
                                return false;
                            }
                        }
                    }

                    // Only the X position is checked against the area bounds.
                    if (zonaverde.X > area.Width || zonaverde.X < 0)
                        return true; // No llegó a impactar, por ello desaparece al salir del área

                    foreach (Atrezzo a in atrezzo)
                    {
                        // Each piece of scenery is hit at most once, tracked by its rectangle, so
                        // the shot can pass through while weakened.
                        if (a.colision.Intersects(zonaverde) && !coberturasGolpiadas.Contains(a.colision))
                        {
                            if (!a.totalmenteDestruido)
                            {
                                añadirAnimacion(a.colision, combatientes,sonidos);
                                int cu = a.recibirImpacto(atak.daño);
                                if (cu == 0) destruyendose = true;
                                else atak.daño = cu; // hay poder de atacante
                                coberturasGolpiadas.Add(a.colision);
                            }
                        }
                    }
                }
                else
                {
                    // After a hit, the element lives until all impact animations end.
                    return actualizarAnimaciones(time, combatientes);
                }
            }
            return false;
        }

        public void Dibujar(SpriteBatch Pantalla, AlmacenImagenes disparos,int camX, int camY)
        {
            if (asignado)
            {
                if (!destruyendose)
                {
                    SpriteEffects efecto = SpriteEffects.None;
                    if (shoot == null) shoot = disparos.obtenerTextura(bala);
                    if(direccion.Equals("i")) efecto = SpriteEffects.FlipHorizontally;
                    Pantalla.Draw(shoot, new Vector2(zonaverde.X - camX, zonaverde.Y - ajusteAlturaColision - (shoot.Height / 2) - camY), null, Color.White, 0, Vector2.Zero, 1, efecto, altura);
                }
                else
                {
                    if (animacionesOstia.Count > 0)
                    {
                        foreach (Golpe g in animacionesOstia) g.dibujar(Pantalla, disparos,camX,camY);
                    }
                }
            }
        }

        public bool actualizarAnimaciones(GameTime time, Dictionary<int, IKombatiente> combatientes)
        {
            List<int> losquepasan = new List<int>();
            // Removing during the forward loop skips the next animation until the following frame.
            for (int i = 0; i < animacionesOstia.Count; i++)
            {
                if (animacionesOstia[i].update(time, combatientes))
                    animacionesOstia.Remove(animacionesOstia[i]);
            }
            return animacionesOstia.Count == 0;
        }

        /// <summary>
        /// A fighter hit restarts the owner's sound instance so impact sounds do not stack.
        /// </summary>
        public void añadirAnimacion(int id1, Dictionary<int, IKombatiente> combatientes,AlmacenAudios sonidos)
        {
            switch (tipogolpe)
            {
                case tipoImpacto.nada:
                    break;

                case tipoImpacto.corte:
                    animacionesOstia.Add(new Golpe("cut", id1, id, combatientes));
                    if (!combatientes.ContainsKey(id)) { sonidos.obtenerAudio("cut").Play(); break; }
                    if (combatientes[id].tish != null && combatientes[id].tish.State == SoundState.Playing) combatientes[id].tish.Stop();
                    combatientes[id].tish = sonidos.obtenerAudio("cut").CreateInstance();
                    combatientes[id].tish.Play();
                    break;

                case tipoImpacto.impacto:
                    animacionesOstia.Add(new Golpe("hit", id1, id, combatientes));
                    if (!combatientes.ContainsKey(id)) { sonidos.obtenerAudio("hit").Play(); break; }
                    if (combatientes[id].tish != null && combatientes[id].tish.State == SoundState.Playing) combatientes[id].tish.Stop();
                    combatientes[id].tish = sonidos.obtenerAudio("hit").CreateInstance();
                    combatientes[id].tish.Play();
                    break;

                case tipoImpacto.perforacion:
                    animacionesOstia.Add(new Golpe("per", id1, id, combatientes));
                    if (!combatientes.ContainsKey(id)) { sonidos.obtenerAudio("per").Play(); break; }
                    if (combatientes[id].tish != null && combatientes[id].tish.State == SoundState.Playing) combatientes[id].tish.Stop();
                    combatientes[id].tish = sonidos.obtenerAudio("per").CreateInstance();
                    combatientes[id].tish.Play();
                    break;
                case tipoImpacto.energia:
                    animacionesOstia.Add(new Golpe("en", id1, id, combatientes));
                    if (!combatientes.ContainsKey(id)) { sonidos.obtenerAudio("en").Play(); break; }
                    if (combatientes[id].tish != null && combatientes[id].tish.State == SoundState.Playing) combatientes[id].tish.Stop();
                    combatientes[id].tish = sonidos.obtenerAudio("en").CreateInstance();
                    combatientes[id].tish.Play();
                    break;

                case tipoImpacto.bloqueado:
                    animacionesOstia.Add(new Golpe("blank", id1, id, combatientes));
                    sonidos.obtenerAudio("blank").Play();
                    break;
            }
        }

        /// <summary>
        /// Scenery hits play at volume 0.4 and share no instance.
        /// </summary>
        public void añadirAnimacion(Rectangle atrezzopos, Dictionary<int, IKombatiente> combatientes, AlmacenAudios sonidos)
        {
            switch (tipogolpe)
            {
                case tipoImpacto.nada:
                    break;

                case tipoImpacto.corte:
                    animacionesOstia.Add(new Golpe("cut", atrezzopos, combatientes));
                    sonidos.obtenerAudio("cut").Play(0.4f,0,0);
                    break;

                case tipoImpacto.impacto:
                    animacionesOstia.Add(new Golpe("hit", atrezzopos, combatientes));
                    sonidos.obtenerAudio("hit").Play(0.4f, 0, 0);
                    break;

                case tipoImpacto.perforacion:
                    animacionesOstia.Add(new Golpe("per", atrezzopos, combatientes));
                    sonidos.obtenerAudio("per").Play(0.4f, 0, 0);
                    break;
                case tipoImpacto.energia:
                    animacionesOstia.Add(new Golpe("en", atrezzopos, combatientes));
                    sonidos.obtenerAudio("en").Play(0.4f, 0, 0);
                    break;

                case tipoImpacto.bloqueado:
                    animacionesOstia.Add(new Golpe("blank", atrezzopos, combatientes));
                    sonidos.obtenerAudio("blank").Play(0.4f, 0, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// Accessory with named integer bonuses and perks, read from data[1] as "perks|bonuses".
    /// </summary>
    public struct Accesorio
    {
        private bool funcional; // Es funcional?
        private Dictionary<string, int> bonificaciones; // Desglose de aumenotos
        private string[] perks;
                

        public string[] Perks
        {
            get
            {
                return perks;
            }
        }
        public Accesorio(string[] data)
        {
            perks = null;
            bonificaciones = new Dictionary<string, int>();

            // Perks are split by '#'; bonuses read "name#value" and are split by '!'; "none" marks
            // an empty part. Duplicate names throw.
            string[] trozos = data[1].Split('|');
            if (!trozos[0].Equals("none"))
            {
                perks = trozos[0].Split('#');
            }
            if (!trozos[1].Equals("none"))
            {
                string[] bons = trozos[1].Split('!');
                for (int i = 0; i < bons.Length; i++)
                {
                    string[] maux = bons[i].Split('#');
                    bonificaciones.Add(maux[0], int.Parse(maux[1]));
                }
            }
            funcional = true; // El accesorio funciona mentras tengas energía, no se agota, solo control de la IA
        }

        public Accesorio(ContentManager content, string Nombre)
        {
            perks = null;
            // Looks up the row whose first field equals the name; if none matches, reading it
            // throws.
            string[][] disparos = MetodosEstaticos.cargardirectorio(content, @"datos/fichas/accesorios");
            string[] ametralladora = null;

            // Busco los datos en la tirade acuerdo al nombre que he recibido
            foreach (string[] tr in disparos)
            {
                if (tr[0].Equals(Nombre))
                {
                    ametralladora = tr;
                    break;
                }
            }
            bonificaciones = new Dictionary<string, int>();

            string[] trozos = ametralladora[1].Split('|');
            if (!trozos[0].Equals("none"))
            {
                perks = trozos[0].Split('#');
            }
            if (!trozos[1].Equals("none"))
            {
                string[] bons = trozos[1].Split('!');
                for (int i = 0; i < bons.Length; i++)
                {
                    string[] maux = bons[i].Split('#');
                    bonificaciones.Add(maux[0], int.Parse(maux[1]));
                }
            }
            funcional = true; // El accesorio funciona mentras tengas energía, no se agota, solo control de la IA
        }

        /// <summary>
        /// Unknown keys give 0 rather than throwing.
        /// </summary>
        public int valorañadido(string valor)
        {
            if (funcional)
            {
                if (bonificaciones.ContainsKey(valor)) return bonificaciones[valor];
                else return 0;
            }
            else return 0;
        }

    }
}
