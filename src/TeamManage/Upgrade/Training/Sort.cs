using UnityEngine;

namespace TeamManage.Upgrade.Training
{
    /// <summary>
    /// Position is 0 and is the default. Max is the count (5).
    /// </summary>
    public enum Sort {
		Position = 0,   // 포지션 순
		HighOveroll,    // 오버롤 높은 순
		LowOveroll,     // 오버롤 낮은 순
		HighPhase,      // 훈련단계 높은 순
        LowPhase,       // 훈련단계 낮은 순

        Max
    }
}
