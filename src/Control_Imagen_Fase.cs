/*
 * Fills one page of the level select with up to nine level tiles for Control_Fases.menuCampaign,
 * using menuTramoFase as the page index. Slot i shows level i + page*9. Slots with no such level
 * are hidden, and each tile's frame and skull display follow that level's score. The arrows are
 * shown according to whether earlier or later pages exist. It runs at Start and again whenever
 * Control_Menu_Pantallas changes page.
 */
using UnityEngine;

public class Control_Imagen_Fase : MonoBehaviour {
	
	private Material mat;
	/// <summary>
	/// Path of the loaded texture, so the texture is reloaded only when the campaign changes.
	/// </summary>
	private string prevTex;
	private Texture tex;
	
	void Start () {
		cargarImagenes();
	}
	
	public void cargarImagenes()
	{
		int camp = Control_Fases.menuCampaign;
		int start = Control_Fases.menuTramoFase;
		
		
		
		
		if(mat==null)
		{
			mat = (Material)AssetControl.LoadFromCache("GUI/Menu principal/Texturas/Campaigns/Materials/campaign");
		}
		if(tex==null || prevTex != "GUI/Menu principal/Texturas/Campaigns/campaign_"+camp.ToString())
		{
			prevTex = "GUI/Menu principal/Texturas/Campaigns/campaign_"+camp.ToString();
			tex = (Texture)AssetControl.LoadFromCache(prevTex);
		}
		
		
		// Every visible tile on the page is given this same material in the loop below.
		mat.SetTexture("_MainTex", tex);
		for(int i=1; i<10; i++)
		{
			// Page 1, slot 3 gives level 12.
			int fas = i + start*9;
			string capa = "pantalla " + i;
			string nivel = "nivel " + i;
			
			GameObject nivelObj = transform.FindChild(capa).FindChild(nivel).gameObject;
			
			if(Control_Fases.siExisteFase(camp, fas))
			{
				GameObject calaveras = transform.FindChild(capa).FindChild("calaveras").gameObject;
				
				
				
				transform.FindChild(capa).gameObject.SetActiveRecursively(true);
				
				
				nivelObj.GetComponent<Renderer>().material=mat;
				
				int punt = Control_Fases.obtenerPuntuacion(camp, fas);
				
				// A nonzero score shows the tile frame for the level number. A score of -1 hides
				// the skulls; any other score picks skull frame score-1, so 3 gives frame 2. A
				// score of 0 hides the slot's digit-named scroll and the skulls and shows frame 0.
				if(punt != 0)
				{
					nivelObj.GetComponent<SpriteAnimation>().putImageFrame(fas);
					
					if(punt==-1)
						calaveras.SetActiveRecursively(false);
					else
						calaveras.GetComponent<SpriteAnimation>().putImageFrame(punt-1);
				}
				else
				{
					GameObject pergamino = transform.FindChild(capa).FindChild(i.ToString()).gameObject;
					pergamino.active = false;
					
					calaveras.active = false;
					
					nivelObj.GetComponent<SpriteAnimation>().putImageFrame(0);
				}
			}
			else
			{		
				transform.FindChild(capa).gameObject.SetActiveRecursively(false);
				
				
			}
		}
		
		// The left arrow is hidden only on the first page.
		if(start==0)
			transform.FindChild("FlechaIzq").gameObject.SetActiveRecursively(false);
		else
			transform.FindChild("FlechaIzq").gameObject.SetActiveRecursively(true);
		
		// Campaigns are indexed from 1. With 20 levels, page 1 gives 18 < 20 and shows the arrow;
		// page 2 gives 27 and hides it.
		if((start+1)*9<Control_Fases.campaigns[camp-1].fases.Length)
			transform.FindChild("FlechaDer").gameObject.SetActiveRecursively(true);
		else
			transform.FindChild("FlechaDer").gameObject.SetActiveRecursively(false);
	}
}
