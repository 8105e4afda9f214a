using UnityEngine;

namespace TeamManage.Upgrade.Enchant
{
	/// <summary>
	/// HighPrice is 0 and is the default enchant sort. Max is the count (5).
	/// </summary>
	public enum Sort {
        HighPrice = 0,      // 강화비용 높은 순
        LowPrice,           // 강화비용 낮은 순
        HighOveroll,        // 오버롤 높은 순
        LowOveroll,         // 오버롤 낮은 순
        Position,           // 포지션 순
        
        Max
    }
}
