/*
 * Declares three constants valued 0 to 2, so a zeroed value reads INACTIVA.
 */
using UnityEngine;

public enum EstadoBaldosa{INACTIVA,INACTIVA_CON_UNIDAD,ACTIVA_CON_UNIDAD}
