using UnityEngine;


namespace Card
{
    public enum SelectType
    {
        /// <summary>
        /// None is zero, so a default SelectType is neither Dest nor Src.
        /// </summary>
        None = 0,

        Dest,     // list에 포함되는 type
        Src,      // list에 포함되지 않는 type
    }
}
