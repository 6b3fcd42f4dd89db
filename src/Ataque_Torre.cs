/*
 * Tower that fires several volleys per engagement. When an animation stops while attacking,
 * deployment leads into the attack animation, the attack leads into retraction, and each finished
 * retraction counts down NumDisparosRepeticion. Shots come only from frame events of animations
 * other than deployment and retraction.
 */
using UnityEngine;

public class Ataque_Torre : Ataque_Artilleria
{

    public int NumDisparosRepeticion;

    protected SpriteAnimation animRepliegue;

    private int contadorDisparos;

    public override void Start()
    {
        base.Start();
        animRepliegue = transform.Find("UnidadRepliegue").GetComponent<SpriteAnimation>();
        // Registers for the retraction's stop event, which onChangeStatus uses to count volleys.
        animRepliegue.addListener(this);

        this.contadorDisparos = this.NumDisparosRepeticion;
    }

    public override void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus)
    {
        if (baseCriatura.estado == Estados.ATACANDO && newStatus == EstadosAnimacion.STOP)
        {
            if (animacion == animDespliegue)
            {
                this.animarAtaque();
            }
            else if (animacion == animRepliegue)
            {
                // With NumDisparosRepeticion 3 the counter goes 2, 1, 0, giving three cycles; the
                // reset prepares the next engagement.
                this.contadorDisparos--;
                if (this.contadorDisparos > 0)
                {
                    ComenzarAtacar(true);
                }
                else {
                    animarNormal();
                    this.baseCriatura.estado = Estados.NORMAL;
                    this.contadorDisparos = this.NumDisparosRepeticion;
                }
            }
            else
            {
                this.animarRepliegue();
            }
        }

    }


    public override void onFrame(BaseAnimation animacion, int frame)
    {
        if (this.baseCriatura.estado == Estados.ATACANDO
            && animacion != this.animDespliegue
            && animacion != this.animRepliegue)
        {
            this.Disparar();
        }// si esta atacando
    }

    protected void animarRepliegue()
    {
        // Hides every other child while retracting, the shadow included.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "UnidadRepliegue")
            {
                transform.GetChild(i).gameObject.active = true;
            }
            else
            {
                transform.GetChild(i).gameObject.active = false;
            }
        }
        this.animRepliegue.play();
    }

}
