/*
 * Shows one digit on a material by selecting a cell of a texture atlas laid out as 4 columns by 3
 * rows.
 */
using UnityEngine;

public static class GUI_Numero {

	public static void ponerNumero(Material material, int numero){
		material.mainTextureScale = new Vector2 (0.25f, 0.33333334f);
		// Digits fill rows from the top: 0–3 on the top row, 4–7 in the middle and 8–9 at the
		// bottom, and each offset is a cell's lower-left corner, e.g. 6 is column 2, row 1, giving
		// (0.50, 0.333). Any other value keeps the previous offset.
		switch(numero){
		case 0:
			material.mainTextureOffset = new Vector2 (0, 0.6666667f);
			break;
		case 1:
			material.mainTextureOffset = new Vector2 (0.25f, 0.6666667f);
			break;
		case 2:
			material.mainTextureOffset = new Vector2 (0.50f, 0.6666667f);
			break;
		case 3:
			material.mainTextureOffset = new Vector2 (0.75f, 0.6666667f);
			break;
		case 4:
			material.mainTextureOffset = new Vector2 (0, 0.33333334f);
			break;
		case 5:
			material.mainTextureOffset = new Vector2 (0.25f, 0.3333333f);
			break;
		case 6:
			material.mainTextureOffset = new Vector2 (0.50f, 0.33333334f);
			break;
		case 7:
			material.mainTextureOffset = new Vector2 (0.75f, 0.33333334f);
			break;
		case 8:
			material.mainTextureOffset = new Vector2 (0, 0);
			break;
		case 9:
			material.mainTextureOffset = new Vector2 (0.25f, 0);
			break;
		}
	}
}
