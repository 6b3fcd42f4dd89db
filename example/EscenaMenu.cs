using UnityEngine;

public static class EscenaMenu {
	public static void Registrar() {
	}
}
