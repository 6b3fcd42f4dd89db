/*
 * Sets up a level's board. Start fixes the tile grid geometry in static fields, which
 * Generacion_Soldados reads to place enemies, and resets the per-row orc counters. It also applies
 * the phase's weather prefab and ambient light and scatters random scenery props along each row.
 */
using UnityEngine;

public class Creacion_Mundo : MonoBehaviour {

    public const int NUM_FILAS_BALDOSAS = 6; //NO HABERY NUNCA VARIOS ARCHIVOS .CS CON CLASES PUBLICAS CON UN MISMO NOMBRE!!!

    public const float Limite_Mundo_X = 4500;

    public static float DesplazamientoX;
    public static float DesplazamientoY;
    public static float PosIniX;
    public static float PosIniY;
    public static float PosFinY;
	
	public static int[] numOrcosPorFila ;
	public static int   numTotalOrcos ;
    
	void Start () {

        //Creo los limites estos valores tendran que ser modificados en función de la vida 
        //(dependiendo de los orcos que se hayan creado y dependiendo de las calaveras que haya)
        DesplazamientoX = 870;
        // Row spacing follows the y scale of ConjuntoBaldosas; at scale 1 it is 780, and PosFinY =
        // 1680 - 780 * 5 = -2220.
        DesplazamientoY = 780*GameObject.Find("ConjuntoBaldosas").transform.localScale.y;
        PosIniX = -1650;
        PosIniY = 1680;
        PosFinY = PosIniY - DesplazamientoY * (NUM_FILAS_BALDOSAS - 1);

		// One counter per tile row, indexed by a unit's Fila.
		numOrcosPorFila = new int[NUM_FILAS_BALDOSAS] ;
		numTotalOrcos = 0 ;

        // METEOROLOGIA

        if (Control_Fases.getFaseData().meteorologia != Meteorologias.NADA)
        {
            // The weather prefab path uses the enum value's name; only the three rain and storm
            // values change the ambient light, and any other value keeps the scene's setting.
            Instantiate(AssetControl.LoadFromCache("Entorno/Efectos atmosfericos/prefacs/"+Control_Fases.getFaseData().meteorologia.ToString() ));
            switch (Control_Fases.getFaseData().meteorologia)
            {
                case Meteorologias.Meteorologia_lluvia_suave:
                    RenderSettings.ambientLight = new Color(0.22352941f, 0.34509805f, 0.39607844f, 1); break;
                case Meteorologias.Meteorologia_lluvia:
                    RenderSettings.ambientLight = new Color(0.078431375f, 0.18039216f, 0.29803923f, 1); break;
                case Meteorologias.Meteorologia_tormenta:
                    RenderSettings.ambientLight = new Color(0.02745098f, 0.05490196f, 0.14117648f, 1); break;
            }
        }


        // ATREZZOS

        for (int i = 0; i < NUM_FILAS_BALDOSAS; i++)
        {
            
            // Each row with at least one prop gets the flag prefab for that row, numbered from 1,
            // and its props are parented under the flag's first child.
            if (Control_Fases.getFaseData().atrezo.getNumAtrezoFila(i) > 0)
            {
                GameObject banderaPadre = (GameObject)Instantiate(AssetControl.LoadFromCache("Entorno/atrezo/banderas/bandera_" + (i + 1).ToString()));
                int valor = -1;
                int valor2 = -1;

                for (int j = 0; j < Control_Fases.getFaseData().atrezo.getNumAtrezoFila(i); j++)
                {
                    int k;
                    // Picks a random prop index that differs from the previous one in this row;
                    // valor2 starts at -1 so the first pick always runs, and after 1000 tries a
                    // repeat is kept, as happens with a single-entry list.
                    for(k=0; (valor==valor2) && (k<1000);k++)
                        valor = (int)((Random.value * 1000) % Control_Fases.AtrezoCampaign[Control_Fases.campaign - 1].nomFichAtrezos.Length);


                    GameObject atrezoGO = (GameObject)Instantiate(AssetControl.LoadFromCache("Entorno/atrezo/Campaing_"+Control_Fases.campaign.ToString()+"/"+Control_Fases.AtrezoCampaign[Control_Fases.campaign - 1].nomFichAtrezos[valor]));
                    atrezoGO.transform.parent = banderaPadre.transform.GetChild(0);
                    float ubi = 0;
                    // Local x depends on the row's prop count: one prop goes anywhere from -1000
                    // to -5500, two go in -1000..-2500 and -4000..-5500, and three start 1750
                    // apart with up to 1000 of jitter; other counts leave x at 0.
                    switch(Control_Fases.getFaseData().atrezo.getNumAtrezoFila(i))
                    {
                        case 1: ubi = -1000 - Limite_Mundo_X * Random.value; break;
                        case 2: ubi = -1000 - 3000 * j - 1500 * Random.value; break;
                        case 3: ubi = -1000 - 1750 * j - 1000 * Random.value; break;
                    }
                    atrezoGO.transform.localPosition = new Vector3(ubi, 0, 0);

                    valor2 = valor;
                }
            }
        }

    }
    
    /// <summary>
    /// Funcion que no se usa, en fases futuras se configurara para maximizar el numero de baldosas dependiendo del nuemero de calaveras.
    /// </summary>
    void CrearTodasBaldosas()
    {
        const int numColumnas = 8;
        const int numFilas = 6;

        for (int i = 0; i < numColumnas; i++)
        {
            for (int j = 0; j < numFilas; j++)
            {
                // Tiles run from PosIniX rightward by DesplazamientoX per column and from PosIniY
                // downward by DesplazamientoY per row; each is named Baldosa column,row and stores
                // its row as Carril.
                GameObject baldosaclonado = (GameObject)Instantiate(AssetControl.LoadFromCache("GUI/Baldosa/Baldosa"), new Vector3(PosIniX + i * DesplazamientoX, PosIniY - j * DesplazamientoY, 5), new Quaternion(0, 0, 0, 0));
                baldosaclonado.transform.Rotate(new Vector3(90, -180, 0));

                Vector3 posicionZ = baldosaclonado.transform.position;
                posicionZ.Set(posicionZ.x, baldosaclonado.transform.position.y, baldosaclonado.transform.position.z + 500);
                baldosaclonado.name = "Baldosa" + i.ToString() + "," + j.ToString();

                Control_Baldosa controlBaldosa = (Control_Baldosa)baldosaclonado.GetComponent("Control_Baldosa");
                controlBaldosa.Carril = j;
                
            }
        }
    }

    void Update()
    {

    }
}
