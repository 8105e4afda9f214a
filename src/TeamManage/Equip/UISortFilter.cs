using UnityEngine;

namespace TeamManage.Equip
{
    /// <summary>
    /// SortType is 0, so sorting opens by default.
    /// </summary>
    public enum SortFilterOpenType
    {
        SortType = 0,
        FilterType,
    }

    /// <summary>
    /// Equipment sort. High is 0 and is the default.
    /// </summary>
    public enum EquipSortType
    {
        High = 0,                   // 오버롤 높은 순
        Low,                        // 오버롤 낮은 순
        Latest,                     // 최근장착순
        Oldest,                     // 오래된 순
        Default = High,
        Normal = High,
    }

    /// <summary>
    /// Latest is 0, unlike the other PlayerSortType enums, so the same number means a different
    /// sort here.
    /// </summary>
    public enum PlayerSortType
    {
        Latest = 0,                   // 최근선수 순
        HighOverall,                   // 오버롤 높은 순
        LowOverall,                    // 오버롤 낮은 순
        Ascending = Latest,
    }
}
