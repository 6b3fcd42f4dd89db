/*
 * Trap on the field whose life counter belongs to the Base_Criaturas on the same object. Start
 * sets it up by Tipo: meat traps raise the meat-trap count, arrow traps give same-column orc
 * archers the trap's projectile and repeat this every 7 frames, posts keep one of two children by
 * row, and mud sinks its child by a random amount. Each enemy that touches the trap costs it one
 * life. A post pushes that enemy up or down, and mud slows it to a third of its initial speed
 * until it leaves.
 */
using UnityEngine;

public class Trampas : MonoBehaviour {
	
	public Tipos_Trampas Tipo;
	public GameObject proyectil;

	Base_Criaturas baseCriatura;

	int pasadas = 0;

	// Use this for initialization
	void Start () {
		baseCriatura = GetComponent<Base_Criaturas>();
		switch (Tipo) {
		case Tipos_Trampas.CARNE:
			Control_Marcador.numTrampasCarne += 1;
			break;
		case Tipos_Trampas.FLECHAS:
			Cambiar_Flechas();
			break;
		case Tipos_Trampas.POSTE:
			if (baseCriatura.Fila >= 3) {
				// Rows 3 and up keep child 0 and push enemies up; lower rows keep child 1 and push
				// them down.
				transform.GetChild(1).gameObject.active = false;
			}
			else {
				transform.GetChild(0).gameObject.active = false;
			}
			break;
		case Tipos_Trampas.BARRO:
			transform.GetChild(0).transform.localPosition = new Vector3(transform.GetChild(0).transform.localPosition.x,
					transform.GetChild(0).transform.localPosition.y - UnityEngine.Random.Range(0f, 1.9f),
					transform.GetChild(0).transform.localPosition.z);
			break;
		}
	
	}

	void Update () {
		pasadas++;
		// Counts frames, not time, so the interval depends on frame rate.
		if(pasadas >= 7) {
			if (Tipo == Tipos_Trampas.FLECHAS) 
				this.Cambiar_Flechas();
			pasadas = 0;
		}
	}

	void OnCollisionEnter ( Collision Choque ) {
		if(Choque.gameObject.GetComponent<Base_Criaturas>() == null) return;
		if( Choque.gameObject.GetComponent<Base_Criaturas>().tipo == 
				TiposUnidades.ENEMIGO ) {
			baseCriatura.info.Vida--;
			switch (Tipo) {
			case Tipos_Trampas.POSTE:
				if (baseCriatura.Fila >= 3) {
					Choque.gameObject.GetComponent("Movimiento").
						SendMessage("Mov_Vertical_Arriba");
				}
				else {
					Choque.gameObject.GetComponent("Movimiento").
						SendMessage("Mov_Vertical_Abajo");
				}
				break;
			case Tipos_Trampas.BARRO:
				Choque.gameObject.GetComponent<Movimiento>().
					setVelocidad(Choque.gameObject.GetComponent<Movimiento>().
						getVelocidadInicial() * 0.33f);
				break;
			}
		}
	}

	void OnCollisionExit ( Collision Choque ) {
		switch (Tipo) {
		case Tipos_Trampas.BARRO:
			Movimiento mov = Choque.gameObject.GetComponent<Movimiento>();
			if(Choque.gameObject.GetComponent<Muro>() == null && mov != null){
				Choque.gameObject.GetComponent<Movimiento>().
					setVelocidad(Choque.gameObject.GetComponent<Movimiento>().
						getVelocidadInicial());
			}
			break;
		}
		// Life is checked on collision exit, so a trap at zero life stays until the unit touching
		// it leaves.
		if(gameObject.GetComponent<Base_Criaturas>().info.Vida <= 0) {
			// A worn-out meat trap stops adding meat, as one the player removes does.
			if(Tipo == Tipos_Trampas.CARNE && enabled)
				Control_Marcador.numTrampasCarne--;
			// Clearing enabled keeps a later exit from lowering the meat-trap count a second time.
			enabled = false;
			Destroy(gameObject);
		}
	}
	
	void Cambiar_Flechas(){
		GameObject[] unidades = GameObject.FindGameObjectsWithTag("ArqueroOrco");
		foreach (GameObject unit in unidades) {
			if (unit.name == "ArqueroOrco" && 
					unit.GetComponent<Base_Criaturas>().Columna == 
							GetComponent<Base_Criaturas>().Columna) {
				unit.GetComponent<Ataque_Distancia>().
							setUnidadProyectil(proyectil);
			}
		}
	}

}
