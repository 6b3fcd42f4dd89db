/*
 * One story scroll named historia N. Update scales it from its starting size by escala every
 * frame. On request it activates the sibling historia N+1 and plays its disappear animation.
 */
using UnityEngine;

public class Pergamino_Control : MonoBehaviour {
	
	public float escala = 1;
	Vector3 iniScale;
	AnimationEvent evtAnim;
	
	// Use this for initialization
	void Start () {
		iniScale = transform.localScale;
	}
	
	public void Update () {
		transform.localScale = new Vector3(iniScale.x * escala, iniScale.y * escala, iniScale.z * escala);
	}
	
	public void ActivarSiguientePergamino() {
		if(transform.parent.GetChildCount() > 1) {
			// For example, historia 3 activates historia 4; a parent with a single child activates
			// nothing.
			int contador = int.Parse(this.gameObject.name.Split(' ')[1]) + 1;
			GameObject son = transform.parent.FindChild("historia " + contador).gameObject;
			son.SetActiveRecursively(true);
		}
		GetComponent<Animation>().Play("anima desaparecer pergamino");
	}
	
	public void AutodestruirPergamino(float nana) {
		Destroy(this.gameObject);
	}
	
	public void DesactivarPergamino() {
		GetComponent<Animation>().Play("anima desaparecer pergamino");
	}
}
