/*
 * Loads per-animation, per-frame weapon and shield offsets and rotations from a `String[][]`
 * content asset chosen by `tipo`. Each row holds the animation name, "x,y|x,y" weapon offsets and
 * "|"-separated degree angles, with optional shield columns 3 and 4 in the same format. Angles are
 * converted to radians on load. Each lookup searches the animation names in order and indexes by
 * frame, returning 0 or `Vector2.Zero` when the name is not found.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Modos._4PUnits
{
	public class CoordenadasArma
	{
		private Vector2[][] posicionesArma;
		private Vector2[][] posicionesEscudo;
		private String[] animaciones;
		private float[][] radianesArma;
		private float[][] radianesEscudo;
		public CoordenadasArma(ContentManager content, String tipo)
		{
			String[][] archivojugcambio = content.Load<String[][]>("datos/registrosBatalla/armas" + tipo);
			animaciones = new String[archivojugcambio.Length];
			posicionesArma = new Vector2[animaciones.Length][];
			radianesArma = new float[animaciones.Length][];
			radianesEscudo = new float[animaciones.Length][];
			posicionesEscudo = new Vector2[animaciones.Length][];
			for(int i=0;i<animaciones.Length;i++){
				animaciones[i] = archivojugcambio[i][0];
				String[] sprites = archivojugcambio[i][1].Split('|');
				posicionesArma[i] = new Vector2[sprites.Length];
				for(int j=0;j<sprites.Length;j++){
					String[] coso = sprites[j].Split(',');
					;posicionesArma[i][j] = new Vector2(int.Parse(coso[0]),int.Parse(coso[1]));
				}

				String[] radianes = archivojugcambio[i][2].Split('|');
				// Sized by the number of positions, not angles: missing angles stay 0, and extra
				// angles throw IndexOutOfRangeException.
				radianesArma[i] = new float[sprites.Length];

				for(int j=0;j<radianes.Length;j++){
					int rad = int.Parse(radianes[j]);
					// Degrees to radians: 90 gives PI*90/180 ≈ 1.5708.
					radianesArma[i][j] = (float)(Math.PI*rad)/180;
				}

				// Rows with only three columns leave that animation's shield arrays null, so
				// shield lookups should only be made for animations that have columns 3 and 4.
				if(archivojugcambio[i].Length>3){
					 sprites = archivojugcambio[i][3].Split('|');
					posicionesEscudo[i] = new Vector2[sprites.Length];
					for(int j=0;j<sprites.Length;j++){
					String[] coso = sprites[j].Split(',');
					;posicionesEscudo[i][j] = new Vector2(int.Parse(coso[0]),int.Parse(coso[1]));
					}

					 radianes = archivojugcambio[i][4].Split('|');
					radianesEscudo[i] = new float[sprites.Length];

					for(int j=0;j<radianes.Length;j++){
						int rad = int.Parse(radianes[j]);
						radianesEscudo[i][j] = (float)(Math.PI*rad)/180;
					}
				}
			}
		}

		/// <summary>
		/// `frame` must be a valid index for that animation; with duplicate names the first row
		/// wins.
		/// </summary>
		public float devolverRotacionArma(String animacion,int frame){
			for(int i=0;i<animaciones.Length;i++){
				if(animacion.Equals(animaciones[i]))
					return radianesArma[i][frame];
			}
			return 0;
		}

		public float devolverRotacionEscudo(String animacion,int frame){
			for(int i=0;i<animaciones.Length;i++){
				if(animacion.Equals(animaciones[i]))
					return radianesEscudo[i][frame];
			}
			return 0;
		}

		public Vector2 devolverPosicionArma(String animacion,int frame){
			for(int i=0;i<animaciones.Length;i++){
				if(animacion.Equals(animaciones[i]))
					return posicionesArma[i][frame];
			}
			return Vector2.Zero;
		}

		public Vector2 devolverPosicionEscudo(String animacion,int frame){
			for(int i=0;i<animaciones.Length;i++){
				if(animacion.Equals(animaciones[i]))
					return posicionesEscudo[i][frame];
			}
			return Vector2.Zero;
		}
	}
}
