using UnityEngine;

public class ValoresOpciones : MonoBehaviour {
	public static float volumen = 0.6f;

	// true si la musica esta permitida.
	private static bool bMusica;
	// true si el sonido esta permitido.
	private static bool bSonido;
	// flag que indica si es la primera vez que se juega.
	private static bool bJuegoNuevo;
	
	// antención, un cambio en un resources en idiomas también
	// debería estar reflejado en la propiedad
	private static Idiomas nIdioma;
	
	
	public static bool siMusica {
        get { return bMusica; }
        set { 
			// Stored as 1 for false and 2 for true so that 0 can mean "never saved".
			PlayerPrefs.SetInt("Musica", (!value) ? 1 : 2);
			bMusica = value;
		}
    }
	
	public static bool siSonido {
        get { return bSonido; }
        set { 
			PlayerPrefs.SetInt("Sonido", (!value) ? 1 : 2);
			bSonido = value; 
		}
    }
	
	public static bool siJuegoNuevo {
        get { return bJuegoNuevo; }
        set { 
			PlayerPrefs.SetInt("JuegoNuevo", (!value) ? 1 : 2);
			bJuegoNuevo = value;
		}
    }
	
	public static Idiomas idioma {
		get { return nIdioma; }
		set {
			nIdioma = value;
			PlayerPrefs.SetInt("Idioma", (int)value);
			
			for(int i = 0; i < Camera.allCameras.Length; i++) {
				// Every camera then renders only the layer of the chosen language.
				Camera.allCameras[i].cullingMask = (int)nIdioma;
			}
		}
	}
	
	// inicializa los valores que no existen y luego
	// rellena las variables con los datos guardados
	public void Awake() {
		Inicializar();
		CargarValores();
	}

	// inicializamos los valores de los diferentes a false o true en
	// caso de que no existan.
	public void Inicializar() {
		// JuegoNuevo is 0 only on a first run, so any stale PlayerPrefs are wiped; this must run
		// before the other defaults are written.
		if (PlayerPrefs.GetInt("JuegoNuevo") == 0) {
			PlayerPrefs.DeleteAll();
			siJuegoNuevo = true;
		}
		if (PlayerPrefs.GetInt("Musica") == 0) {
			siMusica = true;
		}
		
		if (PlayerPrefs.GetInt("Sonido") == 0) {
			siSonido = true;
		}
		
		if (PlayerPrefs.GetInt("Idioma") == 0) {
			idioma = Idiomas.INGLES;
		}
	}
	
	// cargamos todos los valores de las opciones guardados
	// en los PlayerPrefs
	public void CargarValores(){
		// Writing back through the setters also stores the same values again.
		siJuegoNuevo = PlayerPrefs.GetInt("JuegoNuevo") == 2;
		siMusica = PlayerPrefs.GetInt("Musica") == 2;
		siSonido = PlayerPrefs.GetInt("Sonido") == 2;
		
		idioma = (Idiomas)PlayerPrefs.GetInt("Idioma");
	}
}
