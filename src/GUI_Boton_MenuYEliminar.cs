/*
 * Button subclass for the menu and delete buttons. A menu button sends pausarReanudarJuego to the
 * Controlador object when clicked, and while enabled it also reacts to the back button. A delete
 * button shows its Normal or its Inactivo child depending on whether any orcs exist.
 */
using UnityEngine;

public class GUI_Boton_MenuYEliminar : GUI_Boton {
	
	void OnDisable(){
		if (tipo == TiposGUIBoton.BOTON_MENU) {
			BackButton.OnBackButtonPressed -= Listen;
		}
	}

	void Listen(){
		CancelInvoke();
		// The back press is deferred to an Invoke, and CancelInvoke merges repeated presses that
		// arrive before it runs into one call.
		Invoke("ExecuteBackButton", float.Epsilon);
	}
	
	void ExecuteBackButton() {
		if (tipo == TiposGUIBoton.BOTON_MENU) {
			Control_Juego tempControlJuego = 
					GameObject.Find ("Controlador").GetComponent<Control_Juego>();
			// The message is sent only when the game is not already paused.
			if (tempControlJuego.estadoJuego != EstadoJuego.PAUSADO)
				tempControlJuego.SendMessage ("pausarReanudarJuego");
		}
	}

	void OnEnable(){
		if (tipo == TiposGUIBoton.BOTON_MENU) {
			BackButton.OnBackButtonPressed += Listen;
		}
	}

	public override void CalcularRaton() {
		base.CalcularRaton();
		if (this.tipo == TiposGUIBoton.BOTON_MENU) {
			GameObject.Find ("Controlador").SendMessage ("pausarReanudarJuego");
		}
	}
	
	protected override void Actualizar_Estado(){
		if(this.tipo == TiposGUIBoton.BOTON_ELIMINAR){
			if(Creacion_Mundo.numTotalOrcos > 0){
				transform.FindChild ("Inactivo").
					GetComponent<Renderer>().enabled = false;
				transform.FindChild ("Normal").
					GetComponent<Renderer>().enabled = true;
			}
			else {
				transform.FindChild ("Inactivo").
					GetComponent<Renderer>().enabled = true;
				transform.FindChild ("Normal").
					GetComponent<Renderer>().enabled = false;
			}
		}
	}
}
