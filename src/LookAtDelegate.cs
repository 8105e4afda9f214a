/*
 * Declares a callback that takes a Unity Vector3 position and returns nothing.
 */
using UnityEngine;

public delegate void LookAtDelegate(Vector3 pos);
