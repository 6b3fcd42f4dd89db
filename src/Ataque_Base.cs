/*
 * Shared attack behaviour for creatures: it switches which child sprite animation is visible,
 * turns the unit toward its target and plays a random attack sound. Start has to run before the
 * other methods, because it fetches the Base_Criaturas component they read and subscribes this
 * listener to the UnidadAtaque animation's events.
 */
using UnityEngine;

public abstract class Ataque_Base : SpriteAnimationListener {
    public AudioClip[] sonidos; //array de sonidos, cuando ataca, reproduce uno aleatorio
    protected Base_Criaturas baseCriatura;

    protected Ataque_Base() { }

    // Use this for initialization
    override public void Start() {
        base.Start();
        baseCriatura = (Base_Criaturas)GetComponent("Base_Criaturas");

        // The UnidadAtaque child is dereferenced directly, so it has to exist; only whether it
        // carries a SpriteAnimation is checked.
        if (transform.Find("UnidadAtaque").GetComponent<SpriteAnimation>() != null)
            transform.Find("UnidadAtaque").GetComponent<SpriteAnimation>().addListener(this); //aniamcion de ataque, de  momento debe existir


    }

    protected void animarAtaque() {

        // With no defender, comprobarSiVoltear leaves voltear false, so the sprite is forced to
        // face its default direction.
        animarAtaque(null);

    }
    protected void animarAtaque(GameObject Defensor) {
        //primero vemos si tenemos que girar el dibujo, esto ocurre cuando atacamos hacia el lado contrario
        comprobarSiVoltear(Defensor);

        //muy guarro, pero es para activar el sprite del ataque
        for (int i = 0; i < transform.childCount; i++) {
            Transform actual = transform.GetChild(i);

            if (actual.name == "UnidadAtaque") {
                actual.gameObject.active = true;
                actual.GetComponent<SpriteAnimation>().play();
            } else if (actual.name != "Sombra") {
                actual.gameObject.active = false;
            }
        }
    }

    protected void comprobarSiVoltear(GameObject Defensor) {
        bool voltear = false;

        // A player unit flips when the target is to its left, an enemy when the target is to its
        // right; anything else, including a null defender, restores a positive x scale.
        if (Defensor != null) {
            if (baseCriatura.tipo == TiposUnidades.UNIDAD_JUGADOR && Defensor.transform.position.x < transform.position.x) {
                voltear = true;
            }
            if (baseCriatura.tipo == TiposUnidades.ENEMIGO && Defensor.transform.position.x > transform.position.x) {
                voltear = true;
            }
        }

        if (voltear)
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x),
                                                   transform.localScale.y,
                                                   transform.localScale.z);
        else
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x),
                                                   transform.localScale.y,
                                                   transform.localScale.z);



    }
    public virtual void animarNormal() {
        for (int i = 0; i < transform.childCount; i++) {
            Transform actual = transform.GetChild(i);

            if (actual.name == "UnidadNormal") {
                actual.gameObject.active = true;
                actual.GetComponent<SpriteAnimation>().play();
            } else if (actual.name != "Sombra") {
                actual.gameObject.active = false;
            }
        }

        // Forcing a positive x scale undoes any flip made for an attack, so the idle pose faces
        // the default way.
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x),
                                           transform.localScale.y,
                                            transform.localScale.z);

    }
    protected void reproducirSonido() {
        if (sonidos.Length > 0) {
            // Squaring the random value biases the pick toward early clips: with 4 sounds and
            // Random.value 0.5, 0.25 * 4 = 1, so index 1 plays.
            float azar = Mathf.Pow(Random.value, 2) * sonidos.Length;

            Sonidos.ReproducirSonido(sonidos[(int)azar]);

        }

    }


}
