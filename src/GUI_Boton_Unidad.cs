/*
 * Button that selects a player unit to create. Awake loads the unit prefab by name from the asset
 * cache and takes its UnidadNormal child, or else its first child, as the transparent preview.
 * Start shows the meat cost with two digit sprites. The button shows its inactive child while the
 * player's meat score is below that cost. A click stores this button in the static
 * botonUnidadCrear.
 */
using UnityEngine;
using System;

public class GUI_Boton_Unidad : GUI_Boton {
	
	public String nombreUnidadJugador;
	public GameObject unidadJugador;
	public GameObject unidadTransparente;
	
	public static GUI_Boton_Unidad botonUnidadCrear = null;
	
	private int carneNecesaria;
	
	Transform hijoInactivo;
	Transform hijoActivo;
	
	void Awake () {
		unidadJugador = (GameObject) AssetControl.LoadFromCache (
					"Unidades/Jugador/" + nombreUnidadJugador);
		
		Transform temp = unidadJugador.transform.FindChild("UnidadNormal");
		if (temp == null) {
			temp = unidadJugador.transform.GetChild(0);
		}
		unidadTransparente = temp.gameObject;
		
		GameObject tempGameObject = Instantiate(unidadJugador, 
						new Vector3(0, 0, 0), 
						new Quaternion(0, 0, 0, 0)) as GameObject;
		tempGameObject.SetActiveRecursively(true);
		Destroy(tempGameObject);
	}
	
	public override void Start () {
		base.Start();
		// Each button's Start clears the static, so no selection carries over from an earlier
		// scene.
		botonUnidadCrear = null;
		Transform carneNecesariaTransform 
						= transform.FindChild("Carne_Necesaria");
		GameObject carneNecesariaU 
						= carneNecesariaTransform.FindChild(
							"Carne_Necesaria_U").gameObject;
		GameObject carneNecesariaD 
						= carneNecesariaTransform.FindChild(
							"Carne_Necesaria_D").gameObject;
		
		carneNecesaria = unidadJugador.GetComponent<Base_Criaturas>()
						.info.Carne;
		if (carneNecesariaU != null && carneNecesariaD != null) {
			// carneNecesaria/10 is integer division, so unidades is the last digit; for a cost of
			// 25 this gives 25 - 2*10 = 5, and decenas = ceil(20/10f) = 2.
			int unidades = carneNecesaria - (Mathf.CeilToInt(carneNecesaria/10))
							*10;
			int decenas = Mathf.CeilToInt((carneNecesaria - unidades) / 10f);
			
			GUI_Numero.ponerNumero(carneNecesariaU.GetComponent<Renderer>().material, unidades);
			GUI_Numero.ponerNumero(carneNecesariaD.GetComponent<Renderer>().material, 
							decenas);
			// The tens digit is hidden for costs under 10.
			carneNecesariaD.active = !(decenas == 0);
		}
		
		hijoInactivo = transform.FindChild("Inactivo");
		hijoActivo = transform.FindChild("Normal");

		Actualizar_Estado();
	}
	
	public override void CalcularRaton () {
		base.CalcularRaton();
		
		botonUnidadCrear = this;
	}
	
	protected override void Actualizar_Estado () {
		// Uses the cost cached in Start; a score equal to the cost counts as affordable.
		if (carneNecesaria <= Control_Marcador.getPuntuacionCarne()) {
			hijoInactivo.GetComponent<Renderer>().enabled = false;
			hijoActivo.GetComponent<Renderer>().enabled = true;
		}
		else { 
			hijoInactivo.GetComponent<Renderer>().enabled = true;
			hijoActivo.GetComponent<Renderer>().enabled = false;
		}
	}
	
	private bool Comprobacion_Carne () {
		bool permitido = false;

		if (Control_Marcador.getPuntuacionCarne() 
				>= unidadJugador.GetComponent<Base_Criaturas>().info.Carne) {
			permitido = true;
		}
		
		return permitido;
	}
}
