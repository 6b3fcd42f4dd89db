/*
 * Declares six constants valued 0 to 5, so a zeroed value reads JUGANDO.
 */
using UnityEngine;

public enum EstadoJuego{JUGANDO,GANANDO,GANADO,PERDIENDO,PERDIDO,PAUSADO}
