using UnityEngine;

/*
 * Esta unidad al chocar con una criatura contraria muere junto con ella.
 * Ademas puede quedarse parada de vez en cuando si siQuedarseParado esta activo.
 */
public class Ataque_Lancero : Ataque_Base
{
    public bool siQuedarseParado;
    private int contadorParado = 0;
    
    private void OnCollisionEnter(Collision Choque)
    {
        if (baseCriatura.estado == Estados.NORMAL)
        {
            if (   Choque.gameObject.name.Length < 9
                || Choque.gameObject.name.Substring(0, 9) != "Proyectil"
                )
            {
                Base_Criaturas Cont = Choque.gameObject.GetComponent<Base_Criaturas>();
                // Both lives are zeroed; Base_Criaturas.Update then runs the death logic for each.
                if (Cont != null && baseCriatura.tipo != Cont.tipo
                    && Cont.tipo != TiposUnidades.TRAMPAS
                    && Cont.estado != Estados.MUERTO)
                {
                    this.baseCriatura.info.Vida = 0;
                    Cont.info.Vida = 0;
                }
            }
        }
    }
    private void Update()
    {
        if (siQuedarseParado)
        {
            Pararse();
        }
    }

    public override void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus)
    {
        // vacio
    }

    public override void onFrame(BaseAnimation animacion, int frame)
    {
        // si esta atacando y tiene que pararse
        if (this.siQuedarseParado && this.baseCriatura.estado == Estados.ATACANDO) {
            contadorParado++;

            if (contadorParado > 1)
            {
                animarNormal();
                baseCriatura.estado = Estados.NORMAL;
            }
            
        }// si esta atacando y tiene que pararse
      
    }// Frame

    private void Pararse()
    {
        // Chance scaled by frame time gives about one stop every 13 seconds on average,
        // independent of frame rate.
        if (Random.value < Time.deltaTime / 13f && baseCriatura.estado != Estados.ATACANDO)
        {
            // Pararse solo pararse no atacar
            baseCriatura.estado = Estados.ATACANDO;
            animarAtaque();
            contadorParado = 0;
        }// si se para
    }

}
