/*
 * Registers every phase scene named by the campaign list, together with the phase resources that
 * are not units, and builds a phase scene on load. Registrar reads the list from the
 * "Datos/Valores_Iniciales" resource, so Datos.Registrar has to run first. The resources it makes
 * are all created between BeginAssets and EndAssets. Construir runs when a phase scene loads and
 * reads back two of those resources, the result panel and the floating meat number. Tile positions
 * come from BALDOSA_X0, BALDOSA_ANCHO and AlturaCarril, and the lane flags use AlturaCarril too.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The phase scene "Fase_c_f" as the editor made it, and the resources a phase loads that are
/// not units: loading banner, weather, scenery, result panel, floating meat number, music.
/// </summary>
public static class EscenaFase {
	/// <summary>
	/// Tile columns in every lane. Column c is centred at BALDOSA_X0 + BALDOSA_ANCHO * c, so column
	/// 0 sits at x -3800 and column 7 at -3800 + 870 * 7 = 2290.
	/// </summary>
	public const int COLUMNAS = 8;
	const string ORQUITO_LANZA = "Unidades/Texturas/Jugador/OrquitoLanza/";
	public const float BALDOSA_X0 = -3800, BALDOSA_ANCHO = 870, BALDOSA_ALTO = 780;

	public static void Registrar() {
		// If the campaign list is not registered yet, GetComponent runs on null and this line
		// fails before any scene is registered.
		Control_Fases datos = ((GameObject)Resources.Load("Datos/Valores_Iniciales")).GetComponent<Control_Fases>();
		EngineHost.BeginAssets();
		// Scene names use 1-based campaign and phase numbers. With the 10, 4 and 3 phases that
		// Datos fills in, this registers Fase_1_2 to Fase_1_10, Fase_2_1 to Fase_2_4 and Fase_3_1
		// to Fase_3_3, all built by Construir.
		for(int c = 1; c <= datos.Campaigns.Length; c++) {
			for(int f = 1; f <= datos.Campaigns[c - 1].fases.Length; f++) {
				if(c == 1 && f == 1) continue;	// the opening story
				EngineHost.RegisterScene("Fase_" + c + "_" + f, Construir);
			}
			foreach(string atrezo in datos.atrezoCampaign[c - 1].nomFichAtrezos) {
				EngineHost.RegisterResource("Entorno/atrezo/Campaing_" + c + "/" + atrezo, Crear.Sprite(atrezo, null, 0, 0, 0, 0, 0));
			}
		}
		RegistrarCargando();
		foreach(Meteorologias tiempo in System.Enum.GetValues(typeof(Meteorologias))) {
			if(tiempo == Meteorologias.NADA) continue;
			EngineHost.RegisterResource("Entorno/Efectos atmosfericos/prefacs/" + tiempo, Crear.Sprite(tiempo.ToString(), null, 0, -300, -700, 0, 0));
		}
		// There is one flag per lane, at Creacion_Mundo.Limite_Mundo_X and 250 above the lane's
		// centre, with z dropping by 20 per lane: flag 1 at y 1930, z -95, and flag 2 at y 1150, z
		// -115.
		for(int i = 1; i <= Creacion_Mundo.NUM_FILAS_BALDOSAS; i++) {
			GameObject bandera = Crear.Objeto("bandera_" + i, null, Creacion_Mundo.Limite_Mundo_X, AlturaCarril(i - 1) + 250, -95 - 20 * (i - 1));
			Crear.Objeto("0", bandera, 0, 0, 0);
			EngineHost.RegisterResource("Entorno/atrezo/banderas/bandera_" + i, bandera);
		}
		foreach(Canciones cancion in System.Enum.GetValues(typeof(Canciones))) {
			EngineHost.RegisterResource("audio/musica/" + cancion, Crear.Sonido(cancion.ToString()));
		}
		foreach(string dibujo in new string[] { "normal", "atacando", "muriendo" }) {
			EngineHost.RegisterResource(ORQUITO_LANZA + "Lancero " + dibujo, Crear.Textura("Lancero " + dibujo));
		}
		EngineHost.RegisterResource("audio/sfx/GUI/boton_gui_fase", Crear.Sonido("boton_gui_fase"));
		RegistrarTantos();
		RegistrarResultado();
		EngineHost.EndAssets();
	}

	/// <summary>
	/// Gives the centre y of a 0-based lane: lane 0 is at 1680 and each next lane is 780 lower, so
	/// lane 2 is at 1680 - 1560 = 120.
	/// </summary>
	public static float AlturaCarril(int carril) {
		return 1680 - BALDOSA_ALTO * carril;
	}

	// The loading banner: one sign a language (layer 14 shown in Spanish only, 13 in English only).
	static void RegistrarCargando() {
		GameObject cargando = Crear.Objeto("Cargando", null, 0, -300, -950);
		cargando.AddComponent<BannerCargando>();
		GameObject es = Crear.Sprite("cargando_es", cargando, 0, 0, 0, 0, 0);
		es.layer = 14;
		// Both signs start fully transparent. Each Crear.Sprite gets its own new material, so
		// setting the colour of one sign leaves the other as it is.
		es.GetComponent<Renderer>().sharedMaterial.color = new Color(1, 1, 1, 0);
		GameObject en = Crear.Sprite("cargando_en", cargando, 0, 0, 0, 0, 0);
		en.layer = 13;
		en.GetComponent<Renderer>().sharedMaterial.color = new Color(1, 1, 1, 0);
		EngineHost.RegisterResource("GUI/Cargando/Cargando", cargando);
	}

	// The floating number of meat gained.
	static void RegistrarTantos() {
		GameObject tantos = Crear.Objeto("Tantos", null, 0, 0, 0);
		tantos.AddComponent<Mostrador_Tantos>();
		Crear.Clip(tantos, "anim_tantos", 1f);
		tantos.GetComponent<Animation>().playAutomatically = true;
		Crear.Sprite("Carne_Ganada_D", tantos, -120, 0, 0, 0, 0);
		Crear.Sprite("Carne_Ganada_U", tantos, 120, 0, 0, 0, 0);
		EngineHost.RegisterResource("GUI/Marcador/Tantos", tantos);
	}

	// The result panel (won, lost or paused) with the phase menu; the menu comes in, stops
	// halfway (pausarJuego) and, once time runs again, goes out and removes the panel.
	static void RegistrarResultado() {
		GameObject resultado = Crear.Objeto("Resultado", null, 0, -300, -900);
		Crear.Sprite("Fundido", resultado, 0, 0, 0, 0, 0).AddComponent<Fundido>();
		Crear.Sprite("Orcs_Win", resultado, 0, 1200, -10, 0, 0);
		Crear.Sprite("Orcs_Die", resultado, 0, 1200, -10, 0, 0);
		GameObject menu = Crear.Objeto("Menu", resultado, 0, 0, -20);
		menu.AddComponent<GUI_MenuEnFase>();
		AnimationClip clip = Crear.Clip(menu, "menu_en_fase", 1f, "pausarJuego", 0.5f, "eliminarPadre", 1f);
		clip.sample = delegate(GameObject objeto, float t) {
			// Local y = 3000 * abs(1 - 2t): it is 3000 at t = 0, 0 at t = 0.5 when pausarJuego
			// fires, and back to 3000 at t = 1 when eliminarPadre fires.
			objeto.transform.localPosition = new Vector3(0, 3000 * Mathf.Abs(1 - 2 * t), -20);
		};
		menu.GetComponent<Animation>().playAutomatically = true;
		GameObject botones = Crear.Objeto("Botones", menu, 0, 0, 0);
		Crear.Sprite("1-Reiniciar", botones, -1500, -600, 0, 900, 600).AddComponent<GUI_MenuEnFase>();
		Crear.Sprite("2-Salir", botones, 0, -600, 0, 900, 600).AddComponent<GUI_MenuEnFase>();
		GameObject siguiente = Crear.Sprite("3-Siguiente", botones, 1500, -600, 0, 900, 600);
		siguiente.AddComponent<GUI_MenuEnFase>();
		Crear.Sprite("Siguiente_Brillo", siguiente, 0, 0, -5, 0, 0).AddComponent<ParpadeoBoton>().duracion = 1;
		// This button has the same place and box as 3-Siguiente; the glowing child with its
		// one-second blink belongs only to 3-Siguiente.
		Crear.Sprite("3-Continuar", botones, 1500, -600, 0, 900, 600).AddComponent<GUI_MenuEnFase>();
		EngineHost.RegisterResource("GUI/MenuEnFase/Resultado", resultado);
	}

	/// <summary>
	/// Builds the objects of a phase scene; the tutorial adds its sections after it.
	/// </summary>
	public static void Construir() {
		// The camera sits at y -300 with orthographic size 3000. The two aspect entries below pair
		// 4:3 with size 3300 and 16:9 with size 2850.
		Camera camara = Crear.Camara("Main Camera", 0, -300, 3000);
		Camara_Control control = camara.gameObject.AddComponent<Camara_Control>();
		control.minRelAspecto = Aspecto(4, 3, 3300);
		control.maxRelAspecto = Aspecto(16, 9, 2850);
		camara.gameObject.AddComponent<ValoresOpciones>();

		GameObject controlador = Crear.Objeto("Controlador", null, 0, 0, 0);
		Control_Juego juego = controlador.AddComponent<Control_Juego>();
		juego.VidaInicial = 5;
		juego.CarneInicial = 60;
		// Both prefabs read here come from RegistrarResultado and RegistrarTantos, so Registrar
		// must have run before a phase scene loads.
		juego.Resultado = (GameObject)Resources.Load("GUI/MenuEnFase/Resultado");
		Generacion_Soldados generacion = controlador.AddComponent<Generacion_Soldados>();
		generacion.MaximoIntervaloEnemigos = 5;
		generacion.Reloj = 200000;	// until the loading banner is done
		controlador.AddComponent<Creacion_Mundo>();
		controlador.AddComponent<Control_Marcador>().mostradorTantos = (GameObject)Resources.Load("GUI/Marcador/Tantos");
		controlador.AddComponent<AudioSource>();
		controlador.AddComponent<Sonidos>().enabled = false;

		Crear.Objeto("GUI_Mouse_Movil", null, 0, 0, 0).AddComponent<GUI_Mouse_Movil>();
		Crear.Objeto("HUDFPS", null, 0, 0, 0).AddComponent<HUDFPS>();
		Crear.Objeto("Unidades Enemigas", null, 0, 0, 0);
		Crear.Objeto("Unidades Jugador", null, 0, 0, 0);
		Crear.Objeto("Unidades Trampas", null, 0, 0, 0);
		Crear.Objeto("Unidades Proyectiles", null, 0, 0, 0);

		GameObject baldosas = Crear.Objeto("ConjuntoBaldosas", null, 0, 0, 5);
		// Lanes run over NUM_FILAS_BALDOSAS and columns over COLUMNAS. A tile is named "Baldosa" +
		// column + "," + lane; for example, "Baldosa3,2" sits at x -3800 + 870 * 3 = -1190, y 120,
		// and a "click" command finds a tile by this name.
		for(int carril = 0; carril < Creacion_Mundo.NUM_FILAS_BALDOSAS; carril++) {
			for(int columna = 0; columna < COLUMNAS; columna++) {
				GameObject baldosa = Crear.Objeto("Baldosa" + columna + "," + carril, baldosas,
					BALDOSA_X0 + BALDOSA_ANCHO * columna, AlturaCarril(carril), 0);
				// The box stands in front of the units, so the mouse reaches the tile first.
				Crear.Caja(baldosa, BALDOSA_ANCHO, BALDOSA_ALTO).center = new Vector3(0, 0, -750);
				Control_Baldosa control_baldosa = baldosa.AddComponent<Control_Baldosa>();
				control_baldosa.Carril = carril;
				control_baldosa.Columna = columna;
			}
		}

		CrearTextureLoader();

		GameObject fundido = Crear.Sprite("ControladorFundido", null, 0, -300, -950, 0, 0);
		fundido.AddComponent<Eventos_Fundido>();
		Crear.Clip(fundido, "anim_fundido_entrar", 0.5f, "OcultarFundido", 0.5f);
		Crear.Clip(fundido, "anim_fundido_ir_escena", 1f, "IrAEscena", 1f);
		fundido.GetComponent<Animation>().playAutomatically = true;

		ConstruirGUI();
	}

	// Holds the orc lancer's shared materials that lack their texture; TextureLoader fills them
	// from ORQUITO_LANZA + material name when the phase starts.
	static void CrearTextureLoader() {
		List<Material> sinTextura = new List<Material>();
		// The lancer prefab may be absent; the list then stays empty and TextureLoader gets a
		// renderer with no materials.
		GameObject lancero = (GameObject)Resources.Load("Unidades/Jugador/Lancero");
		if(lancero != null) {
			foreach(Transform hijo in lancero.transform) {
				Renderer dibujo = hijo.GetComponent<Renderer>();
				// Only direct children are checked, and only materials with no main texture are
				// kept. A material shared by several children is added once per child.
				if(dibujo != null && dibujo.sharedMaterial != null && dibujo.sharedMaterial.mainTexture == null) sinTextura.Add(dibujo.sharedMaterial);
			}
		}
		GameObject cargador = Crear.Objeto("TextureLoader", null, 0, 0, 0);
		Renderer renderer = cargador.AddComponent<Renderer>();
		renderer.sharedMaterials = sinTextura.ToArray();
		renderer.enabled = false;
		cargador.AddComponent<TextureLoader>().filePath = ORQUITO_LANZA;
	}

	static RelacionAspecto Aspecto(int ancho, int alto, float tamano) {
		RelacionAspecto relacion = new RelacionAspecto();
		relacion.ancho = ancho;
		relacion.alto = alto;
		relacion.sizeCamera = tamano;
		return relacion;
	}

	static void ConstruirGUI() {
		GameObject gui = Crear.Objeto("GUI", null, 0, 0, -800);

		// The meat counter sits at the top left: a 4-frame chop sprite at its origin, and the four
		// digit sprites at x 500, 800, 1100 and 1400 from it.
		GameObject carne = Crear.Objeto("Marcador carne", gui, -4800, 2350, 0);
		SpriteAnimation chuletas = Crear.Sprite("Marcador_Chuletas", carne, 0, 0, 0, 0, 0).AddComponent<SpriteAnimation>();
		chuletas.numeroDeFrames = 4;
		string[] digitos = { "Millares", "Centenas", "Decenas", "Unidades" };
		for(int i = 0; i < digitos.Length; i++) {
			Crear.Sprite(digitos[i], carne, 500 + 300 * i, 0, 0, 0, 0);
		}

		GameObject calaveras = Crear.Objeto("Marcador calaveras", gui, 3900, 2350, 0);
		GameObject marcador = Crear.Sprite("Calaveras", calaveras, 0, 0, 0, 0, 0);
		marcador.AddComponent<SpriteAnimation>().numeroDeFrames = 5;
		marcador.AddComponent<MarcadorCalaveras>();
		// A 0.6 s clip calls evtCambiarCalaveras halfway, at 0.3 s; the second clip, of 1 s, has
		// no events.
		Crear.Clip(marcador, "animCalaveras", 0.6f, "evtCambiarCalaveras", 0.3f);
		Crear.Clip(marcador, "anim calaveras juego ganado", 1f);

		Boton(gui, "Boton_Eliminar", 2800, TiposGUIBoton.BOTON_ELIMINAR, "boton_agrandar_der");
		Boton(gui, "Boton_Menu", 4900, TiposGUIBoton.BOTON_MENU, "boton_agrandar_menu");

		GameObject nivel = Crear.Sprite("NivelDisplay", gui, 1500, 2350, 0, 0, 0);
		nivel.AddComponent<TextMesh>();
		nivel.AddComponent<NivelDisplay>();

		Unidades.CrearBotones(gui);
		// Unidades.CrearBotones has to make a child of gui named "Botones Unidades". Otherwise
		// Find returns null and this line fails.
		gui.transform.Find("Botones Unidades").localPosition = new Vector3(-3500, -2950, 0);
	}

	/// <summary>
	/// Makes a 500 by 500 button on the top bar with Normal and Inactivo sprites. Each sprite's
	/// clip grows its scale as 1 + t, from 1 to 1.2 over the 0.2 s clip.
	/// </summary>
	static void Boton(GameObject gui, string nombre, float x, TiposGUIBoton tipo, string animacion) {
		GameObject boton = Crear.Objeto(nombre, gui, x, 2350, 0);
		Crear.Caja(boton, 500, 500);
		foreach(string hijo in new string[] { "Normal", "Inactivo" }) {
			GameObject imagen = Crear.Sprite(hijo, boton, 0, 0, 0, 0, 0);
			Crear.Clip(imagen, animacion, 0.2f).sample = delegate(GameObject objeto, float t) {
				objeto.transform.localScale = Vector3.one * (1 + t);
			};
		}
		boton.AddComponent<GUI_Boton_MenuYEliminar>().tipo = tipo;
		// The menu button never changes its look: only Normal shows.
		if(tipo == TiposGUIBoton.BOTON_MENU) boton.transform.Find("Inactivo").GetComponent<Renderer>().enabled = false;
	}
}
