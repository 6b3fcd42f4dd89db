using UnityEngine;

/// <summary>
/// Purchase screen: a click asks the store to buy the game; only a paid answer ends the trial.
/// </summary>
public class PurchaseGameScript : MonoBehaviour {
	public bool ignoreClicks = true;

	void OnMouseDown() {
		if(ignoreClicks) {
			return;
		}
		if(AppStore.RequestPurchase() && AssetControl.purchasedDone != null) {
			AssetControl.purchasedDone();
		}
	}
}
