using UnityEngine;
using Xunit;

/// <summary>
/// The story scrolls, the tutorial phase and the credits. The menu's New game and Credits
/// buttons (EscenaMenu) and a phase's Next button (EscenaFase) open these scenes by name, so a
/// test that starts there loads that name as those buttons do.
/// </summary>
public class HistoriaTests {
	static GameObject Bocadillo() {
		return GameObject.Find("Bocadillo");
	}

	// The open bubble stands over the named button.
	static void Sobre(string boton) {
		Vector3 esperada = GameObject.Find(boton).transform.position;
		Vector3 posicion = Bocadillo().transform.position;
		Assert.Equal(esperada.x, posicion.x);
		Assert.Equal(esperada.y, posicion.y);
	}

	[Fact]
	public void TheOpeningStoryPlaysItsMusicShowsItsScrollsInTurnAndAClickSkipsToTheTutorial() {
		Juego.Nuevo();
		EngineHost.LoadLevel("Fase_1_1");	// New game
		Assert.Contains("sound: play OMS_2 on Fundido", Juego.Comando("wait 2"));
		string mirada = Juego.Comando("look");
		Assert.Contains("sound OMS_2 playing on Fundido", mirada);
		Assert.Contains("The humans have crossed", mirada);
		Assert.DoesNotContain("The old chief", mirada);

		Juego.Comando("wait 9");
		mirada = Juego.Comando("look");
		Assert.DoesNotContain("The humans have crossed", mirada);
		Assert.Contains("The old chief", mirada);

		Juego.Comando("click Fundido");
		Assert.EndsWith("scene Fase_1_1", Juego.Comando("wait 1.6"));
		Assert.DoesNotContain("texto at", Juego.Comando("look"));
		Assert.EndsWith("scene Fase_1_1_tutorial | lives 5 | meat 60 | enemies 0 | state JUGANDO", Juego.Comando("wait 0.5"));
	}

	[Fact]
	public void TheClosingStoryEndsInTheCreditsWhichTheBackKeySpeedsUp() {
		Juego.Nuevo();
		EngineHost.LoadLevel("Fase_4_1");	// Next after the last phase of the last campaign
		Juego.Comando("wait 12");
		Assert.Contains("The orc camp is safe", Juego.Comando("look"));
		Assert.EndsWith("scene Fase_4_1", Juego.Comando("wait 7"));
		Assert.EndsWith("scene creditos", Juego.Comando("wait 1"));
		Juego.Comando("key Escape");
		Juego.Comando("wait 3");
		Assert.Equal(4f, Time.timeScale);
	}

	[Fact]
	public void TheCreditsRunSlowerWithTheirMusicAClickSpeedsThemUpAndTheMenuComesBackAtTheOldSpeed() {
		Juego.Nuevo();
		EngineHost.LoadLevel("creditos");	// Credits on the menu's map
		Assert.Contains("sound: play OMS_creditos on Creditos", Juego.Comando("wait 1"));
		Assert.Equal(0.82f, Time.timeScale);

		Juego.Comando("click Creditos");
		Juego.Comando("wait 3");
		Assert.Equal(4f, Time.timeScale);
		Assert.EndsWith("scene creditos", Juego.Comando("wait 3"));
		Assert.EndsWith("scene 0_Menu Principal", Juego.Comando("wait 5"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TutorialSectionsOpenInTurnOverTheirButtonsAndATapWorksTheButton() {
		Juego.Nuevo();
		EngineHost.LoadLevel("Fase_1_1");	// New game
		Juego.Comando("click Fundido");
		Assert.EndsWith("scene Fase_1_1_tutorial | lives 5 | meat 60 | enemies 0 | state JUGANDO", Juego.Comando("wait 2.1"));
		Generacion_Soldados generacion = GameObject.Find("Controlador").GetComponent<Generacion_Soldados>();

		// The loading banner, then the first section's delay.
		Juego.Comando("wait 3.5");
		Assert.Null(Bocadillo());
		Juego.Comando("wait 1.5");
		Assert.Contains("Tap the warrior", Juego.Comando("look"));
		Sobre("Boton Guerrero");

		Juego.Comando("click Bocadillo");
		Assert.Equal("Boton Guerrero", GUI_Boton_Unidad.botonUnidadCrear.name);
		Juego.Comando("wait 1.5");
		// Seccion2 comes before Seccion10, which was made before it.
		Assert.Contains("Now tap a tile", Juego.Comando("look"));
		Sobre("Baldosa1,2");

		Assert.Contains("meat 40", Juego.Comando("click Bocadillo"));
		Assert.Equal(1, GameObject.Find("Unidades Jugador").transform.childCount);
		Juego.Comando("wait 2");
		Assert.Contains("costs you a skull", Juego.Comando("look"));
		Assert.True(generacion.Reloj > 1000);	// the first section holds spawning back

		Juego.Comando("click Bocadillo");
		Assert.True(generacion.Reloj <= 1);	// the last speeds it up
		Juego.Comando("wait 1");
		Assert.Null(Bocadillo());
		Assert.DoesNotContain("PlaneBocadillo", Juego.Comando("look"));
	}
}
