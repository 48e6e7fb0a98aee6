/*
 * Declares JumpDelegate, a parameterless void delegate type for callbacks.
 */
using UnityEngine;

public delegate void JumpDelegate();
