using UnityEngine;

/// <summary>
/// Ranged unit that plays a deploy animation before each attack animation.
/// </summary>
public class Ataque_Artilleria : Ataque_Distancia
{
    protected SpriteAnimation animDespliegue;

    public Ataque_Artilleria() { }

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        animDespliegue = transform.Find("UnidadDespliegue").GetComponent<SpriteAnimation>();
        animDespliegue.addListener(this);

        //hacemos que el primer ataque se hace en 0.4 veces el tiempo de espera correspondiente
        ultTimeDeteccion = Time.time - (Cadencia + CadenciaSigDisparo) * 0.4f;
    }

    /// <summary>
    /// The attack animation starts only when deploy stops. The jitter spans ±Cadencia/20, e.g.
    /// Cadencia 2 gives -0.1 to +0.1.
    /// </summary>
    protected override void ComenzarAtacar(bool siAnimarAtaque) {
        animarDespliegue();

        baseCriatura.estado = Estados.ATACANDO;

        //set randomized fire rate
        CadenciaSigDisparo = -Cadencia / 20.0f + (Cadencia / 10.0f) * Random.value;
    }

        //overrides
    public override void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus) {
        // The sequence is deploy, then attack, then normal, and moves on only when an animation
        // stops during an attack.
        if (baseCriatura.estado == Estados.ATACANDO &&
            newStatus == EstadosAnimacion.STOP) {
            //la animación de desplegarse termina, comienza el ataque
            if (animacion == animDespliegue) {
                animarAtaque();
            } else { // termina el ataque, vuelve a normal el personaje
                animarNormal();
                baseCriatura.estado = Estados.NORMAL;
            }
        }
    }
    public override void onFrame(BaseAnimation animacion, int frame) {

        // Each attack-animation frame event fires once; deploy frames never fire.
        if (baseCriatura.estado == Estados.ATACANDO &&
             animacion != animDespliegue) {
            Disparar();
        }
    }

    /// <summary>
    /// Unlike animarAtaque, this also hides Sombra.
    /// </summary>
    protected void animarDespliegue() {
        for (int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild(i).name == "UnidadDespliegue") {
                transform.GetChild(i).gameObject.active = true;
            } else {
                transform.GetChild(i).gameObject.active = false;
            }
        }

        animDespliegue.play();
    }
}
