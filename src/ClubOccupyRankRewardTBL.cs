/// <summary>
/// Defines rank-range reward rows and a singleton table that loads them from a data file and picks
/// the row covering a given rank. Each row pairs an inclusive minRank..maxRank range with three
/// item rewards. LoadData fills the shared list once Initialize runs, length reports its size, and
/// GetData walks it in file order.
/// </summary>
public class ClubOccupyRankRewardData
{
    public int minRank;
    public int maxRank;
    public RewardData[] rewards;

    public class RewardData
    {
        public int itemID;
        public int itemCount;
    }
}

public class ClubOccupyRankRewardTBL : Singleton<ClubOccupyRankRewardTBL>, ITable
{
    private System.Collections.Generic.List<ClubOccupyRankRewardData> lstData;

    public ClubOccupyRankRewardTBL()
    {
        lstData = new System.Collections.Generic.List<ClubOccupyRankRewardData>();
    }

    /// <summary>
    /// Reports zero instead of throwing when the list is null.
    /// </summary>
    public int length { get { return null == lstData ? 0 : lstData.Count; } }

    public string ToString()
    {
        return string.Format("Name={0}, Lines={1}", "ClubOccupyRankRewardTBL", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Data/dat", "club_occupy_rank_reward");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Each line needs eight integer tokens: minRank, maxRank, then three itemID and itemCount
    /// pairs in that order.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        string[] tokens;
        ClubOccupyRankRewardData data;
        int index, i;

        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        while (true)
        {
            if (!reader.ReadLine(out tokens))
                break;

            data = new ClubOccupyRankRewardData();
            index = 0;

            data.minRank = int.Parse(tokens[index++]);
            data.maxRank = int.Parse(tokens[index++]);
            data.rewards = new ClubOccupyRankRewardData.RewardData[3];
            for( i = 0; i < data.rewards.Length; i++)
            {
                data.rewards[i] = new ClubOccupyRankRewardData.RewardData();
                data.rewards[i].itemID = int.Parse(tokens[index++]);
                data.rewards[i].itemCount = int.Parse(tokens[index++]);
            }

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    public static System.Collections.Generic.List<ClubOccupyRankRewardData> GetList() { return Singleton<ClubOccupyRankRewardTBL>.Inst.lstData; }

    /// <summary>
    /// Ranges are inclusive at both ends and the first matching row wins, so with rows 1..3 and
    /// 4..10 a rank of 4 returns the second row. A rank covered by no row, or a null entry met
    /// before a match, returns null.
    /// </summary>
    public static ClubOccupyRankRewardData GetData(int rank)
    {
        ClubOccupyRankRewardData data;
        int i;

        for (i = 0; i < Singleton<ClubOccupyRankRewardTBL>.Inst.length; i++)
        {
            data = Singleton<ClubOccupyRankRewardTBL>.Inst.lstData[i];
            if (data == null)
                return null;

            if (data.minRank <= rank && rank <= data.maxRank)
                return data;
        }

        return null;
    }
}
