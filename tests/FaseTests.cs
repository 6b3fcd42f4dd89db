/*
 * Plays whole phases through Juego's text commands and asserts on the returned status lines and
 * scene listings, on static game state and on PlayerPrefs. Each test begins with Juego.Nuevo or
 * Juego.Fase. Esperar polls the status line in half-second waits until a text appears, and Lineas
 * counts pattern matches in a listing. Static values such as Time.timeScale and AppStore.Paid are
 * read and set straight from the tests.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// A phase, loaded straight by its scene name after the start (the menu's own way there is the
/// menu's tests' business). Layouts: Resources/Escenarios; 1-2 sends three soldiers down lane 2.
/// </summary>
public class FaseTests {
	// Waits until the status line shows the text, at most the given seconds.
	static string Esperar(string texto, float segundos) {
		// At least one wait always runs. For 30 seconds the loop adds up to 60 more half-second
		// waits, 30.5 s in all.
		string estado = Juego.Comando("wait 0.5");
		for(float t = 0; t < segundos && !estado.Contains(texto); t += 0.5f) estado = Juego.Comando("wait 0.5");
		// If the text never showed, the test fails here, showing the last status line.
		Assert.Contains(texto, estado);
		return estado;
	}

	static int Lineas(string mirada, string patron) {
		// No pattern here crosses a line break, so each match stands for one object line of the
		// listing.
		return Regex.Matches(mirada, patron).Count;
	}

	[Fact]
	public void LoadingFreezesTimeThenStartsTheWavesAndSongAndCampaign3WaitsForThePurchase() {
		Juego.Nuevo();
		EngineHost.LoadLevel("Fase_1_2");
		// Right after loading, the loading sign is listed and time is frozen at scale 0. Four
		// seconds of waiting start the waves and the drum song and bring time back to 1.
		Assert.Contains("cargando_en at", Juego.Comando("look"));
		Assert.Equal(0, Time.timeScale);
		string salida = Juego.Comando("wait 4");
		Assert.Contains("generacion de soldados", salida);
		Assert.Contains("sound: play tambores_2 on Controlador", salida);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("cargando_en", Juego.Comando("look"));
		Assert.Equal(GameObject.Find("Baldosa0,5").transform.position.y, Creacion_Mundo.PosFinY);	// the last lane's row

		Eventos_Fundido.abrirEscena("Fase_3_1");
		Assert.Contains("scene Fase_3_1", Juego.Comando("wait 2"));
		// An unpaid campaign-3 phase shows the buy button, spawns nothing and refuses the
		// purchase. Later waits still bring no waves.
		salida = Juego.Comando("wait 10");
		Assert.DoesNotContain("generacion de soldados", salida);
		Assert.Contains("enemies 0", salida);
		Assert.Contains("Comprar juego at", Juego.Comando("look"));
		Assert.Contains("store: purchase refused", Juego.Comando("click Comprar juego"));
		Assert.DoesNotContain("generacion de soldados", Juego.Comando("wait 5"));
		// With the store switched to paid, the same click is accepted, starts the waves and
		// removes the buy button.
		AppStore.Paid = true;
		salida = Juego.Comando("click Comprar juego");
		Assert.Contains("store: purchase done", salida);
		Assert.Contains("generacion de soldados", salida);
		Assert.DoesNotContain("Comprar juego at", Juego.Comando("look"));
	}

	[Fact]
	public void AnUnpaidPlayerLeavesACampaign3PhaseThroughThePauseMenu() {
		Juego.Nuevo();
		Juego.Comando("wait 0.1");
		Eventos_Fundido.abrirEscena("Fase_3_1");	// its scroll on the map
		Juego.Comando("wait 3");
		Juego.Comando("key Escape");
		Juego.Comando("wait 1");
		// Both outputs are joined, so EndsWith checks the last status line of the wait, showing
		// the main menu scene.
		string salida = Juego.Comando("click 2-Salir") + Juego.Comando("wait 2");
		Assert.EndsWith("scene 0_Menu Principal", salida);
		// The whole output, from leaving the phase to the options screen, must hold no buy button
		// and no store call.
		salida += Juego.Comando("click Opciones") + Juego.Comando("look");
		Assert.Contains("  Musica at", salida);
		Assert.DoesNotContain("Comprar juego at", salida);
		Assert.DoesNotContain("store:", salida);
	}

	[Fact]
	public void SetUpBringsWeatherLightSceneryCameraLabelAndFrameRate() {
		Juego.Fase("Fase_1_6", "4");	// sixth of the list: light rain, props on lanes 1 and 6
		string mirada = Juego.Comando("look");
		Assert.Contains("Meteorologia_lluvia_suave(Clone) at", mirada);
		Assert.Equal(new Color(0.22352941f, 0.34509805f, 0.39607844f, 1), RenderSettings.ambientLight);
		// Two props sit on the 1930 row and two on the -1970 row. None sit on the 370 row.
		Assert.Equal(2, Lineas(mirada, @"(arbol|roca)\(Clone\) at \(\S+, 1930\.0"));
		Assert.Equal(2, Lineas(mirada, @"(arbol|roca)\(Clone\) at \(\S+, -1970\.0"));
		Assert.Equal(0, Lineas(mirada, @"(arbol|roca)\(Clone\) at \(\S+, 370\.0"));
		// Precision 0 compares both values rounded to whole numbers.
		Assert.Equal(3011.5f, Camera.main.orthographicSize, 0);
		Assert.Contains("text \"1-6\"", mirada);
		Juego.Comando("wait 4");	// the first count also holds the frames of the frozen loading
		// About 30 frames a second is expected, within half a frame either way.
		Assert.InRange(HUDFPS.fpsInInterval, 29.5f, 30.5f);
		Juego.Comando("click Boton Lancero");
		Juego.Comando("click Baldosa7,1");
		Assert.Contains("texture Lancero normal", Juego.Comando("look"));
	}

	[Fact]
	public void EachColumnSpawnsItsPixelsAndTheKingComesOnceThenTheWavesEnd() {
		Juego.Fase("Fase_2_4", "4");	// column 0: soldier, lancer by black grey, king; column 5: king again on lane 1
		string salida = Juego.Comando("wait 3");
		// Three enemies come out of column 0 in the first three seconds.
		Assert.Contains("enemies 3", salida);
		string mirada = Juego.Comando("look");
		Assert.Matches(@"at \(\S+, 1680\.0, \S+\) .*texture Soldado normal", mirada);
		Assert.Matches(@"at \(\S+, 900\.0, \S+\) .*texture Lancero normal", mirada);
		Assert.Matches(@"at \(\S+, -660\.0, \S+\) .*texture Rey normal", mirada);
		Juego.Comando("wait 26");	// the living king is sent back, not a second one
		// Counts every scene object named Enemigo Rey, so a second king would fail this.
		Assert.Single(EngineHost.SceneObjects().FindAll(o => o.name == "Enemigo Rey"));
		Assert.Equal(EstadosRey.HACIA_RETAGUARDIA, GameObject.Find("Enemigo Rey").GetComponent<Rey_IA>().estado);
		Juego.Comando("wait 14");
		// After 3 + 26 + 14 = 43 s of waits the phase is still running; after 49 s it has
		// finished.
		Assert.False(Generacion_Soldados.siFaseFinalizada);
		Juego.Comando("wait 6");
		Assert.True(Generacion_Soldados.siFaseFinalizada);
	}

	[Fact]
	public void UnitButtonsShowTheirCostAndLookActiveOnlyWhileMeatCoversIt() {
		Juego.Fase("Fase_1_2", "4");
		string mirada = Juego.Comando("look");
		// At 60 meat, and with a warrior costing 20, the button shows active. Meat then goes 60 →
		// 40 → 20 → 0; it stays active at 20 and turns inactive at 0.
		Assert.Contains("Carne_Necesaria_D at (-3430.0, -3110.0, -801.0) colour RGBA(1.000, 1.000, 1.000, 1.000) offset (0.5, 0.7)", mirada);
		Assert.Contains("Carne_Necesaria_U at (-3330.0, -3110.0, -801.0) colour RGBA(1.000, 1.000, 1.000, 1.000) offset (0.0, 0.7)", mirada);
		// The trailing newline keeps "boton Guerrero" from matching inside "boton Guerrero
		// inactivo".
		Assert.Contains("texture boton Guerrero\n", mirada);
		Assert.DoesNotContain("texture boton Guerrero inactivo", mirada);
		Juego.Comando("click Boton Guerrero");
		Juego.Comando("click Baldosa7,0");
		Assert.Contains("meat 20", Juego.Comando("click Baldosa7,1"));
		Juego.Comando("wait 1.1");
		Assert.Contains("texture boton Guerrero\n", Juego.Comando("look"));
		Assert.Contains("meat 0", Juego.Comando("click Baldosa7,3"));
		Juego.Comando("wait 1.1");
		mirada = Juego.Comando("look");
		Assert.Contains("texture boton Guerrero inactivo", mirada);
		Assert.DoesNotContain("texture boton Guerrero\n", mirada);
	}

	[Fact]
	public void ChosenUnitPreviewsBlueOrOrangeAndAClickPlacesItAndPays() {
		Juego.Fase("Fase_1_2", "4");
		Juego.Comando("click Boton Guerrero");
		Juego.Comando("hover Baldosa7,2");
		// A free tile previews the chosen unit in translucent blue before anything is paid.
		Assert.Matches(@"UnidadNormal\(Clone\) at \(\S+, 120\.0, -145\.0\) colour RGBA\(0\.200, 0\.500, 1\.000, 0\.550\)", Juego.Comando("look"));
		Assert.Contains("meat 40", Juego.Comando("click Baldosa7,2"));
		string mirada = Juego.Comando("look");
		Assert.Matches(@"UnidadNormal at \(\S+, 120\.0, -145\.0\) colour RGBA\(1\.000, 1\.000, 1\.000, 1\.000\) .*texture Guerrero normal", mirada);
		// The dot stops at the line end, so only the first UnidadNormal line is checked: the
		// placed unit, not a preview clone.
		Assert.DoesNotContain("(Clone) at", Regex.Match(mirada, "UnidadNormal.*").Value);
		Assert.Contains("Decenas at (-3700.0, 2350.0, -800.0) colour RGBA(1.000, 1.000, 1.000, 1.000) offset (0.0, 0.3)", mirada);
		Assert.Contains("Unidades at (-3400.0, 2350.0, -800.0) colour RGBA(1.000, 1.000, 1.000, 1.000) offset (0.0, 0.7)", mirada);
		Juego.Comando("click Boton Torre");
		Juego.Comando("hover Baldosa6,2");
		// The tower's preview on tile 6,2 is orange. The click there then places nothing, and meat
		// stays 40.
		Assert.Contains("colour RGBA(1.000, 0.400, 0.200, 0.400)", Juego.Comando("look"));
		Assert.Contains("meat 40", Juego.Comando("click Baldosa6,2"));
	}

	[Fact]
	public void DeleteButtonRefundsTwoThirdsOfTheCostAndLooksInactiveWithoutOrcs() {
		Juego.Fase("Fase_1_2", "4");
		// The delete button is listed as inactive until an orc is on the board, and as normal once
		// one has been placed.
		Assert.Contains("Inactivo at (2800.0, 2350.0, -800.0)", Juego.Comando("look"));
		Juego.Comando("click Boton Guerrero");
		Juego.Comando("click Baldosa7,2");
		Juego.Comando("wait 1.1");
		Assert.Contains("Normal at (2800.0, 2350.0, -800.0)", Juego.Comando("look"));
		Juego.Comando("click Boton_Eliminar");
		Assert.Contains("meat 54", Juego.Comando("click Baldosa7,2"));	// 40 + ceil(20 * 2/3)
		// Removing the warrior also brings lane 2's orc count back to 0.
		Assert.Equal(0, Creacion_Mundo.numOrcosPorFila[2]);
		Juego.Comando("wait 1.1");
		string mirada = Juego.Comando("look");
		Assert.DoesNotContain("texture Guerrero normal", mirada);
		Assert.Contains("Inactivo at (2800.0, 2350.0, -800.0)", mirada);
	}

	[Fact]
	public void KilledEnemyGivesItsMeatPlusTenPercentAMeatTrapAndDies() {
		Juego.Fase("Fase_1_2", "4");
		Juego.Comando("click Boton Carne");
		Juego.Comando("click Baldosa0,0");
		Juego.Comando("click Boton Guerrero");
		Juego.Comando("click Baldosa7,2");
		// The target is read after the trap and the warrior are paid for, so it is the remaining
		// meat plus 11.
		Esperar("meat " + (Control_Marcador.getPuntuacionCarne() + 11), 30);	// a soldier's 10, and 10% for the trap
		string mirada = Juego.Comando("look");
		Assert.Matches(@"Carne_Ganada_U at .* offset \(0\.2, 0\.7\)", mirada);	// 11
		Assert.Contains("texture Soldado muriendo", mirada);
		Juego.Comando("wait 1");
		Assert.DoesNotContain("texture Soldado muriendo", Juego.Comando("look"));
	}

	[Fact]
	public void EnemiesCrossingCostSkullsAndTheLastOneLosesThenExitOpensTheMenu() {
		Juego.Fase("Fase_1_3", "4");	// six soldiers in column 0
		Esperar("lives 4", 60);
		Juego.Comando("wait 0.5");
		Assert.Contains("Calaveras at (3900.0, 2350.0, -800.0) colour RGBA(1.000, 1.000, 1.000, 1.000) offset (0.6, 0.0)", Juego.Comando("look"));
		// After the first crossing, more soldiers keep coming until lives run out and the phase is
		// lost.
		Esperar("state PERDIDO", 10);
		string mirada = Juego.Comando("look");
		Assert.Contains("lives 0", mirada);
		Assert.Contains("Orcs_Die at", mirada);
		Assert.DoesNotContain("Orcs_Win at", mirada);
		// A lost phase shows the losing banner and no Next button. Exit still returns to the main
		// menu.
		Assert.DoesNotContain("3-Siguiente", mirada);
		Juego.Comando("click 2-Salir");
		Assert.Contains("scene 0_Menu Principal", Juego.Comando("wait 2"));
	}

	[Fact]
	public void WinningSavesTheScoreUnlocksTheNextPhaseAndNextOpensIt() {
		Juego.Fase("Fase_1_2", "4");
		Juego.Comando("click Boton Guerrero");
		Juego.Comando("click Baldosa7,2");
		Juego.Comando("click Baldosa6,2");
		Esperar("state GANADO", 60);
		string mirada = Juego.Comando("look");
		Assert.Contains("Orcs_Win at", mirada);
		Assert.DoesNotContain("Orcs_Die at", mirada);
		Assert.Equal(5, PlayerPrefs.GetInt("Puntuacion_1_2"));
		// Winning 1-2 sets 1-3's score entry to the unlock value, which is what lets Next open it.
		Assert.Equal(Control_Fases.FASE_DESBLOQ, PlayerPrefs.GetInt("Puntuacion_1_3"));
		Juego.Comando("click 3-Siguiente");
		Assert.Contains("scene Fase_1_3", Juego.Comando("wait 2"));
	}

	[Fact]
	public void PauseFreezesTimeAndShowsTheMenuContinueOrEscapeResumesRestartReloads() {
		Juego.Fase("Fase_1_2", "4");
		Juego.Comando("click Boton Guerrero");
		Juego.Comando("click Baldosa7,2");
		// The key's own output already shows the pause. After a wait, time is still frozen.
		Assert.Contains("state PAUSADO", Juego.Comando("key Escape"));
		Juego.Comando("wait 1");
		Assert.Equal(0, Time.timeScale);
		string mirada = Juego.Comando("look");
		Assert.Contains("3-Continuar at (1500.0, -900.0", mirada);
		Assert.DoesNotContain("3-Siguiente", mirada);
		Juego.Comando("click 3-Continuar");
		Assert.Contains("state JUGANDO", Juego.Comando("wait 1"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(EstadoJuego.JUGANDO, Control_Juego.estadoJuegoST);
		Assert.DoesNotContain("3-Continuar", Juego.Comando("look"));
		Juego.Comando("key Escape");
		Juego.Comando("wait 1");
		Juego.Comando("key Escape");	// Escape again resumes as Continue does
		Assert.Contains("state JUGANDO", Juego.Comando("wait 1"));
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("3-Continuar", Juego.Comando("look"));
		Juego.Comando("click Boton_Menu");
		Juego.Comando("wait 1");
		Assert.Contains("state PAUSADO", Juego.Comando("click 1-Reiniciar"));
		// Right after the click the game still reads paused. Two seconds later the phase has
		// reloaded with fresh values, and the warrior's 20 meat are back.
		Assert.Contains("scene Fase_1_2 | lives 5 | meat 60 | enemies 0 | state JUGANDO", Juego.Comando("wait 2"));
	}

	[Fact]
	public void AClickOnAnEnemyOverATileReachesTheTile() {
		Juego.Fase("Fase_1_2", "4");
		Juego.Comando("click Boton Guerrero");
		Juego.Comando("wait 13");
		// After 13 s the soldier is on the board, between x 0 and 2400.
		Assert.InRange(GameObject.Find("Enemigo Soldado").transform.position.x, 0, 2400);
		// Clicking the enemy reaches the tile under it, so the chosen warrior is placed. Meat
		// drops 60 → 40 and one player unit exists.
		Assert.Contains("meat 40", Juego.Comando("click Enemigo Soldado"));
		Assert.Equal(1, GameObject.Find("Unidades Jugador").transform.childCount);
	}
}
