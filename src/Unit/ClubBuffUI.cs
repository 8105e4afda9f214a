/*
 * Declares an empty UIBase subclass that adds no members of its own.
 */
using UnityEngine;
using Unit.UnitSub;

namespace Unit
{
    public class ClubBuffUI : UIBase
    {
    }
}
