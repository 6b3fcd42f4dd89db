/*
 * Registers the main menu scene with its click sound and campaign art, and builds the scene on
 * load. Construir makes the camera, the kept AssetControl object, a control object with options
 * and music, a fresh campaign list, a fade, the header, the start and options pages, the phase
 * panel and the map. The panel is built before the map, whose legends hold it and its first board.
 * Both pages start inactive. The start page is handed to the header's Eventos_Cabecera and, by
 * reflection, to Eventos_Menu, and each page's switch button holds the other page.
 */
using UnityEngine;

/// <summary>
/// The main menu with the campaign map ("0_Menu Principal"): the header, the main and options
/// pages, the map with its campaign legends, the phase panel and the fade; and the kept
/// AssetControl object, since every other scene is reached from here.
/// </summary>
public static class EscenaMenu {
	// Labels of each language sit on their own layer; Idiomas.CASTELLANO hides 13, INGLES hides 14.
	const int capaIngles = 13;
	const int capaCastellano = 14;
	static readonly Color colorEtiqueta = new Color(0.8627451f, 0.8627451f, 0.8627451f, 1);

	public static void Registrar() {
		EngineHost.RegisterScene("0_Menu Principal", Construir);
		EngineHost.RegisterResource("audio/sfx/GUI/sfxpulsarboton", Crear.Sonido("sfxpulsarboton"));
		// Registers one shared campaign material and a texture per campaign, counted from
		// Datos.Atrezos: campaign_1 to campaign_3.
		EngineHost.RegisterResource("GUI/Menu principal/Texturas/Campaigns/Materials/campaign", Crear.Material("campaign"));
		for(int c = 1; c <= Datos.Atrezos.Length; c++) {
			EngineHost.RegisterResource("GUI/Menu principal/Texturas/Campaigns/campaign_" + c, Crear.Textura("campaign_" + c));
		}
	}

	static void Construir() {
		Crear.Camara("Main Camera", 0, 0, 5).gameObject.AddComponent<GUI_Mouse_Movil>();
		CrearAssetControl();

		// ValoresOpciones wakes before the music and the campaign list read the options.
		GameObject control = Crear.Objeto("Control_Menu", null, 0, 0, 0);
		control.AddComponent<ValoresOpciones>();
		control.AddComponent<AudioSource>().clip = Crear.Sonido("OMS_menu");
		control.AddComponent<Sonidos>();
		Datos.RellenarFases(Crear.Objeto("Valores_Iniciales", null, 0, 0, 0).AddComponent<Control_Fases>());

		GameObject fundido = Crear.Sprite("ControladorFundido", null, 0, 0, -5, 0, 0);
		// The fade starts transparent. Its clip's sample sets alpha to t, so the screen is black
		// after 1 s, when IrAEscena fires.
		fundido.GetComponent<Renderer>().sharedMaterial.color = new Color(0, 0, 0, 0);
		fundido.AddComponent<Eventos_Fundido>();
		Crear.Clip(fundido, "anim_fundido_ir_escena", 1, "IrAEscena", 1).sample = delegate(GameObject o, float t) {
			o.GetComponent<Renderer>().material.color = new Color(0, 0, 0, t);
		};

		GameObject cabecera = Crear.Sprite("Cabecera", null, 0, 3.5f, -0.5f, 0, 0);
		Crear.Clip(cabecera, "cabecera_inicio", 3);
		cabecera.GetComponent<Animation>().playAutomatically = true;

		GameObject menu = Crear.Objeto("Inicio y opciones", null, 0, 0, 0);
		Crear.Clip(menu, "inicio_a_opciones", 0.5f);
		Crear.Clip(menu, "opciones_a_inicio", 0.5f);
		// The menu rises out of sight when the map is shown, and comes back.
		Crear.Clip(menu, "modo_Anim", 1).sample = delegate(GameObject o, float t) {
			// Sets y = 12t, from 0 to 12 over the 1 s clip. The panel's own 1 s modo_Anim brings
			// it from -12 to 0.
			o.transform.position = new Vector3(0, 12 * t, 0);
		};
		GameObject inicio = Crear.Objeto("Pagina inicio", menu, 0, 0, 0);
		GameObject opciones = Crear.Objeto("Pagina opciones", menu, 0, 0, 0);
		// Each page is passed the other, so its switch button holds the other page as
		// colliderActivo and its own page as colliderInactivo.
		CrearPaginaInicio(inicio, opciones);
		CrearPaginaOpciones(opciones, inicio);
		inicio.SetActive(false);
		opciones.SetActive(false);

		cabecera.AddComponent<Eventos_Cabecera>().inicio_opciones = inicio;
		// Eventos_Menu is internal to the game's assembly: reached the way the editor's loader does.
		System.Type tipo = typeof(Eventos_Cabecera).Assembly.GetType("Eventos_Menu");
		// Looks the type up by name in the assembly of Eventos_Cabecera and calls AddComponent<T>
		// for it on control. If no type has that name, GetType gives null and building the scene
		// stops with an exception.
		Component eventos = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(tipo).Invoke(control, null);
		// The fields are set by name, so Eventos_Menu needs public instance fields called
		// cabecera_inicio and inicio_opciones.
		tipo.GetField("cabecera_inicio").SetValue(eventos, cabecera);
		tipo.GetField("inicio_opciones").SetValue(eventos, inicio);

		// The panel comes first because CrearMapa hands it, and its first board, to each campaign
		// legend.
		GameObject panel = CrearPanelFases();
		CrearMapa(menu, panel);
	}

