/*
 * A menu button whose tipoDeOpcion decides what a click does in CalcularRaton: new game, music or
 * sound toggle, language, quit, continue, switching menu view, or credits. The base handler runs
 * after each case. OnEnable syncs the toggle visuals and subscribes the back button for
 * CAMBIAR_MENU. For CONTINUAR_PARTIDA it checks a saved score, then either finds "Plano mapa" and
 * shows the continue labels or dims them and deactivates itself. The static
 * continuarPartidaPressed flag, set by Colocar_plano while the map is away, makes back-button
 * presses here do nothing.
 */
using UnityEngine;

public class Opciones_Menu : GUI_Menu_Sound
{
	public OpcionesMenu tipoDeOpcion;
	
	public GameObject opTrue;
	public GameObject opFalse;
	
	public string animacionCambio;
	
	public GameObject colliderActivo;
	public GameObject colliderInactivo;
	
	public Idiomas layersSelect;
	
	private GameObject plano_mapa;
	
	public static bool continuarPartidaPressed;
	
	/// <summary>
	/// Unsubscribes only for CAMBIAR_MENU, matching the only subscription made in OnEnable.
	/// </summary>
	void OnDisable() 
	{
		if(tipoDeOpcion == OpcionesMenu.CAMBIAR_MENU)
		{
			BackButton.OnBackButtonPressed -= Listen;
		}
	}
	
	void Listen() 
	{
		// The delayed call runs the action on a later frame, and repeated presses before it fires
		// collapse into one. CancelInvoke clears every pending Invoke on this component.
		CancelInvoke();
		Invoke("ExecuteBackButton", float.Epsilon);
	}
	
	void ExecuteBackButton()
	{
		if(continuarPartidaPressed)
			return;
		
		// The button named "Volver" performs the same view switch as a CAMBIAR_MENU click; every
		// other subscriber quits through BackButton.
		if(gameObject.name!="Volver")
		{
			BackButton.QuitPressed();
		}
		else
		{
			colliderInactivo.SetActiveRecursively(false);
			colliderActivo.SetActiveRecursively(true);
			
			transform.root.eulerAngles = new Vector3(0,0,0);
			
			transform.root.GetComponent<Animation>().Play(animacionCambio);
			transform.root.GetComponent<Animation>().wrapMode = WrapMode.Once;
		}
	}
	
	protected void OnEnable() 
	{
		switch (tipoDeOpcion)
		{
			case OpcionesMenu.MUSICA:
				sincroObjetosOpBooleana(ValoresOpciones.siMusica);
				break;
			case OpcionesMenu.SONIDO:
				sincroObjetosOpBooleana(ValoresOpciones.siSonido);
				break;
			case OpcionesMenu.CAMBIAR_MENU:
				transform.root.GetComponent<Animation>().wrapMode = WrapMode.Once;
				BackButton.OnBackButtonPressed += Listen;
				break;
			case OpcionesMenu.CONTINUAR_PARTIDA:
				// Continue is offered only when obtenerPuntuacion(1, 2) is nonzero.
				if(Control_Fases.obtenerPuntuacion(1, 2)!=0)
				{
					// plano_mapa is assigned only here, so the CONTINUAR_PARTIDA click depends on
					// this branch having run; in the other branch the button is deactivated.
					plano_mapa = GameObject.Find("Plano mapa").gameObject;
					
					// The Castellano child's name "continue " ends in a space, and the lookup must
					// match it exactly.
					transform.parent.parent.FindChild("Castellano").FindChild("continue ").GetComponent<Renderer>().material.color = new Color(0.8627451f, 0.8627451f, 0.8627451f, 1);
					transform.parent.parent.FindChild("Ingles").FindChild("continue").GetComponent<Renderer>().material.color = new Color(0.8627451f, 0.8627451f, 0.8627451f, 1);
				}
				else
				{
					transform.parent.parent.FindChild("Castellano").FindChild("continue ").GetComponent<Renderer>().material.color = new Color(0.8627451f, 0.8627451f, 0.8627451f, 0.5f);
					transform.parent.parent.FindChild("Ingles").FindChild("continue").GetComponent<Renderer>().material.color = new Color(0.8627451f, 0.8627451f, 0.8627451f, 0.6f);
					gameObject.active = false;
				}
				break;
		}
		
		// Start runs again on every enable, after the per-type setup.
		Start();
	}
	
	public override void CalcularRaton()
	{
		switch (tipoDeOpcion)
		{
			case OpcionesMenu.NUEVA_PARTIDA:
				// Preferences are written out before the first level scene is opened.
				PlayerPrefs.Save();
				  Eventos_Fundido.abrirEscena("Fase_1_1");
				  break;
			case OpcionesMenu.MUSICA:
				ValoresOpciones.siMusica=(!ValoresOpciones.siMusica);
				if(ValoresOpciones.siMusica){
					GameObject.Find("Control_Menu").SendMessage("PlayMusica");	
				}else{
					GameObject.Find("Control_Menu").SendMessage("StopMusica");
				}
				sincroObjetosOpBooleana(ValoresOpciones.siMusica);
				break;
			case OpcionesMenu.SONIDO:
				ValoresOpciones.siSonido=(!ValoresOpciones.siSonido);
				sincroObjetosOpBooleana(ValoresOpciones.siSonido);
				break;
			case OpcionesMenu.IDIOMA:
				ValoresOpciones.idioma=layersSelect;
				break;
			case OpcionesMenu.SALIR_JUEGO:
				Application.Quit();
				break;
			
			case OpcionesMenu.CONTINUAR_PARTIDA:
			
				// Plays the root's modo_Anim forward from the start, sends the map away and turns
				// the root 180° about Y. Volver_A_Principal plays the same clip backwards.
				transform.root.GetComponent<Animation>()["modo_Anim"].speed = 1;
				transform.root.GetComponent<Animation>()["modo_Anim"].time = 0;
				transform.root.GetComponent<Animation>().Play("modo_Anim");
				
				plano_mapa.SendMessage("alejarMapa");
				
				transform.root.eulerAngles = new Vector3(0,180,0);
				break;
			case OpcionesMenu.CAMBIAR_MENU:
				colliderInactivo.SetActiveRecursively(false);
				colliderActivo.SetActiveRecursively(true);
				
				transform.root.eulerAngles = new Vector3(0,0,0);
				
				transform.root.GetComponent<Animation>().Play(animacionCambio);
				transform.root.GetComponent<Animation>().wrapMode = WrapMode.Once;
				
				break;
			case OpcionesMenu.CREDITOS:
				Eventos_Fundido.abrirEscena("creditos");
				break;
		}
		// Runs after every case, including quit and scene changes.
		base.CalcularRaton();
	}
	
	/// <summary>
	/// Shows exactly one of the two objects.
	/// </summary>
	private void sincroObjetosOpBooleana (bool valor)
	{
		if(valor == true)
		{
			opTrue.active = true;
			opFalse.active = false;
		}
		else
		{
			opTrue.active = false;
			opFalse.active = true;
		}
	}
}
