/*
 * Steps through the story scrolls, the children of its first child named historia 1, historia 2
 * and so on. Start hides them and sets the story time scale. Each ActivarPergamino call shows the
 * next scroll, and OnDestroy restores the saved time scale.
 */
using UnityEngine;

public class Historia_Control : MonoBehaviour {
	
	public float timeScaleHistoria;
	private float applicationTime = 0;
	int pergamino;
	
	// Use this for initialization
	public void Start () {
		applicationTime = Time.timeScale;
		Time.timeScale = timeScaleHistoria;
		for(int i = 0; i < transform.GetChild(0).GetChildCount(); i++) {
			transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<Renderer>().material.color = new Color(1,1,1,0);
			transform.GetChild(0).GetChild(i).GetChild(1).GetComponent<Renderer>().material.color = new Color(1,1,1,0);
		}
		pergamino = 1;
	}
	
	public void FinalizarPergaminos() {
		for(int i = 0; i < transform.GetChild(0).GetChildCount(); i++) {
			if(transform.GetChild(0).GetChild(i).name == "historia " + (pergamino - 1)) {
				transform.GetChild(0).GetChild(i).SendMessage("DesactivarPergamino");
			}
		}
		// Sets the counter to 10000, so later ActivarPergamino calls look for historia 9999
		// instead of a shown scroll.
		pergamino = 10000;
	}
	
	public void ActivarPergamino() {
		for(int i = 0; i < transform.GetChild(0).GetChildCount(); i++) {
			// The first call activates historia 1. Later calls ask the previous scroll to open the
			// next one and fade out; for example, the second call has historia 1 open historia 2.
			if(pergamino == 1) {
				if(transform.GetChild(0).GetChild(i).name == "historia " + pergamino) {
					transform.GetChild(0).GetChild(i).gameObject.SetActiveRecursively(true);
				}
			} else {
				if(transform.GetChild(0).GetChild(i).name == "historia " + (pergamino - 1)) {
					transform.GetChild(0).GetChild(i).SendMessage("ActivarSiguientePergamino");
				}
			}
		}
		pergamino++;
	}
	
	public void OnDestroy() {
		Time.timeScale = applicationTime;
	}
}
