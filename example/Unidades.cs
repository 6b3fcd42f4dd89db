using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The unit prefabs of a phase as the editor held them: orc units and traps under
/// "Unidades/Jugador/", enemies under "Unidades/Enemigos/", projectiles under "Unidades/Proyectiles/",
/// and the enemy table "Datos/BBDD". Units are turned by Rotate(90,-180,0) when placed, so their
/// boxes are given in local axes: x the width along the lane, z the height (world y), y the depth
/// (world z); a positive speed walks towards -x.
/// </summary>
public static class Unidades {
	public const int CapaOrcos = 8;
	public const int CapaEnemigos = 9;
	public const int CapaFlechasOrcas = 10;
	public const int CapaProyectilesEnemigos = 11;

	/// <summary>
	/// Orc units and traps with a button, in the buttons' order ("Boton " + name).
	/// </summary>
	public static readonly string[] Botones = { "Guerrero", "ArqueroOrco", "Chaman", "Lancero", "Torre",
		"Poste", "Barro", "Carne", "Flechas" };

	/// <summary>
	/// Enemy kinds in the BBDD's order and their colours in the layout PNGs (bytes / 255).
	/// A published colour never changes; a grey pixel with no kind in row 0 picks any entry whose
	/// kind the layout also shows in colour (the others are not loaded). A king pixel while the
	/// king lives calls him back to its lane: he runs back towards it and gives the attack order
	/// when he reaches his rear, x 3900.
	/// </summary>
	public static readonly string[] Enemigos = { "Soldado", "Lancero", "Catapulta", "Explorador", "Muro",
		"Mago", "Trompetero", "Rey Valiente", "Rey" };
	public static readonly Color[] ColoresEnemigos = { Byte(255, 0, 0), Byte(0, 0, 255), Byte(255, 128, 0),
		Byte(0, 255, 0), Byte(128, 64, 0), Byte(255, 0, 255), Byte(255, 255, 0), Byte(128, 0, 128), Byte(0, 0, 128) };

	static List<GameObject> prefabs;

	static Color Byte(int r, int g, int b) {
		return new Color(r / 255f, g / 255f, b / 255f);
	}

