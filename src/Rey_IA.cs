using UnityEngine;

/// <summary>
/// State machine for the enemy king. It idles in ESTADO_BASE, charges, returns to the rear, laughs,
/// covers itself or flees, and is driven both by Update and by animation-end callbacks.
/// </summary>
public class Rey_IA : SpriteAnimationListener {
	public bool esUnCobarde = true;
	public float ratioVelCorriendo = 2.7f;		/* relación de la velocidad de correr con la velocidad base */
	public float probabilidadZigzagear = 0.6f;	/* Probabilidad de que cambie de fila. Si no cambia, atacará a los de enfrente si hay alguien */
	public float alcanzeCargaDeAtaque = 2500;	/* Para salir a cargar, tine que haber un enemigo en su misma fila a una distancia menor que ésta */
	public float posicionOrdenAtaque = 2850f;	/* En qué posición vuelve a su base a dar órdenes de ataques, medida en x */
	public float cadaCuantosMuertosSeRie = 3;	/* Número de muertos en su base para que se ría */
	public AudioClip sonidoRisa;
	public AudioClip sonido;
	
	public EstadosRey estado;

	/* Operaciones básicas */
	private float velCorriendo;					/* Velocidad base * la relación de velocidad de correr */
	private Movimiento movimiento;
	private Ataque_REY ataqueRey;
	private Base_Criaturas baseCriatura;		/* para curarse al huir, entre otras cosas */

	/* Animaciones */
	private SpriteAnimation animCorriendo;		/* Animación de cuando el rey está corriendo por el campo */
	private SpriteAnimation animDespliegue;		/* Animación de cuando el rey saca el estandarte y da «órdenes» */
	private SpriteAnimation animRisa;			/* Animación del rey riéndose para levantar la moral de sus tropas */
	private SpriteAnimation animCubrirse;		/* Animación de cuando el rey se cubre con el escudo */

	private int layerRey;						/* Para saber la layer que el rey debería tener */
	private int filaDestino = -1;				/* Fila en la que se pondrá cuando salga huyendo o llamado para refuerzo */

	private int cuentaMuertes;					/* Número de muertes en su base para saber cuándo se ríe */
	private GameObject UnidadesProyectiles;		/* Para ver los proyectiles que lanza en su fila */

	public override void Start () {
		base.Start();
		baseCriatura=(Base_Criaturas)GetComponent("Base_Criaturas");
		ataqueRey=(Ataque_REY)GetComponent("Ataque_REY");
		movimiento=(Movimiento)GetComponent("Movimiento");
		animCorriendo=transform.Find("UnidadCorriendo").GetComponent<SpriteAnimation>();
		animDespliegue=transform.Find("UnidadDespliegue").GetComponent<SpriteAnimation>();
		animDespliegue.addListener(this);
		animRisa=transform.Find("UnidadRisa").GetComponent<SpriteAnimation>();
		animRisa.addListener(this);
		animCubrirse=transform.Find("UnidadCubrirse").GetComponent<SpriteAnimation>();
		animCubrirse.addListener(this);
		
		transform.Find("UnidadCorriendo").gameObject.active=false;
		transform.Find("UnidadRisa").gameObject.active=false;
		transform.Find("UnidadCubrirse").gameObject.active=false;

		// Derived from infoInicial so that speed changes from mages or braking do not affect it.
		// For example, base 100 gives 270.
		velCorriendo=baseCriatura.infoInicial.velocidad*ratioVelCorriendo;
		layerRey=gameObject.layer;
		// Starts at 1, so with cadaCuantosMuertosSeRie 3 the first laugh comes on the third call
		// to reirse.
		cuentaMuertes=1;
		UnidadesProyectiles = GameObject.Find("Unidades Proyectiles");
	}

