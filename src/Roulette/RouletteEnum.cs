using UnityEngine;

namespace Roulette {
    // 이벤트 구분 enum
    public enum eEventType { NONE, ITEM, PROBABILITY }

    // 재화 구분 enum
    public enum eType { NONE, GOLD, CASH, MAX = 2 }

    // 슬롯 구분 enum
    public enum Roulette_ItemSlot { WIN_ADD_SLOT = 5, MAX = 8}
}
