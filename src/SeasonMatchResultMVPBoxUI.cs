using UnityEngine;

/// <summary>
/// The round's MVP of the user's team after a season match (or the all-star game): the card and
/// the round it was won in. OK closes the box and calls back.
/// </summary>
public class SeasonMatchResultMVPBoxUI : UIBase
{
	[SerializeField] Unit.PlayerBaseUI	uiPlayer;
	[SerializeField] UILabel			label_Round;
	[SerializeField] GameObject			goAllStarMark;

	dgOnUIEvent onOk;

	public override bool Shuts()
	{
		OnClickOk();
		return true;
	}

	public void Apply(PlayerBase mvp, int roundNo, bool isAllStar, dgOnUIEvent onOk)
	{
		this.onOk = onOk;

		if (uiPlayer != null)
			uiPlayer.Apply(mvp);
		UIUtil.SetLabel(label_Round, roundNo.ToString());
		if (goAllStarMark != null)
			goAllStarMark.SetActive(isAllStar);
	}

	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		dgOnUIEvent ok = onOk;
		onOk = null;
		Close();
		if (ok != null)
			ok();
	}

	public static SeasonMatchResultMVPBoxUI Open(PlayerBase mvp, int roundNo, bool isAllStar, dgOnUIEvent onOk)
	{
		SeasonMatchResultMVPBoxUI ui = MainUI.ActiveUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI, new UIResc("ui/season/matchresultmvpbox"), true, false);
		if (ui != null)
			ui.Apply(mvp, roundNo, isAllStar, onOk);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI);
	}
}
