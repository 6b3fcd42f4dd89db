using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The engine's own part for the start and the tests: registers the scenes and resources, loads
/// the main menu, and runs the typed commands over the engine stand-in's frame loop.
/// </summary>
public static class Anfitrion {
	public static void Iniciar() {
		Datos.Registrar();
		EscenaMenu.Registrar();
		EscenaFase.Registrar();
		Unidades.Registrar();
		EscenaTutorial.Registrar();
		EscenaHistoria.Registrar();
		EscenaCreditos.Registrar();
		EngineHost.LoadLevel("0_Menu Principal");
	}

	/// <summary>
	/// Runs one typed command; false for an unknown one.
	/// </summary>
	public static bool Ejecutar(string linea) {
		string[] partes = linea.Trim().Split(new char[] { ' ' }, 2);
		string arg = partes.Length > 1 ? partes[1].Trim() : "";
		switch(partes[0]) {
		case "click":
			if(!Apuntar(arg)) return true;
			EngineHost.MouseButton = true;
			EngineHost.Frame();
			EngineHost.MouseButton = false;
			EngineHost.Frame();
			return true;
		case "hover":
			if(Apuntar(arg)) EngineHost.Frame();
			return true;
		case "key":
			KeyCode tecla;
			if(!System.Enum.TryParse(arg, out tecla)) {
				System.Console.WriteLine("no key " + arg);
				return true;
			}
			EngineHost.PressKey(tecla);
			EngineHost.Frame();
			return true;
		case "wait":
			EngineHost.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			return true;
		case "look":
			System.Console.Write(Mirar());
			return true;
		case "quit":
			Application.Quit();
			return true;
		}
		return false;
	}

	// Puts the mouse over the centre of the named active object, as the main camera sees it.
	static bool Apuntar(string nombre) {
		GameObject objeto = GameObject.Find(nombre);
		if(objeto == null || Camera.main == null) {
			System.Console.WriteLine("no active object " + nombre);
			return false;
		}
		Vector3 centro = objeto.transform.position;
		BoxCollider caja = objeto.GetComponent<BoxCollider>();
		if(caja != null) centro = objeto.transform.TransformPoint(caja.center);
		EngineHost.MousePosition = EngineHost.WorldToScreenPoint(Camera.main, centro);
		return true;
	}

	public static string Estado() {
		string linea = "scene " + Application.loadedLevelName;
		GameObject controlador = GameObject.Find("Controlador");
		Control_Juego juego = controlador != null ? controlador.GetComponent<Control_Juego>() : null;
		if(juego != null) {
			linea += " | lives " + Control_Juego.Vidas + " | meat " + Control_Marcador.getPuntuacionCarne()
				+ " | enemies " + Generacion_Soldados.numTotalEnemigos + " | state " + juego.estadoJuego;
		}
		return linea;
	}

	/// <summary>
	/// What the main camera would draw, one object a line, and the sounds playing.
	/// </summary>
	public static string Mirar() {
		StringBuilder texto = new StringBuilder();
		Camera camara = Camera.main;
		foreach(GameObject objeto in EngineHost.SceneObjects()) {
			Renderer renderer = objeto.GetComponent<Renderer>();
			if(camara != null && objeto.active && renderer != null && renderer.enabled
					&& (camara.cullingMask & (1 << objeto.layer)) != 0) {
				Material material = renderer.sharedMaterial;
				texto.Append("  " + objeto.name + " at " + objeto.transform.position);
				if(material != null) {
					texto.Append(" colour " + material.color + " offset " + material.mainTextureOffset);
					if(material.mainTexture != null) texto.Append(" texture " + material.mainTexture.name);
				}
				TextMesh textMesh = objeto.GetComponent<TextMesh>();
				if(textMesh != null) texto.Append(" text \"" + textMesh.text + "\"");
				texto.AppendLine();
			}
			AudioSource fuente = objeto.GetComponent<AudioSource>();
			if(fuente != null && fuente.isPlaying && fuente.clip != null) {
				texto.AppendLine("  sound " + fuente.clip.name + " playing on " + objeto.name);
			}
		}
		return texto.ToString();
	}
}
