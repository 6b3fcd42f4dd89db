/*
 * Moves the map plane between a near point and a fixed far point, and starts and stops its "fondo
 * mapa" animation around those moves. alejarMapa sets the deceleration phase. Update then slows
 * the animation to a halt, takes the plane's position and the clip time as the near point, opens
 * the scrolls and eases the plane away. acercarMapa closes the scrolls and eases the plane back.
 * On arrival it resumes the clip from the saved time and ramps its speed up to 1. The static
 * pergaminosCerrados flag and Opciones_Menu.continuarPartidaPressed let the menu buttons know
 * which phase the map is in.
 */
using UnityEngine;

public class Colocar_plano : MonoBehaviour
{
	private Vector3 posLejos;
	/// <summary>
	/// Set only when deceleration ends, from wherever the animation has left the plane; until then
	/// it holds the default zero vector.
	/// </summary>
	private Vector3 posCerca;
	
	/// <summary>
	/// Phase flags. Update's else-if chain runs at most one phase per frame, checking them in this
	/// order.
	/// </summary>
	private bool siAlejando, siAcercando, siAcelerando, siDecelerando;
	/// <summary>
	/// Fraction of the remaining gap covered each frame. It is reset to 0 when a move starts and
	/// grows by acelAcercamiento after every step, so the first frame of a move does not move at
	/// all.
	/// </summary>
	private float vel;
	
	private float px, py, pz;
	
	public float acelAcercamiento = 0.001f;
	
	public float acelReproduccion = 0.005f;
	public float acelPararReprod = 0.01f;
	
	/// <summary>
	/// Clip time saved when playback stops, so that playback can later resume from the same frame.
	/// </summary>
	private float animTime;
	
	/// <summary>
	/// True while the scrolls are closing or hidden. Volver_A_Principal reads it to ignore the back
	/// button.
	/// </summary>
	public static bool pergaminosCerrados;
	
	void Start ()
	{
		posLejos = new Vector3(0.01830082f, 0.0046543f, 12.73204f);
		// The scene starts with the map near, whatever a former visit left in the shared flag.
		Opciones_Menu.continuarPartidaPressed = false;
	}
	
	void Update ()
	{
		if(siAlejando)
		{
			px = transform.position.x;
			py = transform.position.y;
			pz = transform.position.z;
			
			// Each axis closes vel times its gap: with a gap of 10 and vel 0.5, it moves 5.
			px += (posLejos.x - px) * vel;
			py += (posLejos.y - py) * vel;
			pz += (posLejos.z - pz) * vel;
			
			transform.position = new Vector3(px, py, pz);
			
			// Stops once the summed per-axis distance drops below 0.005. The plane is left there
			// and is not snapped onto the target.
			if( Mathf.Abs(px-posLejos.x) + Mathf.Abs(py-posLejos.y) + Mathf.Abs(pz-posLejos.z) < 0.005f)
			{
				siAlejando = false;
			}
			vel += acelAcercamiento;
		}
		else if(siAcercando)
		{
			px = transform.position.x;
			py = transform.position.y;
			pz = transform.position.z;
			
			px += (posCerca.x - px) * vel;
			py += (posCerca.y - py) * vel;
			pz += (posCerca.z - pz) * vel;
			
			transform.position = new Vector3(px, py, pz);
			
			if( Mathf.Abs(px-posCerca.x) + Mathf.Abs(py-posCerca.y) + Mathf.Abs(pz-posCerca.z) < 0.005f)
			{
				siAcercando = false;
				
				// The clip restarts at the saved time with speed 0, so the acceleration phase
				// below can ramp it up smoothly.
				GetComponent<Animation>()["fondo mapa"].time = animTime;
				GetComponent<Animation>()["fondo mapa"].speed = 0;
				GetComponent<Animation>().Play();
				activarPergaminos(false);
				
				siAcelerando = true;
			}
			vel += acelAcercamiento;
			
		}
		else if(siAcelerando)
		{
			// With the default 0.005 the speed goes from 0 to 1 in 200 frames and is then clamped.
			GetComponent<Animation>()["fondo mapa"].speed += acelReproduccion;
			if(GetComponent<Animation>()["fondo mapa"].speed >= 1)
			{
				GetComponent<Animation>()["fondo mapa"].speed = 1;
				siAcelerando = false;
			}
		}
		else if(siDecelerando)
		{
			// With the default 0.01 the speed falls from 1 to 0 in 100 frames.
			GetComponent<Animation>()["fondo mapa"].speed -= acelPararReprod;
			
			if(GetComponent<Animation>()["fondo mapa"].speed <= 0)
			{
				GetComponent<Animation>()["fondo mapa"].speed = 0;
				vel = 0;
				posCerca = transform.position;
				// Read before Stop so that the approach can restore the paused frame.
				animTime = GetComponent<Animation>()["fondo mapa"].time;
				GetComponent<Animation>().Stop();
				abrirPergaminos();
				siDecelerando = false;
				siAlejando = true;
			}
		}
		
	}
	