	public static void Registrar() {
		// The project's collision matrix: a king on layer 0 (Default) is out of the orcs' reach,
		// and no shot touches its own side.
		Physics.IgnoreLayerCollision(0, CapaOrcos);
		Physics.IgnoreLayerCollision(0, CapaFlechasOrcas);
		Physics.IgnoreLayerCollision(CapaFlechasOrcas, CapaOrcos);
		Physics.IgnoreLayerCollision(CapaProyectilesEnemigos, CapaEnemigos);

		prefabs = new List<GameObject>();
		EngineHost.BeginAssets();
		GameObject flecha = Proyectil("Flecha", -1500, 2, false, CapaFlechasOrcas, 150);
		GameObject perforante = Proyectil("Flecha perforante", -1500, 8, true, CapaFlechasOrcas, 150);
		GameObject piedra = Proyectil("Piedra", 1200, 4, false, CapaProyectilesEnemigos, 500);

		CuerpoACuerpo(Unidad("Guerrero", TiposUnidades.UNIDAD_JUGADOR, Info(15, 20, 3, 0), 400, 300), 2);
		GameObject arquero = Unidad("ArqueroOrco", TiposUnidades.UNIDAD_JUGADOR, Info(10, 25, 0, 0), 300, 300);
		arquero.tag = "ArqueroOrco";
		Distancia<Ataque_Distancia>(arquero, flecha, 2, AnimationTypes.SIMPLE, 2);
		GameObject chaman = Unidad("Chaman", TiposUnidades.UNIDAD_JUGADOR, Info(10, 40, 4, 0), 300, 300);
		Distancia<Ataque_Chaman>(chaman, null, 3, AnimationTypes.SIMPLE, 1, 3);
		Animacion(chaman, "Rayo", "rayo", 4, 8, AnimationTypes.SIMPLE, false);
		GameObject lancero = Unidad("Lancero", TiposUnidades.UNIDAD_JUGADOR, Info(5, 15, 0, -250), 300, 300);
		Lancero(lancero, false);
		GameObject torre = Unidad("Torre", TiposUnidades.UNIDAD_JUGADOR, Info(40, 50, 0, 0), 400, 500);
		Distancia<Ataque_Torre>(torre, flecha, 8, AnimationTypes.SIMPLE, 1).NumDisparosRepeticion = 3;
		Animacion(torre, "UnidadDespliegue", "Torre desplegando", 4, 8, AnimationTypes.SIMPLE, false);
		Animacion(torre, "UnidadRepliegue", "Torre replegando", 4, 8, AnimationTypes.SIMPLE, false);

		GameObject poste = Trampa("Poste", Tipos_Trampas.POSTE, Info(3, 10, 0, 0), "Poste arriba");
		Crear.Sprite("Poste abajo", poste, 0, 0, 0, 0, 0);
		Trampa("Barro", Tipos_Trampas.BARRO, Info(5, 10, 0, 0), "Barro");
		Trampa("Carne", Tipos_Trampas.CARNE, Info(2, 20, 0, 0), "Carne");
		Trampa("Flechas", Tipos_Trampas.FLECHAS, Info(5, 15, 0, 0), "Flechas").GetComponent<Trampas>().proyectil = perforante;

		CuerpoACuerpo(Unidad("Soldado", TiposUnidades.ENEMIGO, Info(10, 10, 2, 200), 400, 300), 2);
		Lancero(Unidad("Lancero", TiposUnidades.ENEMIGO, Info(5, 15, 0, 250), 300, 300), true);
		GameObject catapulta = Unidad("Catapulta", TiposUnidades.ENEMIGO, Info(15, 30, 0, 700), 400, 300);
		catapulta.GetComponent<Movimiento>().siDecelerar = true;
		Distancia<Ataque_Artilleria>(catapulta, piedra, 4, AnimationTypes.SIMPLE, 2);
		Animacion(catapulta, "UnidadDespliegue", "Catapulta desplegando", 4, 8, AnimationTypes.SIMPLE, false);
		GameObject explorador = Unidad("Explorador", TiposUnidades.ENEMIGO, Info(8, 15, 2, 250), 400, 300);
		explorador.GetComponent<Movimiento>().siZigzagear = true;
		CuerpoACuerpo(explorador, 2);
		GameObject muro = Unidad("Muro", TiposUnidades.ENEMIGO, Info(40, 20, 0, 900), 400, 400);
		muro.GetComponent<Movimiento>().siDecelerar = true;
		muro.AddComponent<Muro>();
		Animacion(muro, "UnidadDespliegue", "Muro desplegado", 4, 8, AnimationTypes.SIMPLE, false);
		Mago(Unidad("Mago", TiposUnidades.ENEMIGO, Info(10, 30, 0, 100), 300, 300), TiposUnidades.ENEMIGO, ValorQueAfecta.VIDA, 50);
		GameObject trompetero = Unidad("Trompetero", TiposUnidades.ENEMIGO, Info(8, 10, 0, 200), 300, 300);
		trompetero.AddComponent<Trompetero>();
		trompetero.GetComponent<Muerte>().sonido = Crear.Sonido("trompeta");
		Rey("Rey Valiente", false);
		Rey("Rey", true);

		GameObject datos = new GameObject("BBDD");
		BBDD bbdd = datos.AddComponent<BBDD>();
		bbdd.UnidadesEnemigas = new DatosUnidadEnemiga[Enemigos.Length];
		for(int i = 0; i < Enemigos.Length; i++) {
			bbdd.UnidadesEnemigas[i] = new DatosUnidadEnemiga();
			bbdd.UnidadesEnemigas[i].nombre = Enemigos[i];
			bbdd.UnidadesEnemigas[i].colorImagenFase = ColoresEnemigos[i];
		}
		EngineHost.EndAssets();

		foreach(GameObject prefab in prefabs) {
			Base_Criaturas criatura = prefab.GetComponent<Base_Criaturas>();
			string carpeta = criatura == null ? "Unidades/Proyectiles/"
				: criatura.tipo == TiposUnidades.ENEMIGO ? "Unidades/Enemigos/" : "Unidades/Jugador/";
			EngineHost.RegisterResource(carpeta + prefab.name, prefab);
			int indice = System.Array.IndexOf(Enemigos, prefab.name);
			if(indice >= 0 && criatura.tipo == TiposUnidades.ENEMIGO) bbdd.UnidadesEnemigas[indice].info = criatura.info;
		}
		EngineHost.RegisterResource("Datos/BBDD", datos);
	}

