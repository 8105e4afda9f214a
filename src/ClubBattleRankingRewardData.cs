/*
 * Loads club battle ranking reward rows into a singleton list. GetRewardData then maps a ranking
 * to the first row whose inclusive rank range contains it.
 */
using System;
using System.Collections.Generic;

public class ClubBattleRankingRewardData
{
	public int			rankMin;
	public int			rankMax;
	public string		rankIcon;
	public int[]		RewardItem			= new int[3];
	public int[]		RewardItemValue		= new int[3];
}

public class ClubBattleRankingRewardTBL : Singleton<ClubBattleRankingRewardTBL>, ITable
{
	public List<ClubBattleRankingRewardData> lstData { get; private set; }

	public ClubBattleRankingRewardTBL()
	{
		lstData = new List<ClubBattleRankingRewardData>();
	}

	public override string ToString()
	{
		return string.Format("ClubBattleRankingReward Table :: Count = {0}", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Data/", "ClubBattleRankingReward");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if( !reader.Open(path, file, false ) )
			return false;
		
		while (true)
        {
            string[] col;
            if (!reader.ReadLine(out col))
                break;

			ClubBattleRankingRewardData data = new ClubBattleRankingRewardData();
			int	i = 0;

			data.rankMin= int.Parse(col[i++]);
			data.rankMax= int.Parse(col[i++]);

			data.rankIcon	= col[i++];

			// Three item and value pairs follow the icon, so each row needs nine columns; a
			// shorter row throws here.
			for(int j = 0 ; j < 3 ; ++j)
			{
				data.RewardItem[j] = int.Parse(col[i++]);
				data.RewardItemValue[j] = int.Parse(col[i++]);
			}
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static ClubBattleRankingRewardData GetRewardData(int ranking)
	{
		// Rows are checked in file order. With rows 1–3 and 4–10, ranking 5 fails the first row's
		// rankMax check and matches the second. A ranking outside every range returns null.
		foreach(ClubBattleRankingRewardData rankingData in Singleton<ClubBattleRankingRewardTBL>.Inst.lstData )
		{
			if(rankingData.rankMin>ranking)
				continue;
			
			if(ranking <= rankingData.rankMax)
				return rankingData;
		}
		return null;
	}
}
