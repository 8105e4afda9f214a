using UnityEngine;

public class UserTeamInfo
{
	static Cache<int, UserTeamInfo> userCache = new Cache<int, UserTeamInfo>(20);

	public UserLineupInfo lineupInfo { get; private set; }
	public UserVsRankInfo vsRankInfo { get; private set; }
	public UserRosterInfo rosterInfo { get; private set; }

	public string userName
	{
		get { return rosterInfo != null ? rosterInfo.userName : lineupInfo.userName; }
	}

	public int userIndex
	{
		get { return rosterInfo != null ? rosterInfo.userIndex : lineupInfo.userIndex; }
	}
	
	public int userDivision
	{
		get { return rosterInfo.userDivision; }
	}
	
	UserTeamInfo(UserLineupInfo _lineupInfo, UserVsRankInfo _vsRankInfo)
	{
		lineupInfo = _lineupInfo;
		vsRankInfo = _vsRankInfo;
	}

	UserTeamInfo(UserRosterInfo _rosterInfo, UserVsRankInfo _vsRankInfo)
	{
		rosterInfo = _rosterInfo;
		vsRankInfo = _vsRankInfo;
	}

	public static void Clear()
	{
		userCache.Clear();
	}

	public static UserTeamInfo Find(int userIndex)
	{
		return userCache.Find(userIndex);
	}

    public static UserTeamInfo Make(UserLineupInfo _lineupInfo, UserVsRankInfo _vsRankInfo)
	{
		UserTeamInfo userTeam;

		if (_lineupInfo != null)
		{
			if (_vsRankInfo != null)
			{
				if (_lineupInfo.userIndex != _vsRankInfo.userIndex)
				{
					Debug.LogError("Team Info USERINDEX NOT MATCH!");
					return null;
				}

				userTeam = new UserTeamInfo(_lineupInfo, _vsRankInfo);

				userCache.Add(userTeam.userIndex, userTeam);

#if !LIVE_SERVER
				Debug.LogFormat("++++++++  userCache Add LINEUP ({0}) userIndex({1}) userName({2}) ", userCache.Count.ToString("d"), userTeam.userIndex, userTeam.userName);
#endif

				return userTeam;
			}
		}

		Debug.LogError("lineupInfo or vsRankInfo == NULL");
		Debug.Break();

		return null;
	}

	public static UserTeamInfo Make(UserRosterInfo _rosterInfo, UserVsRankInfo _vsRankInfo)
	{
		UserTeamInfo userTeam;

		if (_rosterInfo != null)
		{
			if (_vsRankInfo != null)
			{
				if (_rosterInfo.userIndex != _vsRankInfo.userIndex)
				{
					Debug.LogError("Team Info USERINDEX NOT MATCH!");
					return null;
				}

				userTeam = new UserTeamInfo(_rosterInfo, _vsRankInfo);

				userCache.Add(userTeam.userIndex, userTeam);

#if !LIVE_SERVER
				Debug.LogFormat("++++++++  userCache Add ROSTER ({0}) userIndex({1}) userName({2}) ", userCache.Count.ToString("d"), userTeam.userIndex, userTeam.userName);
#endif

				return userTeam;
			}
		}

		Debug.LogError("rosterInfo or vsRankInfo == NULL");
		Debug.Break();
		return null;
	}
}
