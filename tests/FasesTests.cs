/*
 * Checks how finishing a phase is recorded. Pasar sets Control_Fases's static campaign and fase,
 * then calls fasePasada, so both statics must be set before each call. Each test resets the game
 * and instantiates the initial-values prefab before reading any score.
 */
using UnityEngine;
using Xunit;

public class FasesTests {
	static void Pasar(int campaign, int fase, int puntuacion) {
		Control_Fases.campaign = campaign;
		Control_Fases.fase = fase;
		Control_Fases.fasePasada(puntuacion);
	}

	[Fact]
	public void PassingAPhaseKeepsTheBetterScoreAndUnlocksTheNext() {
		Juego.Nuevo();
		Object.Instantiate(Resources.Load("Datos/Valores_Iniciales"));
		Assert.Equal(Control_Fases.FASE_DESBLOQ, Control_Fases.obtenerPuntuacion(1, 1));
		Pasar(1, 1, 3);
		// A lower second score for the same phase leaves the stored 3 in place.
		Pasar(1, 1, 2);
		Assert.Equal(3, Control_Fases.obtenerPuntuacion(1, 1));
		Assert.Equal(Control_Fases.FASE_DESBLOQ, Control_Fases.obtenerPuntuacion(1, 2));
		Assert.Equal(Control_Fases.FASE_BLOQ, Control_Fases.obtenerPuntuacion(1, 3));
	}

	[Fact]
	public void TheLastPhaseUnlocksTheNextCampaignOrEndsTheGame() {
		Juego.Nuevo();
		Object.Instantiate(Resources.Load("Datos/Valores_Iniciales"));
		Pasar(1, 10, 1);
		Assert.Equal(Control_Fases.FASE_DESBLOQ, Control_Fases.obtenerPuntuacion(2, 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Videojuego terminado"));
		// Phase 3-3 ends the game here: passing it sets the finished flag from 0 to 1.
		Pasar(3, 3, 1);
		Assert.Equal(1, PlayerPrefs.GetInt("Videojuego terminado"));
	}
}
