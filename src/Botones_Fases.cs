/*
 * Phase menu buttons, dispatched by object name. The arrows page through phases. Volver plays the
 * menu animation backwards and reopens the map, and also answers the device back button. A
 * numbered button opens that phase's scene.
 */
using UnityEngine;

public class Botones_Fases : GUI_Menu_Sound {
	
	private static AudioClip sonidoBoton;
	
	private bool mouseDown = false;
	
	public override void CalcularRaton() {
		// Guards against re-entry while this click is handled; it is cleared after the base click
		// sound plays.
		if(mouseDown) {
			return;
		}
		mouseDown = true;
		switch(this.gameObject.name) {
		case "FlechaDer":
			transform.root.SendMessage("pasarSiguiente");
			break;
		
		case "FlechaIzq":
			transform.root.SendMessage("pasarAnterior");
			break;
		
		case "Volver":
			Animation anim = transform.root.GetComponent<Animation>();
			anim["modo_Anim"].speed = -1;
			anim["modo_Anim"].time = transform.root.GetComponent<Animation>()["modo_Anim"].length;
			anim.Play("modo_Anim");
			GameObject cabecera1 = GameObject.Find("Plano mapa").gameObject;
			cabecera1.SendMessage("abrirPergaminos");
			transform.root.GetChild(0).GetChild(0).GetComponent<Control_Imagen_Fase>().cargarImagenes();
			
			transform.root.GetChild(1).position = new Vector3(20, 0, 0);
			break;
			
		default:
			// Buttons are numbered per page of 9, so button 4 on page 1 of campaign 2 opens
			// Fase_2_13.
			int faseSelecionada = int.Parse(this.gameObject.name) + Control_Fases.menuTramoFase * 9;
			PlayerPrefs.Save();
			Eventos_Fundido.abrirEscena("Fase_" + Control_Fases.menuCampaign + "_" + faseSelecionada);
			break;
		}
		base.CalcularRaton();
		mouseDown = false;
	}
	
	void OnDisable() {
		switch(this.gameObject.name) {
		case "Volver":
			BackButton.OnBackButtonPressed -= Listen;
			break;
		}
	}
	
	private void Listen() {
		// Repeated presses collapse into one deferred call. The press is acted on only when
		// Colocar_plano.pergaminosCerrados is true.
		CancelInvoke();
		Invoke("ExecuteBackButton", float.Epsilon);
	}
	
	private void ExecuteBackButton() {
		if(!Colocar_plano.pergaminosCerrados) {
			return;
		}
		switch(this.gameObject.name) {
		case "Volver":
			CalcularRaton();
			break;
		}
	}
	
	protected void OnEnable() {
		switch(this.gameObject.name) {
		case "Volver":
			BackButton.OnBackButtonPressed += Listen;
			break;
		}
	}
}
