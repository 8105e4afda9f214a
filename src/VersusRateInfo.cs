/// <summary>
/// A player's standing in one versus mode: ranks now and before, the season point and the
/// win/lose/draw counts.
/// </summary>
public class VersusRateInfo
{
	public enum eRateType
	{
		RateEnd = 0,
	}

	/// <summary>
	/// The ranks held at one time.
	/// </summary>
	public class RankRecord
	{
		public int userRank;
		public int successive;
		public int homerun;
		public int strikeOut;
	}

	public RankRecord currRankRecord = new RankRecord();
	public RankRecord prevRankRecord = new RankRecord();

	/// <summary>
	/// Setting a new point keeps the one before in currSeasonPrevPoint, so a result can show
	/// what the match changed.
	/// </summary>
	public int currSeasonCurrPoint
	{
		get { return currPoint; }
		set { currSeasonPrevPoint = currPoint; currPoint = value; }
	}
	public int currSeasonPrevPoint;
	int currPoint;
	public int nWinCount;
	public int nLoseCount;
	public int nDrawCount;
	public int nNowSuccessiveCount;
	public int nMaxSuccessiveCount;
	public int nBatterHomerunCount;
	public int nPitcherStrikeOutCount;

	public int currRankUser			{ get { return currRankRecord.userRank; } }
	public int prevRankUser			{ get { return prevRankRecord.userRank; } }
	public int currRankSuccessive	{ get { return currRankRecord.successive; } }
	public int currRankHomerun		{ get { return currRankRecord.homerun; } }
	public int currRankStrikeOut	{ get { return currRankRecord.strikeOut; } }

	public int matchTotalCount		{ get { return nWinCount + nLoseCount + nDrawCount; } }

	/// <summary>
	/// Wins over all matches played, from 0 to 1; 0 before the first match.
	/// </summary>
	public float winRate
	{
		get { return matchTotalCount > 0 ? (float)nWinCount / matchTotalCount : 0f; }
	}
}
