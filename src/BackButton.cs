using UnityEngine;

/// <summary>
/// The phone's back key (Escape), told to whoever listens in the scene.
/// </summary>
public class BackButton : MonoBehaviour {
	public static event System.Action OnBackButtonPressed;

	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape) && OnBackButtonPressed != null) {
			OnBackButtonPressed();
		}
	}

	public static void QuitPressed() {
		Application.Quit();
	}
}
