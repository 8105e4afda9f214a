/*
 * Callback type that takes one Vector3 position and returns nothing.
 */
using UnityEngine;

public delegate void SetPosDelegate(Vector3 pos);
