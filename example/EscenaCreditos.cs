using UnityEngine;

/// <summary>
/// The credits ("creditos"): the lines roll up the screen while their clip plays; the clip's last
/// event (volverAlMenu) takes the player back to the main menu.
/// </summary>
public static class EscenaCreditos {
	public const float DURACION = 30f;
	const float VELOCIDAD = 60f;

	static readonly string[] lineas = {
		"Orc lane defence", "", "Programming", "The orc team", "", "Art", "The orc team", "",
		"Music and sound", "The orc team", "", "Thanks for playing!"
	};

	public static void Registrar() {
		EngineHost.RegisterResource("audio/musica/OMS_creditos", Crear.Sonido("OMS_creditos"));
		EngineHost.RegisterScene("creditos", Construir);
	}

	static void Construir() {
		Crear.Camara("Main Camera", 0, 0, 360);

		// Toda la pantalla: un clic en cualquier sitio acelera los créditos.
		GameObject creditos = Crear.Objeto("Creditos", null, 0, 0, 0);
		Crear.Caja(creditos, 1280, 720);
		Creditos control = creditos.AddComponent<Creditos>();
		control.myaudio = creditos.AddComponent<AudioSource>();

		GameObject textos = Crear.Objeto("Textos", creditos, 0, -400, 0);
		for(int i = 0; i < lineas.Length; i++) {
			Crear.Sprite("Credito " + (i + 1), textos, 0, -50 * i, 0, 0, 0).AddComponent<TextMesh>().text = lineas[i];
		}

		AnimationClip clip = Crear.Clip(creditos, "creditos", DURACION, "volverAlMenu", DURACION);
		clip.sample = delegate(GameObject objeto, float t) {
			objeto.transform.Find("Textos").localPosition = new Vector3(0, -400 + VELOCIDAD * t, 0);
		};
		creditos.GetComponent<Animation>().playAutomatically = true;
	}
}
