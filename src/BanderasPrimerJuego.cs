/*
 * First-game flags. An instance with siDestruir set survives only on a new game and clears that
 * flag. Other instances close the flags when clicked by playing their grandparent's animation
 * backwards.
 */
using UnityEngine;

public class BanderasPrimerJuego : MonoBehaviour {
	
	public bool siDestruir = false;
	
	void Start () {
		if(siDestruir) {
			if(ValoresOpciones.siJuegoNuevo) {
				ValoresOpciones.siJuegoNuevo = false;				
			} else {
				Destroy(this.gameObject);
			}
		}
	}
	
	public void OnMouseDown () {
		if(!this.siDestruir) {
			this.transform.parent.parent.GetComponent<Animation>()["banderas_primer_juego"].speed = -1;
			this.transform.parent.parent.GetComponent<Animation>()["banderas_primer_juego"].time = this.transform.parent.parent.GetComponent<Animation>()["banderas_primer_juego"].length;
			this.transform.parent.parent.GetComponent<Animation>().Play("banderas_primer_juego");
		}
	}
}
