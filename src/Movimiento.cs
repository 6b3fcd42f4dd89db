using UnityEngine;

[AddComponentMenu("Unidades/Movimiento")]
public class Movimiento : MonoBehaviour {
	public bool siDecelerar;				/* Que se decelere hasta pararse del todo */
	public bool siZigzagear;				/* Que pueda zigzaguear, o sea, cambiar de fila también */

	/* Sólo con siDecelerar */
	public float aceleracion;				/* Aceleración por frame de las unidades; con la deceleración los orcos se van parando */

	private float posFinalY;				/* Posición en la que debe volver a poner la coordenada y al desplazar una fila */
	
	private Base_Criaturas baseCriatura;	/* Variables de la primera anidación de las criaturas, permite cambiar la velocidad del hijo */
	private Vector3 vMovimiento;			/* Vector velocidad; hay que actualizarlo cada vez que se haga el componente x o z */
	private float velInicial;				/* velocidad inicial */
	private float velY;						/* Componente de la velocidad en el eje Y */

	private GameObject unidadNormal;

	// Use this for initialization
	void Start () {
		baseCriatura=(Base_Criaturas)GetComponent("Base_Criaturas");
		unidadNormal = transform.FindChild("UnidadNormal").gameObject;
		velInicial=baseCriatura.info.velocidad;
		vMovimiento = new Vector3(baseCriatura.info.velocidad,0,0);
		if(siDecelerar){
			aceleracion=-1.55f;
			// The braking start speed is randomised per unit.
			setVelocidad(baseCriatura.infoInicial.velocidad*(0.6f+Random.value*0.23f)); /* Entre 0.6 y 0.83 veces la velocidad inicial */
		}
	}
	
    // Update is called once per frame
	void Update () {
		/* No tiene porque indicar un estado normal como tal, es por si no está atacando, muerto, curándose..., que puede */
		if(baseCriatura.estado==Estados.NORMAL && vMovimiento.magnitude>0.0001){
			transform.Translate(vMovimiento*Time.deltaTime);
			// Units leaving at x < -4510 have crossed the field. An ENEMIGO that gets there costs
			// the player a life and is removed from the counters.
			if(transform.position.x<-4510){ //Ha llegado al final, porque no se ha colisionado con una unidad antes (eso lo hace Base_Criaturas)
				baseCriatura.estado=Estados.MUERTO;
				if(baseCriatura.tipo==TiposUnidades.ENEMIGO){
					Generacion_Soldados.numEnemigosPorFila[baseCriatura.Fila]--;
					Generacion_Soldados.numTotalEnemigos--;
					Control_Juego.Vidas--;
				}
				DestroyObject(gameObject);
			}else if(transform.position.x>4510){ //vuelta
				baseCriatura.estado=Estados.MUERTO;
				DestroyObject(gameObject);
			}
			/* Si está zigzagueando vertical para otra fila, tiene que parar cuando llegue a su fila llegados */
			if(velY>0){
				// Moving down, y decreases until it passes posFinalY. The unit then goes back to
				// straight movement and its depth is set for the new row.
				if(transform.position.y < posFinalY){
					velY=0;
					vMovimiento = new Vector3(baseCriatura.info.velocidad,0,0);
					// z holds the draw order: -100 - Fila*20, minus up to 3 of jitter, so units in
					// lower rows are drawn nearer.
					transform.position=new Vector3(transform.position.x,transform.position.y,-100-baseCriatura.Fila*20-3*Random.value);
				}
			}else if(velY<0){
				if(transform.position.y > posFinalY){
					velY=0;
					vMovimiento = new Vector3(baseCriatura.info.velocidad,0,0);
					transform.position=new Vector3(transform.position.x,transform.position.y,-100-baseCriatura.Fila*20-3*Random.value);
				}
			}
			/* Si es que decelerara: velocidad = 0; parado */
			if(siDecelerar){
				setVelocidad(baseCriatura.info.velocidad+aceleracion);
				// The animation FPS scales with speed: 7 when stopped, 23 at full initial speed.
				unidadNormal.GetComponent<SpriteAnimation>().setFPS(7+(int)(16*baseCriatura.info.velocidad/baseCriatura.infoInicial.velocidad));
				// Braking stops the unit when the speed crosses zero, in either direction, with
				// acceleration opposite to the motion. It then switches to the deployment
				// animation.
				if(baseCriatura.info.velocidad<0 && aceleracion<0){ //Para parase, la aceleración tiene que ser negativa
					setVelocidad(0);
					siDecelerar=false;
					transform.FindChild("UnidadDespliegue").gameObject.active=true;
					unidadNormal.active=false;
					aceleracion=0;
				}
				//Para ir contracorriente, la deceleración es rarísima, porque es en contra del vector velocidad, pero con ello la tendencia es a 0 y quedarse compensando el sentido de la corriende
				if(baseCriatura.info.velocidad>0 && aceleracion>0){
					siDecelerar=false;
					setVelocidad(0);
					transform.FindChild("UnidadDespliegue").gameObject.active=true;
					unidadNormal.active=false;
					aceleracion=0;
				}
			}
			/* Pequeña aleatoriedad a la hora de zigzagear; el zigzagueo ha de ser diferente entre unidades */
			if(siZigzagear)
				zigzagear(false);
		}
	}

