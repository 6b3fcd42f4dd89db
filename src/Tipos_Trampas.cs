/*
 * Declares four constants, POSTE through FLECHAS, with implicit values 0 to 3.
 */
using UnityEngine;

public enum Tipos_Trampas{ POSTE, BARRO, CARNE, FLECHAS};
