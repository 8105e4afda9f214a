using UnityEngine;
using Match;

/// <summary>
/// The match the next GamePlayScene plays. A mode scene names its mode (OnMatchMode) before it
/// loads GamePlayScene, and GameLoadScene takes that mode's match data from here. With no data
/// (matchDataMgr null) GameLoadScene builds a test match.
/// </summary>
public static class GameData
{
	public static GameMode matchMode { get; private set; }

	public static DataManager matchDataMgr
	{
		get
		{
			switch (matchMode)
			{
			case GameMode.Season:	return Singleton<SeasonManager>.Inst.matchDataMgr;
			case GameMode.Versus:	return Singleton<VersusManager>.Inst.matchDataMgr;
			case GameMode.TurnVersus:	return Singleton<TurnVersusManager>.Inst.matchDataMgr;
			case GameMode.Tutorial:	return Singleton<TutorialManager>.Inst.matchDataMgr;
			case GameMode.HomerunMode:	return Singleton<HomerunManager>.Inst.matchDataMgr;
			}
			return null;
		}
	}

	public static void OnMatchMode(GameMode mode)
	{
		matchMode = mode;
	}
}
