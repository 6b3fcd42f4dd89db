/*
 * Declares three constants valued 0 to 2, so default(TiposUnidades) is UNIDAD_JUGADOR.
 */
using UnityEngine;

public enum TiposUnidades{UNIDAD_JUGADOR,ENEMIGO,TRAMPAS}
