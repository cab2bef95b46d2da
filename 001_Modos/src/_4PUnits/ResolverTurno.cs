/*
 * Resolves one clash between two units from the cards each side played. matarAotros chooses an
 * attack hand and the opposing defence hand by lado, and condenses each hand into a
 * suit+base+secondary string whose numbers it parses back. Unit stats come from calcularAtaque and
 * calcularDefensa. When attack beats defence, calcularDaño turns the margin into damage, and
 * matarAotros converts that damage into troops removed. The helpers also change the units:
 * agotamiento, moral, timed perks and the chupar flag.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Modos._4PUnits
{
   public static class ResolverTurno
    {

       /// <summary>
       /// Slot 0 must be set, while slots 1 to 3 may be null. The first card's number is the base.
       /// A second card above 7 that matches a first card above 7 in suit adds its full number.
       /// Otherwise an oro card adds 1 to the base, and any other card goes to the secondary total.
       /// Example: oro 9, oro 10, oro 2 and a 4 of another suit give oro+20+4.
       /// </summary>
       static string establecerAtaque(Carta[] Tratar)
       {
           System.Text.StringBuilder cadena = new System.Text.StringBuilder();
           cadena.Append(Tratar[0].palo + "+");
           int principal = Tratar[0].numero;
           int secundario = 0;
           if (Tratar[1] != null)
           {
               // The pairing test runs before the oro test, so a high oro card after a high oro
               // first card adds its full number rather than 1.
               if (Tratar[0].numero > 7 && Tratar[1].numero > 7 && Tratar[1].palo == Tratar[0].palo) principal += Tratar[1].numero;
               else if (Tratar[1].palo == paloCarta.oro) principal++;
               else secundario += Tratar[1].numero;
           }
           if (Tratar[2] != null)
           {
               if (Tratar[2].palo == paloCarta.oro) principal++;
               else secundario += Tratar[2].numero;
           }
           if (Tratar[3] != null)
           {
               if (Tratar[3].palo == paloCarta.oro) principal++;
               else secundario += Tratar[3].numero;
           }

           cadena.Append(principal + "+" + secundario);

            return cadena.ToString();
       }

       /// <summary>
       /// Condenses the hand the same way as establecerAtaque. matarAotros uses the secondary total
       /// for defence only when the defender has the escudado perk.
       /// </summary>
       static string establecerDefensa(Carta[] Tratar)
       {
           System.Text.StringBuilder cadena = new System.Text.StringBuilder();
           cadena.Append(Tratar[0].palo + "+");
           int principal = Tratar[0].numero;
           int secundario = 0;
           if (Tratar[1] != null)
           {
               if (Tratar[0].numero > 7 && Tratar[1].numero > 7 && Tratar[1].palo == Tratar[0].palo) principal += Tratar[1].numero;
               else if (Tratar[1].palo == paloCarta.oro) principal++;
               else secundario += Tratar[1].numero;
           }
           if (Tratar[2] != null)
           {
               if (Tratar[2].palo == paloCarta.oro) principal++;
               else secundario += Tratar[2].numero;
           }
           if (Tratar[3] != null)
           {
               if (Tratar[3].palo == paloCarta.oro) principal++;
               else secundario += Tratar[3].numero;
           }

           cadena.Append(principal);
           cadena.Append('+');
           cadena.Append(secundario);

            return cadena.ToString();
       }

        /// <summary>
        /// Returns the troops removed from defensor, or 0 if final attack does not exceed final
        /// defence. Both units lose one agotamiento before the helpers read it for their
        /// thresholds. lado false sets atak1 against defense2, and true sets atak2 against
        /// defense1.
        /// </summary>
        public static int matarAotros(ref Unidad atacante, ref Unidad defensor, turnoResuelto solucion, bool lado)
        {
           atacante.agotamiento--;
           defensor.agotamiento--;
           string modoAtaq;string modoDefens;
           if (!lado)
           {
               modoAtaq = establecerAtaque(solucion.atak1);
               modoDefens = establecerDefensa(solucion.defense2);
           }
           else
           {
               modoAtaq = establecerAtaque(solucion.atak2);
               modoDefens = establecerDefensa(solucion.defense1);
           }
           
           // Field 0 is the first card's suit name, which later picks the weapon slot in
           // calcularDaño.
           string[] config = modoAtaq.Split('+');
                string Palo=config[0];
            
            int ataqueBase = int.Parse(config[1]);
            int ataqueSecundario = int.Parse(config[2]);

             string[] def = modoDefens.Split('+');
                int defensaBase = int.Parse(def[1]);
                int defensaSecundario = int.Parse(def[2]);

            int defensaFinal = defensaBase;
                if(defensor.comprobarPerk("escudado"))defensaFinal += defensaSecundario;

            int ataqueFinal = ataqueBase;

            // The attacker's distancia perk switches the defender to its weapon's ranged defence
            // instead of the melee one.
            defensaFinal += calcularDefensa(defensor, atacante.comprobarPerk("distancia"));
            ataqueFinal +=calcularAtaque(atacante);
          
            

            int result = ataqueFinal - defensaFinal;
           
            if (result > 0)
            {
                // A margin above the armour's umbral makes calcularDaño use the armour's secondary
                // resistance table.
                bool atravesar = result > defensor.armadura.umbral;
                int resultadoFinal = result;
                // The margin passed on is capped, so a margin of 14 counts as 10.
                if (resultadoFinal > 10) resultadoFinal = 10;
                int daño = calcularDaño(atacante,defensor,resultadoFinal, atravesar , Palo);
           
                    // Losses are damage divided by a tenth of the attacker's troops, with a
                    // divisor of at least 1. Example: damage 30 with 45 attackers gives 30/4 = 7.
                    // A formed defender with 100 troops gives 30/10 = 3, which is smaller, so 3
                    // are removed.
                    int soportarAtaque = daño / Math.Max(1, atacante.cantidad/10);
                    if (defensor.formado)
                    {
                        int soportarDefensa = daño / Math.Max(1, defensor.cantidad/10);
                        if (soportarDefensa < soportarAtaque) soportarAtaque = soportarDefensa;
                    }
                defensor.cantidad -= soportarAtaque;


                return soportarAtaque;
            }
                
            return 0;

       }

       /// <summary>
       /// A 2-point penalty applies at each low agotamiento threshold and each low moral threshold.
       /// Example: agotamientoMaximo 10 gives thresholds 6 and 3, so agotamiento 2 costs 4. At 0 or
       /// below it costs 6, and agotamiento is clamped to 0.
       /// </summary>
       static int calcularDefensa(Unidad defensor, bool distancia)
       {
           int defensaFinal=0;

           defensaFinal = defensor.defensa + defensor.defensaT;
           defensaFinal -= defensor.hambre;
           if (defensor.agotamiento < (defensor.agotamientoMaximo / 3) * 2) defensaFinal -= 2;
           if (defensor.agotamiento < (defensor.agotamientoMaximo / 3)) defensaFinal -= 2;
           if(defensor.agotamiento<=0)
           {defensaFinal-=2;defensor.agotamiento=0;}
           // This drain runs after the clamp, so agotamiento can end at -1.
           if (defensor.disciplina < 0) {defensaFinal -= 2;defensor.agotamiento--;}

           if (distancia) defensaFinal += defensor.arma.defensaDistancia;
           else defensaFinal += defensor.arma.defensaMele;

           // Thresholds are thirds of moralInicial, so moral lowered by hambre at creation can
           // already fall below them.
           if (defensor.moral < (defensor.moralInicial / 3) * 2) defensaFinal -= 2;
           if (defensor.moral < (defensor.moralInicial / 3)) defensaFinal -= 2;
           return defensaFinal;
       }

       /// <summary>
       /// Mirrors calcularDefensa for the attacker, with the same side effects on agotamiento, but
       /// adds the weapon's attack value and ignores range.
       /// </summary>
       static int calcularAtaque(Unidad atacante)
       {
           int ataqueFinal=0;

           ataqueFinal = atacante.ataque + atacante.ataqueT;
           ataqueFinal -= atacante.hambre;
           if (atacante.agotamiento < (atacante.agotamientoMaximo / 3) * 2)ataqueFinal -= 2;
           if (atacante.agotamiento < (atacante.agotamientoMaximo / 3)) ataqueFinal -= 2;
           if (atacante.agotamiento <= 0) { ataqueFinal -= 2; atacante.agotamiento = 0; }
           if (atacante.disciplina < 0) { ataqueFinal -= 2; atacante.agotamiento--; }

           ataqueFinal += atacante.arma.ataque;

           if (atacante.moral < (atacante.moralInicial / 3) * 2) ataqueFinal -= 2;
           if (atacante.moral < (atacante.moralInicial / 3)) ataqueFinal -= 2;

           return ataqueFinal;
       }

       /// <summary>
       /// The suit picks one of four weapon slots for base damage, damage type, special and RD,
       /// using slot 0 when the suit is unmatched. The damage type then picks an armour resistance
       /// column, from the secondary table when atravesar is set. Example: base 5, margin 4,
       /// resistance 6 and RD 1 give 9 - 5 = 4.
       /// </summary>
       static int calcularDaño(Unidad atacante, Unidad defensora, int ataqueFinal, bool atravesar, string palo)
       {
           int direccionDaño = 0;
           switch (palo)
           {
               case ("espadas"): direccionDaño = 0; break;
               case ("escudos"): direccionDaño = 1; break;
               case ("oro"): direccionDaño = 2; break;
               case ("magia"): direccionDaño = 3; break;
               default: break;
           }

           int daño = atacante.arma.daños[direccionDaño];
           string tipoDaño = atacante.arma.palos[direccionDaño];
           string especial = atacante.arma.especial[direccionDaño];
           int RD = atacante.arma.RD[direccionDaño];
           int resistencia = 0;

           switch (tipoDaño)
           {
               case ("cortante"):
                   if (atravesar)
                   {
                       resistencia += defensora.armadura.tiposDañoSecundario[0];
                       break;
                   }
                   else
                   {
                       resistencia += defensora.armadura.tiposDañoPrincipal[0];
                       break;
                   }
               case ("perforante"):
                   if (atravesar)
                   {
                       resistencia += defensora.armadura.tiposDañoSecundario[1];
                       break;
                   }
                   else
                   {
                       resistencia += defensora.armadura.tiposDañoPrincipal[1];
                       break;
                   }
               case ("countundente"):
                   if (atravesar)
                   {
                       resistencia += defensora.armadura.tiposDañoSecundario[2];
                       break;
                   }
                   else
                   {
                       resistencia += defensora.armadura.tiposDañoPrincipal[2];
                       break;
                   }
               // Any other damage type leaves resistance at 0, so after RD is subtracted it
               // becomes minus RD.
               default:
                   break;
           }
           resistencia -= RD;

           daño += ataqueFinal;
           // The special is added to the defender even when resistance then blocks all the damage.
           if (especial != "none")
           {
               if (especial.Equals("enganchar"))
               {
                   if (defensora.armadura.nombre.Equals("armadura pesada") || defensora.armadura.nombre.Equals("armadura intermedia"))
                       defensora.añadirTempoPerk(especial);
               }
               else defensora.añadirTempoPerk(especial);
           }

           // Equal values still count as a hit: 0 is returned, but the attacker gains one moral
           // and the defender's chupar is set.
           if (resistencia > daño) return 0;
           else
           {
               atacante.moral += 1;
               defensora.chupar = true;
               return daño - resistencia;
           }
       }

    }
}
