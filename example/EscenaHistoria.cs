using UnityEngine;

/// <summary>
/// The story scenes: scrolls ("historia N") that the camera's clip brings in one after another
/// (ActivarPergamino), under a fade ("Fundido") that holds the music and the click and whose clip
/// ends by loading the next scene. "Fase_1_1", opened by New game, is the opening story and leads
/// to the tutorial phase; "Fase_<campaigns + 1>_1", opened by Next after the last phase, is the
/// closing story and leads to the credits.
/// </summary>
public static class EscenaHistoria {
	public const float INTERVALO = 8f;	// segundos que se lee cada pergamino
	const float APARECER = 1.5f;

	static readonly string[] apertura = {
		"The humans have crossed the river and burn the orc villages.",
		"The old chief calls every orc who can hold an axe.",
		"Hold the six paths to the camp, and let no human through!"
	};
	static readonly string[] cierre = {
		"The last human army runs back across the river.",
		"The orc camp is safe, and the drums sound all night."
	};

	public static void Registrar() {
		int campaigns = ((GameObject)Resources.Load("Datos/Valores_Iniciales")).GetComponent<Control_Fases>().Campaigns.Length;
		EngineHost.RegisterScene("Fase_1_1", delegate { Construir(apertura, "fundidos", "CargarPrimeraFase"); });
		EngineHost.RegisterScene("Fase_" + (campaigns + 1) + "_1", delegate { Construir(cierre, "fundidos_fin", "CargarCreditos"); });
	}

	/// <summary>
	/// Length of a story's clips: a scroll every INTERVALO seconds from second 1, one more event
	/// to close the last, and the fade out.
	/// </summary>
	public static float Duracion(int pergaminos) {
		return 1 + pergaminos * INTERVALO + 2.5f;
	}

	static void Construir(string[] textos, string nombreClip, string eventoFinal) {
		float duracion = Duracion(textos.Length);
		Camera camara = Crear.Camara("Main Camera", 0, 0, 360);
		camara.gameObject.AddComponent<Historia_Control>().timeScaleHistoria = 1;

		GameObject pergaminos = Crear.Objeto("Pergaminos", camara.gameObject, 0, 0, 500);
		for(int i = 0; i < textos.Length; i++) {
			Pergamino(pergaminos, i + 1, textos[i]);
		}
		object[] eventos = new object[2 * (textos.Length + 1)];
		for(int i = 0; i <= textos.Length; i++) {
			eventos[2 * i] = "ActivarPergamino";
			eventos[2 * i + 1] = 1 + i * INTERVALO;
		}
		Crear.Clip(camara.gameObject, "pergaminos", duracion, eventos);
		camara.GetComponent<Animation>().playAutomatically = true;

		// El fundido negro cubre la pantalla al entrar y al salir; un clic en él lo adelanta.
		GameObject fundido = Crear.Sprite("Fundido", null, 0, 0, -900, 1280, 720);
		fundido.GetComponent<Renderer>().sharedMaterial.color = new Color(0, 0, 0, 1);
		fundido.AddComponent<AudioSource>();
		fundido.AddComponent<Historia_GUI>();
		Crear.Clip(fundido, nombreClip, duracion, eventoFinal, duracion).sample = delegate(GameObject objeto, float t) {
			float alfa = System.Math.Max(1 - t, (t - duracion + 2) / 2);
			objeto.GetComponent<Renderer>().material.color = new Color(0, 0, 0, System.Math.Clamp(alfa, 0, 1));
		};
		fundido.GetComponent<Animation>().playAutomatically = true;
	}

	// Un pergamino: papel (hijo 0) y texto (hijo 1), que aparecen y desaparecen con su clip.
	static void Pergamino(GameObject padre, int numero, string texto) {
		GameObject pergamino = Crear.Objeto("historia " + numero, padre, 0, 0, 0);
		pergamino.AddComponent<Pergamino_Control>();
		Crear.Sprite("papel", pergamino, 0, 0, 0, 0, 0);
		Crear.Sprite("texto", pergamino, 0, 0, -1, 0, 0).AddComponent<TextMesh>().text = texto;
		Crear.Clip(pergamino, "anima aparecer pergamino", APARECER).sample = delegate(GameObject objeto, float t) {
			Transparencia(objeto, t / APARECER);
		};
		Crear.Clip(pergamino, "anima desaparecer pergamino", APARECER, "AutodestruirPergamino", APARECER).sample = delegate(GameObject objeto, float t) {
			Transparencia(objeto, 1 - t / APARECER);
		};
		pergamino.GetComponent<Animation>().playAutomatically = true;
		pergamino.SetActive(false);
	}

	static void Transparencia(GameObject pergamino, float alfa) {
		for(int i = 0; i < 2; i++) {
			pergamino.transform.GetChild(i).GetComponent<Renderer>().material.color = new Color(1, 1, 1, System.Math.Clamp(alfa, 0, 1));
		}
	}
}
