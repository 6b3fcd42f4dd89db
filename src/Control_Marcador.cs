/*
 * Keeps the player's meat score in static fields and shows it as up to four digit sprites, hiding
 * leading zero digits. sumarACarne and Pagar_Carne change the score, and both redraw through
 * Actualizar_Marcador. That redraw also re-tints the active tile's preview, so its affordable
 * colour follows the score.
 */
using UnityEngine;

public class Control_Marcador : MonoBehaviour {

    public GameObject mostradorTantos;

    public static int numTrampasCarne = 0;

    //Info para mostrar los puntos ganados por eliminar enemigos
    private static GameObject muestraTantos;
    //Info para puntos de carne
    private static int puntuacionCarne;
    
	public static GameObject Marcador_Chuletas;
    private static SpriteAnimation animacionChuletas;
    private static GameObject Contador_Carne_Unidades;
    private static GameObject Contador_Carne_Decenas;
    private static GameObject Contador_Carne_Centenas;
    private static GameObject Contador_Carne_Millares;

    void Start()
    {
        // The starting meat comes from Control_Juego on the object named Controlador.
        puntuacionCarne = GameObject.Find("Controlador").GetComponent<Control_Juego>().CarneInicial;
        muestraTantos = this.mostradorTantos;
        Contador_Carne_Unidades = GameObject.Find("Unidades");
        Contador_Carne_Decenas = GameObject.Find("Decenas");
        Contador_Carne_Centenas = GameObject.Find("Centenas");
        Contador_Carne_Millares = GameObject.Find("Millares");
        Marcador_Chuletas = GameObject.Find("Marcador_Chuletas");

        animacionChuletas = (SpriteAnimation)Marcador_Chuletas.GetComponent("SpriteAnimation");

        Actualizar_Marcador();
        numTrampasCarne = 0;
    }
	
	public static void Actualizar_Marcador()
	{
        // The score is clamped to 0..999 before drawing, so paying more than is held stores 0.
        if (puntuacionCarne > 999)
        {
            puntuacionCarne = 999;  
        }
        if (puntuacionCarne < 0)
        {
            puntuacionCarne = 0;
        }

        int wUnidad;
        int wDecena;
        int wCentenas;
        int wMillar;

        // Digits are read from the decimal string: 507 gives units 7, tens 0 and hundreds 5; after
        // the clamp the score is at most 999, so wMillar is 0.
        string comprobarNumero = "" + puntuacionCarne;
        wUnidad = int.Parse("" + comprobarNumero[comprobarNumero.Length - 1]);
        wDecena = (puntuacionCarne <= 9) ?  0 : int.Parse("" + comprobarNumero[comprobarNumero.Length - 2]);
        wCentenas = (puntuacionCarne <= 99) ?  0 : int.Parse("" + comprobarNumero[comprobarNumero.Length - 3]);
        wMillar = (puntuacionCarne <= 999) ? 0 : int.Parse("" + comprobarNumero[comprobarNumero.Length - 4]);
        
        GUI_Numero.ponerNumero(Contador_Carne_Unidades.GetComponent<Renderer>().material, wUnidad);
        GUI_Numero.ponerNumero(Contador_Carne_Decenas.GetComponent<Renderer>().material, wDecena);
        GUI_Numero.ponerNumero(Contador_Carne_Centenas.GetComponent<Renderer>().material, wCentenas);
        GUI_Numero.ponerNumero(Contador_Carne_Millares.GetComponent<Renderer>().material, wMillar);

        // A digit is shown if it or any higher digit is nonzero: for 507 the tens 0 is shown, for
        // 7 only the units.
        Contador_Carne_Decenas.active = ((wDecena != 0) || (wCentenas != 0) || (wMillar != 0));
        Contador_Carne_Centenas.active = ((wCentenas != 0) || (wMillar != 0));
        Contador_Carne_Millares.active = (wMillar != 0);
        
        
        if (Control_Baldosa.baldosaActiva != null)
        {
            Control_Baldosa.baldosaActiva.ControlarColorUnidad();
        }
	}

    public static void sumarACarne(int cantidad, GameObject enemigo)
    {
        puntuacionCarne += cantidad;
        animacionChuletas.play();

        GameObject tantos = (GameObject)Instantiate(muestraTantos);
        // The floating number spawns 1000 above the given object, with its z reduced by 200.
        tantos.transform.position = new Vector3(enemigo.transform.position.x, enemigo.transform.position.y + 1000, enemigo.transform.position.z - 200);
        tantos.GetComponent<Mostrador_Tantos>().ponerCantidad(cantidad);
      
       Actualizar_Marcador();
    }
	
	public static int getPuntuacionCarne()
	{
		return puntuacionCarne;
	}
	
	public static void Pagar_Carne(int Coste_Unidad)
    {
        puntuacionCarne -= Coste_Unidad;
        Actualizar_Marcador();
    }

}
