using System;
using System.Linq;
using System.Text;

namespace Modos._4PUnits
{
    /// <summary>
    /// The general field (column 2) of a datos/registrosBatalla/registroEjercitos row: the
    /// general's experience and the perks he carries on top of those of his class. The text form
    /// follows DataUnidad, "experiencia#perk,perk,...", for example "120#veterano,tozudo". With no
    /// '#' the field is just the experience ("120") and perksAdd stays null; an empty field gives
    /// 0 experience and no perks.
    /// </summary>
    public class DataGeneral
    {
        public int experiencia;
        public string[] perksAdd;

        public DataGeneral(string datos)
        {
            string[] a = datos.Split('#');
            if (a[0].Trim().Length > 0)
                experiencia = int.Parse(a[0]);
            else
                experiencia = 0;
            // Empty pieces are dropped, so "120#" or a trailing ',' add no blank perk. If nothing
            // is left, perksAdd stays null, which the string constructor of General checks.
            perksAdd = null;
            if (a.Length > 1)
            {
                string[] valores = a[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (valores.Length > 0)
                    perksAdd = valores;
            }
        }
    }
}
