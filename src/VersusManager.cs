using System.Collections.Generic;

/// <summary>
/// Versus (PvP) mode data. Its screens and packets fill it in; AppData only starts, reloads and
/// clears it.
/// </summary>
public class VersusManager : Singleton<VersusManager>
{
	public long matchID;
	public string matchNetIP { get; private set; }
	public ushort matchNetPort { get; private set; }

	public Versus.eStatus status { get; private set; }
	public Match.MatchStatus matchStatus { get; private set; }
	public Versus.eModeType curModeType { get; private set; }

	/// <summary>
	/// The rank type of the last ranking request, for an answer that does not name it.
	/// </summary>
	public byte tempRankTypeIdx;

	public VersusDescInfo vsDescInfo { get; private set; }
	public VersusInvitation vsInvitation { get; private set; }
	public Match.DataManager matchDataMgr { get; private set; }

	VersusInfo[] vsInfos;
	Dictionary<int, Match.MatchPlayerStatus> userStatus = new Dictionary<int, Match.MatchPlayerStatus>();

	public VersusInfo vsAction		{ get { return GetVersusInfo(Versus.eModeType.Action); } }
	public VersusInfo vsSimulation	{ get { return GetVersusInfo(Versus.eModeType.Simulation); } }
	public VersusInfo vsFriendly	{ get { return GetVersusInfo(Versus.eModeType.Friendly); } }
	public VersusInfo vsCurrent		{ get { return GetVersusInfo(curModeType); } }

	public void Initialize()
	{
		matchID = 0;
		matchNetIP = string.Empty;
		matchNetPort = 0;
		status = Versus.eStatus.None;
		matchStatus = Match.MatchStatus.Init;
		curModeType = Versus.eModeType.Action;
		tempRankTypeIdx = 0;
		vsDescInfo = new VersusDescInfo();
		vsInvitation = new VersusInvitation();
		matchDataMgr = new Match.DataManager(Match.GameMode.Versus);
		userStatus.Clear();

		// Every mode up to the last one has its info, since the rank screens step through them all.
		vsInfos = new VersusInfo[(int)Versus.eModeType.Puzzle + 1];
		for (int i = 0; i < vsInfos.Length; i++)
			vsInfos[i] = new VersusInfo((Versus.eModeType)i);
	}

	/// <summary>
	/// Reloads the roster each mode plays with.
	/// </summary>
	public void RegLoad()
	{
		if (vsInfos == null)
			return;
		foreach (VersusInfo info in vsInfos)
			info.setInfo.RegLoad();
	}

	public void Destroy()
	{
		matchID = 0;
		if (matchDataMgr != null)
		{
			matchDataMgr.Destroy();
			matchDataMgr = null;
		}
		vsInfos = null;
	}

	/// <summary>
	/// The info of one mode; null for a mode that does not exist.
	/// </summary>
	public VersusInfo GetVersusInfo(Versus.eModeType modeType)
	{
		if (vsInfos == null || (int)modeType < 0 || (int)modeType >= vsInfos.Length)
			return null;
		return vsInfos[(int)modeType];
	}

	/// <summary>
	/// The players' records of the mode that plays this way.
	/// </summary>
	public TeamRecord GetVersusRecord(Match.PlayType playType)
	{
		if (vsInfos == null)
			return null;
		foreach (VersusInfo info in vsInfos)
		{
			if (info.setInfo.playType == playType)
				return info.userRecords;
		}
		return null;
	}

	public void SetModeType(Versus.eModeType modeType)
	{
		curModeType = modeType;
	}

	/// <summary>
	/// Remembers which screen VersusScene opens next time.
	/// </summary>
	public void OnStatus(Versus.eStatus newStatus)
	{
		status = newStatus;
	}

	public void SetMatchStatus(Match.MatchStatus newStatus)
	{
		matchStatus = newStatus;
	}

	public void SetMatchInfo(long newMatchID, string ip, ushort port)
	{
		matchID = newMatchID;
		matchNetIP = ip;
		matchNetPort = port;
	}

	public void UpdateUserStatus(int userID, Match.MatchPlayerStatus playerStatus)
	{
		userStatus[userID] = playerStatus;
	}

	public void SetVersusTicketInfo(int maxCount, int curCount)
	{
		vsDescInfo.SetTicketCount(curCount, vsDescInfo.specialTicketCount);
	}

	public void ResetPlayerRecords()
	{
		if (vsInfos == null)
			return;
		foreach (VersusInfo info in vsInfos)
			info.ResetRecords();
	}

	public void ResetSeasonResults()
	{
		if (vsInfos == null)
			return;
		foreach (VersusInfo info in vsInfos)
			info.ResetSeasonResult();
	}
}
