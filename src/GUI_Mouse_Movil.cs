/*
 * Routes a released left click or a tap to the object under the pointer. The first instance
 * becomes the static instance and polls every frame, while later copies are flagged and do
 * nothing. The raycast hit goes to the first handler found on it, checking tiles, the sound menu,
 * buttons and in-level menu entries in that order.
 */
using UnityEngine;
using System;

public class GUI_Mouse_Movil : MonoBehaviour {

	public static GUI_Mouse_Movil instance;
	bool ignoreThisOne;
	static bool pressed = false; 

	public void Awake() {
		if (instance == null) {
			instance = this;
			Debug.Log("esto es normal:"+gameObject.name);
		} else {
			Debug.Log("que hace aqui?"+gameObject.name);
			ignoreThisOne = true;
		}
	}

	public void CalcularRaton () {
		if (pressed) 
			return;

		pressed = true;

		// Acts on the frame the button is released, not the frame it is pressed.
		if( Input.GetMouseButtonUp(0)) { 

			GameObject clickedObject;
			clickedObject = GetClickedItem(Camera.main);
			if( clickedObject != null ) { 
				if(clickedObject.GetComponent<Control_Baldosa>() != null) {
					clickedObject.GetComponent<Control_Baldosa>().
											OnMouseDownMobile();
					clickedObject.GetComponent<Control_Baldosa>().
											CalcularRaton();
				}
				else if (clickedObject.GetComponent<GUI_Menu_Sound>() 
									!= null) {
					clickedObject.GetComponent<GUI_Menu_Sound>().
											CalcularRaton();
				}
				else if (clickedObject.GetComponent<GUI_Boton>() != null) {
					clickedObject.GetComponent<GUI_Boton>().
											CalcularRaton();
				}
				else if (clickedObject.GetComponent<GUI_MenuEnFase>() != null) {
					clickedObject.GetComponent<GUI_MenuEnFase>().
											CalcularRaton();
				}
			}
		}
		pressed = false;
	}

	void Update () {
		if (ignoreThisOne) return;
		if (instance != null) {
			instance.CalcularRaton();
		}
	}

	public static GameObject GetClickedItem(Camera camera) {
	    if ( !camera.gameObject.active )
			return null;
	    
	    Vector3 point = Input.mousePosition;
	    
	    // A pointer outside the camera's viewport rectangle hits nothing.
	    if ( !camera.pixelRect.Contains(point) ) return null; 
	    
	    RaycastHit hit;
	    Ray ray = camera.ScreenPointToRay( point );
	    if( Physics.Raycast( ray, out hit ) ){
	        // Only the nearest collider along the ray is returned, even if it has none of the
	        // handlers.
	        return hit.collider.gameObject;
	    }
	    return null;
	}

}
