using UnityEngine;

public static class Unidades {
	public static void Registrar() {
	}
}
