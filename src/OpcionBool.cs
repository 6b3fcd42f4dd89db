/*
 * SI is 2 and NO is 1, so default(OpcionBool), zero, matches neither member.
 */
using UnityEngine;

public enum OpcionBool {SI=2,NO=1}
