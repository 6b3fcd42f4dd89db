/*
 * Credits scene controller. It slows time to 0.82 and plays the credits music. A click or the back
 * button speeds the credits up. Before returning to the main menu it restores the saved time
 * scale.
 */
using UnityEngine;

public class Creditos : MonoBehaviour {
	
	public AudioSource myaudio;

	private bool acelerando = false;
	/// <summary>
	/// A value of 0 means no scale is saved. Because the field is static, it survives a scene
	/// reload, so Start does not overwrite it with the slowed value.
	/// </summary>
	private static float timeScale = 0;
	
	void Start () {
		if(timeScale == 0) {
			timeScale = Time.timeScale;
			Time.timeScale = 0.82f;
		}
			
		// audio
		if(ValoresOpciones.siMusica) {
			if(myaudio != null && myaudio.clip == null) {
					myaudio.clip = (AudioClip)AssetControl.LoadFromCache("audio/musica/OMS_creditos");
			}
		    PlayMusica();
		}
		Sonidos.Inicializar();
	}
	
	void PlayMusica() {
		if(myaudio != null && myaudio.clip != null) {
		    myaudio.volume = 1;
		    myaudio.Play();
		}
	}
	
	void StopMusica() {
		if(myaudio != null)
			myaudio.Stop();
	}

	void Update () {
		if(acelerando) {
			// Ramps up by scaled delta time until it is clamped at 4.
			if(Time.timeScale < 4) {
				Time.timeScale += Time.deltaTime/1.5f;
			} else {
				Time.timeScale = 4;
			}
		}
			
		if (Input.GetMouseButtonDown(0)) {
			GameObject obj = GetClickedItem(Camera.main);
			if(obj != null 
					&& obj.GetComponent<Creditos>() != null ) {
					obj.GetComponent<Creditos>().CalcularRaton();
			}
	    }	
	}
	
	// al hacer click se acelera el paso de los creditos
	public void CalcularRaton() {
		acelerando = true;
	}

	// vuelve al menu principal restaurando la escala de tiempo
	public void volverAlMenu() {
		if(timeScale != 0) {
			Time.timeScale = timeScale;
			timeScale = 0;
		}
		Application.LoadLevel("0_Menu Principal");
	}
	
	public static GameObject GetClickedItem(Camera camera) {
	    // Returns null when the camera is inactive, the pointer is outside its pixel rect, or the
	    // ray hits no collider.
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
	
	void OnDisable() {
		BackButton.OnBackButtonPressed -= Listen;
	}
	
	private void Listen() {
		CancelInvoke();
		Invoke("ExecuteBackButton", float.Epsilon);
	}
	
	private void ExecuteBackButton() {
		CalcularRaton();
	}
	
	void OnEnable() {
		BackButton.OnBackButtonPressed += Listen;
	}
}