	public void setAceleracion(float decel){
		aceleracion=decel;
	}
	public float getVelocidadInicial(){
		return velInicial;
	}

	public void setVelocidad(float newVel){
		baseCriatura.info.velocidad = newVel;
		// velY is kept in z because vMovimiento is applied through Translate in local space.
		vMovimiento = new Vector3(baseCriatura.info.velocidad,0,velY);
	}

	public void Mov_Vertical_Arriba(){
		int[] nFilas;
		if(baseCriatura.tipo==TiposUnidades.UNIDAD_JUGADOR){
			nFilas = Creacion_Mundo.numOrcosPorFila;
		}else if(baseCriatura.tipo==TiposUnidades.ENEMIGO){
			nFilas = Generacion_Soldados.numEnemigosPorFila;
		}else{ //Las trampas han de pegarse al suelo anda puñetas... 
			return;
		}
		if(velY==0){
			// The row counters move with the unit. Fila must stay within 0 to 5, or the array
			// index goes out of range.
			nFilas[baseCriatura.Fila]--;
			baseCriatura.Fila--;
			nFilas[baseCriatura.Fila]++;
			posFinalY=transform.position.y + Creacion_Mundo.DesplazamientoY;
			// The vertical speed equals the horizontal one. Dividing both by sqrt(2) keeps the
			// total speed; for example, speed 100 gives about 70.7 on each axis.
			velY=-Mathf.Abs(baseCriatura.info.velocidad);
			vMovimiento = new Vector3(baseCriatura.info.velocidad/Mathf.Sqrt(2),0,velY/Mathf.Sqrt(2));
			/* Para que se vea bien el desplazamiento, palante o patrás según toque: */
			transform.position=new Vector3(transform.position.x,transform.position.y,-110-baseCriatura.Fila*20-3*Random.value);
		}
	}
	public bool siCambiandoFila(){
		return velY!=0;
	}
	public void Mov_Vertical_Abajo(){
		int[] nFilas;
		if(baseCriatura.tipo==TiposUnidades.UNIDAD_JUGADOR){
			nFilas = Creacion_Mundo.numOrcosPorFila;
		}else if(baseCriatura.tipo==TiposUnidades.ENEMIGO){
			nFilas = Generacion_Soldados.numEnemigosPorFila;
		}else{
			return;
		}
		// Ignored while a lane change is already under way, so the counters are adjusted only once
		// per change.
		if(velY==0){
			nFilas[baseCriatura.Fila]--;
			baseCriatura.Fila++;
			nFilas[baseCriatura.Fila]++;
			posFinalY=transform.position.y - Creacion_Mundo.DesplazamientoY;
			velY=Mathf.Abs(baseCriatura.info.velocidad);
			vMovimiento = new Vector3(baseCriatura.info.velocidad/Mathf.Sqrt(2),0,velY/Mathf.Sqrt(2));
			/* Para que se vea bien el desplazamiento, palante o patrás según toque: */
			transform.position=new Vector3(transform.position.x,transform.position.y,-90-baseCriatura.Fila*20-3*Random.value);
		}
	}

	/**
	 * Hace que la unidad zigzaguee, es decir, que de vez en cuando cambie de fila
	 * @param inmediatamente, en lugar de correr un riesgo de ser aleatorio que cambie o no en el frame de turno, si inmediatamente vale cierto, cambiará con certeza
	 **/
	public void zigzagear(bool inmediatamente){
		if(velY==0 && baseCriatura.info.velocidad!=0)
			if(inmediatamente || Random.value<Time.deltaTime/7){
				if(baseCriatura.Fila==5){
					Mov_Vertical_Arriba();
				}else if(baseCriatura.Fila==0){
					Mov_Vertical_Abajo();
				}else if(Random.value<0.5f){
					Mov_Vertical_Abajo();
				}else{
					Mov_Vertical_Arriba();
				}
			}
	}
}
