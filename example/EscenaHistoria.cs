using UnityEngine;

public static class EscenaHistoria {
	public static void Registrar() {
	}
}
