/*
 * Base for menu buttons. Start loads the click sound once into a shared static, and CalcularRaton
 * plays it when the Sonido preference holds 2.
 */
using UnityEngine;

public abstract class GUI_Menu_Sound : MonoBehaviour {

	private static AudioClip sonidoBoton;
	
	protected virtual void Start () {
		if(sonidoBoton == null) {
			sonidoBoton = (AudioClip)Resources.Load("audio/sfx/GUI/sfxpulsarboton");
		}
	}
	
	public virtual void CalcularRaton() {
		if(PlayerPrefs.GetInt("Sonido") == 2) {
			AudioSource.PlayClipAtPoint(sonidoBoton, transform.position, ValoresOpciones.volumen);
		}
	}
	
}
