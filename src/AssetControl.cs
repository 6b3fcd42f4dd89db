using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kept across scenes on the object AssetControl: loads each resource once, and holds the trial
/// state and the purchase screen.
/// </summary>
public class AssetControl : MonoBehaviour {
	public PurchaseGameScript purchaseGame;

	// Avisa cuando la compra se ha hecho
	public static System.Action purchasedDone;

	private static Dictionary<string, Object> cache = new Dictionary<string, Object>();

	public static bool trialMode {
		get { return AppStore.IsTrial; }
	}

	public static Object LoadFromCache(string ruta) {
		Object recurso;
		if(!cache.TryGetValue(ruta, out recurso)) {
			recurso = Resources.Load(ruta);
			cache[ruta] = recurso;
		}
		return recurso;
	}
}
