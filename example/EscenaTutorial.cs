using UnityEngine;

public static class EscenaTutorial {
	public static void Registrar() {
	}
}