	void Update () {
		/* Si está inactivo (como estado base), puede cubrirse, salir a cargar o cambiar de fila */
		if(estado==EstadosRey.ESTADO_BASE && baseCriatura.estado==Estados.NORMAL){
			// Con frecuencia mira si le están disparando para cubrirse con el escudo
			if(Random.value < Time.deltaTime*4f){
				if (meEstanDisparando()) {
						cubrirse ();
				}
			}else{
				// Si no, de vez en cuando mira si hay algún enemigo en su fila o en las de al lado para
				// salir a cargar, o cambia de fila
				if(Random.value < Time.deltaTime/3){
					if (meEstanDisparando()) {
						cubrirse ();
					} else if (hayContrarioEnFilaYAlAlcance()) {
						correrAvanzadilla();
					} else if (!movimiento.siCambiandoFila() && Random.value < probabilidadZigzagear) {
						// Random.Range with ints excludes the maximum, so this is 1 or 2, a 50%
						// chance.
						if (Random.Range (1, 3) == 1) {
							movimiento.zigzagear (true);
						} else {
							// Rows run from 0 to 5. The edge rows have only one neighbour to look
							// at.
							if (baseCriatura.Fila == 5) {
								//Mirar la fila de arriba
								if (hayContrarioEnFilaYAlAlcance (4)) {
									movimiento.Mov_Vertical_Arriba ();
									correrAvanzadilla ();
								}
							} else if (baseCriatura.Fila == 0) {
								//Mirar la fila de abajo
								if (hayContrarioEnFilaYAlAlcance (1)) {
									movimiento.Mov_Vertical_Abajo ();
									correrAvanzadilla ();
								}
							} else {
								switch (Random.Range (1, 3)) {
								case 1:
									//Mirar filas de arriba y abajo
									if (hayContrarioEnFilaYAlAlcance (baseCriatura.Fila - 1)) {
										movimiento.Mov_Vertical_Arriba ();
										correrAvanzadilla ();
									} else if (hayContrarioEnFilaYAlAlcance (baseCriatura.Fila + 1)){
										movimiento.Mov_Vertical_Abajo ();
										correrAvanzadilla ();
									}
									break;
								case 2:
									if (hayContrarioEnFilaYAlAlcance (baseCriatura.Fila + 1)) {
										movimiento.Mov_Vertical_Abajo ();
										correrAvanzadilla ();
									} else if (hayContrarioEnFilaYAlAlcance (baseCriatura.Fila - 1)){
										movimiento.Mov_Vertical_Arriba ();
										correrAvanzadilla ();
									}
									break;
								}
							}
						}
					}
				}
			}
		}
		if(estado==EstadosRey.HACIA_RETAGUARDIA){
			DirijirseAFilaDestino();
		}else if(estado==EstadosRey.HUYENDO){
			// Beyond x 4300 it is off the field and removed. The Destroy takes effect at the end
			// of the frame, so the check below still runs.
			if(transform.position.x>4300){
				Destroy(gameObject);
			}
			// A positive speed means it is moving toward the rear, so the flee settings are
			// reapplied each frame.
			if(baseCriatura.info.velocidad>0){
				huir_o_morir();
			}
		}
	}

