/*
 * Lists match abilities; Max follows the last entry, so it equals one.
 */
using UnityEngine;

namespace Match
{
    public enum AbilityType
    {
        Power,

        Max
    }
}
