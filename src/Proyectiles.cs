/*
 * Projectile that moves along x at Velocidad, damages creatures of another side that it hits, and
 * is destroyed beyond x = ±9000. With efectoFlecha, its first child also follows a vertical arc.
 * The arc's starting speed comes from the distance to the target given through setPosContrario
 * before Start.
 */
using UnityEngine;

public class Proyectiles : MonoBehaviour {
	public int puntosDeAtaque;
	public float Velocidad;
	public TiposUnidades tipo;
	public bool efectoFlecha, atraviesaUnidades;
	public AudioClip sonido, sonidoGolpear;
	public int Fila;
	
	float velVertInicial;
	float velVertical;
	const float deceleracionVertical = 5000f;

	Vector3 posContrario;

	void Start() {
		//Las añadimos al padre de unidades proyectiles para poder manejarlas
		transform.parent = GameObject.Find("Unidades Proyectiles").transform;
		if (this.efectoFlecha)
			velVertical = velVertInicial = 
				Mathf.Abs((transform.position - posContrario).magnitude 
					* deceleracionVertical / Velocidad)/2.2f;
		Sonidos.ReproducirSonido(sonido);
	}

	public void setPosContrario(Vector3 pos) {
		posContrario = pos;
	}

	void Update(){
		Vector3 forward = new Vector3(Velocidad, 0, 0);
		transform.Translate(forward * Time.deltaTime);
		if(transform.position.x < -9000 || transform.position.x > 9000) {
			DestroyObject(gameObject);
			DestroyObject(this);
		}
		
		if (this.efectoFlecha) {
			Vector3 temp = this.transform.GetChild(0).transform.position;
			temp.y += Time.deltaTime * velVertical;
			velVertical -= Time.deltaTime * deceleracionVertical;
			this.transform.GetChild(0).transform.position = temp;
			
			if(Mathf.Sign(Velocidad) < 0) {
				this.transform.GetChild(0).transform.localEulerAngles 
					= new Vector3(0, -velVertical/velVertInicial 
							* velVertInicial / deceleracionVertical * 30, 0);
			}
			else {
				this.transform.GetChild(0).transform.localEulerAngles 
					= new Vector3(0, velVertical/velVertInicial 
							* velVertInicial / deceleracionVertical * 30, 0);
			}
			if(this.transform.GetChild(0).localPosition.z > 350) {
				DestroyObject(gameObject);
			}
		}
	}

	void OnCollisionEnter( Collision Choque ) {
		GestionarColision(Choque);
	}
	
	void GestionarColision(Collision Choque) {
		if(Choque.gameObject.name == "Proyectil") {
			return;
		}
		Base_Criaturas obColision = (Base_Criaturas) Choque.gameObject.
					GetComponent("Base_Criaturas");
		if( obColision != null && tipo != obColision.tipo 
			&& obColision.info.Vida > 0) {
			obColision.info.Vida = obColision.info.Vida - puntosDeAtaque;
			//Si atraviesa, que haga el daño completo a la primera y despues
			//reduce a la mitad para siguientes impactos
			if ( atraviesaUnidades ){
				puntosDeAtaque /= 2;
			//Si no atraviesa, le hace el daño completo y se destruye
			} else {
				DestroyObject(gameObject);
				DestroyObject(this);
			}
		}
		// The hit sound plays on every collision except with another Proyectil, even when no
		// damage is done.
		reproducirSonido();
	}
	
	protected void reproducirSonido() {
		Sonidos.ReproducirSonido(sonidoGolpear);
	}
}