	void alejarMapa()
	{
		Opciones_Menu.continuarPartidaPressed = true;
		siDecelerando = true;
	}
	
	/// <summary>
	/// Does not clear siAlejando, which Update checks first, so a call made mid-retreat lets the
	/// retreat finish before the approach starts.
	/// </summary>
	void acercarMapa()
	{
		Opciones_Menu.continuarPartidaPressed = false;
		vel = 0;
		cerrarPergaminos();
		siAcercando = true;
	}
	
	/// <summary>
	/// Affects every child, including BotonVolver and Creditos.
	/// </summary>
	void activarPergaminos(bool siActivar)
	{
		pergaminosCerrados = !siActivar;
		for(int i = 0; i < transform.GetChildCount(); i++)
		{
			transform.GetChild(i).gameObject.SetActiveRecursively(siActivar);
		}
	}
	
	void abrirPergaminos()
	{
		activarPergaminos(true);
		
		Transform pergamino;
		
		for(int i = 0; i < transform.GetChildCount(); i++)
		{
			transform.GetChild(i).gameObject.SetActiveRecursively(true);
			
			if(transform.GetChild(i).name!="BotonVolver" && transform.GetChild(i).name!="Creditos")
			{
				// A childless child is itself the scroll; otherwise its first child carries the
				// Animation.
				if(transform.GetChild(i).GetChildCount()==0)
					pergamino = transform.GetChild(i);
				else
					pergamino = transform.GetChild(i).GetChild(0);
				
				string nombrePerg = "leyenda mapa";
				
				// The name must hold a number after the first '_'. For example, "Fase_2" parses to
				// 2, and a name without '_' throws. A score of 0 selects the half clip.
				if(pergamino.GetComponent<Animation>()["leyenda mapa mitad"]!= null)
				{
					int numFase = int.Parse(transform.GetChild(i).name.Split(new char[] {'_'})[1].ToString());
					if(Control_Fases.obtenerPuntuacion(numFase, 1)==0)
					{
						nombrePerg = "leyenda mapa mitad";
					}
				}
				
				
				pergamino.GetComponent<Animation>()[nombrePerg].speed = 1;
				pergamino.GetComponent<Animation>()[nombrePerg].time = 0;
				pergamino.GetComponent<Animation>().Play(nombrePerg);
			}
		}
		
		
	}
	
	void cerrarPergaminos()
	{
		pergaminosCerrados = true;
		Transform pergamino;
						
		for(int i = 0; i < transform.GetChildCount(); i++)
		{
			if(transform.GetChild(i).name!="BotonVolver" && transform.GetChild(i).name!="Creditos")
			{
				if(transform.GetChild(i).GetChildCount()==0)
					pergamino = transform.GetChild(i);
				else
					pergamino = transform.GetChild(i).GetChild(0);
				
				string nombrePerg = "leyenda mapa";
				
				if(pergamino.GetComponent<Animation>()["leyenda mapa mitad"]!= null)
				{
					int numFase = int.Parse(transform.GetChild(i).name.Split(new char[] {'_'})[1].ToString());
					
					if(Control_Fases.obtenerPuntuacion(numFase, 1)==0)
					{
						nombrePerg = "leyenda mapa mitad";
					}
				}
				
				// Speed -1 starting from the clip length plays the unroll clip backwards from its
				// last frame.
				pergamino.GetComponent<Animation>()[nombrePerg].speed = -1;
				pergamino.GetComponent<Animation>()[nombrePerg].time = pergamino.GetComponent<Animation>()[nombrePerg].length;
				pergamino.GetComponent<Animation>().Play(nombrePerg);
			}
		}
	}
}
