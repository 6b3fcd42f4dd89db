/*
 * Drives ranged units: on every third Update, once a randomly jittered cooldown has passed, it
 * looks for the nearest living opponent in the same row on the side the projectile travels toward.
 * When it finds one, it enters the attacking state. Projectiles are spawned on animation frame
 * events, or when the attack animation stops if it has none, and they are aimed at the position
 * found during the search. The creature returns to normal when the animation stops.
 * setUnidadProyectil makes the projectile prefab the source of the creature's attack points.
 */
using UnityEngine;

/*
 * Esta unidad se encarga de atacar a las criaturas que se ponga por delante o por 
 * detras (Va ser las unidades que ataquen a distancia), segun la direccion
 * del proyectil
 */
public class Ataque_Distancia : Ataque_Base
{
    public GameObject Proyectil;
    /********* LA CADENCIA ESTA EN SEGUNDOS ************/
    public float Cadencia;
    /// <summary>
    /// Time of the last successful detection; the cooldown runs from this moment, not from the
    /// shot.
    /// </summary>
    protected float ultTimeDeteccion;
    protected bool  dispDetectado;
    /// <summary>
    /// Random offset added to Cadencia, between -Cadencia/20 and +Cadencia/20, redrawn at each
    /// attack start.
    /// </summary>
    protected float CadenciaSigDisparo;
    /// <summary>
    /// Filled by the target search and handed to each projectile spawned afterwards.
    /// </summary>
    protected Vector3 posicionContrarioCercano;
    private int pasadas = 0;

    public override void Start()
    {
        base.Start();
        // For example, Cadencia 2 gives an offset between -0.1 and 0.1 seconds.
        this.CadenciaSigDisparo = -this.Cadencia / 20 + this.Cadencia / 10 * Random.value;
        this.setUnidadProyectil(Proyectil);

        // Backdates the last detection by 70% of the cooldown, so the first search can succeed
        // after 30% of it: 0.6 seconds with Cadencia 2 and no offset.
        this.ultTimeDeteccion = Time.time - (Cadencia + this.CadenciaSigDisparo) * 0.7f;
    }


    protected virtual void Update()
    {
        if (!dispDetectado)
        {
            // The search runs on one Update in three.
            if (++pasadas >= 3)
            {
                pasadas = 0;
                if (baseCriatura.estado == Estados.NORMAL && Time.time > ultTimeDeteccion + Cadencia + this.CadenciaSigDisparo)
                {
                    if (this.hayContrarioEnFilaYAlAlcance())
                    {
                        ComenzarAtacar(true);
                        ultTimeDeteccion = Time.time;
                    }
                    this.dispDetectado = false;

                }// si ha terminado de enfriar
            }// comprobar 1 de cada 3
        } // si no lo ha detectado
    }// UPDATE


    protected virtual void ComenzarAtacar(bool siAnimarAtaque)
    {
        if (siAnimarAtaque)
        {
            animarAtaque();
        }
        baseCriatura.estado = Estados.ATACANDO;
        // Draws a fresh offset, so the next cooldown length differs from the last.
        this.CadenciaSigDisparo = -this.Cadencia / 20 + this.Cadencia / 10 * Random.value;
    }
    
    protected virtual GameObject Disparar()
    {
        // Spawns at the child named "xyzProyectil"; the "Proyectil" name prefix is what the melee
        // collision handlers use to ignore projectiles.
        Vector3 posUnidad = transform.FindChild("xyzProyectil").position;
        GameObject Proy = Object.Instantiate(this.Proyectil, posUnidad, new Quaternion(0, 0, 0, 0)) as GameObject;
        Proy.name = "Proyectil" + gameObject.name;
        Proy.transform.Rotate(new Vector3(90f, -180, 0));

        Proyectiles script = (Proyectiles)Proy.GetComponent("Proyectiles");
        script.puntosDeAtaque = baseCriatura.info.puntosDeAtaque;
        script.tipo = baseCriatura.tipo;
        script.setPosContrario(this.posicionContrarioCercano);
        script.Fila = baseCriatura.Fila;
        this.reproducirSonido();

        return Proy;
    }
    
