using System;
using UnityEngine;

/// <summary>
/// Roster step with both cards picked: shows the two players side by side with a change button
/// and a cancel button for each side. Enter shows this step and Exit hides it.
/// </summary>
public class RosterChangeStepUI : UIBase, IState
{
	[Header("Dest")]
	[SerializeField] PlayerInfoBoxUI playerBoxUI_Dest;
	[Header("Src")]
	[SerializeField] PlayerInfoBoxUI playerBoxUI_Src;

	public Action onClickChange;
	public Action onClickDestCancel;
	public Action onClickSrcCancel;

	public int currDestUID { get; private set; }
	public int currSrcUID { get; private set; }

	public void Apply(TeamManage.SetInfo setInfo)
	{
		currDestUID = setInfo.destUID;
		currSrcUID = setInfo.srcUID;
		if (playerBoxUI_Dest != null && setInfo.destPlayer != null)
			playerBoxUI_Dest.Apply(setInfo.destPlayer);
		if (playerBoxUI_Src != null && setInfo.srcPlayer != null)
			playerBoxUI_Src.Apply(setInfo.srcPlayer);
	}

	public void OnClickChange()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickChange != null)
			onClickChange();
	}

	public void OnClickDestCancel()
	{
		if (onClickDestCancel != null)
			onClickDestCancel();
	}

	public void OnClickSrcCancel()
	{
		if (onClickSrcCancel != null)
			onClickSrcCancel();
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
