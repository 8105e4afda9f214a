using UnityEngine;

/// <summary>
/// The scout screen: the send box lists the scouter kinds, the player box shows the report of the
/// selected scouter. The scene wires the click listeners.
/// </summary>
public class PlayerRecruitScoutSceneUI : UIManager
{
	[SerializeField] ScoutSendBoxUI scoutSendBox = null;
	[SerializeField] ScoutPlayerBoxUI scoutPlayerBox = null;

	public dgOnClickEvent onClickBack;
	public dgOnClickScouter onClickScout;
	public dgOnClickRecruit onClickRecruit;
	public dgOnUIEvent onClickRefreshReport;

	public ScoutSendBoxUI uiScoutSendBox { get { return scoutSendBox; } }
	public ScoutPlayerBoxUI uiScoutPlayerBox { get { return scoutPlayerBox; } }

	public override void Init()
	{
		base.Init();

		scoutSendBox.Init();
		scoutSendBox.onClickScout = OnClickScout;
		scoutSendBox.ApplyDefault();

		scoutPlayerBox.Init();
		scoutPlayerBox.onClickRecruit = OnClickRecruit;
		scoutPlayerBox.onClickRefreshReport = OnClickRefreshReport;

		ChangeScoutSceneState(SCOUT_STATE.eSTS_SCOUT_SEND);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Shows the send box or the report box and records the state on the manager.
	/// </summary>
	public void ChangeScoutSceneState(SCOUT_STATE state)
	{
		Singleton<ScoutManager>.Inst.OnStatus(state);

		scoutSendBox.SetActive(state == SCOUT_STATE.eSTS_SCOUT_SEND);
		scoutPlayerBox.SetActive(state == SCOUT_STATE.eSTS_SCOUT_REPORT);
	}

	/// <summary>
	/// Back to the list with no scouter chosen.
	/// </summary>
	public void InitScouterDefaultInfo()
	{
		scoutPlayerBox.SetTime(int.MinValue);
	}

	public void SetScouterTimeInfo(byte scoutKind, int second)
	{
		scoutSendBox.SetScouterTimeInfo(scoutKind, second);
	}

	/// <summary>
	/// The selected scouter's time left in the report; int.MinValue hides it.
	/// </summary>
	public void SetScouterTime_Player(int second)
	{
		scoutPlayerBox.SetTime(second);
	}

	public void RefreshFreeTimeInfo(byte scoutKind, int second)
	{
		scoutSendBox.RefrechFreeTimeInfo(scoutKind, second);
	}

	public void OnClickScout(byte scoutKind)
	{
		if (onClickScout != null)
			onClickScout(scoutKind);
	}

	public void OnClickRecruit(byte playerIndex)
	{
		if (onClickRecruit != null)
			onClickRecruit(playerIndex);
	}

	public void OnClickRefreshReport()
	{
		if (onClickRefreshReport != null)
			onClickRefreshReport();
	}

	public void OnClickBack()
	{
		if (onClickBack != null)
			onClickBack();
	}
}
