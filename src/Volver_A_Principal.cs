/*
 * Return button that plays inicio_y_opciones' modo_Anim backwards from its end and sends
 * acercarMapa to the root, undoing the continue transition. The back button triggers the same
 * action while this object is enabled.
 */
using UnityEngine;

public class Volver_A_Principal : GUI_Menu_Sound
{
	public GameObject inicio_y_opciones;
	
	public override void CalcularRaton()
	{
		inicio_y_opciones.GetComponent<Animation>()["modo_Anim"].speed = -1;
		inicio_y_opciones.GetComponent<Animation>()["modo_Anim"].time = inicio_y_opciones.GetComponent<Animation>()["modo_Anim"].length;
		inicio_y_opciones.GetComponent<Animation>().Play("modo_Anim");
		transform.root.SendMessage("acercarMapa");
		
		base.CalcularRaton();
	}
	
	void OnDisable() {
		BackButton.OnBackButtonPressed -= Listen;
	}
	
	void Listen() {
		CancelInvoke();
		Invoke("ExecuteBackButton", float.Epsilon);
	}
	
	void ExecuteBackButton() {
		// Stays true from the moment the scrolls start closing until they reopen, so back presses
		// during that span are dropped.
		if(Colocar_plano.pergaminosCerrados)
			return;
		
		CalcularRaton();
		
	}
	
	protected void OnEnable() {
		BackButton.OnBackButtonPressed += Listen;
	}
}
