using UnityEngine;

public class Trompetero : MonoBehaviour {
	
	// Variables exclusivas de los trompeteros
	private bool trompetaReproducida = false;
	// Cada trompetero, al iniciar una partida, decidirá un número random entre
	// ciertos valores para saber en qué posición del escenario sonará su trompeta
	private float posXsonar;
	// Use this for initialization
	void Start () {
		trompetaReproducida = false;
		// The trumpet sounds once, at a random x between 1500 and 4100, as the unit moves toward
		// decreasing x.
		posXsonar = Random.Range(1500f,4100f);
	}
	
	// Update is called once per frame
	void Update () {
		// SI en el update la trompeta aun no ha sonado, comprobamos su posición para valorar si ha llegado
		// al punto donde hay que sonar su trompeta. Una vez se interpreta su sonido, aún se queda unos segundos
		// en el escenario, para eso el booleano de control trompetaReproducida pasa a ser true, para evitar que
		// vuelva a sonar
		if(!trompetaReproducida){
			if(transform.position.x<posXsonar){
				GetComponent<Muerte>().reproducirSonido();
				// Clearing the clip means that when Muerte later plays sonido it has nothing to
				// play, so the trumpet never sounds twice.
				GetComponent<Muerte>().sonido = null;
				trompetaReproducida=true;
			}
		}
	}
}