	/**
	 * Hace que el rey corra hacia el frente, hacia las tropas contrarias
	 **/
	public void correrAvanzadilla(){
		// Fleeing or retreating overrides charging, and these flags block it.
		if(estado==EstadosRey.HUYENDO || estado==EstadosRey.HACIA_RETAGUARDIA) return;
		modoInmunidad(false);
		estado=EstadosRey.ESTADO_BASE;
		baseCriatura.estado=Estados.NORMAL;
		filaDestino=-1;
		ataqueRey.animarCorriendo(1,velCorriendo);
	}
	/**
	 * Hace que el rey corra hacia la retaguardia, hacia su base
	 * @param fila: fila a la que se va a mover
	 **/
	public void CorrerARetaguardia(int fila){
		if(estado==EstadosRey.HUYENDO) return;
		ataqueRey.QuitarPosiblesDefensores();
		modoInmunidad(true);
		estado=EstadosRey.HACIA_RETAGUARDIA;
		baseCriatura.estado=Estados.NORMAL;
		filaDestino=fila;
		ataqueRey.animarCorriendo(-1,velCorriendo);
	}
	public void huir_o_morir(){
		if(esUnCobarde){
			modoInmunidad(true);
			estado=EstadosRey.HUYENDO;
			baseCriatura.estado=Estados.NORMAL;
			baseCriatura.info.Vida=baseCriatura.infoInicial.Vida;
			filaDestino=0;
			ataqueRey.animarCorriendo(-1,velCorriendo);
			ataqueRey.QuitarPosiblesDefensores();
		}else{
			// A brave king does not flee. It only hides its shadow.
			for(int i=0; i<transform.childCount; i++){
				Transform t=transform.GetChild(i);
				if(t.name=="Sombra"){
					t.gameObject.active=false;
				}
			}
		}
	}
	private void modoInmunidad(bool activar){
		if(activar){
			// Layer 0 acts as immunity, presumably because attackers only detect the king's own
			// layer, which is saved in layerRey.
			gameObject.layer=0; //Default
		}else{
			gameObject.layer=layerRey;
		}
	}
	/**
	 * Dar la orden de ataque para que los enemigos atraviesen el campo de batalla, para que los orcos se
	 * entretengan con ellos
	 **/
	public void DarOrdenDeAtaque(){
		if(estado==EstadosRey.HUYENDO) return;
		ataqueRey.animarDespliegue();
		baseCriatura.estado=Estados.ATACANDO;
		estado=EstadosRey.ESTADO_BASE;
		Sonidos.ReproducirSonido(sonido);
	}
	/**
	 * Hace que la moral del ejército aumente cuando hay o no enemigo delante
	 **/
	
	public void reirse(){
		if(estado==EstadosRey.HUYENDO || estado==EstadosRey.HACIA_RETAGUARDIA) return;
		// Counts calls to reirse. It laughs only after the threshold, and only if it is idle and
		// NORMAL; otherwise the count stays at the threshold until a later call succeeds.
		if(cuentaMuertes>=cadaCuantosMuertosSeRie){
			if(estado==EstadosRey.ESTADO_BASE && baseCriatura.estado==Estados.NORMAL){
				Sonidos.ReproducirSonido(sonidoRisa);
				baseCriatura.estado=Estados.ATACANDO;
				estado=EstadosRey.RIENDO;
				ataqueRey.animarRisa();
				cuentaMuertes=1;
				modoInmunidad(false);
			}
		}else cuentaMuertes++;
	}
	/**
	 * El rey se pone en modo inmune rápidamente para no ser atacado por una técnica «tocar-parar».
	 **/
	public void cubrirse(){
		if(estado==EstadosRey.HUYENDO || estado==EstadosRey.HACIA_RETAGUARDIA) return;
		ataqueRey.animarCubrirse();
		modoInmunidad(true);
		baseCriatura.estado=Estados.ATACANDO;
		estado=EstadosRey.ESTADO_BASE;
	}
	/**
	 * Vuelve a animarse «normal»
	 **/
	public void andar(){
		if(estado==EstadosRey.HUYENDO || estado==EstadosRey.HACIA_RETAGUARDIA) return;
		estado=EstadosRey.ESTADO_BASE;
		baseCriatura.estado=Estados.NORMAL;
		ataqueRey.animarNormal();
		modoInmunidad(false);
	}
	/** 
	 * Dependiendo si ya ha llegado a la fila correspondiente, irá cambiando de posición y parará de correr
	 * y volverá a su estado de base, con el estandarte guardado y lo que proceda. Hace falta que no
	 * acabe en su fila con el estandarte sacado, al menos hasta que se anime el juego a pintarlo
	 **/
	private void DirijirseAFilaDestino(){
		// Having passed posicionOrdenAtaque while retreating, it gives the attack order. The end
		// of the deployment animation then makes it charge again.
		if(transform.position.x>posicionOrdenAtaque){
			DarOrdenDeAtaque();
		}else{
			// One row step at a time. The next step is only issued after the current lane change
			// has finished.
			if(!movimiento.siCambiandoFila()){
				if(filaDestino<baseCriatura.Fila){
					movimiento.Mov_Vertical_Arriba();
				}else if(filaDestino>baseCriatura.Fila){
					movimiento.Mov_Vertical_Abajo();
				}
			}
			// Re-issues the retreat run while the speed is positive, which keeps the speed and
			// animation set for returning.
			if(baseCriatura.info.velocidad>0)
				CorrerARetaguardia(filaDestino);
		}
	}

