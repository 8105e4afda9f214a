using UnityEngine;

namespace Staff
{
    /// <summary>
    /// None is 0, meaning the staff member has no team effect.
    /// </summary>
    public enum TeamEffectType
    {
        None                = 0,
        Enchant,            // 강화
        TrainingPitcher,    // 투수 훈련
        TrainingBatter,     // 타자 훈련
    }
}
