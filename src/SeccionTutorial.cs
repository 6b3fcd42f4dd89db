using UnityEngine;

public class SeccionTutorial : MonoBehaviour {

	public GameObject Boton;
	public GameObject planeBocadillo;
	
	// Use this for initialization
	void Start () {
		Boton = transform.parent.parent.GetComponent<ActivacionTutorial>().Boton;
		if(Boton!=null){
			// Takes the button's x and y but keeps this object's own z depth.
			transform.parent.position=new Vector3(Boton.transform.position.x,Boton.transform.position.y,transform.position.z);
		}
		transform.parent.parent.parent=null; //desaladamos el bocadillo y el plano de el del tutorial
		planeBocadillo=transform.parent.parent.FindChild("PlaneBocadillo").gameObject;
	}
	
	public void CalcularRaton(){ //usado para el tutorial movil, boton
		if (Boton != null) {
			Debug.Log("boton es:"+Boton);
			Boton.SendMessage("OnMouseDownMobile", SendMessageOptions.DontRequireReceiver);
			// No DontRequireReceiver here, so Boton must have a CalcularRaton method.
			Boton.SendMessage("CalcularRaton");
		}
		if (transform.parent.parent.GetComponent<ActivacionTutorial> ().activarGeneracionSoldados) {
			GameObject.Find("Controlador").GetComponent<Generacion_Soldados>().Reloj=1;//para que en la tutorial de soldado instanciados, instancie mas rapido
		}
		destruirYActivarSig ();
	}


	private void destruirYActivarSig(){
		AnimationEvent evt;
		
		// Rewinding to the clip's end with negative speed plays the opening animation backwards as
		// the closing one.
		foreach (AnimationState state in planeBocadillo.GetComponent<Animation>()){
			state.time=state.length;//FUNCIONA
			state.speed=-1f;
		}
		evt=new AnimationEvent();
		// Both events sit near the clip's start, so with reverse playback they fire at the end of
		// the closing animation.
		evt.time=.05f;
		evt.functionName="DestruirSecc";
		evt.messageOptions=SendMessageOptions.DontRequireReceiver;
		planeBocadillo.GetComponent<Animation>().clip.AddEvent(evt);
		evt=new AnimationEvent();
		evt.time=.09f;
		evt.functionName="ActivarSigSeccion";
		evt.messageOptions=SendMessageOptions.DontRequireReceiver;
		planeBocadillo.GetComponent<Animation>().clip.AddEvent(evt);
		
		planeBocadillo.GetComponent<Animation>().Play();//boton es Plane Bocadillo
		// Only the section's holder is destroyed here; planeBocadillo lives under the grandparent,
		// so it survives to receive the events.
		Destroy(transform.parent.gameObject);

	}

	public void OnMouseEnter(){
		if (Boton != null) {
			Boton.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnMouseExit(){
		if (Boton != null) {
			Boton.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0)) {//PARA EL TUTORIAL MOVIL
			GameObject ga = GetClickedItem (Camera.main);
			if (ga!=null && ga.GetComponent<SeccionTutorial>() != null) {
				ga.GetComponent<SeccionTutorial>().CalcularRaton();
			}
		}
	}


	public static GameObject GetClickedItem(Camera camera)
	{
		if (!(camera.gameObject.active)) {//desactivada la camara, no clicas nada...
			return null;
		}		
		Vector3 position = Input.mousePosition;
		Rect pixelRect = camera.pixelRect;
		if(!pixelRect.Contains(position)){
			//El click no ha sido en el objeto que al que afecta la cámara. p.e. un botón guisú
			return null;
		}
		RaycastHit hit;
		Ray ray = camera.ScreenPointToRay(position);
		if (Physics.Raycast(ray, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
}
