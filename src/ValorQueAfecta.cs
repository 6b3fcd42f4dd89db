/*
 * Declares three constants valued 0 to 2, so default(ValorQueAfecta) is VIDA.
 */
using UnityEngine;

public enum ValorQueAfecta{VIDA,ATAQUE,VELOCIDAD}
