/*
 * Loading banner shown as a phase starts. It freezes play, silences sounds and holds back soldier
 * generation, then fades in its two language labels on the real-time clock. After that it restores
 * everything and destroys itself. In trial mode from campaign 3 onward, the freeze waits until
 * AssetControl.purchasedDone reports a purchase.
 */
using UnityEngine;

public class BannerCargando : MonoBehaviour {
	private float timeIni;
		
	private float retrasoPublicidad = 1f;
	private float timeScale;
	
	private GameObject controladorFundido;
	private GameObject controlador;
	private GameObject tutorial;
	
	/// <summary>
	/// Stays true until settings runs, so nothing fades or is restored while the purchase screen is
	/// pending.
	/// </summary>
	private bool ignoreUpdate = true;
	private PurchaseGameScript purchaseGame;
	
	void Start () {
		timeIni = Time.realtimeSinceStartup;
	}

	void Update () {
		if(ignoreUpdate) {
			return;
		}
		// Uses real time because Time.timeScale is 0 here. Alpha is sin(t/2), rising from 0 to 1
		// over PI seconds; for example, at t = 1 it is 0.48.
		if(Time.realtimeSinceStartup - timeIni < Mathf.PI) {
			setAlpha("cargando_es",Mathf.Sin((Time.realtimeSinceStartup - timeIni)/2));
			setAlpha("cargando_en",Mathf.Sin((Time.realtimeSinceStartup - timeIni)/2));
		} else if(Time.realtimeSinceStartup - timeIni > retrasoPublicidad) {
			Debug.Log("generacion de soldados");
			controlador.GetComponent<Generacion_Soldados>().Reloj = 3;
			controladorFundido.SetActiveRecursively(true);
			if(tutorial != null) {
				tutorial.active = true;
			}
			controlador.GetComponent<Sonidos>().enabled = true;
			// Puts back the time scale that settings saved, before the banner goes away.
			Time.timeScale = timeScale;
			Destroy(this.gameObject);
		}
	}
	
	void Awake() {
		int camp = Control_Fases.campaign;
		int faseActual = Control_Fases.fase;
		Debug.Log("campaign:"+camp+" fase:"+faseActual);
		if(AssetControl.trialMode && camp > 2) {
			purchaseGame = GameObject.Find("AssetControl").GetComponent<AssetControl>().purchaseGame;
			Debug.Log("found gameobject:"+purchaseGame.gameObject);
			purchaseGame.gameObject.SetActiveRecursively(true);
			purchaseGame.ignoreClicks = false;
			AssetControl.purchasedDone += purchasedDone;
		} else {
			settings();
		}
	}
	
	void purchasedDone() {
		AssetControl.purchasedDone -= purchasedDone;
		purchaseGame = GameObject.Find("AssetControl").GetComponent<AssetControl>().purchaseGame;
		purchaseGame.ignoreClicks = true;
		purchaseGame.gameObject.SetActiveRecursively(false);
		settings();
	}
	
	// Leaving the phase unpaid takes the purchase screen away with the banner.
	void OnDestroy() {
		if(purchaseGame != null && !purchaseGame.ignoreClicks) {
			AssetControl.purchasedDone -= purchasedDone;
			purchaseGame.ignoreClicks = true;
			purchaseGame.gameObject.SetActiveRecursively(false);
		}
	}
	
	void setAlpha(string nombre, float alpha) {
		transform.FindChild(nombre).GetComponent<Renderer>().material.color = new Color(1,1,1,alpha);
	}

	void settings() {
		ignoreUpdate = false;
		controlador = GameObject.Find("Controlador");
		controlador.GetComponent<Sonidos>().enabled = false;
		// A very large clock value keeps soldiers from spawning until Update sets it back to 3.
		controlador.GetComponent<Generacion_Soldados>().Reloj = 200000;
		
		controladorFundido = GameObject.Find("ControladorFundido");
		controladorFundido.SetActiveRecursively(false);
			tutorial = GameObject.Find("Tutorial");
		if(tutorial != null) {
			tutorial.active = false;
		}
		
		timeScale = Time.timeScale;
		Time.timeScale = 0;
	}
}
