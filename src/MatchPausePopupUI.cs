/// <summary>
/// Runs the pause popup: sets its labels from string ids, passes config and change clicks to
/// delegates set by its owner, and asks the game to exit. Continue, cancel and Shuts all go through
/// Close, which hides the popup and calls gameInterface.OnTime(false, true). As a game state UI it
/// hides itself on every state entry. On entries other than Pause it also updates the change
/// button, which is enabled only in PitchAndSteal and only if the match is not an AI game outside
/// view mode.
/// </summary>
public class MatchPausePopupUI : UIBase, Match.IGameStateUI
{
	[UnityEngine.SerializeField]
	private UIButton button_Change;

	[UnityEngine.SerializeField]
	private Unit.StringUIs unit_Strings;

	[UnityEngine.SerializeField]
	private UILabel label_ChangeNoti;

	[UnityEngine.SerializeField]
	private UILabel label_VersusDesc;

	public System.Action onClickConfig;

	public System.Action onClickChange;

	public System.Action onClickContinue;

	public System.Action onClickExit;

	private Match.GameManager gameMgr
	{
		get
		{
			return Match.Instance.gameMgr;
		}
	}

	private Match.GameInterface gameInterface
	{
		get
		{
			return gameMgr.gameInterface;
		}
	}

	public override void Init()
	{
		base.Init();
		// All the labels, including the versus description, are set only when unit_Strings exists.
		// Slot 5 depends on homerun mode, and the versus description shows only for NetworkAI.
		if (unit_Strings != null)
		{
			Unit.StringUIs.SetLabel(unit_Strings, 0, 910050);
			Unit.StringUIs.SetLabel(unit_Strings, 1, 910038);
			Unit.StringUIs.SetLabel(unit_Strings, 2, 910039);
			Unit.StringUIs.SetLabel(unit_Strings, 3, 910040);
			Unit.StringUIs.SetLabel(unit_Strings, 4, 910041);
			Unit.StringUIs.SetLabel(unit_Strings, 5, gameMgr.isHomerunMode ? 910343 : 910340);
			UIUtil.SetLabel(label_ChangeNoti, 910376);
			UIUtil.SetLabel(label_VersusDesc, 910378);
			UIUtil.SetActive(label_VersusDesc, gameMgr.curModuleType == Match.PlayModuleType.NetworkAI);
		}
		// The change notice always starts hidden, and SetEnableButton decides later whether to
		// show it.
		UIUtil.SetActive(label_ChangeNoti, false);
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public void Close()
	{
		SetActive(false);
		gameInterface.OnTime(false, true);
	}

	public void OnClickConfig()
	{
		if (onClickConfig != null)
		{
			onClickConfig();
		}
	}

	public void OnClickChange()
	{
		if (onClickChange != null)
		{
			onClickChange();
		}
	}

	public void OnClickContinue()
	{
		Close();
	}

	public void OnClickExit()
	{
		gameInterface.OnGameExit(Match.Instance.gameMode, gameMgr.curModuleType);
	}

	public void OnCancel()
	{
		Close();
	}

	private void SetEnableButton(Match.StateType state)
	{
		if (button_Change == null)
		{
			return;
		}
		// The notice appears under the same condition that keeps the change button disabled in
		// PitchAndSteal, which is an AI game that is not a view game.
		UIUtil.SetActive(label_ChangeNoti, gameMgr.isAIGame && !gameMgr.isViewGame);
		if (state == Match.StateType.PitchAndSteal)
		{
			SetEnable(button_Change, !(gameMgr.isAIGame && !gameMgr.isViewGame));
		}
		else
		{
			SetEnable(button_Change, false);
		}
	}

	private void SetEnable(UIButton btn, bool bEnable)
	{
		if (btn == null)
		{
			return;
		}
		UIUtil.SetButtonEnable(btn, bEnable);
		UIWidget uIWidget = btn.GetComponent<UIWidget>();
		if (uIWidget != null)
		{
			// A disabled button is also dimmed to 0.4 alpha, so players can see it cannot be
			// pressed.
			uIWidget.alpha = ((!bEnable) ? 0.4f : 1f);
		}
	}

	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		if (state != Match.StateType.Pause)
		{
			SetEnableButton(state);
		}
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		// This is always false, so OnEnter hides the popup whatever the state.
		bool active = false;
		SetActive(active);
	}
}