	/**
	 * Parte de SpriteAnimationListener (avisos de cuando cambia de estado o de frame
	 * @param animacion que ha hecho el cambio
	 * @param newStatus estado en el que acaba
	 **/
	public override void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus){
		if(newStatus==EstadosAnimacion.STOP){
			if(animacion == animDespliegue){
				correrAvanzadilla();
			}else if(animacion == animRisa || animacion == animCubrirse){
				andar();
				Vector3 tmpPos = transform.position;
				// The position is moved away and restored within the same frame.
				transform.position = new Vector3(10000,0,0);	// Hay que cambiarle la posición a mano o no acaba de actualizar
				transform.position = tmpPos;		// la animación de los sprite y se ve mal.
			}
		}
	}
	
	public override void onFrame(BaseAnimation animacion, int frame){
		// Este no nos hace falta
	}
	
	/**
	 * Si en su fila hay algún enemigo que no esté muerto, delante de él y lo suficientemente cerca,
	 * es el momento de salir a cargar a por ellos.
	 **/
	protected bool hayContrarioEnFilaYAlAlcance(){
		return hayContrarioEnFilaYAlAlcance(baseCriatura.Fila);
	}
	/**
	 * Mira a ver si en esa fila hay algún enemigo vivo delante y al alcance de la carga
	 **/
	protected bool hayContrarioEnFilaYAlAlcance(int numFila){
		GameObject m=Control_Juego.ConjuntoUnidJugador;
		for(int i=0; i<m.transform.GetChildCount(); i++){
			Base_Criaturas b=(Base_Criaturas)m.transform.GetChild(i).GetComponent("Base_Criaturas");
			// Any GetComponent result here is dereferenced without a check, so every child of
			// ConjuntoUnidJugador must carry Base_Criaturas.
			if(b.estado==Estados.MUERTO || b.Fila!=numFila) continue; /* En cualquier caso, si está muerto o no está en la misma fila no es de ayuda */
			else{ /* Si está en la misma fila, siempre que no esté muerto podría estar delante en la misma fila para cargar */
				// Smaller x counts as in front of the king.
				if(b.transform.position.x<baseCriatura.transform.position.x) /* Está en frente */
					if(Mathf.Abs(b.transform.position.x-baseCriatura.transform.position.x)<alcanzeCargaDeAtaque) /* Si está demasiado lejos, no se lanzará */
						return true; /* Si está delante, en la misma fila y no está muerto, el rey saldrá corriendo */
			}
		}
		return false; /* Se ha acabado de recorrer los hijos de ConjuntoUnidJugador y nadie satisfizo los requisitos */
	}
	/**
	 * Mira si tiene a algún proyectil en su misma fila, en este caso se pondrá en modo escudo
	 **/
	protected bool meEstanDisparando(){
		for (int i=0; i<UnidadesProyectiles.transform.GetChildCount(); i++){
			Proyectiles p=(Proyectiles)UnidadesProyectiles.transform.GetChild(i).GetComponent("Proyectiles");
			// Only the orcs' projectiles in its own row count. It reports being shot only while the
			// running animation is active.
			if(p.tipo==TiposUnidades.UNIDAD_JUGADOR && p.Fila == baseCriatura.Fila){
				return animCorriendo.gameObject.active;
			}
		}
		return false;
	}
	/**
	 * Cuando llama a la unidad para un cambio de filas, una vez que llega a la posición adecuada vendrá a retaguardia.
	 **/
	private void IrHaciaFila(int filaD){
		filaDestino=filaD;
	}
}
