using UnityEngine;

/// <summary>
/// Season auto play: sits on the app's lasting object and steps Season.AutoPlayer every frame.
/// AutoPlaying starts a run of games with the season's current play settings. In test mode season
/// matches start without spending a quick ticket. It is the auto player's control: the auto play
/// screen shows the games played and its break stops the run (a start that is refused leaves it
/// waiting until then).
/// </summary>
public class SeasonAutoTool : MonoBehaviour, Season.Auto.IControl
{
	public static bool isTest { get; set; }

	public static void Active(GameObject go)
	{
		if (go.GetComponent<SeasonAutoTool>() == null)
		{
			go.AddComponent<SeasonAutoTool>();
		}
	}

	/// <summary>
	/// Starts playing playCount games in a row. False, and nothing starts, when there is no game
	/// to play.
	/// </summary>
	public static bool AutoPlaying(int playCount)
	{
		if (playCount <= 0)
			return false;

		SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
		Season.Auto.Config cfg = new Season.Auto.Config();
		cfg.maxPlayCount = playCount;
		cfg.playQuick = seasonMgr.playQuick;
		cfg.playType = seasonMgr.playType;
		cfg.playRoster = seasonMgr.playRoster;

		Season.AutoPlayer autoPlayer = Singleton<Season.AutoPlayer>.Inst;
		if (autoPlayer.delayTimer == null)
		{
			autoPlayer.delayTimer = new ExpireTimer();
		}
		autoPlayer.Play(cfg, FindObjectOfType<SeasonAutoTool>());
		return true;
	}

	void Update()
	{
		Singleton<Season.AutoPlayer>.Inst.Update();
	}

	public void OnActiveUI(int playCount, int maxCount, dgOnUIEvent onBreak)
	{
		SeasonAutoPlayUI.Active(playCount, maxCount, onBreak);
	}

	public void OnRefreshUI(int playCount, int maxCount)
	{
		SeasonAutoPlayUI.Refresh(playCount, maxCount);
	}

	public void OnBreakUI()
	{
		SeasonAutoPlayUI.Break();
	}

	public void OnLOG(Season.Auto.Step step, string logInfo)
	{
		Debug.LogFormat("[SeasonAuto] {0}: {1}", step, logInfo);
	}
}
