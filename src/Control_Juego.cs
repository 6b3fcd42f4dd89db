/*
 * Runs the level's game state. Awake reads the campaign and phase from the scene name, and Update
 * moves from playing to losing or winning. sacarMenu shows the result frame and turns the state
 * into its final value, so the frame appears once. The static Vidas holds the lives and pushes
 * each change to the skull counter, and estadoJuegoST keeps a static copy of the state.
 */
using UnityEngine;

public class Control_Juego : MonoBehaviour {

    public int VidaInicial = 5;
    public EstadoJuego estadoJuego; // sacar referencia de otros scripts

    public int CarneInicial;

    private static int vida;
    public static int Vidas
    {
        get { return vida; }
        // Negative values are stored as 0, and every set, even to the same value, is sent to the
        // skull counter, so marcadorVida has to be found first, as Start does.
        set 
        { 
            vida=value;
            
            if (vida<0)
                vida=0;

            marcadorVida.SendMessage("ponerCalaveras", vida, SendMessageOptions.DontRequireReceiver);
        }
    }

    

    public GameObject Resultado;
    private EstadoJuego estadoAnterior;

    public static GameObject ConjuntoEnemigos;
    public static GameObject ConjuntoUnidJugador;
	public static GameObject marcadorVida;

	public static EstadoJuego estadoJuegoST; //variable que detecta estado de juego en static. 
	
    void Awake()
    {
        Instantiate(AssetControl.LoadFromCache("GUI/Cargando/Cargando")); //Pantalla Carga que cubre la pantalla.

        //Leo que capitulo(campaign) y fase esta jugando el usuario
        Control_Fases.campaign = int.Parse(Application.loadedLevelName.Split('_')[1]);
        // Scene names are split on '_': a scene named X_2_5 gives campaign 2 and phase 5; fewer
        // than three parts, or non-numeric ones, make int.Parse or the index throw.
        Control_Fases.fase = int.Parse(Application.loadedLevelName.Split('_')[2]);
		
        Instantiate(AssetControl.LoadFromCache("Datos/Valores_Iniciales"));

    }

    void Start()
    {
        estadoJuego = EstadoJuego.JUGANDO;
        ConjuntoEnemigos = GameObject.Find("Unidades Enemigas");
        ConjuntoUnidJugador = GameObject.Find("Unidades Jugador");
        marcadorVida = GameObject.Find("GUI").transform.FindChild("Marcador calaveras").GetChild(0).gameObject;
        
        Vidas = VidaInicial;
    }

    void retardoJuego()
    {
        // Busy loop of about 202,000 iterations whose results are discarded; it only spends CPU
        // time.
        for (float i=0;i<200000;i+=0.99f)
        {
            float x = Mathf.Log(Mathf.Sin(Mathf.Sqrt(353536350.0f)));//calculos innecesarios 
            x /= 2;
        }
    }

    void Update () {

        // Only pauses: while paused, Escape reaches the pause menu, which resumes when it leaves.
        if (Input.GetKeyDown(KeyCode.Escape) && estadoJuego != EstadoJuego.PAUSADO)//Control de Pausas con ESC
        {
            pausarReanudarJuego();
        }

        // While playing, running out of lives comes first; a win needs the spawner finished, its
        // count at zero and no objects left under Unidades Enemigas.
        if (estadoJuego == EstadoJuego.JUGANDO)
        {
            if (Control_Juego.Vidas <= 0)
            {
                estadoJuego = EstadoJuego.PERDIENDO;
            }
        
            else 
            {
                if (Generacion_Soldados.siFaseFinalizada == true)
                {
                    if (Generacion_Soldados.numTotalEnemigos <= 0)
                    {
                        if (ConjuntoEnemigos.transform.GetChildCount() == 0)
                        {
                            estadoJuego = EstadoJuego.GANANDO;
                        }
                    } 
                } 
            }

        }
        else if ((estadoJuego == EstadoJuego.PERDIENDO)|(estadoJuego == EstadoJuego.GANANDO))
        {
            // sacarMenu turns PERDIENDO into PERDIDO and GANANDO into GANADO, so this branch runs
            // for one frame only.
            sacarMenu();
        }

	}

    public void pausarReanudarJuego()
    {
        if (estadoJuego != EstadoJuego.PAUSADO)
        {
            // The state before pausing is saved so that resuming returns to it, whether that is
            // play or an end state.
            estadoAnterior = estadoJuego;
            estadoJuego = EstadoJuego.PAUSADO;
            sacarMenu();
        }
        else
        {
            estadoJuego = estadoAnterior;
            estadoJuegoST = estadoJuego;
        }
    }
	
    private void sacarMenu()
    {
		// The static copy gets the state before the changes below, so after a loss or win it keeps
		// PERDIENDO or GANANDO rather than PERDIDO or GANADO.
		estadoJuegoST = estadoJuego; //sacar estado de juego.

        // Tutorial and talking-orc objects are removed only for an end result, not for a pause.
        if (estadoJuego != EstadoJuego.PAUSADO )
        {
			if (GameObject.Find ("Tutorial") != null )
			{
				Destroy ( GameObject.Find ("Tutorial") );
			}
			
			if (GameObject.Find("99_OrcoParlanchin") != null )
			{
				Destroy ( GameObject.Find("99_OrcoParlanchin")  );
			}
        }

        // The same Resultado prefab serves all three cases; the children switched on choose
        // between the loss, win and pause views.
        GameObject MarcoResultado = (GameObject) Instantiate(Resultado);

        if (estadoJuego == EstadoJuego.PERDIENDO)
        {
            MarcoResultado.transform.FindChild("Orcs_Die").gameObject.SetActiveRecursively(true);
            MarcoResultado.transform.FindChild("Fundido").gameObject.SetActiveRecursively(true);
            MarcoResultado.transform.FindChild("Orcs_Win").gameObject.SetActiveRecursively(false);

            estadoJuego = EstadoJuego.PERDIDO;

            marcadorVida.SetActiveRecursively(false);
        }
        else if (estadoJuego == EstadoJuego.GANANDO)
        {
            // The lives left are passed to Control_Fases when a phase is won.
            Control_Fases.fasePasada(Vidas);

            MarcoResultado.transform.FindChild("Orcs_Win").gameObject.SetActiveRecursively(true);
            MarcoResultado.transform.FindChild("Fundido").gameObject.SetActiveRecursively(true);
            MarcoResultado.transform.FindChild("Orcs_Die").gameObject.SetActiveRecursively(false);
            marcadorVida.GetComponent<MarcadorCalaveras>().animarCalaverasGanadas();

            estadoJuego = EstadoJuego.GANADO;
        }
        else if (estadoJuego == EstadoJuego.PAUSADO)
        {
            MarcoResultado.transform.FindChild("Fundido").gameObject.SetActiveRecursively(true);
            MarcoResultado.transform.FindChild("Orcs_Win").gameObject.SetActiveRecursively(false);
            MarcoResultado.transform.FindChild("Orcs_Die").gameObject.SetActiveRecursively(false);
        }
    }

}
