using UnityEngine;

/// <summary>
/// The campaign list that the inspector held: three campaigns, the first with ten phases so
/// that the map has two pages of phases. Registered as "Datos/Valores_Iniciales" and put in the
/// menu scene.
/// </summary>
public static class Datos {
	public static readonly string[][] Atrezos = {
		new string[] { "arbol", "roca" },
		new string[] { "cactus", "roca" },
		new string[] { "palmera", "barca" }
	};

	static readonly int[] fasesPorCampaign = { 10, 4, 3 };

	public static void RellenarFases(Control_Fases control) {
		control.Campaigns = new Campaign[fasesPorCampaign.Length];
		control.atrezoCampaign = new Atrezo_Campaign[fasesPorCampaign.Length];
		int n = 0;
		for(int c = 0; c < fasesPorCampaign.Length; c++) {
			control.Campaigns[c] = new Campaign();
			control.Campaigns[c].fases = new Fase[fasesPorCampaign[c]];
			for(int f = 0; f < fasesPorCampaign[c]; f++, n++) {
				Fase fase = new Fase();
				fase.cancion = (Canciones)(n % 9);
				fase.meteorologia = (n % 3 == 0) ? Meteorologias.NADA : (Meteorologias)(n % 11);
				fase.atrezo = new Atrezo();
				fase.atrezo.fila_1 = true;
				fase.atrezo.fila_3 = (n % 2 == 0);
				fase.atrezo.fila_6 = true;
				control.Campaigns[c].fases[f] = fase;
			}
			control.atrezoCampaign[c] = new Atrezo_Campaign();
			control.atrezoCampaign[c].nomFichAtrezos = Atrezos[c];
		}
	}

	public static void Registrar() {
		EngineHost.BeginAssets();
		GameObject valores = new GameObject("Valores_Iniciales");
		RellenarFases(valores.AddComponent<Control_Fases>());
		EngineHost.EndAssets();
		EngineHost.RegisterResource("Datos/Valores_Iniciales", valores);
	}
}
