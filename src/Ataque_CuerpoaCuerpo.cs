/*
 * Runs melee combat: a collision or a message picks an opposing creature as the defender, and this
 * creature switches to attacking. Each frame event of the attack animation then deals damage until
 * the defender dies, moves out of range or disappears. A passive melee defender is made to strike
 * back. A different opponent met during a fight is queued in PosibleDefensor and engaged once the
 * current fight ends.
 */
using UnityEngine;

/*
 * Esta unidad se encarga de atacar a las criaturas que se ponga por delante
 * (Va ser asignada a los enemigos y aliados, cada uno tendra la suya y habra
 * una igual para cada unidad)
 * NOTA: Como los ataques a distancia no ocurren de repente, las unidades sin
 * este script pueden colisionar con las que tienen, sin recibir ataque.  
 */
public class Ataque_CuerpoaCuerpo : Ataque_Base
{
    /// <summary>
    /// Creature currently being hit; set when an attack starts and cleared when it moves out of
    /// range.
    /// </summary>
    public Base_Criaturas Defensor;
    /// <summary>
    /// Only the latest opponent met while already attacking is kept; earlier ones are overwritten.
    /// </summary>
    protected Base_Criaturas PosibleDefensor;

    protected virtual void Update()
    {
        // Makes a passive melee defender fight back by sending it this creature; the defender's
        // own checks decide whether it starts attacking.
        if (baseCriatura.estado == Estados.ATACANDO
            && Defensor != null
            && Defensor.estado == Estados.NORMAL
            && Defensor.gameObject.GetComponent<Ataque_CuerpoaCuerpo>() != null)
        {
            Defensor.SendMessage("comprobarSiAtacar", baseCriatura, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnCollisionEnter(Collision Choque)
    {
        // Names shorter than nine characters pass here, so Substring never runs out of range;
        // projectiles spawned by Disparar carry the "Proyectil" prefix and are ignored.
        if (   Choque.gameObject.name.Length < 9
            || Choque.gameObject.name.Substring(0, 9) != "Proyectil"
            )
        {
            Base_Criaturas criaturaContraria = Choque.gameObject.GetComponent<Base_Criaturas>();
            if (GetComponent<Ataque_REY>() != null)
            {
                GetComponent<Ataque_REY>().comprobarSiAtacar(criaturaContraria);
            }
            else
            {
                comprobarSiAtacar(criaturaContraria);
            }
        }
    }

    protected virtual void comprobarSiAtacar(Base_Criaturas baseContrario)
    {
        // Colliding objects without Base_Criaturas arrive here as null.
        if (baseContrario == null)
        {
            return;
        }
               
        if (baseCriatura.tipo != baseContrario.tipo
            && baseContrario.tipo != TiposUnidades.TRAMPAS
            && baseContrario.estado != Estados.MUERTO)
        {
            if (baseCriatura.estado == Estados.NORMAL)
            {
                baseCriatura.estado = Estados.ATACANDO;
                this.Defensor = baseContrario;
                this.animarAtaque(baseContrario.gameObject);
            }
            else if (baseContrario != this.Defensor)
            {
                PosibleDefensor = baseContrario;
            }
        }
    }

    public override void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus)
    {
        // vacio
    }

    public override void onFrame(BaseAnimation animacion, int frame)
    {
        if (baseCriatura.estado == Estados.ATACANDO)
        {
            if (this.Defensor == null)
            {
                animarNormal();
                baseCriatura.estado = Estados.NORMAL;
            }
            else if (Vector3.Distance(transform.position, Defensor.transform.position) < 1100)
            {
                // Damage lands once per frame event: 5 attack points against 12 life leaves 7,
                // then 2, then -3, which ends the attack, and Base_Criaturas then marks the
                // defender dead.
                Defensor.info.Vida -= baseCriatura.info.puntosDeAtaque;
                if (Defensor.info.Vida <= 0)
                {
                    animarNormal();
                    baseCriatura.estado = Estados.NORMAL;
                    SendMessage("reirse", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    comprobarSiVoltear(Defensor.gameObject);
                }
                this.reproducirSonido();
            }
            else
            {
                this.Defensor = null;
                animarNormal();
                baseCriatura.estado = Estados.NORMAL;
            }
            // Once the fight ends for any reason, the queued opponent is offered through
            // SendMessage, so overrides such as the king's state check still apply.
            if (baseCriatura.estado == Estados.NORMAL && PosibleDefensor != null)
            {
                this.SendMessage("comprobarSiAtacar", this.PosibleDefensor, SendMessageOptions.DontRequireReceiver);
                PosibleDefensor = null;
            }
        }// si esta atacando
    }// Frame

}
