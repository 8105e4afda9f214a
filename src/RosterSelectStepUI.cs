using System;
using UnityEngine;

/// <summary>
/// Roster step with one card picked: shows that player and a cancel button. Enter shows this step
/// and Exit hides it.
/// </summary>
public class RosterSelectStepUI : UIBase, IState
{
	[SerializeField] PlayerInfoBoxUI playerBoxUI;

	public Action onClickCancel;

	public int currUID { get; private set; }

	public void Apply(TeamManage.SetInfo setInfo)
	{
		PlayerBase player = setInfo.isDestCard ? setInfo.destPlayer : setInfo.srcPlayer;
		currUID = (player == null) ? 0 : player.uniqueID;
		if (playerBoxUI != null && player != null)
			playerBoxUI.Apply(player);
	}

	public void OnClickCancel()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onClickCancel != null)
			onClickCancel();
	}

	public void Enter()
	{
		SetActive(true);
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		SetActive(false);
	}
}
