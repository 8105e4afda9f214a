/*
 * Holds a tab type set in the editor and exposes it as an int.
 */
using UnityEngine;

public class DailyCheckBoxTapBtnUI : MonoBehaviour
{
    [SerializeField] DailyCheckBoxTapType type;

    public int tapType { get { return (int)type; }}
}
