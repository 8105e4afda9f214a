using UnityEngine;

/// <summary>
/// Asks how the next season match is played: by the user, relayed, or watched, whether it is a
/// quick play, and how many games a relayed start plays in a row (the quick or the simulated count).
/// OK stores the choice in the season manager before answering; cancel answers only.
/// </summary>
public class SeasonMatchPlaySelectBoxUI : UIBase
{
	[SerializeField] UIToggle toggle_Play;
	[SerializeField] UIToggle toggle_Relay;
	[SerializeField] UIToggle toggle_View;
	[SerializeField] UIToggle toggle_Quick;
	[SerializeField] UIInput input_Count;

	dgMsgInvoke onMsg;

	SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

	public override bool Shuts()
	{
		OnClickCancel();
		return true;
	}

	public void Apply(dgMsgInvoke onMsg)
	{
		this.onMsg = onMsg;

		Match.PlayType type = seasonMgr.playType;
		SetToggle(toggle_Play, type == Match.PlayType.Play);
		SetToggle(toggle_Relay, type == Match.PlayType.Relay);
		SetToggle(toggle_View, type == Match.PlayType.View);
		SetToggle(toggle_Quick, seasonMgr.playQuick);
	}

	void SetToggle(UIToggle toggle, bool value)
	{
		if (toggle != null)
			toggle.value = value;
	}

	Match.PlayType GetSelectType()
	{
		if (toggle_Relay != null && toggle_Relay.value)
			return Match.PlayType.Relay;
		if (toggle_View != null && toggle_View.value)
			return Match.PlayType.View;
		if (toggle_Play != null && toggle_Play.value)
			return Match.PlayType.Play;
		return seasonMgr.playType;
	}

	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		bool quick = (toggle_Quick != null) ? toggle_Quick.value : seasonMgr.playQuick;
		seasonMgr.ApplyPlayType(GetSelectType(), seasonMgr.playStyle, quick);
		int count;
		if (input_Count != null && int.TryParse(input_Count.value, out count)) {
			if (quick)
				seasonMgr.ApplyQuickCount(count);
			else
				seasonMgr.ApplySimulCount(count);
		}
		Answer(MsgID.Ok);
	}

	public void OnClickCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Answer(MsgID.Cancel);
	}

	void Answer(MsgID id)
	{
		dgMsgInvoke msg = onMsg;
		onMsg = null;
		Close();
		if (msg != null)
			msg(id);
	}

	public static SeasonMatchPlaySelectBoxUI Open(dgMsgInvoke onMsg)
	{
		SeasonMatchPlaySelectBoxUI ui = MainUI.ActiveUI<SeasonMatchPlaySelectBoxUI>(UI.SeasonMatchPlaySelectBoxUI, new UIResc("ui/season/matchplayselectbox"), true, false);
		if (ui != null)
			ui.Apply(onMsg);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchPlaySelectBoxUI>(UI.SeasonMatchPlaySelectBoxUI);
	}
}