	static InfoCriatura Info(int vida, int carne, int ataque, float velocidad) {
		// As the engine's serialiser does: a [Serializable] value made without its constructor.
		InfoCriatura info = (InfoCriatura)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(InfoCriatura));
		info.Vida = vida;
		info.Carne = carne;
		info.puntosDeAtaque = ataque;
		info.velocidad = velocidad;
		return info;
	}

	static GameObject Criatura(string nombre, TiposUnidades tipo, InfoCriatura info, float ancho, float alto) {
		GameObject unidad = new GameObject(nombre);
		prefabs.Add(unidad);
		unidad.layer = tipo == TiposUnidades.ENEMIGO ? CapaEnemigos : CapaOrcos;
		Base_Criaturas criatura = unidad.AddComponent<Base_Criaturas>();
		criatura.tipo = tipo;
		criatura.info = info;
		BoxCollider caja = unidad.AddComponent<BoxCollider>();
		caja.size = new Vector3(ancho, 60, alto);
		unidad.AddComponent<Muerte>().sonido = Crear.Sonido("muerte " + nombre);
		return unidad;
	}

	/// <summary>
	/// A unit: stats, box, body, and its walking, attack and death sprites.
	/// </summary>
	static GameObject Unidad(string nombre, TiposUnidades tipo, InfoCriatura info, float ancho, float alto) {
		GameObject unidad = Criatura(nombre, tipo, info, ancho, alto);
		unidad.AddComponent<Rigidbody>();
		Animacion(unidad, "UnidadNormal", nombre + " normal", 4, 8, AnimationTypes.LOOP, true);
		Animacion(unidad, "UnidadAtaque", nombre + " atacando", 4, 8, AnimationTypes.LOOP, false);
		Animacion(unidad, "UnidadMuerte", nombre + " muriendo", 4, 8, AnimationTypes.SIMPLE, false);
		unidad.AddComponent<Movimiento>();
		return unidad;
	}

	/// <summary>
	/// A trap lies on its tile: no body (the enemies have theirs), no sprites but its own.
	/// </summary>
	static GameObject Trampa(string nombre, Tipos_Trampas tipo, InfoCriatura info, string dibujo) {
		GameObject trampa = Criatura(nombre, TiposUnidades.TRAMPAS, info, 500, 300);
		trampa.AddComponent<Trampas>().Tipo = tipo;
		Crear.Sprite(dibujo, trampa, 0, 0, 0, 0, 0);
		return trampa;
	}

	static SpriteAnimation Animacion(GameObject padre, string nombre, string textura, int frames, int fps, AnimationTypes tipo, bool activa) {
		GameObject hijo = Crear.Objeto(nombre, padre, 0, 0, 0);
		hijo.AddComponent<Renderer>().sharedMaterial = Crear.Material(textura);
		SpriteAnimation animacion = hijo.AddComponent<SpriteAnimation>();
		animacion.numeroDeFrames = frames;
		animacion.fps = fps;
		animacion.tipo = tipo;
		hijo.active = activa;
		return animacion;
	}

	static T Ataque<T>(GameObject unidad, params int[] eventos) where T : Ataque_Base {
		T ataque = unidad.AddComponent<T>();
		ataque.framesWithEvent = eventos;
		ataque.sonidos = new AudioClip[] { Crear.Sonido("ataque " + unidad.name) };
		return ataque;
	}

	static void CuerpoACuerpo(GameObject unidad, params int[] eventos) {
		Ataque<Ataque_CuerpoaCuerpo>(unidad, eventos);
	}

	/// <summary>
	/// A shooter: its attack plays once (the shots on its event frames) from the muzzle xyzProyectil.
	/// </summary>
	static T Distancia<T>(GameObject unidad, GameObject proyectil, float cadencia, AnimationTypes tipo, params int[] eventos) where T : Ataque_Distancia {
		T ataque = Ataque<T>(unidad, eventos);
		ataque.Proyectil = proyectil;
		ataque.Cadencia = cadencia;
		unidad.transform.Find("UnidadAtaque").GetComponent<SpriteAnimation>().tipo = tipo;
		Crear.Objeto("xyzProyectil", unidad, 0, 0, -100);
		return ataque;
	}

	static void Lancero(GameObject unidad, bool seQueda) {
		Ataque<Ataque_Lancero>(unidad, 3).siQuedarseParado = seQueda;
		unidad.transform.Find("UnidadAtaque").GetComponent<SpriteAnimation>().fps = 4;
	}

	/// <summary>
	/// The mage's beam "haz padre" holds the Mago and its box, and grows when it shows.
	/// </summary>
	static void Mago(GameObject unidad, TiposUnidades afecta, ValorQueAfecta valor, float cantidad) {
		GameObject haz = Crear.Objeto("haz padre", unidad, 0, 0, 0);
		Crear.Sprite("haz", haz, 0, 0, 0, 0, 0);
		BoxCollider caja = haz.AddComponent<BoxCollider>();
		caja.size = new Vector3(900, 60, 300);
		Mago mago = haz.AddComponent<Mago>();
		mago.unidadesQueAfecta = afecta;
		mago.valorQueAfecta = valor;
		mago.cantidad = cantidad;
		Crear.Clip(haz, "anim_agrandar", 0.5f).sample = delegate(GameObject objeto, float t) {
			objeto.transform.localScale = Vector3.one * System.Math.Max(0f, System.Math.Min(1f, t / 0.5f));
		};
		haz.GetComponent<Animation>().playAutomatically = true;
	}

	static void Rey(string nombre, bool cobarde) {
		GameObject rey = Unidad(nombre, TiposUnidades.ENEMIGO, Info(60, 100, 5, 150), 400, 400);
		Ataque<Ataque_REY>(rey, 2);
		Rey_IA ia = rey.AddComponent<Rey_IA>();
		ia.esUnCobarde = cobarde;
		ia.posicionOrdenAtaque = 3900;	// his rear: the field's edge
		ia.sonido = Crear.Sonido("orden de ataque");
		ia.sonidoRisa = Crear.Sonido("risa del rey");
		Animacion(rey, "UnidadCorriendo", nombre + " corriendo", 4, 12, AnimationTypes.LOOP, false);
		Animacion(rey, "UnidadDespliegue", nombre + " con el estandarte", 4, 4, AnimationTypes.SIMPLE, false);
		Animacion(rey, "UnidadRisa", nombre + " riendo", 4, 4, AnimationTypes.SIMPLE, false);
		Animacion(rey, "UnidadCubrirse", nombre + " con el escudo", 4, 4, AnimationTypes.SIMPLE, false);
		Crear.Sprite("Sombra", rey, 0, 0, 0, 0, 0);
	}

	/// <summary>
	/// A shot flying along local x (negative: towards +x); an arrow arcs on its child sprite.
	/// </summary>
	static GameObject Proyectil(string nombre, float velocidad, int ataque, bool atraviesa, int capa, float ancho) {
		GameObject proyectil = new GameObject(nombre);
		prefabs.Add(proyectil);
		proyectil.layer = capa;
		Crear.Sprite(nombre + " volando", proyectil, 0, 0, 0, 0, 0);
		proyectil.AddComponent<BoxCollider>().size = new Vector3(ancho, 60, 100);
		Proyectiles script = proyectil.AddComponent<Proyectiles>();
		script.Velocidad = velocidad;
		script.puntosDeAtaque = ataque;
		script.atraviesaUnidades = atraviesa;
		script.efectoFlecha = true;
		script.sonido = Crear.Sonido("disparo " + nombre);
		script.sonidoGolpear = Crear.Sonido("impacto " + nombre);
		return proyectil;
	}

	/// <summary>
	/// One unit button a kind of Botones, in a row under a child "Botones Unidades" of padre (the
	/// phase's GUI object), 500 apart from its local (0, 0); the caller may move that child.
	/// </summary>
	public static void CrearBotones(GameObject padre) {
		GameObject fila = Crear.Objeto("Botones Unidades", padre, 0, 0, 0);
		for(int i = 0; i < Botones.Length; i++) {
			GameObject boton = Crear.Objeto("Boton " + Botones[i], fila, i * 500, 0, 0);
			Crear.Caja(boton, 450, 450);
			GUI_Boton_Unidad script = boton.AddComponent<GUI_Boton_Unidad>();
			script.tipo = TiposGUIBoton.BOTON_UNIDAD;
			script.nombreUnidadJugador = Botones[i];
			GameObject carne = Crear.Objeto("Carne_Necesaria", boton, 120, -160, -1);
			Crear.Sprite("Carne_Necesaria_D", carne, -50, 0, 0, 0, 0);
			Crear.Sprite("Carne_Necesaria_U", carne, 50, 0, 0, 0, 0);
			Crear.Sprite("Inactivo", boton, 0, 0, 0, 0, 0).GetComponent<Renderer>().sharedMaterial = Crear.Material("boton " + Botones[i] + " inactivo");
			Crear.Sprite("Normal", boton, 0, 0, 0, 0, 0).GetComponent<Renderer>().sharedMaterial = Crear.Material("boton " + Botones[i]);
		}
	}
}
