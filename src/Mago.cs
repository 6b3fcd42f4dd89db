using UnityEngine;

/// <summary>
/// Changes one stat of units of type unidadesQueAfecta while they touch it, and undoes it when
/// contact ends. Each stat is altered at most once per unit thanks to the info flags, so two mages
/// touching one unit do not stack.
/// </summary>
public class Mago : MonoBehaviour {

	public TiposUnidades unidadesQueAfecta;			/* Tipo de unidades a las que afecta */
	public ValorQueAfecta valorQueAfecta;			/* Vida, velocidad o ataque */
	public float cantidad;							/* Cantidad en tanto por ciento que varía el cambio de valor */
	
	/* El valor se modifica cuando se entra en contacto con la unidad */
	private Base_Criaturas baseCriatura;			/* Para no afectarse a sí mismo y poder eliminarse */
	private const int MAX_MAGOS = 2;				/* Número máximo de magos en pantalla */
	/// <summary>
	/// Static, so it counts mages across every instance in the scene. Start increments it and
	/// OnDestroy decrements it, which keeps it balanced even for mages removed for exceeding
	/// MAX_MAGOS.
	/// </summary>
	private static int numMagosEnJuego = 0;			/* Número de magos en pantalla */
	// Use this for initialization
	void Start () {
		baseCriatura = (Base_Criaturas)transform.parent.GetComponent("Base_Criaturas");
		numMagosEnJuego++;
		Debug.Log("Creando el mago numero "+numMagosEnJuego);

		// A third mage kills its own parent creature and drops its "haz padre" child, so at most
		// MAX_MAGOS stay in play.
		if(numMagosEnJuego > MAX_MAGOS){
			baseCriatura.info.Vida=-1;
			Destroy(transform.parent.FindChild("haz padre").gameObject);
		}
	}

	void OnDestroy(){
		Debug.Log("Destruyendo el mago numero "+numMagosEnJuego);
		numMagosEnJuego--;
	}

	void OnCollisionEnter (Collision Choque){
		// The length check must come first, because Substring(0,9) throws on names shorter than
		// nine characters.
		if(Choque.gameObject.name.Length<9 || Choque.gameObject.name.Substring(0,9) != "Proyectil"){ //Una unidad no puede colisionar con un proyectil, pero por si acaso...
			Base_Criaturas baseUnidadChoque = (Base_Criaturas)Choque.gameObject.GetComponent("Base_Criaturas");
			// Skips non-units and the mage's own parent, so the mage never alters itself.
			if(baseUnidadChoque==null || baseUnidadChoque==baseCriatura) return;
			
			comprobarSiAlterar(baseUnidadChoque);
		} 
	}

	void OnCollisionExit (Collision Choque){
		if(Choque.gameObject.name.Length < 9 || Choque.gameObject.name.Substring(0,9) != "Proyectil"){
			Base_Criaturas baseUnidadChoque = (Base_Criaturas)Choque.gameObject.GetComponent("Base_Criaturas");
			if(baseUnidadChoque==null || baseUnidadChoque==baseCriatura) return;
			
			comprobarSiRestablecer(baseUnidadChoque);
		}
	}

	bool comprobarSiAlterar(Base_Criaturas baseUnidadChoque){
		if(baseUnidadChoque.tipo==unidadesQueAfecta && baseUnidadChoque.estado!=Estados.MUERTO){
			switch(valorQueAfecta){
				case ValorQueAfecta.VIDA:
					if(!baseUnidadChoque.info.vidaAlterada){
						// Truncating percentage. For example, with cantidad 50, Vida 100 becomes
						// 150; with cantidad -30, Vida 7 becomes 4.
						baseUnidadChoque.info.Vida = (int)(baseUnidadChoque.info.Vida*(100+cantidad)/100);
						baseUnidadChoque.info.vidaAlterada=true;
					}
					break;
				case ValorQueAfecta.ATAQUE:
					if(!baseUnidadChoque.info.ataqueAlterado){
						baseUnidadChoque.info.puntosDeAtaque = (int)(baseUnidadChoque.info.puntosDeAtaque*(100+cantidad)/100);
						baseUnidadChoque.info.ataqueAlterado=true;
					}
					break;
				case ValorQueAfecta.VELOCIDAD:
					if(!baseUnidadChoque.info.velocidadAlterada){
						baseUnidadChoque.GetComponent<Movimiento>().setVelocidad((int)(baseUnidadChoque.info.velocidad*(100+cantidad)/100));
						baseUnidadChoque.info.velocidadAlterada=true;
					}
					break;
			}
			return true;
		}
		return false;
	}

	bool comprobarSiRestablecer(Base_Criaturas baseUnidadChoque){
		if(baseUnidadChoque.tipo==unidadesQueAfecta && baseUnidadChoque.estado!=Estados.MUERTO){
			switch(valorQueAfecta){
				case ValorQueAfecta.VIDA:
					if(baseUnidadChoque.info.vidaAlterada){
						// This reverses by division, so truncation can drift. With cantidad 50,
						// Vida 151 becomes 100, but damage taken while boosted is scaled too.
						baseUnidadChoque.info.Vida = (int)(baseUnidadChoque.info.Vida*100/(100+cantidad));
						baseUnidadChoque.info.vidaAlterada=false;
					}
					break;
				case ValorQueAfecta.ATAQUE:
					if(baseUnidadChoque.info.ataqueAlterado){
						// Unlike life and speed, attack is reset to the initial value rather than
						// divided back, so any other change to attack is lost here.
						baseUnidadChoque.info.puntosDeAtaque = baseUnidadChoque.infoInicial.puntosDeAtaque;
						baseUnidadChoque.info.ataqueAlterado=false;
					}
					break;
				case ValorQueAfecta.VELOCIDAD:
					if(baseUnidadChoque.info.velocidadAlterada){
						// This divides the current speed, so any speed change made by other code
						// while in contact is scaled as well.
						baseUnidadChoque.GetComponent<Movimiento>().setVelocidad((int)(baseUnidadChoque.info.velocidad*100/(100+cantidad)));
						baseUnidadChoque.info.velocidadAlterada=false;
					}
					break;
			}
			return true;
		}
		return false;
	}

}
