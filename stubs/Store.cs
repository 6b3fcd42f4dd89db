// Stand-in for the app store's licence service, which answers whether the game is paid for.
// Here the game is never paid for and a purchase is refused; only a test may say it is paid.
public static class AppStore {
	public static bool Paid;

	public static bool IsTrial {
		get { return !Paid; }
	}

	public static bool RequestPurchase() {
		UnityEngine.Debug.Log("store: purchase " + (Paid ? "done" : "refused"));
		return Paid;
	}
}
