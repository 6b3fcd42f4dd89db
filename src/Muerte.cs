/*
 * Fades a unit out while it dies: except for traps, it listens to the "UnidadMuerte" child's
 * sprite animation, lowers that sprite's alpha as its frames advance, and destroys the unit once
 * the animation stops.
 */
using UnityEngine;

[AddComponentMenu("Unidades/Muerte")]
public class Muerte : SpriteAnimationListener {
	public AudioClip sonido;	//Valores públicos, asignados desde la interfaz gráfica
	private GameObject UnidadMuerte;
	private float ndf;

	// Use this for initialization
	public override void Start () {
		base.Start();
		if(GetComponent<Base_Criaturas>().tipo!= TiposUnidades.TRAMPAS){
			UnidadMuerte = transform.Find("UnidadMuerte").gameObject;
			UnidadMuerte.GetComponent<SpriteAnimation>().addListener(this);
			ndf = UnidadMuerte.GetComponent<SpriteAnimation>().numeroDeFrames;
		}
	}
	
	void Update(){
		if(UnidadMuerte != null && UnidadMuerte.active){	/* Las trampas no tienen animación de muerte */
			// Alpha falls linearly with the frame index; ndf is a float, so 5 of 10 frames gives
			// 0.5 rather than integer division's 1.
			UnidadMuerte.GetComponent<Renderer>().material.color = new Color(1,1,1,1-UnidadMuerte.GetComponent<SpriteAnimation>().frame/ndf);
		}
	}

	public override void onChangeStatus(BaseAnimation anim, EstadosAnimacion newStatus){
		if(newStatus==EstadosAnimacion.STOP){
			Destroy(gameObject);
			Destroy(this);
		}
	}

	public override void onFrame(BaseAnimation animacion, int frame){
		if(transform.FindChild("Alcance")!=null){
			transform.FindChild("Alcance").position=new Vector3(0,0,5000);
		}
	}
	public void reproducirSonido(){
		Sonidos.ReproducirSonido(sonido);
	}
}
