/*
 * Exercises the main menu and campaign map through Juego.Comando, which runs one typed command and
 * returns what it printed followed by the status line. Assertions search that text and the
 * indented object lines that look prints. The helpers stack on one another: Empezar and Jugador
 * reset the game and wait out the 3.2 s header, with Jugador seeding PlayerPrefs scores first.
 * Mapa opens the map through Continuar, and Campaign1 then opens campaign 1's phase panel. Each
 * test reaches Juego.Nuevo first, through these helpers or directly, so statics and preferences
 * start fresh.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu and the campaign map, driven with the start's typed commands.
/// </summary>
public class MenuTests {
	// A new player, past the header animation.
	static void Empezar() {
		Juego.Nuevo();
		Juego.Comando("wait 3.2");
	}

	// A player who won phase 1-1 with three skulls and has 1-2 and 1-10 open.
	static void Jugador() {
		Juego.Nuevo();
		// These are set after Nuevo, whose reset deletes the prefs file, so they are not wiped.
		// Per the comment above, -1 marks a phase as open without a score.
		PlayerPrefs.SetInt("Puntuacion_1_1", 3);
		PlayerPrefs.SetInt("Puntuacion_1_2", -1);
		PlayerPrefs.SetInt("Puntuacion_1_10", -1);
		Juego.Comando("wait 3.2");
	}

	// That player on the campaign map.
	static string Mapa() {
		Jugador();
		Juego.Comando("click Continuar");
		// Eight seconds lets the zoom to the map finish before look. After 1 s the map animation
		// is still slowed, as ContinuarSoloConLaFase2JugadaYAlejaElMapa shows.
		Juego.Comando("wait 8");
		return Juego.Comando("look");
	}

	static string Campaign1() {
		Mapa();
		Juego.Comando("click Campaign_1");
		// The wait's output is kept along with the look, so callers can search both.
		return Juego.Comando("wait 1.2") + Juego.Comando("look");
	}

	// The look line of the object whose line starts so.
	static string Linea(string vista, string inicio) {
		foreach(string linea in vista.Split('\n')) {
			// Look indents object lines by two spaces, so the prefix avoids matching the status
			// line. An empty result is how tests assert that an object is absent.
			if(linea.StartsWith("  " + inicio)) return linea;
		}
		return "";
	}

	static float VelocidadMapa() {
		// The speed of the map plane's "fondo mapa" animation state. It sits between 0.01 and 0.9
		// during the zoom and is 1 after returning to the menu.
		return EngineHost.Find("Plano mapa").GetComponent<Animation>()["fondo mapa"].speed;
	}

	[Fact]
	public void OpcionesPorDefectoYGuardadas() {
		Empezar();
		string vista = Juego.Comando("look");
		Assert.Contains("sound OMS_menu playing on Control_Menu", vista);
		Assert.Contains("  new game at", vista);
		Assert.Equal(2, PlayerPrefs.GetInt("Sonido"));
		Juego.Comando("click Opciones");
		Juego.Comando("click Musica");
		Juego.Comando("click Idioma castellano");
		Juego.Comando("click Volver");
		Juego.Comando("click Nueva partida");

		// Nuevo(false) keeps the prefs file, so the music switched off and the Spanish language
		// chosen above must survive the restart.
		Juego.Nuevo(false);
		vista = Juego.Comando("wait 3.2") + Juego.Comando("look");
		Assert.DoesNotContain("OMS_menu", vista);
		Assert.Contains("  nueva partida at", vista);
		Assert.DoesNotContain("  new game at", vista);
	}

	[Fact]
	public void CabeceraAntesDeLasOpcionesYBanderasDelPrimerJuego() {
		Juego.Nuevo();
		string vista = Juego.Comando("look");
		Assert.Contains("  Cabecera at", vista);
		Assert.DoesNotContain("  Nueva partida at", vista);
		// The options replace the header only after the 3.2 s wait, and on this first play a
		// start-here flag shows too.
		vista = Juego.Comando("wait 3.2") + Juego.Comando("look");
		Assert.DoesNotContain("  Cabecera at", vista);
		Assert.Contains("  Nueva partida at", vista);
		Assert.Contains("  bandera start here at", vista);

		// Back to the menu from another scene: the options at once, no flags.
		EngineHost.LoadLevel("0_Menu Principal");
		// A 0.1 s wait is enough here, far short of the 3.2 s header of a fresh start.
		vista = Juego.Comando("wait 0.1") + Juego.Comando("look");
		Assert.Contains("  Nueva partida at", vista);
		Assert.DoesNotContain("  Cabecera at", vista);
		Assert.DoesNotContain("bandera", vista);
	}

	[Fact]
	public void InterruptorDeMusica() {
		Empezar();
		Juego.Comando("click Opciones");
		Juego.Comando("click Musica");
		string vista = Juego.Comando("look");
		Assert.DoesNotContain("sound OMS_menu", vista);
		Assert.Contains("  Musica no at", vista);
		Assert.DoesNotContain("  Musica si at", vista);
		// Turning music back on prints the play line in the click's own output, so the music
		// restarts at once.
		Assert.Contains("sound: play OMS_menu on Control_Menu", Juego.Comando("click Musica"));
		Assert.Contains("  Musica si at", Juego.Comando("look"));
	}

	[Fact]
	public void InterruptorDeSonido() {
		Empezar();
		// The button click sound plays only while Sonido is on. The click that turns it off and
		// the Musica click stay silent, and the click that turns it back on plays it again.
		Assert.Contains("sound: sfxpulsarboton", Juego.Comando("click Opciones"));
		Assert.DoesNotContain("sfxpulsarboton", Juego.Comando("click Sonido"));
		Assert.DoesNotContain("sfxpulsarboton", Juego.Comando("click Musica"));
		Assert.Contains("  Sonido no at", Juego.Comando("look"));
		Assert.Contains("sound: sfxpulsarboton", Juego.Comando("click Sonido"));
	}

	[Fact]
	public void IdiomaDeLasCamarasYLeyendas() {
		Jugador();
		Juego.Comando("click Opciones");
		Juego.Comando("click Idioma castellano");
		// The language's enum value serves both as the main camera's culling mask and as the saved
		// preference.
		Assert.Equal((int)Idiomas.CASTELLANO, Camera.main.cullingMask);
		Assert.Equal((int)Idiomas.CASTELLANO, PlayerPrefs.GetInt("Idioma"));
		string vista = Juego.Comando("look");
		Assert.Contains("  titulo opciones at", vista);
		Assert.DoesNotContain("  options title at", vista);
		Juego.Comando("click Volver");
		Juego.Comando("click Continuar");
		vista = Juego.Comando("wait 8") + Juego.Comando("look");
		// In castellano, Campaign_1's texture offset becomes (0.5, 0.0), against the (0.0, 0.0)
		// this same player gets in English elsewhere.
		Assert.Contains("offset (0.5, 0.0)", Linea(vista, "Campaign_1 at"));
	}

	[Fact]
	public void PaginasDelMenuYTeclaAtras() {
		Empezar();
		Juego.Comando("click Opciones");
		string vista = Juego.Comando("look");
		Assert.Contains("  Musica at", vista);
		Assert.DoesNotContain("  Nueva partida at", vista);
		// Escape on the options page goes back to the main page rather than quitting, as the
		// QuitRequested check confirms.
		vista = Juego.Comando("key Escape") + Juego.Comando("look");
		Assert.Contains("  Nueva partida at", vista);
		Assert.DoesNotContain("  Musica at", vista);
		Assert.False(EngineHost.QuitRequested);
	}

	[Fact]
	public void NuevaPartidaFundeYCargaLaPrimeraFase() {
		Empezar();
		// The click prints the scene, campaign and phase it opens. After 0.5 s the fade is half
		// black, and by 1 s the level has loaded.
		Assert.Contains("abrir escena:Fase_1_1 campaign:1 actual fase:1", Juego.Comando("click Nueva partida"));
		Juego.Comando("wait 0.5");
		Assert.Contains("colour RGBA(0.000, 0.000, 0.000, 0.5", Linea(Juego.Comando("look"), "ControladorFundido"));
		Juego.Comando("wait 0.5");
		Assert.Equal("Fase_1_1", Application.loadedLevelName);
	}

	[Fact]
	public void ContinuarSoloConLaFase2JugadaYAlejaElMapa() {
		Empezar();
		// With no saved phase, Continuar is inactive, so the click finds no active object while
		// the continue caption is still listed with 0.600 in its line.
		Assert.Contains("no active object Continuar", Juego.Comando("click Continuar"));
		Assert.Contains("0.600)", Linea(Juego.Comando("look"), "continue at"));

		Juego.Nuevo();
		// Opening only phase 1-2 is enough to enable Continuar.
		PlayerPrefs.SetInt("Puntuacion_1_2", -1);
		Juego.Comando("wait 3.2");
		Juego.Comando("click Continuar");
		Juego.Comando("wait 1");
		Assert.InRange(VelocidadMapa(), 0.01f, 0.9f);
		string vista = Juego.Comando("wait 8") + Juego.Comando("look");
		// With the map reached, Campaign_1 shows offset (0.0, 0.0), while campaigns 2 and 3, which
		// have no open phase, show (0.0, 0.5).
		Assert.Contains("Plano mapa at (0.0, 0.0, 12.7)", vista);
		Assert.Contains("offset (0.0, 0.0)", Linea(vista, "Campaign_1 at"));
		Assert.Contains("offset (0.0, 0.5)", Linea(vista, "Campaign_2 at"));
		Assert.Contains("offset (0.0, 0.5)", Linea(vista, "Campaign_3 at"));
	}

	[Fact]
	public void CampaignMuestraSusFases() {
		string vista = Campaign1();
		// Phase 1-1 scored 3 gets a skull strip in the first slot. Phase 1-2, open but unscored,
		// has its number button and no skulls. Phase 1-3 was never set and shows no button.
		Assert.Contains("offset (0.4, 0.0)", Linea(vista, "calaveras at (-4.0, 1.4"));
		Assert.NotEqual("", Linea(vista, "1 at (-4.0, 2.0, -0.9)"));
		Assert.NotEqual("", Linea(vista, "2 at (0.0, 2.0, -0.9)"));
		Assert.Equal("", Linea(vista, "calaveras at (0.0, 1.4"));
		Assert.Equal("", Linea(vista, "3 at"));
		Assert.Contains("offset (0.0, 0.0) texture campaign_1", Linea(vista, "nivel 3 at"));
		Assert.Contains("offset (0.1, 0.0) texture campaign_1", Linea(vista, "nivel 2 at"));
	}

	[Fact]
	public void FlechasPasanLasPaginasDeFases() {
		Campaign1();
		// The first page has no left arrow.
		Assert.Equal("", Linea(Juego.Comando("look"), "FlechaIzq at (-6.5"));
		Juego.Comando("click FlechaDer");
		// After the right arrow, the first slot shows the second page's level. The left arrow
		// appears and the right one goes, and the arrows' z differs between pages (-1.6 here, -1.1
		// back on page one).
		string vista = Juego.Comando("wait 1") + Juego.Comando("look");
		Assert.Contains("offset (0.5, 0.0)", Linea(vista, "nivel 1 at (-4.0, 2.0, -1.5)"));
		Assert.NotEqual("", Linea(vista, "FlechaIzq at (-6.5, 0.0, -1.6)"));
		Assert.Equal("", Linea(vista, "FlechaDer at (6.5, 0.0, -1.6)"));
		Juego.Comando("click FlechaIzq");
		vista = Juego.Comando("wait 1") + Juego.Comando("look");
		Assert.Equal("", Linea(vista, "FlechaIzq at (-6.5"));
		Assert.NotEqual("", Linea(vista, "FlechaDer at (6.5, 0.0, -1.1)"));
	}

	[Fact]
	public void ElegirFaseCargaSuEscena() {
		Campaign1();
		Juego.Comando("click FlechaDer");
		Juego.Comando("wait 1");
		// On the second page the button named 1 opens phase 1-10, so phase button names repeat per
		// page.
		Assert.Contains("abrir escena:Fase_1_10", Juego.Comando("click 1"));
		Juego.Comando("wait 1.2");
		Assert.Equal("Fase_1_10", Application.loadedLevelName);
	}

	[Fact]
	public void VolverDelPanelAlMapaYDelMapaAlMenu() {
		Campaign1();
		// Volver on the phase panel returns to the map within 1.2 s. Escape on the panel, below,
		// does the same.
		string vista = Juego.Comando("click Volver") + Juego.Comando("wait 1.2") + Juego.Comando("look");
		Assert.Contains("offset (0.0, 0.0)", Linea(vista, "Campaign_1 at"));
		Assert.DoesNotContain("  Volver at", vista);
		Juego.Comando("click Campaign_1");
		Juego.Comando("wait 1.2");
		vista = Juego.Comando("key Escape") + Juego.Comando("wait 1.2") + Juego.Comando("look");
		Assert.Contains("offset (0.0, 0.0)", Linea(vista, "Campaign_1 at"));
		Assert.DoesNotContain("  Volver at", vista);

		// BotonVolver on the map zooms back out. After 12 s the map plane sits at z 5.0, the menu
		// options are back, and the map animation runs at speed 1 again.
		vista = Juego.Comando("click BotonVolver") + Juego.Comando("wait 12") + Juego.Comando("look");
		Assert.Contains(", 0.0, 5.0)", Linea(vista, "Plano mapa at"));
		Assert.Contains("  Nueva partida at (0.0, 1.2, 0.0)", vista);
		Assert.DoesNotContain("Campaign_1", vista);
		Assert.Equal(1f, VelocidadMapa());
	}

	[Fact]
	public void CreditosDesdeElMapa() {
		Mapa();
		Assert.Contains("abrir escena:creditos", Juego.Comando("click Creditos"));
		Juego.Comando("wait 1.2");
		Assert.Equal("creditos", Application.loadedLevelName);
	}

	[Fact]
	public void LaTeclaAtrasSigueTrasVolverDeUnaFase() {
		Campaign1();
		// Opens phase 1-2 from the panel, pauses with Escape and leaves through 2-Salir. Back on
		// the menu, Escape must still work: first it closes the options page, then on the main
		// page it quits.
		Juego.Comando("click 2");
		Juego.Comando("wait 5");
		Juego.Comando("key Escape");
		Juego.Comando("wait 1");
		Juego.Comando("click 2-Salir");
		Assert.EndsWith("scene 0_Menu Principal", Juego.Comando("wait 2"));
		Juego.Comando("click Opciones");
		Assert.Contains("  Nueva partida at", Juego.Comando("key Escape") + Juego.Comando("look"));
		Assert.Contains("Application.Quit", Juego.Comando("key Escape"));
	}

	[Fact]
	public void SalirYTeclaAtrasTerminan() {
		Empezar();
		Assert.Contains("Application.Quit", Juego.Comando("click Salir"));
		Assert.True(EngineHost.QuitRequested);
		// Empezar resets the game between the two checks, so the second quit comes from Escape
		// alone.
		Empezar();
		Assert.Contains("Application.Quit", Juego.Comando("key Escape"));
		Assert.True(EngineHost.QuitRequested);
	}
}
