using UnityEngine;

/// <summary>
/// A wall that, when an enemy unit touches it, makes its own creature move backwards and brake
/// toward a stop.
/// </summary>
public class Muro : MonoBehaviour {
	protected Base_Criaturas baseCriatura;		/* Para saber el estado, tipo de unidad y fila */

	// Use this for initialization
	void Start () {
		baseCriatura = (Base_Criaturas)GetComponent("Base_Criaturas");
	}

	void OnCollisionEnter (Collision Choque){
		if(Choque.gameObject.name.Length<9 || Choque.gameObject.name.Substring(0,9) != "Proyectil"){ //Una unidad no puede colisionar con un proyectil, pero por si acaso...
			Base_Criaturas baseUnidadChoque = (Base_Criaturas)Choque.gameObject.GetComponent("Base_Criaturas");
			// Ignores same-type units, traps and dead units.
			if(baseUnidadChoque!=null && baseCriatura.tipo!=baseUnidadChoque.tipo && 
			   baseUnidadChoque.tipo!=TiposUnidades.TRAMPAS && baseUnidadChoque.estado!=Estados.MUERTO){
				//Ralentizar la unidad, pero sin detenerse, que pase rozando; si no, hace raro.
				if(transform.position.x<2800){
					// Reverses at 60% of the current speed, and positive acceleration then drives
					// it back toward zero. Movimiento stops the unit once the velocity becomes
					// positive again.
					GetComponent<Movimiento>().setVelocidad(-baseCriatura.info.velocidad*0.6f);
					GetComponent<Movimiento>().setAceleracion(9f);
				}
			}
		} 
	}
}
