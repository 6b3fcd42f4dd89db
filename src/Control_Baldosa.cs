/*
 * Drives one placement tile through three states: empty, showing a see-through preview of the unit
 * picked on the unit button, and holding a placed unit. A hover (OnMouseEnter) or a mobile tap
 * (OnMouseDownMobile) works out where the unit will stand. CalcularRaton then either pays meat and
 * spawns the real unit, or, with the delete button, removes the unit for a partial refund.
 * OnMouseExit drops the preview. The static baldosaActiva lets the meat counter re-tint the
 * current preview, and Creacion_Mundo's orc counts follow every placement and removal.
 */
using UnityEngine;

public class Control_Baldosa : MonoBehaviour {

    public EstadoBaldosa estado;
    public int Carril;
    public int Columna;

    /// <summary>
    /// Holds the preview copy while estado is INACTIVA_CON_UNIDAD and the placed unit while it is
    /// ACTIVA_CON_UNIDAD; Unity's null check turns true once that object is destroyed.
    /// </summary>
    private GameObject unidadJugador;
    /// <summary>
    /// Set by OnMouseEnter or OnMouseDownMobile and read by CalcularRaton; until either runs it is
    /// still Vector3.zero.
    /// </summary>
    private Vector3 posColocacionUnidad;
    /// <summary>
    /// Shared by all tiles; Control_Marcador calls ControlarColorUnidad on it whenever the meat
    /// score is redrawn.
    /// </summary>
    public static Control_Baldosa baldosaActiva;

	/// <summary>
	/// Static, so the click sound is loaded once and shared by every tile.
	/// </summary>
	static AudioClip sonido;
	
    void Start() {
        // Every tile's Start clears this shared field, so no tile is active when the level begins.
        baldosaActiva = null;
        estado = EstadoBaldosa.INACTIVA;

        if (sonido == null)
        {
			sonido = (AudioClip) Resources.Load ("audio/sfx/GUI/sfxpulsarboton");
		}			
    }

    public void CalcularRaton()
    {
        // Placing happens in any state but ACTIVA_CON_UNIDAD while the unit button is selected;
        // the cost is the Carne value of the prefab held by that button.
        if ((estado != EstadoBaldosa.ACTIVA_CON_UNIDAD) && (GUI_Boton.tipoBotonClick==TiposGUIBoton.BOTON_UNIDAD))
        {
            int coste = GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.GetComponent<Base_Criaturas>().info.Carne;

            // Without enough meat nothing changes, and a hover preview stays on screen.
            if (Control_Marcador.getPuntuacionCarne() >= coste)
            {
                // Removes the hover preview first so only the real unit remains; OnMouseExit also
                // clears baldosaActiva, which is set again below.
                if (estado == EstadoBaldosa.INACTIVA_CON_UNIDAD)
                {
                    OnMouseExit();
                }

                estado = EstadoBaldosa.ACTIVA_CON_UNIDAD;

                unidadJugador = (GameObject)Instantiate(GUI_Boton_Unidad.botonUnidadCrear.unidadJugador, posColocacionUnidad, new Quaternion(0, 0, 0, 0));
			    unidadJugador.transform.Rotate( new Vector3( 90, -180, 0 ) );
				// Copies the prefab name so the clone does not carry Unity's "(Clone)" suffix.
				unidadJugador.name = GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.name;
                Control_Marcador.Pagar_Carne(coste);

                Base_Criaturas infoUnidad = (Base_Criaturas)unidadJugador.GetComponent("Base_Criaturas");
                infoUnidad.Fila = Carril;
				infoUnidad.Columna = Columna;
				
				// These counts grow here and shrink in the delete branch, both indexed by the lane
				// stored in Fila.
				Creacion_Mundo.numOrcosPorFila[Carril]++;
				Creacion_Mundo.numTotalOrcos++;
				
                if (infoUnidad.tipo == TiposUnidades.UNIDAD_JUGADOR)
                    unidadJugador.transform.parent = GameObject.Find("Unidades Jugador").transform;
                else
                    unidadJugador.transform.parent = GameObject.Find("Unidades Trampas").transform;

                baldosaActiva = this;
				
				Sonidos.ReproducirSonido(sonido);
            }
        }
        else if ((estado == EstadoBaldosa.ACTIVA_CON_UNIDAD) && (GUI_Boton.tipoBotonClick==TiposGUIBoton.BOTON_ELIMINAR) && (unidadJugador != null))
        {
            // The refund is two thirds of the unit's cost scaled by its remaining health, rounded
            // up: Carne 30 at 50 of 100 health gives ceil(0.5 * 20) = 10, and at full health 20.
            Base_Criaturas info = unidadJugador.GetComponent<Base_Criaturas>();

            float vidaFracc = ((float)info.info.Vida) / ((float)info.getVidaInicial());
            float carneRes = info.info.Carne*2f / 3f;

            // The tile's own object is passed so the floating refund number appears over this
            // tile.
            Control_Marcador.sumarACarne(Mathf.CeilToInt(vidaFracc * carneRes), gameObject);

            if (info.tipo == TiposUnidades.TRAMPAS)
            {
                Trampas infoTrampa = unidadJugador.GetComponent<Trampas>();

                if (infoTrampa.Tipo == Tipos_Trampas.CARNE)
                {
                    Control_Marcador.numTrampasCarne--;
                }
            }
			
            // estado stays ACTIVA_CON_UNIDAD here; once the object is gone, a later CalcularRaton
            // call reaches the last branch, and OnMouseEnter also resets it.
            Destroy (unidadJugador);

			Creacion_Mundo.numOrcosPorFila[info.Fila]--;
			Creacion_Mundo.numTotalOrcos--;
			
			Sonidos.ReproducirSonido(sonido);							
        }
        else if (!unidadJugador)
        {
            // Reached when the tile's unit was destroyed elsewhere, which frees the tile for a new
            // placement.
            estado = EstadoBaldosa.INACTIVA;
        }

    }
	
