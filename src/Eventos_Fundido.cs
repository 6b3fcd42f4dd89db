/*
 * Scene transition fade. Start stores the fade object and its position statically. abrirEscena
 * records the target scene, moves the fade back and plays its animation. IrAEscena loads the
 * recorded scene.
 */
using UnityEngine;
using System;

public class Eventos_Fundido : MonoBehaviour {
	
	static GameObject controladorFundido;
	static Vector3 posInicial;
	public static string escenaParaAbrir;
	
	public GameObject gameObjActivar;
	
	public void Start() {
		controladorFundido = this.gameObject;
		posInicial = transform.position;
	}
	
	public void ActivarObjetoEscena() {
		if(gameObjActivar != null) {
			gameObjActivar.SetActiveRecursively(true);
		}
	}
	
	public void OcultarFundido() {
		transform.position = new Vector3(10000,10000,10000);
	}
	
	public static void abrirEscena(string escena) {
		escenaParaAbrir = escena;
		string[] dats = escena.Split('_');
		// Phase scenes are named Fase_campaign_phase, so Fase_2_13 sets campaign 2 and phase 13.
		// Names with fewer parts leave both values unchanged.
		if(dats.Length > 2) {
			Control_Fases.campaign = int.Parse(dats[1]);
			Control_Fases.fase = int.Parse(dats[2]);
		}
		Debug.Log("abrir escena:" + escena +
			" campaign:" + Control_Fases.campaign +
			" actual fase:" + Control_Fases.fase);
		controladorFundido.transform.position = posInicial;
		controladorFundido.GetComponent<Animation>().Play("anim_fundido_ir_escena");
	}
	
	public void IrAEscena() {
		Application.LoadLevel(escenaParaAbrir);
	}
}
