/*
 * When its inspector flag is set, Start writes 200000 into Reloj on Controlador's
 * Generacion_Soldados component.
 */
using UnityEngine;

public class DesactivarGeneracionSoldados : MonoBehaviour {
	
	public bool desactivarGeneracionSoldados;
	

	// Use this for initialization
	void Start () {
		if(desactivarGeneracionSoldados){
			GameObject.Find("Controlador").GetComponent<Generacion_Soldados>().Reloj = 200000;
		}
	}
}
