/*
 * Declares three constants valued 0 to 2, so default(Estados) is NORMAL.
 */
using UnityEngine;

public enum Estados{NORMAL,ATACANDO,MUERTO}
