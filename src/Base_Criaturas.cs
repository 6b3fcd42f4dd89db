/*
 * Holds each creature's side, stats and state, plus serializable stat records used to configure
 * prefabs. On start the creature shows its normal animation, snapshots its stats into infoInicial
 * and slightly randomizes its collider width. Every frame it watches its life, and the first time
 * life reaches zero it switches to dead, plays the death animation, awards meat or updates row
 * counters, and notifies the king's AI if present. Attack components read and write info.Vida and
 * estado on these objects.
 */
using UnityEngine;

[System.Serializable]
public class InfoCriatura
{
    public int Vida;
    public int Carne;
    public int puntosDeAtaque;
    public float velocidad;

    [HideInInspector]
    public bool vidaAlterada;
    [HideInInspector]
    public bool ataqueAlterado;
    [HideInInspector]
    public bool velocidadAlterada;

    /// <summary>
    /// Copies field by field, so infoInicial keeps the starting values while info changes during
    /// play.
    /// </summary>
    public InfoCriatura(InfoCriatura copia)
    {
        this.Vida = copia.Vida;
        this.Carne = copia.Carne;
        this.puntosDeAtaque = copia.puntosDeAtaque;
        this.velocidad = copia.velocidad;

        this.vidaAlterada = copia.vidaAlterada;
        this.ataqueAlterado = copia.ataqueAlterado;
        this.velocidadAlterada = copia.velocidadAlterada;
    }
}

[System.Serializable]
public class DatosUnidad
{
    public string nombre;
    public InfoCriatura info;
    [HideInInspector]
    public GameObject prefrabicado;

    public DatosUnidad()
    {
    }

    public void cargarPrefab()
    {
        // Loads only once; a null result leaves the field null, so later calls retry.
        if (prefrabicado == null)
        {
            prefrabicado = (GameObject)AssetControl.LoadFromCache(
                "Unidades/Enemigos/" + nombre);
            if (prefrabicado != null)
            {
                // Assigns this record's InfoCriatura instance itself, so the prefab and this
                // record share one stats object.
                prefrabicado.GetComponent<Base_Criaturas>().info = this.info;
            }
        }
    }

}

[System.Serializable]
public class DatosUnidadEnemiga : DatosUnidad
{
    public Color colorImagenFase;
    public DatosUnidadEnemiga()
    {
    }
}



[AddComponentMenu("Unidades/Base_Criaturas")]
public class Base_Criaturas : MonoBehaviour
{
    public TiposUnidades tipo;
    public InfoCriatura info;

    public Estados estado;

    [HideInInspector]
    public int Fila;
    [HideInInspector]
    public int Columna;

    [HideInInspector]
    public InfoCriatura infoInicial;

    public const int PORCENTAJE_CARNE = 10;

    // Use this for initialization
    void Start()
    {
        if (transform.Find("UnidadDespliegue") != null)
        {
            transform.Find("UnidadDespliegue").gameObject.active = false;
        }

        if (transform.Find("UnidadRepliegue") != null)
        {
            transform.Find("UnidadRepliegue").gameObject.active = false;
        }


        if (tipo != TiposUnidades.TRAMPAS)
        {
            transform.Find("UnidadMuerte").gameObject.active = false;
            transform.Find("UnidadNormal").gameObject.active = true;
            transform.Find("UnidadAtaque").gameObject.active = false;
        }

        // Snapshot of the starting stats; getVidaInicial and the king's speed reset read it.
        infoInicial = new InfoCriatura(info);

        Vector3 size = GetComponent<BoxCollider>().size;
        Vector3 center = GetComponent<BoxCollider>().center;
        // Width and center x are each scaled by an independent factor between 0.9 and 1.1, so a
        // width of 100 becomes 90 to 110.
        size.x *= 0.9f + 0.2f * Random.value;
        center.x *= 0.9f + 0.2f * Random.value;
        GetComponent<BoxCollider>().size = size;
        GetComponent<BoxCollider>().center = center;
    }// START

    void Update()
    {
        // The state check makes the death handling run only once, even though life stays at or
        // below zero.
        if (this.info.Vida <= 0 && this.estado != Estados.MUERTO)
        {
            this.estado = Estados.MUERTO;
            if (this.tipo != TiposUnidades.TRAMPAS)
            {
                Transform Anima;
                for (int i = 0; i < transform.childCount; i++)
                {
                    Anima = transform.GetChild(i);// indice
                    if (Anima.name == "UnidadMuerte")
                    {
                        Anima.gameObject.active = true;
                        Anima.GetComponent<SpriteAnimation>().play();
                    }
                    else if (Anima.name == "haz padre")
                    {
                        // Plays the "haz padre" animation backwards from its end at 1.8 speed.
                        Anima.GetComponent<Animation>()["anim_agrandar"].speed = -1.8f;
                        Anima.GetComponent<Animation>()["anim_agrandar"].time = 
                            Anima.GetComponent<Animation>()["anim_agrandar"].length;
                        Anima.GetComponent<Animation>().Play("anim_agrandar");
                    }
                    else if (Anima.name == "Alcance" || Anima.name == "Sombra")
                    {
                        //NOTA: la sombra que no la desactive
                    }
                    else
                    {
                        Anima.gameObject.active = false;
                    }
                }// for
            }// si no es trampa

            if (tipo == TiposUnidades.ENEMIGO)
            {
                // Meat grows by PORCENTAJE_CARNE percent per meat trap, using integer division:
                // Carne 25 and 2 traps give 25 + 500/100 = 30.
                Control_Marcador.sumarACarne(this.info.Carne 
                    + (this.info.Carne * (Control_Marcador.numTrampasCarne * PORCENTAJE_CARNE)) / 100, this.gameObject);
                Generacion_Soldados.numEnemigosPorFila[Fila]--;
                Generacion_Soldados.numTotalEnemigos--;
                Rey_IA script_Rey_IA;
                script_Rey_IA = GetComponent<Rey_IA>();
                if (script_Rey_IA != null)
                {
                    script_Rey_IA.huir_o_morir();
                }
            }
            else
            {
                // Any non-enemy death, traps included, lowers the player's count for this row.
                Creacion_Mundo.numOrcosPorFila[Fila]--;
            }

            this.GetComponent<Muerte>().reproducirSonido();

        }// !=MUERTO

    }// Update

    public int getVidaInicial()
    {
        return this.infoInicial.Vida;
    }

}
