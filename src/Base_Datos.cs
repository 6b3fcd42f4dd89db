/*
 * Inspector-held integer stats (damage, rate, life, meat, gems) for three unit kinds; the
 * component has no behavior of its own.
 */
using UnityEngine;

public class Base_Datos : MonoBehaviour {

    public int Dano_ArqueroOrco;
    public int Cadencia_ArqueroOrco;
    public int Vida_ArqueroOrco;
    public int Carne_ArqueroOrco;
    public int Gemas_ArqueroOrco;

    public int Dano_SoldadoRaso;
    public int Cadencia_SoldadoRaso;
    public int Vida_SoldadoRaso;
    public int Carne_SoldadoRaso;
    public int Gemas_SoldadoRaso;

    public int Dano_SoldadoEspada;
    public int Cadencia_SoldadoEspada;
    public int Vida_SoldadoEspada;
    public int Carne_SoldadoEspada;
    public int Gemas_SoldadoEspada;


	// Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
