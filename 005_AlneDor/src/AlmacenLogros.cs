/*
 * Collects each Logro's cumplidas array, in input order, into one jagged array.
 */
namespace AlneDor
{
	public static class AlmacenLogros
	{
		public static bool[][] devuelveLista(Logro[] logros)
		{
			var resp=new System.Collections.Generic.List<bool[]>();
			foreach(Logro logro in logros)
			{
				resp.Add(logro.cumplidas);
			}
			return resp.ToArray();
		}
	}
}
