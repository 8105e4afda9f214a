using System.Collections.Generic;

/// <summary>
/// 경기 보상: what an inning or a match of a turn match gave (items, points, trophies).
/// </summary>
public class MatchReward
{
    public uint matchIDx;
    public bool isMatchEnd;
    /// <summary> The reward table entry the server chose. </summary>
    public int rewardID;
    public int sumActivePoint;
    public int addActivePoint;
    public int trainingPoint;
    public int eventRatio;
    public List<ItemUnit> lstReward = new List<ItemUnit>();
    public List<int> lstTrophy = new List<int>();

    public void SetReward(int rewardID)
    {
        this.rewardID = rewardID;
    }
}
