/*
 * On Awake, fills each material of this renderer that has no main texture with a texture loaded by
 * AssetControl from filePath plus the material's name. In the editor it edits the renderer's own
 * instanced materials. In builds it edits the shared materials, so every renderer using them
 * receives the texture.
 */
using UnityEngine;

public class TextureLoader : MonoBehaviour {
public string filePath = "Unidades/Texturas/Jugador/OrquitoLanza/";
	public  void Awake(){
		LoadFromCache();
	}
	
	private void LoadFromCache (){
		if(Application.isEditor){
			for(int i = 0; i < GetComponent<Renderer>().materials.Length; i++){
				if(GetComponent<Renderer>().materials[i].mainTexture == null){
					string path = filePath + GetComponent<Renderer>().materials[i].name ;
					// Removes the instance suffix, so "Cuerpo (Instance)" becomes filePath +
					// "Cuerpo".
					path = path.Replace(" (Instance)", string.Empty);
					
					GetComponent<Renderer>().materials[i].mainTexture = (Texture2D)AssetControl.LoadFromCache( path );
				}
			}
		}else{
			for(int i = 0; i < GetComponent<Renderer>().sharedMaterials.Length; i++){
				if(GetComponent<Renderer>().sharedMaterials[i].mainTexture == null){
					string path = filePath + GetComponent<Renderer>().sharedMaterials[i].name ;
					path = path.Replace(" (Instance)", string.Empty);
          
					GetComponent<Renderer>().sharedMaterials[i].mainTexture = (Texture2D)AssetControl.LoadFromCache( path );
				}
			}
		}
		
		
	}
}
