/*
 * Declares four constants, SIMPLE through VUELTA_REPETITIVA, with implicit values 0 to 3.
 */
using UnityEngine;

public enum AnimationTypes{SIMPLE,LOOP,VUELTA,VUELTA_REPETITIVA}
