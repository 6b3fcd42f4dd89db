using UnityEngine;

public class ParpadeoBoton : MonoBehaviour {
	
	public float duracion;
	float alfaInicial;
	
	// Use this for initialization
	void Start () {
		alfaInicial = GetComponent<Renderer>().material.color.a;
		Update();
		
	}
	
	// Update is called once per frame
	void Update () {
		Color color = GetComponent<Renderer>().material.color;
		// Alpha pulses between 0.1 and 1.1 times the starting alpha, one pulse every duracion
		// seconds.
		float alfaNuevo = ((0.1f+Mathf.Abs(Mathf.Sin(Time.time/duracion*Mathf.PI)))*alfaInicial);
		GetComponent<Renderer>().material.color = new Color(color.r,color.g,color.b,alfaNuevo);
	}
}
