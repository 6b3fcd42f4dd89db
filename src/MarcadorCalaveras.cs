using UnityEngine;

public class MarcadorCalaveras : MonoBehaviour
{
    /// <summary>
    /// Must start at the same value as Control_Juego.VidaInicial; a first set to the same value
    /// plays no animation.
    /// </summary>
    int numeroCalaveras = 5;

    void Start()
    {
        evtCambiarCalaveras();
    }

    public void ponerCalaveras(int numCalaveras)
    {
        if (numCalaveras != numeroCalaveras)
        {
            numeroCalaveras = numCalaveras;
            // Only a change of value animates.
            GetComponent<Animation>().Play("animCalaveras");
        }
    }

    public void animarCalaverasGanadas()
    {
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play("anim calaveras juego ganado");
    }

    public void evtCambiarCalaveras()
    {
        if (numeroCalaveras > 0)
        {
            GetComponent<SpriteAnimation>().putImageFrame(numeroCalaveras - 1);
        }
        else //si las calaveras llegan a 0 salta este else, escondiendo la imagen para evitar efectos extraños 
            //que provoca la imagen de frame 0. Se hace sobre todo para funcionar en PC, el bucle no se nota.
        {
            // Zero scale and a clear colour hide the sprite rather than showing frame 0.
            transform.localScale = new Vector3(0, 1, 0);
            GetComponent<Renderer>().material.color = new Color(0f, 0f, 0f, 0f);
        }
    }
}
