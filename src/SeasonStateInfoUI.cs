using UnityEngine;

/// <summary>
/// State panel of the season info page: shows the view of what the round holds (the next match,
/// the home-run derby, the all-star game or the break) and hides the others.
/// </summary>
public class SeasonStateInfoUI : UIBase
{
	/// <summary>
	/// One state view of the panel.
	/// </summary>
	public interface IAction
	{
		void Apply();
		void Refresh();
	}

	[SerializeField] SeasonMatchPlayingStateUI	uiMatchPlaying;
	[SerializeField] SeasonHomerunDerbyStateUI	uiHomerunDerby;
	[SerializeField] SeasonAllStarGameStateUI	uiAllStarGame;
	[SerializeField] SeasonBreakTimeStateUI		uiBreakTime;

	IAction currAction;

	public override void Init()
	{
		base.Init();
		foreach (UIBase ui in States()) {
			if (ui != null) {
				ui.Init();
				ui.SetActive(false);
			}
		}
	}

	public override void Clear()
	{
		currAction = null;
		base.Clear();
	}

	UIBase[] States()
	{
		return new UIBase[] { uiMatchPlaying, uiHomerunDerby, uiAllStarGame, uiBreakTime };
	}

	UIBase GetState(SeasonMainScene.Mode mode)
	{
		switch (mode) {
		case SeasonMainScene.Mode.HomerunDerby:	return uiHomerunDerby;
		case SeasonMainScene.Mode.AllStar:		return uiAllStarGame;
		case SeasonMainScene.Mode.BreakTime:	return uiBreakTime;
		}
		return uiMatchPlaying;
	}

	public void Apply(SeasonManager sMgr, SeasonMainScene.Mode mode)
	{
		UIBase state = GetState(mode);
		foreach (UIBase ui in States()) {
			if (ui != null) {
				ui.SetActive(ui == state);
			}
		}
		currAction = state as IAction;
		if (currAction != null) {
			currAction.Apply();
		}
	}

	public void Refresh(SeasonManager sMgr)
	{
		if (currAction != null) {
			currAction.Refresh();
		}
	}
}