    protected bool hayContrarioEnFilaYAlAlcance()
    {
        bool existeContrario = false;

        GameObject Cont;
        Vector3 posicionSoldadoActual = baseCriatura.transform.position;

        // A shooter beyond 3900 on either side of x = 0 never fires; the same bound excludes
        // targets further out.
        if (Mathf.Abs(posicionSoldadoActual.x) > 3900)
        {
            return false;
        }// ya existe y esta al fondo

        // The other side's units are the targets.
        if (this.baseCriatura.tipo == TiposUnidades.ENEMIGO)
        {
            Cont = Control_Juego.ConjuntoUnidJugador;
        }
        else
        {
            Cont = Control_Juego.ConjuntoEnemigos;
        }
        // Targets come from the opposing side's container object; an empty container means there
        // is no target.
        if (Cont.transform.GetChildCount() <= 0)
        {
            return false;
        }

        Base_Criaturas script;
        float dist,distAux;
        // Squared distances are compared, so this start value only accepts targets within
        // 1,000,000 units.
        distAux = 1.0E+12f;
        for (int i = 0; i < Cont.transform.GetChildCount(); i++)
        {
            script = Cont.transform.GetChild(i).GetComponent<Base_Criaturas>();
            if (script.estado != Estados.MUERTO && this.baseCriatura.Fila == script.Fila)
            {
                Vector3 posCont = script.transform.position;
                if (Mathf.Abs(posCont.x) < 3900)
                {
                    bool esMejorContrario;
                    if (this.Proyectil != null)
                    {
                        // The sign of the projectile velocity sets the firing direction: negative
                        // looks for targets at larger x, positive at smaller x, and with no
                        // projectile larger x is used.
                        if (Mathf.Sign(this.Proyectil.GetComponent<Proyectiles>().Velocidad) < 0
                            )
                        {
                            esMejorContrario = posCont.x > baseCriatura.transform.position.x;
                        }
                        else 
                        {
                            esMejorContrario = script.transform.position.x < baseCriatura.transform.position.x;
                        }
                    }
                    else
                    {
                        esMejorContrario = script.transform.position.x > baseCriatura.transform.position.x;
                    }

                    if (esMejorContrario)
                    {
                        dist = (script.transform.position - baseCriatura.transform.position).sqrMagnitude;

                        // Keeps the nearest candidate: opponents at squared distances 400 and then
                        // 100 leave the second one's position stored.
                        if (dist < distAux)
                        {
                            existeContrario = true;
                            this.posicionContrarioCercano = script.transform.position;
                            distAux = (this.posicionContrarioCercano - baseCriatura.transform.position).sqrMagnitude;
                        }
                    }
                }
            }
        }
        return existeContrario;
    }

    public override void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus)
    {
        // Covers attack animations without frame events, where the single shot is fired when the
        // animation stops. In every case the creature returns to normal here, which lets Update
        // search again.
        if (newStatus == EstadosAnimacion.STOP && this.baseCriatura.estado == Estados.ATACANDO)
        {
            // si no tiene eventos o no ocurren en algun momento, lo hacemos aqui
            if (framesWithEvent.Length == 0)
            {
                Disparar();
            }
            animarNormal();
            this.baseCriatura.estado = Estados.NORMAL;
        }
    }


    public override void onFrame(BaseAnimation animacion, int frame)
    {
        if (baseCriatura.estado == Estados.ATACANDO)
        {
            Disparar();
        }// si esta atacando
    }


    /// <summary>
    /// Null keeps the current projectile; otherwise the creature's attack points are overwritten by
    /// the projectile's, so damage follows the ammunition.
    /// </summary>
    public void setUnidadProyectil(GameObject nuevoProyectil)
    {

        if (nuevoProyectil != null)
        {
            this.Proyectil = nuevoProyectil;
            this.baseCriatura.info.puntosDeAtaque = Proyectil.GetComponent<Proyectiles>().puntosDeAtaque;
        }
    }

}// Clase
