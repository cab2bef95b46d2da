using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Modos.ZalreLix
{
    /// <summary>
    /// A fighter's weapon: its list of attacks, read from one row of "datos/fichas/armas".
    /// Row format: [0] name, [1..n] one attack per field, each in the '$'-separated format of the
    /// Ataque constructor:
    /// nombre$tipo$daño$perforacion$penalizacionVel$penalizacionAt$retraso$municiones$perks$estadistica$afectado$inclinacion[$lado]
    /// e.g. {"espada", "tajo$corte$6$1$0$2$0$none$none$fuerza$none$180", "estocada$perforacion$4$3$0$1$0$none$none$fuerza$none$180"}.
    /// A name with no row (the slot "none" included) gives bare fists, a single weak impact attack.
    /// </summary>
    public struct ArmaKombate
    {
        /// <summary>
        /// ataques del arma, en el orden de la fila de datos
        /// </summary>
        public Ataque[] ataques;

        public ArmaKombate(ContentManager content, string Nombre)
        {
            // Looks up the row whose first field equals Nombre, the same way Armadura and
            // Accesorio find theirs.
            string[][] datos = MetodosEstaticos.cargardirectorio(content, "datos/fichas/armas");
            string[] data = null;
            if (datos != null && Nombre != null)
            {
                foreach (string[] info in datos)
                {
                    if (info[0].Equals(Nombre))
                    {
                        data = info;
                        break;
                    }
                }
            }
            if (data != null && data.Length > 1)
            {
                ataques = new Ataque[data.Length - 1];
                for (int i = 1; i < data.Length; i++)
                {
                    ataques[i - 1] = new Ataque(data[i].Split('$'));
                }
            }
            else
            {
                // Unarmed: an empty slot or an unknown weapon still lets the fighter hit.
                ataques = new Ataque[] { ataquePuños() };
            }
        }

        /// <summary>
        /// Bare fists: impact, 1 damage, no piercing, 1 point of fatigue, straight push.
        /// </summary>
        private static Ataque ataquePuños()
        {
            return new Ataque("puños", "impacto", "1", "0", "0", "1", "0", "none", "none", "none", "none", "180");
        }
    }
}
