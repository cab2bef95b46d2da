/*
 * Decides whether one action trigger fires for a fighter, from a text rule written as
 * "chance%condition" or as a bare condition. comprobar first applies the random gate. It then
 * checks player buttons, melee or ranged reach toward a given side for AI fighters, or a turbo
 * button combination read with the left trigger.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Modos.ZalreLix
{
    public class ComprobarIA
    {
        private string condicion;
        private int Causalidad;
        private int consumoTurbo;

        public ComprobarIA(string alpha)
        {
            string[] det = alpha.Split('%');
            // With no '%' the rule has no chance gate, and Causalidad 0 means the condition is
            // checked every time.
            if (det.Length == 1)
            {
                condicion = det[0];
                Causalidad = 0;
            }
            else
            {
                Causalidad = int.Parse(det[0]);
                condicion = det[1];
            }

            // BL rules are written BL#button#cost, and the cost is parsed once here.
            if (condicion.StartsWith("BL"))
            {
                consumoTurbo = int.Parse(condicion.Split('#')[2]);
            }
        }

        public bool comprobar(bool[] botones, PlayerIndex mando, IKombatiente actual, ref Dictionary<int,IKombatiente> luchadores, int azar) {
            int factor = Causalidad;
            // The critico perk makes the chance window four times wider: 25 becomes 100, so an
            // azar of 30 that would fail the gate now passes.
            if (actual.ficha.obtenerPerk("critico")) {factor = factor * 4;} 
            if (azar >= factor && Causalidad != 0) { return false; }
            // Button rules fire only for player fighters, and pegar and disparar only for AI
            // fighters. BL rules have no such check.
            if (condicion.Equals("botonA")) { return botones[0] && actual.jugador; }
            if (condicion.Equals("botonR")) { return botones[6] && actual.jugador; }
            if (condicion.StartsWith("pegar") && !actual.jugador) { return siPegar(actual, ref luchadores); }
            if (condicion.StartsWith("disparar") && !actual.jugador) { return siDispara(actual, ref luchadores); }
            if (condicion.StartsWith("BL")) {
                string[] det = condicion.Split('#');
                // The turbo cost is only compared here, not deducted. A face button counts only
                // while the left trigger is pressed at all.
                if (actual.turbo >= consumoTurbo) {
                    GamePadTriggers gmt = GamePad.GetState(mando).Triggers;
                    if (gmt.Left > 0.0f) {
                        switch (det[1]) {
                            case "A": return botones[0];
                            case "B": return botones[3];
                            case "X": return botones[1];
                            case "Y": return botones[2];
                        }
                    }
                }
            }
            return false;
        }

        public bool comprobarMuerte() { return (condicion.Equals("muerte")); }

        public bool siPegar(IKombatiente actual, ref Dictionary<int,IKombatiente> luchadores) {
            // The probe rectangles are the fighter's own box moved 150 pixels right and left.
            // info[1] names the target side, and an optional info[2] names a required perk.
            Rectangle det = new Rectangle(actual.colision.X + 150, actual.colision.Y, actual.colision.Width, actual.colision.Height);
            Rectangle inv = new Rectangle(actual.colision.X - 150, actual.colision.Y, actual.colision.Width, actual.colision.Height);
            string[] info=condicion.Split('#');
            foreach (IKombatiente temp in luchadores.Values) {
                
                if (det.Intersects(temp.colision) && temp.bando.Equals(info[1])) {
                    // Facing is set whenever a target of that side is in reach, even when the perk
                    // check then fails and the loop goes on, so the last match seen decides the
                    // facing.
                    actual.encarado = "d";
                    if (info.Length > 2) { if(actual.poseePerk(info[2]))return true; }
                    else return true;
                }
                if (inv.Intersects(temp.colision) && temp.bando.Equals(info[1])) {
                    actual.encarado = "i";
                    if (info.Length > 2) { if (actual.poseePerk(info[2])) return true; }
                    else return true;
                }
            }
            return false;
        }

        public bool siDispara(IKombatiente actual, ref Dictionary<int, IKombatiente> luchadores)
        {
            string[] info = condicion.Split('#');
            foreach (IKombatiente temp in luchadores.Values)
            {
                // A shot fires when the fighter's Y lies strictly between a target's collision top
                // and bottom, whatever the horizontal distance.
                if (info.Length > 2) { if (actual.poseePerk(info[2])) {if( (actual.pos.Y > temp.colision.Top && actual.pos.Y < temp.colision.Bottom) && temp.bando.Equals(info[1]))return true; }  }
                else { if ((actual.pos.Y > temp.colision.Top && actual.pos.Y < temp.colision.Bottom) && temp.bando.Equals(info[1]))return true; }
            }
            return false;
        }
        
    }//fin clase
}//fin namespace*/
