/*
 * Map button for one campaign. It stays unclickable while the campaign's first phase is locked,
 * and it shows the language half of its texture. A click opens that campaign's phase menu on its
 * first page and closes the map scrolls.
 */
using UnityEngine;

public class AbrirCampaign : GUI_Menu_Sound {
	public GameObject ObjPantallas;
	public int Campaign;
	public GameObject menuMapa;
	// Use this for initialization
	protected override void Start () {
		// A stored score of 0 means the phase is locked. In that case the button plays its half
		// legend animation and stops taking clicks.
		if(Control_Fases.obtenerPuntuacion(Campaign, 1) == 0) {
			GetComponent<Animation>().Play("leyenda mapa mitad");
			GetComponent<BoxCollider>().enabled = false;
		}
		
		base.Start();
	}
	
	public void OnEnable() {
		// The texture holds both languages side by side: x offset 0 shows the English half and 0.5
		// the Spanish half. The vertical offset is kept.
		if(ValoresOpciones.idioma == Idiomas.INGLES) {
			GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, GetComponent<Renderer>().material.mainTextureOffset.y);
		} else if(ValoresOpciones.idioma == Idiomas.CASTELLANO) {
			GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.5f, GetComponent<Renderer>().material.mainTextureOffset.y);
		}
	}
	
	public override void CalcularRaton() {
			menuMapa.SetActiveRecursively(true);
			
			// Rewinds modo_Anim so it plays forward from the start; the Volver button plays the
			// same clip backwards.
			menuMapa.GetComponent<Animation>()["modo_Anim"].speed = 1;
			menuMapa.GetComponent<Animation>()["modo_Anim"].time = 0;
			menuMapa.GetComponent<Animation>().Play("modo_Anim");
			Control_Fases.menuCampaign = Campaign;
			Control_Fases.menuTramoFase = 0;
			ObjPantallas.GetComponent<Control_Imagen_Fase>().cargarImagenes();
			transform.root.SendMessage("cerrarPergaminos");
			
			base.CalcularRaton();
	}
}
