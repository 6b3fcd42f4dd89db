/*
 * Declares two constants with explicit negative values, so default(Idiomas), zero, names neither.
 */
using UnityEngine;

public enum Idiomas{CASTELLANO = -8193,INGLES = -16385}
