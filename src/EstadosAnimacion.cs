/*
 * Declares three constants valued 0 to 2, so default(EstadosAnimacion) is STOP.
 */
using UnityEngine;

public enum EstadosAnimacion{STOP,PLAYING,PAUSED}
