using UnityEngine;

public static class EscenaCreditos {
	public static void Registrar() {
	}
}
