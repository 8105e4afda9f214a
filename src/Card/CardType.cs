/*
 * Names three card types: front, back and small.
 */
using UnityEngine;


namespace Card
{
    public enum CardType
    {
        FrontCard = 0,
        BackCard,
        SmallCard,
    }
}
