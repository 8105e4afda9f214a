/// <summary>
/// Everything one versus mode (action, simulation, friendly) keeps: the match set-up, the
/// standing, the history, the last season's result and reward, and the players' records.
/// </summary>
public class VersusInfo
{
	public Versus.eModeType modeType { get; private set; }
	public VersusSetInfo setInfo { get; private set; }
	public VersusRateInfo rateInfo { get; private set; }
	public Versus.History vsHistory { get; private set; }
	public Versus.MatchInfo vsMatchInfo { get; private set; }
	public Versus.ResultInfo resultInfo { get; private set; }
	public Versus.RewardInfo rewardInfo { get; private set; }
	public TeamRecord userRecords { get; private set; }

	public Versus.eBalanceType balanceType;
	public bool isPenalty;
	public byte noneResult;

	/// <summary>
	/// True while a finished season's result waits to be shown.
	/// </summary>
	public bool isPrevResultValid { get; private set; }

	public Match.PlayType playType			{ get { return setInfo.playType; } }
	public int playRoster					{ get { return setInfo.playRoster; } }
	public Versus.eInningType inningType	{ get { return setInfo.inningType; } }

	public int nowRank						{ get { return rateInfo.currRankUser; } }
	public int nowRankPoint					{ get { return rateInfo.currSeasonCurrPoint; } }
	public int winCount						{ get { return rateInfo.nWinCount; } }
	public int loseCount					{ get { return rateInfo.nLoseCount; } }
	public int drawCount					{ get { return rateInfo.nDrawCount; } }
	public int matchTotalCount				{ get { return rateInfo.matchTotalCount; } }

	public VersusInfo(Versus.eModeType modeType)
	{
		this.modeType = modeType;
		setInfo = new VersusSetInfo(modeType);
		rateInfo = new VersusRateInfo();
		vsHistory = new Versus.History();
		vsMatchInfo = new Versus.MatchInfo();
		resultInfo = new Versus.ResultInfo();
		rewardInfo = new Versus.RewardInfo();
		userRecords = new TeamRecord(0, 0, true);
	}

	public void ApplyResultInfo(Versus.ResultInfo info)
	{
		resultInfo = info;
	}

	public void ApplyRewardInfo(Versus.RewardInfo info)
	{
		rewardInfo = info;
	}

	public void SetPrevResult(bool valid)
	{
		isPrevResultValid = valid;
	}

	/// <summary>
	/// Whether the next match is a ranked one or a promotion/demotion match.
	/// </summary>
	public Versus.eBalanceType GetBalance(bool isNow = true)
	{
		return balanceType;
	}

	public BatterRecord MakeBatterRecord(int uniqueID, int playerID, int teamID)
	{
		return userRecords.MakeBatterRecord(uniqueID, playerID, teamID);
	}

	public PitcherRecord MakePitcherRecord(int uniqueID, int playerID, int teamID)
	{
		return userRecords.MakePitcherRecord(uniqueID, playerID, teamID);
	}

	public void ResetRecords()
	{
		userRecords.Reset();
	}

	/// <summary>
	/// Clears the last season's result and reward.
	/// </summary>
	public void ResetSeasonResult()
	{
		resultInfo = new Versus.ResultInfo();
		rewardInfo = new Versus.RewardInfo();
		isPrevResultValid = false;
	}
}
