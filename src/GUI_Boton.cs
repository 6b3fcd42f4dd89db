/*
 * Base behaviour for clickable in-game buttons; each subclass supplies Actualizar_Estado. Two
 * statics hold the last clicked button and its type across all buttons. Clicking a new button
 * rewinds the grow animation of the one pressed before, then plays its own animation and a click
 * sound. Update refreshes each button's state at random intervals of 0.5 to 1 second.
 */
using UnityEngine;
using System;

public abstract class GUI_Boton : MonoBehaviour {
	public TiposGUIBoton tipo = TiposGUIBoton.NINGUNO;
	public static TiposGUIBoton tipoBotonClick = TiposGUIBoton.NINGUNO;
	protected float ultTime = 0f;
	protected Animation animacionAgrandarNormal;
	protected Animation animacionAgrandarInactivo;
	public static GUI_Boton botonPulsado = null;
	private String nombreAnim;

	static AudioClip sonido;

	// Use this for initialization
	public virtual void Start () {

		tipoBotonClick = TiposGUIBoton.NINGUNO;
		botonPulsado = null;
		// The refresh threshold is 0.5 to 1 s after ultTime, so backdating by 0.9 s brings the
		// first refresh between 0.4 s early and 0.1 s after Start.
		ultTime = Time.time-0.9f;

		//Animaciones
		animacionAgrandarNormal = transform.Find("Normal").
		                                    GetComponent<Animation>();
		animacionAgrandarInactivo = transform.Find("Inactivo").
		                                    GetComponent<Animation>();
		// The first clip found, tried in the order der, izq, menu, is the one animar and rebobinar
		// use on both children.
		if (animacionAgrandarNormal != null) {
			if (animacionAgrandarNormal["boton_agrandar_der"] != null) {
				nombreAnim = "boton_agrandar_der";
			}
			else if (animacionAgrandarNormal["boton_agrandar_izq"] 
			         != null) {
				nombreAnim = "boton_agrandar_izq";
			}
			else if (animacionAgrandarNormal["boton_agrandar_menu"] 
			         != null) {
					nombreAnim = "boton_agrandar_menu";
			}

			//Cargar sonido
			if (sonido == null) sonido = (AudioClip)Resources.Load ("audio/sfx/GUI/boton_gui_fase");
		}
	}
	
	void Update () {
		// Random.value/2 adds 0 to 0.5 s, so each refresh waits between 0.5 and 1 s.
		if (Time.time > ultTime + 0.5f + UnityEngine.Random.value/2f) {
			Actualizar_Estado();
			ultTime = Time.time;
		}
	}
	
	public virtual void CalcularRaton(){
		// Only a different, earlier pressed button is rewound; clicking the same button again
		// replays neither animation nor sound, but still sets tipoBotonClick.
		if ( tipoBotonClick != TiposGUIBoton.NINGUNO 
		    && botonPulsado != null && botonPulsado != this ) {
			botonPulsado.rebobinar();
		}
		if ( botonPulsado != this ) {
			botonPulsado = this;
			animar();
			Sonidos.ReproducirSonido(sonido);
		}
		tipoBotonClick = tipo;
	}
	
	protected abstract void Actualizar_Estado ();
	
	public void animar() {

		//Comprobar que tiene animacion
		if (animacionAgrandarNormal == null) return;

		animacionAgrandarNormal[nombreAnim].speed = 1;
		animacionAgrandarNormal.Play();
		animacionAgrandarInactivo[nombreAnim].speed = 1;
		animacionAgrandarInactivo.Play();
	}
	
	public void rebobinar() {
		
		//Comprobar que tiene animacion
		if (animacionAgrandarNormal == null) return;
		
		animacionAgrandarNormal[nombreAnim].speed = -1;
		// The clip time is moved to its end so that speed -1 plays it backwards from there.
		animacionAgrandarNormal[nombreAnim].time 
				= animacionAgrandarNormal[nombreAnim].length; 
		animacionAgrandarNormal.Play();
		animacionAgrandarInactivo[nombreAnim].speed = -1;
		animacionAgrandarInactivo[nombreAnim].time 
				= animacionAgrandarInactivo[nombreAnim].length; 
		animacionAgrandarInactivo.Play();
	}	
}
