/*
 * Spawns enemy waves from a per-phase image: each image column is one wave, its row-0 pixel picks
 * the enemy type for grey pixels, and the next six rows stand for the six lanes. Update steps
 * through the columns on a timer and raises the static siFaseFinalizada once they are used up.
 * Control_Juego reads that flag together with numTotalEnemigos to decide a win. crearEnemigo
 * places each enemy at the right edge of its lane and lets only one king out per phase.
 */
using UnityEngine;

public class Generacion_Soldados : MonoBehaviour {

    public static int numTotalEnemigos;
    public static int[] numEnemigosPorFila;

    public float MaximoIntervaloEnemigos = 5;
    public float Reloj = 3;

    public static bool siFaseFinalizada = false;
    
    [HideInInspector]
    public Texture2D tex2DimagenEscenario;
    [HideInInspector]
    public int numEnemigos;

    private int columnaEscenario = 0;
    private BBDD bbdd;

    private GameObject elRey;
    private bool siSalioElRey = false;
    void Start () {

        numTotalEnemigos = 0;
        numEnemigosPorFila = new int[Creacion_Mundo.NUM_FILAS_BALDOSAS];
        siFaseFinalizada = false;
 
        // The path is built from the campaign and phase, for example Escenarios/Campaign_2/fase_5.
        string origenNuevo = "Escenarios/Campaign_" + Control_Fases.campaign + "/fase_" + Control_Fases.fase; 
        tex2DimagenEscenario = (Texture2D)AssetControl.LoadFromCache(origenNuevo);

        GameObject loader = (GameObject)Instantiate(AssetControl.LoadFromCache("Datos/BBDD"));
        bbdd = loader.GetComponent<BBDD>();
        
        bbdd.cargarPrefabricados(tex2DimagenEscenario);
        
    }
	
	void Update () {

        numEnemigos = numTotalEnemigos;

        // Reloj starts at 3, so the first wave comes after 3 seconds and later ones every
        // MaximoIntervaloEnemigos seconds.
        if (Reloj>0)
        {
            Reloj -= Time.deltaTime;
        }
                    
        if (Reloj <= 0)
        {
            Reloj = MaximoIntervaloEnemigos;

            // Columns 0 to width-1 are read; the tick at column width does nothing and the next
            // one sets siFaseFinalizada, so a 10-pixel-wide image finishes on its twelfth tick.
            if (columnaEscenario<tex2DimagenEscenario.width)
            {
                leerImagenEscenario(columnaEscenario);
            }
            else  if (columnaEscenario > tex2DimagenEscenario.width)
            {
                siFaseFinalizada = true;
            }

            

            columnaEscenario++;
        }
	}

    /// <summary>
    /// Leemos la imagen del escenario y creamos los enemigos
    /// </summary>
    /// <param name="columna"></param>
    private void leerImagenEscenario(int columna)
    {
        // Buscamos el enemigo de la COLUMNA 0.
        GameObject TipoEnemigo = bbdd.enemigoConColor(tex2DimagenEscenario.GetPixel(columna, 0));

        // creamos enemigos carril a carril
        for (int i = 0; i < Creacion_Mundo.NUM_FILAS_BALDOSAS; i++)
        {
            // Lane i reads pixel row 6 - i, so lane 0 is row 6 and lane 5 is row 1, leaving row 0
            // for the type pixel.
            int invertir = 6 - i;
            Color pixelActual = tex2DimagenEscenario.GetPixel(columna, invertir);

            // si no es un pixel vacio "blanco"
            if (!(pixelActual.Equals(new Color(1, 1, 1))))
            {
                // Grey pixels spawn with probability 1 - r: r = 0.25 spawns 75% of the time and
                // black nearly always. Any other non-white colour spawns the enemy mapped to that
                // colour with no chance roll.
                if ((Mathf.Abs(pixelActual.r - pixelActual.g) < 0.008) && (Mathf.Abs(pixelActual.r - pixelActual.b) < 0.008)) //no le veo color porque es una escala de grises.
                {
                    if (Random.value > pixelActual.r)// a mayor color mas oscuro, más peligroso       
                    {
                        if (TipoEnemigo == null)
                        {

                            //si la columna 0 es vacia creamos un random.
                            TipoEnemigo = bbdd.UnidadesEnemigas[Random.Range(0, bbdd.UnidadesEnemigas.Length)].prefrabicado;

                            crearEnemigo(TipoEnemigo, i);

                            // Reset to null so the next grey lane in this column draws its own
                            // random type.
                            TipoEnemigo = null;
                        }
                        else
                        {
                            crearEnemigo(TipoEnemigo, i);
                        }
                    }


                }
                else
                {
                    crearEnemigo(bbdd.enemigoConColor(pixelActual), i);
                }
            } // pixelBlanco ninguna unidad
        }

    }

    /// <summary>
    ///  Crea el enemigo
    /// </summary>
    /// <param name="TipoEnemigo">tipo de Enemigo</param>
    /// <param name="fila">fila en el que se posicionara</param>
    private void crearEnemigo(GameObject TipoEnemigo, int fila)
    {

        if (TipoEnemigo == null)   
        {
            return;
        }

        // Kings are recognised by a name beginning with Rey. If one is alive, a new king pixel
        // only calls CorrerARetaguardia on it with this lane. Once a king has come out and gone,
        // no other king spawns.
        if (TipoEnemigo.name.Substring(0, 3) == "Rey")
        {
            if (elRey != null)
            {
                elRey.GetComponent<Rey_IA>().CorrerARetaguardia(fila);
                return;
            }
           
            if (siSalioElRey)
                return; 

            siSalioElRey = true;
        }
        else
        {
            // Other enemies are skipped while numTotalEnemigos is above 0 and HUDFPS.fpsInInterval
            // is below 11; a skipped enemy is not counted.
            if ((numTotalEnemigos > 0) && (HUDFPS.fpsInInterval < 11))
                return;
        }

        numEnemigosPorFila[fila]++;

        Base_Criaturas infoUnidad;

        float posEnemigoY = Creacion_Mundo.PosIniY - Creacion_Mundo.DesplazamientoY * fila;
        // Enemies appear up to 200 left of Limite_Mundo_X, shifted 5 more per lane, on the lane's
        // y; z is -100 - 20 * lane minus up to 3, so lane 2 spawns between z -143 and -140.
        Vector3 posEnemigo = new Vector3(Creacion_Mundo.Limite_Mundo_X - Random.value*200-fila*5, posEnemigoY, -100-fila*20 - 3 * Random.value);

        GameObject enemigoClonado = (GameObject)Instantiate(TipoEnemigo, posEnemigo, new Quaternion(0, 0, 0, 0));

        enemigoClonado.transform.parent = Control_Juego.ConjuntoEnemigos.transform;
        enemigoClonado.tag = "UnidadesEnemigas";
        enemigoClonado.name ="Enemigo " + TipoEnemigo.name;

        enemigoClonado.transform.Rotate(new Vector3(90, -180, 0));
        infoUnidad = (Base_Criaturas)enemigoClonado.GetComponent("Base_Criaturas");
        infoUnidad.Fila = fila;

        numTotalEnemigos++;

        if (TipoEnemigo.name.Substring(0,3) == "Rey")
        {
            elRey = enemigoClonado;
        }
    }
}
