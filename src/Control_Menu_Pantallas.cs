/*
 * Slides the level select between two page displays, each under child 0 and child 1 and driven by
 * a Control_Imagen_Fase. Going forward, child 0 is refreshed with the current page, the page index
 * moves up, child 1 gets the new page, and "pantallas pantallas" plays forward. Going back mirrors
 * this with the clip played in reverse from its end. Only pages 0 and 1 can be reached.
 */
using UnityEngine;

public class Control_Menu_Pantallas : MonoBehaviour {
	/// <summary>
	/// Set and cleared within one call, so it is already false while the slide animation is
	/// playing.
	/// </summary>
	bool pantallasPasando = false;
	
	void pasarSiguiente()
	{
		if(pantallasPasando)
			return;
		
		if(Control_Fases.menuTramoFase == 1)
			return;
		
		pantallasPasando = true;
		transform.GetChild(0).GetChild(0).GetComponent<Control_Imagen_Fase>().cargarImagenes();
		
		Control_Fases.menuTramoFase ++;
		
		transform.GetChild(1).GetChild(0).GetComponent<Control_Imagen_Fase>().cargarImagenes();
		
		GetComponent<Animation>()["pantallas pantallas"].speed = 1;
		GetComponent<Animation>()["pantallas pantallas"].time = 0;
		GetComponent<Animation>().Play("pantallas pantallas");
		
		pantallasPasando = false;
	}
	
	void pasarAnterior()
	{
		if(pantallasPasando)
			return;
		
		if(Control_Fases.menuTramoFase == 0)
			return;
		
		pantallasPasando = true;
		
		transform.GetChild(1).GetChild(0).GetComponent<Control_Imagen_Fase>().cargarImagenes();
		
		Control_Fases.menuTramoFase --;
		
		
		transform.GetChild(0).GetChild(0).GetComponent<Control_Imagen_Fase>().cargarImagenes();
		
		GetComponent<Animation>()["pantallas pantallas"].speed = -1;
		GetComponent<Animation>()["pantallas pantallas"].time = GetComponent<Animation>()["pantallas pantallas"].length;
		GetComponent<Animation>().Play("pantallas pantallas");
			
		pantallasPasando = false;
	}
}
