using UnityEngine;

/// <summary>
/// Effects of the whole game, and the music of the scene while the component is enabled: the
/// clip of its AudioSource, or in a phase the phase's song.
/// </summary>
public class Sonidos : MonoBehaviour {
	// Donde se oyen los efectos: la cámara principal de la escena
	private static Vector3 posicionOyente;

	public static void Inicializar() {
		if(Camera.main != null) {
			posicionOyente = Camera.main.transform.position;
		}
	}

	public static void ReproducirSonido(AudioClip sonido) {
		if(sonido != null && ValoresOpciones.siSonido) {
			AudioSource.PlayClipAtPoint(sonido, posicionOyente, ValoresOpciones.volumen);
		}
	}

	void Awake() {
		Inicializar();
	}

	void OnEnable() {
		PlayMusica();
	}

	void OnDisable() {
		StopMusica();
	}

	void PlayMusica() {
		if(ValoresOpciones.siMusica) {
			AudioSource musica = GetComponent<AudioSource>();
			if(musica.clip == null) {
				musica.clip = (AudioClip)AssetControl.LoadFromCache("audio/musica/" + Control_Fases.getFaseData().cancion);
			}
			musica.volume = ValoresOpciones.volumen;
			musica.Play();
		}
	}

	void StopMusica() {
		GetComponent<AudioSource>().Stop();
	}
}