	static void CrearAssetControl() {
		GameObject objeto = Crear.Objeto("AssetControl", null, 0, 0, 0);
		AssetControl assetControl = objeto.AddComponent<AssetControl>();
		objeto.AddComponent<NoDestruir>();
		objeto.AddComponent<BackButton>();
		GameObject compra = Crear.Sprite("Comprar juego", objeto, 0, 0, -910, 20000, 20000);
		assetControl.purchaseGame = compra.AddComponent<PurchaseGameScript>();
		compra.SetActive(false);
	}

	static void CrearPaginaInicio(GameObject pagina, GameObject opciones) {
		string[] castellano = { "nueva partida", "continue ", "opciones", "salir" };
		string[] ingles = { "new game", "continue", "options", "quit" };
		// Labels run from y 1.2 down in steps of 1.2, so they line up with the four buttons below
		// at 1.2, 0, -1.2 and -2.4.
		Etiquetas(pagina, castellano, ingles, 1.2f);
		GameObject botones = Crear.Objeto("Botones", pagina, 0, 0, 0);
		Boton("Nueva partida", botones, 0, 1.2f, OpcionesMenu.NUEVA_PARTIDA);
		Boton("Continuar", botones, 0, 0, OpcionesMenu.CONTINUAR_PARTIDA);
		Cambio(Boton("Opciones", botones, 0, -1.2f, OpcionesMenu.CAMBIAR_MENU), "inicio_a_opciones", opciones, pagina);
		Boton("Salir", botones, 0, -2.4f, OpcionesMenu.SALIR_JUEGO);

		// First-play flags by the new game button; a click on one rolls them away.
		GameObject banderas = Crear.Objeto("Banderas", pagina, 3.5f, 1.2f, -0.2f);
		banderas.AddComponent<BanderasPrimerJuego>().siDestruir = true;
		Crear.Clip(banderas, "banderas_primer_juego", 1).sample = delegate(GameObject o, float t) {
			// The flags drop in: y runs from 7.2 at t = 0 to 1.2 at t = 1.
			o.transform.localPosition = new Vector3(3.5f, 1.2f + 6 * (1 - t), -0.2f);
		};
		banderas.GetComponent<Animation>().playAutomatically = true;
		Crear.Sprite("bandera empieza aqui", Crear.Objeto("Castellano", banderas, 0, 0, 0), 0, 0, 0, 2.5f, 1)
			.AddComponent<BanderasPrimerJuego>().gameObject.layer = capaCastellano;
		Crear.Sprite("bandera start here", Crear.Objeto("Ingles", banderas, 0, 0, 0), 0, 0, 0, 2.5f, 1)
			.AddComponent<BanderasPrimerJuego>().gameObject.layer = capaIngles;
	}

