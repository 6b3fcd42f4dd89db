/*
 * Writes "campaign-level" into this object's TextMesh once, at start.
 */
using UnityEngine;

public class NivelDisplay : MonoBehaviour {

	void Start () {
		GetComponent<TextMesh>().text = string.Empty + Control_Fases.campaign + "-" + Control_Fases.fase;
	}
}
