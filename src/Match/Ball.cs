/*
 * Declares an empty Ball class in the Match namespace.
 */
using UnityEngine;

namespace Match
{
    public class Ball
    {
    }
}
