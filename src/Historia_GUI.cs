/*
 * Story screen controller that plays the story music. A click on its collider or the back button
 * jumps the fade animation to 2 seconds before its end. It then tells the object named Main Camera
 * to finish the scrolls.
 */
using UnityEngine;

public class Historia_GUI : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{
		// The clip is loaded from the cache only when music is enabled and no clip is assigned.
		if(ValoresOpciones.siMusica) {
			if(GetComponent<AudioSource>().clip == null) {
					GetComponent<AudioSource>().clip = (AudioClip)AssetControl.LoadFromCache("audio/musica/OMS_2");
			}
	    	PlayMusica();
		}
		Sonidos.Inicializar();
	}
	
	void PlayMusica() {
		if(GetComponent<AudioSource>().clip != null) {
	    	GetComponent<AudioSource>().volume = 1;
	    	GetComponent<AudioSource>().Play();
		}
	}
	
	void StopMusica() {
		GetComponent<AudioSource>().Stop();
	}
	
	// al hacer click se adelantan los fundidos y se cierran los pergaminos
	public void CalcularRaton() {
		// Uses fundidos when present, otherwise fundidos_fin; for example, a 30 second clip jumps
		// to 28 seconds.
		if(GetComponent<Animation>()["fundidos"] != null) {
			GetComponent<Animation>()["fundidos"].time = GetComponent<Animation>()["fundidos"].length - 2f;
		} else {
			GetComponent<Animation>()["fundidos_fin"].time = GetComponent<Animation>()["fundidos_fin"].length - 2f;
		}
		// Disabling the collider stops further clicks from skipping again.
		GetComponent<Collider>().enabled = false;
		GameObject.Find("Main Camera").SendMessage("FinalizarPergaminos");
	}
	
	private void CargarPrimeraFase () {
		Application.LoadLevel("Fase_1_1_tutorial");
	}
	
	private void CargarCreditos () {
		Application.LoadLevel("creditos");
	}
	
	
	// al apretar un botón llamamos a la funcion
	// llamamos a la función, segun donde apunte el raton
		void Update () {
			if (Input.GetMouseButtonDown(0)) {
				// Only a click on an object carrying Historia_GUI is handled.
				GameObject obj = GetClickedItem(Camera.main);
				if(obj != null 
						&& obj.GetComponent<Historia_GUI>() != null ) {
						obj.GetComponent<Historia_GUI>().CalcularRaton();
				}
		    }	
		}
		
		void OnDisable() {
			BackButton.OnBackButtonPressed -= Listen;
		}
		
		private void Listen() {
			CancelInvoke();
			// Invoking with float.Epsilon defers the action to a later frame, and CancelInvoke
			// first collapses repeated presses into one.
			Invoke("ExecuteBackButton", float.Epsilon);
		}
		
		private void ExecuteBackButton() {
			CalcularRaton();
		}
		
		void OnEnable() {
			BackButton.OnBackButtonPressed += Listen;
		}
		
		public static GameObject GetClickedItem(Camera camera) {
		    if(!camera.gameObject.active) {
				return null;
			}
		    Vector3 mousePos = Input.mousePosition;
		    Rect rect = camera.pixelRect;
		    if(!rect.Contains(mousePos)) {
				return null;
			}
		    RaycastHit hit;
		    Ray ray = camera.ScreenPointToRay(mousePos);
		    if(Physics.Raycast(ray, out hit)){
		        return hit.collider.gameObject;
		    }
		    return null;
		}
}
