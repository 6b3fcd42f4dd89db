/*
 * Holds per-campaign phase data set in the inspector and keeps progress in PlayerPrefs. A stored 0
 * means locked, -1 unlocked and a positive value the best score. Passing a phase stores its score
 * and unlocks the next one, rolling into the next campaign. Numbers are 1-based, and the static
 * copies are set in Awake.
 */
using UnityEngine;
using System;

[Serializable]
public class Atrezo {
	public bool fila_1;
	public bool fila_2;
	public bool fila_3;
	public bool fila_4;
	public bool fila_5;
	public bool fila_6;
	
	private int numFilas = 0;
	private int[] numAtrezoPorFila = new int[6];
	
	/// <summary>
	/// Edge rows 1 and 6 hold 2 props and middle rows hold 1. If one row is chosen, a middle row
	/// gets 3; if two are chosen, each middle row gets 2. For example, only fila_3 gives
	/// [0,0,3,0,0,0].
	/// </summary>
	public void iniAtrezo() {
		if(fila_1)
			numAtrezoPorFila[0] = 2;
		if(fila_2)
			numAtrezoPorFila[1] = 1;
		if(fila_3)
			numAtrezoPorFila[2] = 1;
		if(fila_4)
			numAtrezoPorFila[3] = 1;
		if(fila_5)
			numAtrezoPorFila[4] = 1;
		if(fila_6)
			numAtrezoPorFila[5] = 2;
		numFilas = (fila_1 ? 1 : 0) +
					(fila_2 ? 1 : 0) +
					(fila_3 ? 1 : 0) +
					(fila_4 ? 1 : 0) +
					(fila_5 ? 1 : 0) +
					(fila_6 ? 1 : 0);
		switch(numFilas){
		case 1:
			for(int i = 0; i < 6; i++)
				if(numAtrezoPorFila[i] == 1)
					numAtrezoPorFila[i] = 3;
			break;
		case 2:
			for(int i = 0; i < 6; i++)
				if(numAtrezoPorFila[i] == 1)
					numAtrezoPorFila[i] = 2;
			break;
		}
	}
	
	public int getNumFilas() {
		return numFilas;
	}
	
	public int getNumAtrezoFila(int fila) {
		// Recomputes on every call, so getNumFilas is only current after this method or iniAtrezo
		// has run.
		iniAtrezo();
		return numAtrezoPorFila[fila];
	}
}

[Serializable]
public class Campaign {
	public Fase[] fases;
}

[Serializable]
public class Fase {
	public Canciones cancion;
	public Meteorologias meteorologia;
	public Atrezo atrezo;
}

[Serializable()]
public class Atrezo_Campaign {
	// número de atrezo que tenemos en la lista
	public string[] nomFichAtrezos;
}

public class Control_Fases : MonoBehaviour {
	// campos para estado de la fase
	public const int FASE_BLOQ = 0; // fase bloqueada
	public const int FASE_DESBLOQ = -1; // fase desbloqueada
	
	public bool cargado = false;
	
	// lista de campanyas
	public Campaign[] Campaigns;
	public Atrezo_Campaign[] atrezoCampaign;
	public static Atrezo_Campaign[] AtrezoCampaign;
	
	public static Campaign[] campaigns;
	
	//Campanya actual
	public static int campaign;
	//fase actual
	public static int fase;
	// campaña desde la que fue llamado
	public static int menuCampaign;
	
	public static int menuTramoFase = 0;

	public void Awake() {
		campaigns = Campaigns;
		
		AtrezoCampaign = atrezoCampaign;
		
		if(Control_Fases.obtenerPuntuacion(1, 1) == 0) {
			guardarPuntuacion(1, 1, FASE_DESBLOQ);
		}
	}
	
	public static Fase getFaseData() {
		return campaigns[campaign-1].fases[fase-1];
	}

	// guarda la puntuacion de la fase pasada y desbloquea la siguiente
	public static void fasePasada(int puntuacion) {
		
		guardarPuntuacion(campaign, fase, puntuacion);
		
		// comprobacion de si el videojuego está terminado
		if(sigCampaign() > campaigns.Length) {
			PlayerPrefs.SetInt("Videojuego terminado", 1);
		} else {
			guardarPuntuacion(sigCampaign(), sigFase(), FASE_DESBLOQ);
		}
		
		// guardamos los PlayerPrefs
		PlayerPrefs.Save();
	}
	
	public static int sigCampaign () {
		int camp = campaign;
		int actFase = fase;
		actFase++;
		if(actFase > campaigns[camp-1].fases.Length) {
			camp++;
		}
		return camp;
	}

	public static int sigFase() {
		int camp = campaign;
		int actFase = fase;
		actFase++;
		if(actFase > campaigns[camp-1].fases.Length) {
			actFase = 1;
		}
		return actFase;
	}
	
	public static void guardarPuntuacion(int camp, int fas, int puntuacion) {
		// Writes only a higher score, or marks a locked phase as unlocked; a stored 5 with a new 3
		// keeps 5.
		if(puntuacion > obtenerPuntuacion(camp, fas)
				|| (puntuacion == FASE_DESBLOQ
						&& obtenerPuntuacion(camp, fas) == 0)
		) {
			PlayerPrefs.SetInt("Puntuacion_"+camp+"_"+fas, puntuacion);
		}
	}
	
	public static int obtenerPuntuacion(int camp, int fas) {
		// A missing key reads 0, so phases never saved count as locked.
		return PlayerPrefs.GetInt("Puntuacion_"+camp+"_"+fas);
	}
	
	public static bool siExisteFase(int camp, int fas) {
		if(camp > 0 && camp <= campaigns.Length
				&& fas > 0 && fas <= campaigns[camp-1].fases.Length) {
			return true;
		}
		return false;
	}
}
