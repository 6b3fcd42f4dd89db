/*
 * Keeps the first instance across scene loads and destroys any later copy's GameObject.
 */
using UnityEngine;

public class NoDestruir:MonoBehaviour{
	static bool loaded=false;
	void Awake(){
		if(!loaded){
			loaded=true; DontDestroyOnLoad(this);
		}else{
			DestroyImmediate(gameObject);
		}
	}
}
