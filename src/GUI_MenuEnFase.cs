/*
 * Entries of the in-level menu, each acting according to its GameObject name: restart, quit to the
 * main menu, go to the next level, or continue. Start destroys the entries that do not fit the
 * current game state. Every action first restores the time scale saved at pause. pausarJuego and
 * reanudarJuego save and restore Time.timeScale through the static scaleTimeJuego, which all
 * entries share.
 */
using UnityEngine;

public class GUI_MenuEnFase : MonoBehaviour {
	
	//Gameobject que se activará con el botón
	public GameObject gameObjActivar;
	public GameObject gameObjEliminar;
	
	public static float scaleTimeJuego = 0;
	bool mousePressed = false;

	void Start () {
		switch(gameObject.name){
		case "1-Reiniciar" :
			//Siempre activo
			break;
		case "2-Salir" :
			//Siempre activo
			break;
		case "3-Siguiente" :
			// The next-level entry stays only when the game is neither lost nor paused.
			if(Control_Juego.estadoJuegoST == EstadoJuego.PERDIENDO || 
				Control_Juego.estadoJuegoST == EstadoJuego.PAUSADO) {
				Destroy(gameObject);
			}
			break;
		case "3-Continuar" :
			// Activo cuando se pausa
			if( Control_Juego.estadoJuegoST == EstadoJuego.PERDIENDO 
				|| Control_Juego.estadoJuegoST == EstadoJuego.GANANDO) {
				Destroy(gameObject);
			}
			break;
		}
	}

	public void CalcularRaton () {
		// mousePressed blocks re-entry while an action runs and is cleared afterwards, so it does
		// not block later clicks.
		if (mousePressed) return;
		mousePressed = true;
		switch(gameObject.name){
		case "1-Reiniciar" :
			this.reanudarJuego();
			Eventos_Fundido.abrirEscena(Application.loadedLevelName);
			break;
		case "2-Salir" :
			this.reanudarJuego();
			Eventos_Fundido.abrirEscena("0_Menu Principal");
			break;
		case "3-Siguiente" :
			this.reanudarJuego();
			Debug.Log("actual campaign:"+ Control_Fases.campaign + 
				" actual fase:" + Control_Fases.fase);
			// The scene name is built as Fase_<campaign>_<level> from the values Control_Fases
			// returns.
			Eventos_Fundido.abrirEscena("Fase_"+Control_Fases.sigCampaign()+
				"_"+Control_Fases.sigFase());
			break;
		case "3-Continuar" :
			this.reanudarJuego();
			transform.parent.parent.SendMessage("reanudarJuego");
			break;
		}
		mousePressed = false;
		
	}
	
	public void OnDestroy() {
		// Removing the continue entry during a pause also sends pausarReanudarJuego to the
		// Controlador.
		if (Control_Juego.estadoJuegoST == EstadoJuego.PAUSADO && 
			gameObject.name == "3-Continuar") {
				GameObject.Find ("Controlador").
					SendMessage ("pausarReanudarJuego");
		}
	}	
	
	void Deshabilitar(){
		this.transform.GetComponent<Collider>().enabled = false;
		for(int i = 0; i < transform.GetChildCount(); i++){
			transform.GetChild(i).GetComponent<Renderer>().material.color
					= new Color (1f, 1f, 1f, 0.4f);
		}
	}
	
	void OnDisable(){
		BackButton.OnBackButtonPressed -= Listen;
	}

	void OnEnable(){
		BackButton.OnBackButtonPressed += Listen;
	}

	void Listen(){
		CancelInvoke();
		Invoke("ExecuteBackButton", float.Epsilon);
	}
	
	void ExecuteBackButton() {
		this.reanudarJuego();
	}
	
	public void EliminarObjetoEscena(){
		if (gameObjEliminar != null)
			Destroy(gameObjEliminar);
	}
	
	public void pausarJuego(){
		// Ponemos el timescale a 0
		if (Control_Juego.estadoJuegoST == EstadoJuego.PAUSADO) {
			scaleTimeJuego = Time.timeScale;
			Time.timeScale = 0f;
		}
		else {
			// When the game is not paused, the menu's own animation is frozen instead of the time
			// scale.
			GetComponent<Animation>()["menu_en_fase"].speed = 0f;
		}
	}
	
	public void reanudarJuego(){
		// Ponemos la escala de tiempo al tiempo anterior a pausar
		if (Control_Juego.estadoJuegoST == EstadoJuego.PAUSADO) {
			Time.timeScale = scaleTimeJuego;
		}
	}
	public void eliminarPadre(){
		Destroy (transform.root.gameObject);
	}
}
