/*
 * Declares four constants valued 0 to 3, so default(EstadosRey) is ESTADO_BASE.
 */
using UnityEngine;

public enum EstadosRey{ESTADO_BASE,HACIA_RETAGUARDIA,HUYENDO,RIENDO}
