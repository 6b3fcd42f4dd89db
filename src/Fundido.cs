/*
 * Each frame, pixeles grows by 2 and that many random pixels of a 256 by 128 texture on the
 * material are set black. The coverage therefore speeds up over time.
 */
using UnityEngine;

public class Fundido : MonoBehaviour {
	
	public int pixeles;
	
	Texture2D textura;
	
	// Use this for initialization
	void Start () {
		textura = new Texture2D(256, 128, TextureFormat.ARGB32, false, true);
		textura.filterMode = FilterMode.Trilinear;
		textura.anisoLevel = 2;
		GetComponent<Renderer>().material.SetTexture("_MainTex", textura);
	}
	
	// Update is called once per frame
	void Update () {
		pixeles += 2;
		for(int i = 0; i < pixeles; i++) {
			textura.SetPixel((int)(Random.value * 256f), (int)(Random.value * 128f), new Color(0,0,0,255));
		}
		textura.Apply();
	}
}
