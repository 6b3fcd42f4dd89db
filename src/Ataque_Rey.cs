/*
 * Melee attack for the king that stays inactive unless Rey_IA is in its base state. It adds
 * helpers that show one named animation child, mirror the sprite toward a direction and set the
 * movement speed.
 */
using UnityEngine;

public class Ataque_REY : Ataque_CuerpoaCuerpo
{
    private Rey_IA ia_rey;

    public override void Start()
    {
        base.Start();
        ia_rey = GetComponent<Rey_IA>();
    }

    protected override void Update()
    {
        if (ia_rey.estado == EstadosRey.ESTADO_BASE)
        {
            base.Update();
        }
    }

    protected override void comprobarSiAtacar(Base_Criaturas baseContrario)
    {
        if (ia_rey.estado == EstadosRey.ESTADO_BASE)
        {
            base.comprobarSiAtacar(baseContrario);
        }
    }

    /// <summary>
    /// Restores the initial speed before switching animations, undoing any speed set by
    /// animarCorriendo.
    /// </summary>
    public override void animarNormal()
    {
        GetComponent<Movimiento>().setVelocidad(this.baseCriatura.infoInicial.velocidad);
        base.animarNormal();
    }

    public void animarCorriendo(float haciaAdonde, float velocidad)
    {
        this.animar("UnidadCorriendo", haciaAdonde, velocidad);
    }
    public void animarDespliegue()
    {
        this.animar("UnidadDespliegue", 1);     
    }
    public void animarRisa()
    {
        this.animar("UnidadRisa", 1);
    }
    public void animarCubrirse()
    {
        this.animar("UnidadCubrirse", 1);
    }

    private void animar(string strAnima, float haciaAdonde, float velocidad)
    {
        this.animar(strAnima, haciaAdonde);
        // haciaAdonde also signs the speed: -1 with velocidad 3 moves at -3 while the sprite is
        // mirrored.
        GetComponent<Movimiento>().setVelocidad(velocidad * haciaAdonde);
    }
    private void animar(string strAnima, float haciaAdonde)
    {
        Transform Anima;
        // Only the named child stays active and replays; the others are hidden except "Sombra", so
        // the shadow remains visible.
        for (int i = 0; i < transform.childCount; i++)
        {
            Anima = transform.GetChild(i);
            if (transform.GetChild(i).name == strAnima)
            {
                transform.GetChild(i).gameObject.active = true;
                transform.GetChild(i).GetComponent<SpriteAnimation>().play();
            }
            else if (Anima.name != "Sombra")
            {
                transform.GetChild(i).gameObject.active = false;
            }
        }
        // Scale x keeps its magnitude and takes the sign of haciaAdonde: 1 keeps it positive, -1
        // mirrors it.
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * haciaAdonde
            ,transform.localScale.y, transform.localScale.z);
    }
    
    /// <summary>
    /// Clearing both targets stops the queued opponent from being engaged when the current attack
    /// ends.
    /// </summary>
    public void QuitarPosiblesDefensores()
    {
        this.Defensor = null;
        this.PosibleDefensor = null;
    }
}