	public void OnMouseEnter()
	{
        if (GUI_Boton.tipoBotonClick == TiposGUIBoton.BOTON_UNIDAD)
        {
            if (estado == EstadoBaldosa.INACTIVA)
            {
                estado = EstadoBaldosa.INACTIVA_CON_UNIDAD;

                // Writes the row and column into the prefab held by the button itself, not into a
                // copy.
                Base_Criaturas infoUnidad = (Base_Criaturas)GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.GetComponent("Base_Criaturas");
                infoUnidad.Fila = Carril;
				infoUnidad.Columna = Columna;

                if (infoUnidad.tipo == TiposUnidades.TRAMPAS)
                {
                    Trampas trampa = GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.GetComponent<Trampas>();

                    // For POSTE traps the preview is taken from the prefab's first child on rows 3
                    // and above, and from its second child on the upper rows.
                    if (trampa.Tipo == Tipos_Trampas.POSTE)
                    {
                        if (infoUnidad.Fila >= 3)
                        {
                            GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente = GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.transform.GetChild(0).gameObject;
                        }
                        else
                        {
                            GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente = GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.transform.GetChild(1).gameObject;
                        }
                    }
                }

                if (GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.GetComponent<Base_Criaturas>().tipo == TiposUnidades.UNIDAD_JUGADOR)
                {
                    // Player units get up to 100 of random x offset and a z 10 lower than traps;
                    // each lane lowers z by 20, so lane 2 gives -145 for units and -135 for traps.
                    posColocacionUnidad 
                        = new Vector3 (transform.position.x + Random.value*100, 
                                       transform.position.y + GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.position.y,
                                       -105 - 20*Carril);
                }
                else
                {
                    posColocacionUnidad = new Vector3(transform.position.x,
                                                      transform.position.y + GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.position.y,
                                                      -95 - 20 * Carril);
                }
                unidadJugador = (GameObject)Instantiate(GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente, posColocacionUnidad, new Quaternion(0, 0, 0, 0));
                unidadJugador.transform.Rotate(new Vector3(90, -180, 0));

                // The preview's scale is the product of both prefabs' scales, component by
                // component.
                unidadJugador.transform.localScale 
					= new Vector3 (GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.transform.localScale.x*GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.localScale.x,
									GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.transform.localScale.y*GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.localScale.y,
									GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.transform.localScale.z*GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.localScale.z);

                // The preview keeps the uncorrected spot, while the real unit spawned later by
                // CalcularRaton uses this spot minus the preview prefab's own x and y.
                posColocacionUnidad -= new Vector3(GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.position.x,
                                                   GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.position.y,
                                                   0);

                // Tints the preview at once according to whether the unit is affordable.
                ControlarColorUnidad();

                baldosaActiva = this;
            }
            else if (estado == EstadoBaldosa.ACTIVA_CON_UNIDAD)
            {
                // A destroyed or dead unit frees the tile: estado is reset to INACTIVA and the
                // method runs again to show a new preview.
                if (unidadJugador == null)
                {
                    estado = EstadoBaldosa.INACTIVA;
                    OnMouseEnter();
                }
                else
                {
                    if (unidadJugador.GetComponent<Base_Criaturas>().estado == Estados.MUERTO)
                    {
                        estado = EstadoBaldosa.INACTIVA;
                        OnMouseEnter();
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Mobile counterpart of the hover: it only computes posColocacionUnidad and marks this tile
	/// active, leaving estado INACTIVA and creating no preview, so a CalcularRaton call afterwards
	/// places the unit without calling OnMouseExit.
	/// </summary>
	public void OnMouseDownMobile()
	{
		if (GUI_Boton.tipoBotonClick==TiposGUIBoton.BOTON_UNIDAD)
		{
	        if (estado == EstadoBaldosa.INACTIVA)
	        {
	
	            if (GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.GetComponent<Base_Criaturas>().tipo == TiposUnidades.UNIDAD_JUGADOR)
	            {
	                posColocacionUnidad 
	                    = new Vector3 (transform.position.x + Random.value*100, 
	                                   transform.position.y + GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.position.y,
	                                   -105 - 20*Carril);
	            }
	            else
	            {
	                posColocacionUnidad = new Vector3(transform.position.x,
	                                                  transform.position.y + GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.position.y,
	                                                  -95 - 20 * Carril);
	            }
	
	            posColocacionUnidad -= new Vector3(GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.position.x,
	                                               GUI_Boton_Unidad.botonUnidadCrear.unidadTransparente.transform.position.y,
	                                               0);
	
	            baldosaActiva = this;			
	        }
	        else if (estado == EstadoBaldosa.ACTIVA_CON_UNIDAD)
	        {
	            // Same recovery as in OnMouseEnter: a missing or dead unit resets the tile and the
	            // tap is handled again.
	            if (unidadJugador == null)
	            {
	                estado = EstadoBaldosa.INACTIVA;
	                OnMouseDownMobile();
	            }
	            else
	            {
	                if (unidadJugador.GetComponent<Base_Criaturas>().estado == Estados.MUERTO)
	                {
	                    estado = EstadoBaldosa.INACTIVA;
	                    OnMouseDownMobile();
	                }
	            }
	        }
		}
	}

    /// <summary>
    /// Sets a blue tint when the current meat covers the selected unit's cost and an orange-red
    /// tint otherwise; objects without a Renderer are left as they are.
    /// </summary>
    public void ControlarColorUnidad()
    {
        if ((unidadJugador != null) && (unidadJugador.GetComponent<Renderer>() != null))
        {
            int coste = GUI_Boton_Unidad.botonUnidadCrear.unidadJugador.GetComponent<Base_Criaturas>().info.Carne;

            if (Control_Marcador.getPuntuacionCarne() >= coste)
            {
                unidadJugador.GetComponent<Renderer>().material.color = new Color(0.2f, 0.5f, 1, 0.55f);
            }
            else
            {
                unidadJugador.GetComponent<Renderer>().material.color = new Color(1, 0.4f, 0.2f, 0.4f);
            }
        }
    }
	
	void OnMouseExit()
	{
        // Only a preview is removed; a placed unit in ACTIVA_CON_UNIDAD is left alone.
        if ((GUI_Boton.tipoBotonClick == TiposGUIBoton.BOTON_UNIDAD)&& 
            (estado == EstadoBaldosa.INACTIVA_CON_UNIDAD))
        {
            DestroyObject(unidadJugador.gameObject);
            estado = EstadoBaldosa.INACTIVA;
            baldosaActiva = null;
        }
	}
}
