/*
 * Holds the enemy unit table and looks entries up either by a level image colour or by name.
 * cargarPrefabricados scans a texture and loads the prefab of each unit whose colour appears in
 * it, so that enemigoConColor can later return that prefab for a pixel colour. Colours are
 * compared on red, green and blue only, and alpha is ignored.
 */
using UnityEngine;

public class BBDD : MonoBehaviour {

	public DatosUnidadEnemiga[] UnidadesEnemigas;
	private static bool cargado = false;

	void Start() {
		if (!cargado) {
			cargado = true;
		}
	}

	public void cargarPrefabricados (Texture2D texImg) {
		for (int y = 0; y <= texImg.height; y++) {
			// A unit whose colour fills many pixels has cargarPrefab called once for each matching
			// pixel.
			for (int x = 0; x <= texImg.width; x++) {
				Color colorPixel = texImg.GetPixel(x, y);
				for (int i = 0; i < UnidadesEnemigas.Length; i++) {
					if (colorPixel.r == UnidadesEnemigas[i].colorImagenFase.r 
						&& colorPixel.g == UnidadesEnemigas[i].colorImagenFase.g 
						&& colorPixel.b == UnidadesEnemigas[i].colorImagenFase.b) {
						UnidadesEnemigas[i].cargarPrefab();
					}
				}
			}
		}
	}

	public GameObject enemigoConColor (Color colorPixel) {

		for (int i = 0; i < UnidadesEnemigas.Length; i++) {
			if (colorPixel.r == UnidadesEnemigas[i].colorImagenFase.r 
				&& colorPixel.g == UnidadesEnemigas[i].colorImagenFase.g 
				&& colorPixel.b == UnidadesEnemigas[i].colorImagenFase.b) {
				return UnidadesEnemigas[i].prefrabicado;
			}
		}
		// No unit has this colour, so callers get null.
		return null;
	}

	public InfoCriatura getInfoCriatura(string nombreEnemigo){
		for (int i = 0; i < UnidadesEnemigas.Length; i++) {
			if (UnidadesEnemigas[i].nombre == nombreEnemigo) {
				return UnidadesEnemigas[i].info;
			}
		}
		return null;
	}
}
