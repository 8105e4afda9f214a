using System.Collections.Generic;

/// <summary>
/// 점령전 진영별 전적 목록, keyed by field id.
/// </summary>
public class ClubOccupyRateInfos
{
    public Dictionary<int, ClubOccupyRateInfo> dicRateInfo = new Dictionary<int, ClubOccupyRateInfo>();

    /// <summary>
    /// Zeroes every field's record; the fields stay listed.
    /// </summary>
    public void Reset()
    {
        foreach (ClubOccupyRateInfo info in dicRateInfo.Values)
            info.Reset();
    }
}
