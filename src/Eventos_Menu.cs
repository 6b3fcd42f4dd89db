/*
 * On the first menu load, keeps the screen awake and adds an event at the end of the header clip
 * that calls funCabeceraInicio. On later loads, drops the header and shows the menu options at
 * once.
 */
using UnityEngine;

class Eventos_Menu : MonoBehaviour {
	AnimationEvent evtCabeceraInicio;
	
	public GameObject cabecera_inicio;
	public GameObject inicio_opciones;
	
	public static bool cargadoAlgunaVez = false;
	
	public void Start () {
		if(!cargadoAlgunaVez) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			// animación cabecera
			evtCabeceraInicio = new AnimationEvent();
			evtCabeceraInicio.time = cabecera_inicio.GetComponent<Animation>().clip.length;
			evtCabeceraInicio.functionName = "funCabeceraInicio";
			evtCabeceraInicio.messageOptions = SendMessageOptions.DontRequireReceiver;
			cabecera_inicio.GetComponent<Animation>().clip.AddEvent(evtCabeceraInicio);
		} else {
			Destroy(cabecera_inicio);
			inicio_opciones.SetActiveRecursively(true);
		}
	}
}
