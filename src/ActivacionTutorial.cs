using UnityEngine;

public class ActivacionTutorial : MonoBehaviour {
	
	public GameObject Boton;
	
	public bool activarGeneracionSoldados;
	
	float timeIni;
	public float retraso = 4f;
	

	// Use this for initialization
	void Start () {
		timeIni = Time.time;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > timeIni + retraso){
			gameObject.SetActiveRecursively(true);
			// Moving the start time far ahead makes this activation fire only once.
			timeIni += 10000;
		}
	}
}
