using UnityEngine;

/// <summary>
/// What the editor did when the scenes and prefabs were made: objects, placeholder art, boxes
/// and animation clips. Art and sound are blank placeholders named after what they stand for.
/// </summary>
public static class Crear {
	public static GameObject Objeto(string nombre, GameObject padre, float x, float y, float z) {
		GameObject objeto = new GameObject(nombre);
		if(padre != null) objeto.transform.parent = padre.transform;
		objeto.transform.localPosition = new Vector3(x, y, z);
		return objeto;
	}

	/// <summary>
	/// A visible object: renderer with a blank texture, and a box to click of that size.
	/// </summary>
	public static GameObject Sprite(string nombre, GameObject padre, float x, float y, float z, float ancho, float alto) {
		GameObject objeto = Objeto(nombre, padre, x, y, z);
		Renderer renderer = objeto.AddComponent<Renderer>();
		renderer.sharedMaterial = Material(nombre);
		if(ancho > 0) Caja(objeto, ancho, alto);
		return objeto;
	}

	public static Material Material(string textura) {
		Material material = new Material();
		material.name = textura;
		material.mainTexture = Textura(textura);
		return material;
	}

	public static Texture2D Textura(string nombre) {
		Texture2D textura = new Texture2D(1, 1);
		textura.name = nombre;
		return textura;
	}

	public static BoxCollider Caja(GameObject objeto, float ancho, float alto) {
		BoxCollider caja = objeto.AddComponent<BoxCollider>();
		caja.size = new Vector3(ancho, alto, 10);
		return caja;
	}

	/// <summary>
	/// Adds a clip to the object's Animation; eventos are pairs of method name and time.
	/// </summary>
	public static AnimationClip Clip(GameObject objeto, string nombre, float duracion, params object[] eventos) {
		Animation animacion = objeto.GetComponent<Animation>();
		if(animacion == null) {
			animacion = objeto.AddComponent<Animation>();
			animacion.playAutomatically = false;
		}
		AnimationClip clip = new AnimationClip(nombre, duracion);
		for(int i = 0; i + 1 < eventos.Length; i += 2) {
			AnimationEvent evento = new AnimationEvent();
			evento.functionName = (string)eventos[i];
			evento.time = System.Convert.ToSingle(eventos[i + 1]);
			clip.AddEvent(evento);
		}
		animacion.AddClip(clip, nombre);
		return clip;
	}

	public static AudioClip Sonido(string nombre) {
		return new AudioClip(nombre);
	}

	public static Camera Camara(string nombre, float x, float y, float tamano) {
		GameObject objeto = Objeto(nombre, null, x, y, -1000);
		objeto.tag = "MainCamera";
		Camera camara = objeto.AddComponent<Camera>();
		camara.orthographicSize = tamano;
		return camara;
	}
}
