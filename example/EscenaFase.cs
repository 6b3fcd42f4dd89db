using UnityEngine;

public static class EscenaFase {
	public static void Registrar() {
	}
}
