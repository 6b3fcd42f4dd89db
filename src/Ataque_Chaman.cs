/*
 * A ranged attack that plays a ray effect partway through the attack animation and then damages
 * every opposing creature ahead in the same row. Frame events from the attack animation drive it,
 * while the ray animation's own stop event only hides the ray.
 */
using UnityEngine;

public class Ataque_Chaman : Ataque_Distancia {
    private SpriteAnimation animRayo;

    public Ataque_Chaman() { }

    // Use this for initialization
    override public void Start() {
        base.Start();
        // The ray starts hidden and is only shown by LanzarRayo.
        transform.Find("Rayo").gameObject.active = false;
        animRayo = transform.Find("Rayo").GetComponent<SpriteAnimation>();
        if (animRayo != null) animRayo.addListener(this);
    }
       
    protected void LanzarRayo() {
        transform.Find("Rayo").gameObject.active = true;
        animRayo.play();
        reproducirSonido();  
    }

    protected void ComprobarRayo() {
        GameObject[] Criaturas = GameObject.FindGameObjectsWithTag("UnidadesEnemigas");

        foreach (GameObject Criatura in Criaturas) {
            Base_Criaturas basecriatura = Criatura.gameObject.GetComponent<Base_Criaturas>();
            // Every match is hit, not just the nearest; "ahead" means a larger x position whatever
            // way the sprite faces.
            if (Criatura.transform.position.x > transform.position.x &&  //esta adelante
                        (basecriatura != null) &&                               //tiene el script
                        basecriatura.Fila == baseCriatura.Fila &&               //esta en la misma fila
                        GetComponent<Base_Criaturas>().tipo != basecriatura.tipo) {        //es del otro bando
                basecriatura.info.Vida = basecriatura.info.Vida - baseCriatura.info.puntosDeAtaque;
            }
        }
    }
    public override void onFrame(BaseAnimation animacion, int frame) {

        if (animacion != animRayo && baseCriatura.estado == Estados.ATACANDO) {
            // The first event frame shows the ray, and the second applies the damage, so the hit
            // lands after the visual starts.
            if (frame == framesWithEvent[0]) {
                LanzarRayo();
            } else if (frame == framesWithEvent[1]) {
                ComprobarRayo();
            }
        }
    }
    public override void onChangeStatus(BaseAnimation animacion, EstadosAnimacion newStatus) {
        if (animacion == animRayo) {
            if (newStatus == EstadosAnimacion.STOP)
                transform.Find("Rayo").gameObject.active = false;
        } else {
            // Any other animation stopping, normally the attack, returns the unit to its idle
            // sprite and NORMAL state.
            if (newStatus == EstadosAnimacion.STOP) {
                animarNormal();
                baseCriatura.estado = Estados.NORMAL;
            }
        }
    }
}