	static void CrearPaginaOpciones(GameObject pagina, GameObject inicio) {
		Etiquetas(pagina, new string[] { "titulo opciones" }, new string[] { "options title" }, 2.6f);
		Interruptor(Boton("Musica", pagina, 0, 1.2f, OpcionesMenu.MUSICA), "Musica");
		Interruptor(Boton("Sonido", pagina, 0, 0, OpcionesMenu.SONIDO), "Sonido");
		Boton("Idioma castellano", pagina, -1.2f, -1.2f, OpcionesMenu.IDIOMA).layersSelect = Idiomas.CASTELLANO;
		Boton("Idioma ingles", pagina, 1.2f, -1.2f, OpcionesMenu.IDIOMA).layersSelect = Idiomas.INGLES;
		Cambio(Boton("Volver", pagina, 0, -2.4f, OpcionesMenu.CAMBIAR_MENU), "opciones_a_inicio", inicio, pagina);
	}

	// Label sprites one under another, in a group for each language.
	static void Etiquetas(GameObject pagina, string[] castellano, string[] ingles, float y) {
		GameObject grupoCastellano = Crear.Objeto("Castellano", pagina, 0, 0, 0);
		GameObject grupoIngles = Crear.Objeto("Ingles", pagina, 0, 0, 0);
		for(int i = 0; i < castellano.Length; i++) {
			// Label i sits at y - 1.2i and z -0.1, slightly in front of the buttons at z 0.
			Crear.Sprite(castellano[i], grupoCastellano, 0, y - 1.2f * i, -0.1f, 0, 0).layer = capaCastellano;
			Crear.Sprite(ingles[i], grupoIngles, 0, y - 1.2f * i, -0.1f, 0, 0).layer = capaIngles;
		}
	}

	static Opciones_Menu Boton(string nombre, GameObject padre, float x, float y, OpcionesMenu tipo) {
		Opciones_Menu boton = Crear.Sprite(nombre, padre, x, y, 0, x == 0 ? 4 : 2, 1).AddComponent<Opciones_Menu>();
		boton.tipoDeOpcion = tipo;
		return boton;
	}

	static void Cambio(Opciones_Menu boton, string animacion, GameObject activar, GameObject desactivar) {
		boton.animacionCambio = animacion;
		boton.colliderActivo = activar;
		boton.colliderInactivo = desactivar;
	}

	static void Interruptor(Opciones_Menu boton, string nombre) {
		GameObject padre = boton.transform.parent.gameObject;
		float y = boton.transform.localPosition.y;
		boton.opTrue = Crear.Sprite(nombre + " si", padre, 2.8f, y, 0, 0, 0);
		boton.opFalse = Crear.Sprite(nombre + " no", padre, 2.8f, y, 0, 0, 0);
	}

	// The map behind the menu, panning; its legends, back and credits buttons show when it is away.
	static void CrearMapa(GameObject menu, GameObject panel) {
		GameObject mapa = Crear.Sprite("Plano mapa", null, 0, 0, 5, 0, 0);
		mapa.AddComponent<Colocar_plano>();
		Crear.Clip(mapa, "fondo mapa", 20).sample = delegate(GameObject o, float t) {
			Vector3 p = o.transform.position;
			// Sets x = 2 sin(pi t / 10), one full swing every 20 s, which matches the looping
			// clip's length. For example, x is 2 at t = 5 and -2 at t = 15, and only x changes.
			o.transform.position = new Vector3(2 * Mathf.Sin(t * Mathf.PI / 10), p.y, p.z);
		};
		Animation animacion = mapa.GetComponent<Animation>();
		animacion["fondo mapa"].wrapMode = WrapMode.Loop;
		animacion.playAutomatically = true;

		// Child 0 of the panel is "Pantallas 1", and its child 0 is the board, following the order
		// of creation in CrearPanelFases.
		GameObject pantallas = panel.transform.GetChild(0).GetChild(0).gameObject;
		for(int c = 1; c <= Datos.Atrezos.Length; c++) {
			GameObject leyenda = Crear.Sprite("Campaign_" + c, mapa, 5 * c - 10, 1, -0.1f, 4, 2);
			leyenda.GetComponent<Renderer>().sharedMaterial.mainTextureOffset = new Vector2(0, 1);
			AbrirCampaign abrir = leyenda.AddComponent<AbrirCampaign>();
			abrir.Campaign = c;
			abrir.ObjPantallas = pantallas;
			abrir.menuMapa = panel;
			// Unrolls through the texture's height: wholly, or half for a locked campaign.
			Leyenda(leyenda, "leyenda mapa", 1);
			Leyenda(leyenda, "leyenda mapa mitad", 0.5f);
		}
		Crear.Sprite("BotonVolver", mapa, -6, -3.5f, -0.1f, 2, 1).AddComponent<Volver_A_Principal>().inicio_y_opciones = menu;
		Crear.Sprite("Creditos", mapa, 6, -3.5f, -0.1f, 2, 1).AddComponent<Opciones_Menu>().tipoDeOpcion = OpcionesMenu.CREDITOS;
		foreach(Transform hijo in mapa.transform) hijo.gameObject.SetActive(false);
	}

