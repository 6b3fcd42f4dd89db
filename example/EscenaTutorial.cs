using UnityEngine;

/// <summary>
/// The tutorial phase "Fase_1_1_tutorial" (campaign 1, phase 1, reached from the opening story):
/// the phase scene and the object "Tutorial" with its sections. A section ("SeccionN") waits its
/// delay, then opens a bubble ("Bocadillo") over the button it explains and darkens the screen
/// ("PlaneBocadillo"); a tap on the bubble works that button and closes the section, whose
/// closing clip opens the next section by the natural order of the names.
/// </summary>
public static class EscenaTutorial {
	const float ABRIR = 0.5f;

	public static void Registrar() {
		EngineHost.RegisterScene("Fase_1_1_tutorial", Construir);
	}

	static void Construir() {
		EscenaFase.Construir();
		GameObject tutorial = Crear.Objeto("Tutorial", null, 0, -300, -900);
		// Seccion10 va antes que Seccion2 entre los hijos: solo el orden natural de los nombres
		// pone Seccion2 a continuación de Seccion1.
		Seccion(tutorial, "Seccion1", "Boton Guerrero", 1, "Tap the warrior to choose him.").AddComponent<DesactivarGeneracionSoldados>().desactivarGeneracionSoldados = true;
		GameObject aviso = Seccion(tutorial, "Seccion10", null, 1, "Here come the humans! Each one that gets through costs you a skull.");
		aviso.GetComponent<ActivacionTutorial>().activarGeneracionSoldados = true;
		// Sin botón: el bocadillo queda sobre el marcador de calaveras, fuera de las baldosas.
		Vector3 calaveras = EngineHost.Find("Calaveras").transform.position;
		aviso.transform.Find("Posicion").position = new Vector3(calaveras.x, calaveras.y, -900);
		Seccion(tutorial, "Seccion2", "Baldosa1,2", 0.5f, "Now tap a tile to put him there. He costs 20 meat.");
		tutorial.transform.Find("Seccion10").gameObject.SetActive(false);
		tutorial.transform.Find("Seccion2").gameObject.SetActive(false);
	}

	static GameObject Seccion(GameObject tutorial, string nombre, string boton, float retraso, string texto) {
		GameObject seccion = Crear.Objeto(nombre, tutorial, 0, 0, 0);
		ActivacionTutorial activacion = seccion.AddComponent<ActivacionTutorial>();
		activacion.Boton = boton == null ? null : EngineHost.Find(boton);
		activacion.retraso = retraso;

		GameObject posicion = Crear.Objeto("Posicion", seccion, 0, 0, 0);
		GameObject bocadillo = Crear.Sprite("Bocadillo", posicion, 0, 0, 0, 1400, 600);
		bocadillo.AddComponent<TextMesh>().text = texto;
		bocadillo.AddComponent<SeccionTutorial>();
		posicion.SetActive(false);

		GameObject plano = Crear.Sprite("PlaneBocadillo", seccion, 0, 0, 50, 0, 0);
		plano.GetComponent<Renderer>().sharedMaterial.color = new Color(0, 0, 0, 0);
		Crear.Clip(plano, "abrir bocadillo", ABRIR).sample = delegate(GameObject objeto, float t) {
			objeto.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0.4f * t / ABRIR);
		};
		plano.GetComponent<Animation>().playAutomatically = true;
		plano.AddComponent<DestruirSeccion>();
		plano.SetActive(false);
		return seccion;
	}
}
