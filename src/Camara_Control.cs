/*
 * Sets the orthographic camera size once at start from the screen's width-to-height ratio, so
 * narrower screens get a larger size, never below maxRelAspecto.sizeCamera.
 */
using System;
using UnityEngine;

[Serializable]
public class RelacionAspecto
{
    public int ancho, alto;
    public float sizeCamera;

    public float relacion()
    {
        return ((float) ancho)/((float) alto);
    }
}

/// <summary>
/// Script para ajustar en todos los moviles el mismo horizonte visible.
/// </summary>
public class Camara_Control : MonoBehaviour {

    public RelacionAspecto minRelAspecto;
    public RelacionAspecto maxRelAspecto;

    void Start()
    {
        float currentRelacion = ((float)Screen.width) / ((float)Screen.height);

        Camera camara = GetComponent<Camera>();
        // For 16:9 (ratio about 1.778) this gives sqrt(16826000 / 1.558) - 275, about 3011; for
        // 4:3 it gives about 3613.
        float tamano = Mathf.Sqrt(16826000f/(currentRelacion-0.22f)) -275;

		if ( tamano < maxRelAspecto.sizeCamera  ) 
		{
			tamano = maxRelAspecto.sizeCamera ;
		}

        camara.orthographicSize = tamano;
    }
}