	static void Leyenda(GameObject leyenda, string nombre, float parte) {
		Crear.Clip(leyenda, nombre, 1).sample = delegate(GameObject o, float t) {
			Material material = o.GetComponent<Renderer>().material;
			// The y offset is 1 - parte * t: "leyenda mapa" ends at 0 after 1 s, and "leyenda mapa
			// mitad" ends at 0.5.
			material.mainTextureOffset = new Vector2(material.mainTextureOffset.x, 1 - parte * t);
		};
	}

	// The phase panel: two boards of nine slots, the second slides over the first for the next page.
	static GameObject CrearPanelFases() {
		GameObject panel = Crear.Objeto("Menu mapa", null, 0, -12, -1);
		panel.AddComponent<Control_Menu_Pantallas>();
		// Slides in from below; slid out, it is put away.
		Crear.Clip(panel, "modo_Anim", 1).sample = delegate(GameObject o, float t) {
			// Local y runs from -12 at t = 0 to 0 at t = 1. A sample at t 0 or below also
			// deactivates the panel.
			o.transform.localPosition = new Vector3(0, -12 * (1 - t), -1);
			if(t <= 0) o.SetActive(false);
		};
		Crear.Clip(panel, "pantallas pantallas", 0.5f).sample = delegate(GameObject o, float t) {
			// Moves child 1, "Pantallas 2": it is at x 20 at t = 0, where it was built, and at x 0
			// at t = 0.5, over the first board.
			o.transform.GetChild(1).localPosition = new Vector3(40 * (0.5f - t), 0, -0.5f);
		};
		CrearTablero(Crear.Objeto("Pantallas 1", panel, 0, 0, 0));
		// The second board is built 20 to the side and 0.5 nearer the camera, so it covers the
		// first board when slid in.
		CrearTablero(Crear.Objeto("Pantallas 2", panel, 20, 0, -0.5f));
		Crear.Sprite("Volver", panel, 0, -4, -0.2f, 2, 0.8f).AddComponent<Botones_Fases>();
		panel.SetActive(false);
		return panel;
	}

	static void CrearTablero(GameObject padre) {
		GameObject tablero = Crear.Objeto("Pantallas", padre, 0, 0, 0);
		tablero.AddComponent<Control_Imagen_Fase>();
		Crear.Sprite("Fondo", tablero, 0, 0, 0.2f, 15, 6.6f);
		for(int i = 1; i <= 9; i++) {
			// Places the slots in a 3 by 3 grid, 4 apart across and 2 apart down: slot 1 at (-4,
			// 2), slot 5 at (0, 0) and slot 9 at (4, -2).
			GameObject pantalla = Crear.Objeto("pantalla " + i, tablero, 4 * ((i - 1) % 3) - 4, 2 - 2 * ((i - 1) / 3), 0);
			Imagenes(Crear.Sprite("nivel " + i, pantalla, 0, 0, 0, 0, 0), 20);
			Imagenes(Crear.Sprite("calaveras", pantalla, 0, -0.6f, -0.05f, 0, 0), 5);
			// The clickable part is the sprite named by the slot number, 3 by 1.6, just behind the
			// images.
			Crear.Sprite(i.ToString(), pantalla, 0, 0, 0.1f, 3, 1.6f).AddComponent<Botones_Fases>();
		}
		Crear.Sprite("FlechaIzq", tablero, -6.5f, 0, -0.1f, 1, 1).AddComponent<Botones_Fases>();
		Crear.Sprite("FlechaDer", tablero, 6.5f, 0, -0.1f, 1, 1).AddComponent<Botones_Fases>();
	}

	static void Imagenes(GameObject objeto, int frames) {
		SpriteAnimation imagenes = objeto.AddComponent<SpriteAnimation>();
		imagenes.numeroDeFrames = frames;
		imagenes.fps = 0;
	}
}
