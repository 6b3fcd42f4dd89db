/*
 * Receives the end-of-clip event that Eventos_Menu adds to the header animation, then removes the
 * header and shows the menu options.
 */
using UnityEngine;

public class Eventos_Cabecera : MonoBehaviour {

	public GameObject inicio_opciones;

	public void Start () {
		Eventos_Menu.cargadoAlgunaVez = true;
	}

	// mostramos los botenes del menu
	public void funCabeceraInicio(AnimationEvent animEvent) {
		Destroy(this.gameObject);
		inicio_opciones.SetActiveRecursively(true);
	}
}
