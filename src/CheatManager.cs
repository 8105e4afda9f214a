using UnityEngine;

/// <summary>
/// Holds the test panels; each panel is given it on Initialize.
/// </summary>
public class CheatManager : MonoBehaviour
{
}
