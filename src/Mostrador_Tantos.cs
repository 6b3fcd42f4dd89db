/*
 * Displays a gained meat amount as two digits and destroys itself once its animation has stopped
 * after the amount is set.
 */
using UnityEngine;

public class Mostrador_Tantos : MonoBehaviour {
	
	bool quitarMostrarTantos = false;

	// Update is called once per frame
	void Update () {
		if (quitarMostrarTantos == true && 
				!GetComponent<Animation>().isPlaying) {
			Destroy (gameObject);
		}
	}
	
	public void ponerCantidad (int cantidad) {
		// Integer division splits the amount, so 37 gives unidad 7 and decena 3; below 10 the tens
		// digit is hidden.
		int unidad = cantidad - (Mathf.CeilToInt(cantidad/10))*10;
		int decena = Mathf.CeilToInt((cantidad - unidad) / 10);
		GUI_Numero.ponerNumero(transform.Find("Carne_Ganada_U").
										GetComponent<Renderer>().material, unidad);
		if (decena > 0) {
			GUI_Numero.ponerNumero(transform.Find("Carne_Ganada_D").
										GetComponent<Renderer>().material, decena);
		}
		else {
			transform.Find("Carne_Ganada_D").gameObject.active = false;
		}
		quitarMostrarTantos = true;
	}
}
