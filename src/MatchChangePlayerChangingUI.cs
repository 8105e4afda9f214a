using System;
using System.Collections.Generic;
using UnityEngine;
using Match;

/// <summary>
/// The swap screen of the player change popup: the user picks a player of his team to take
/// out and one to put in, then confirms (onChangeCompelte with the swaps) or cancels.
/// </summary>
public class MatchChangePlayerChangingUI : UIBase, IState
{
	[SerializeField] private UILabel label_OutPlayer;
	[SerializeField] private UILabel label_InPlayer;

	public Action onChangeCancel { get; set; }
	public Action<List<ChangeData>> onChangeCompelte { get; set; }

	public MatchPlayerChange.ChangingStep step { get; private set; }

	private List<ChangeData> changes = new List<ChangeData>();
	private Player outPlayer;
	private Player inPlayer;

	#region IState
	public void Enter()
	{
		changes.Clear();
		ResetSelect();
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		ResetSelect();
	}
	#endregion

	/// <summary>
	/// The player to take out; the step then waits for the one to put in.
	/// </summary>
	public void SelectMain(Player player)
	{
		outPlayer = player;
		inPlayer = null;
		step = (player != null) ? MatchPlayerChange.ChangingStep.SubSelect : MatchPlayerChange.ChangingStep.MainSelect;
		Refresh();
	}

	public void SelectSub(Player player)
	{
		if (outPlayer == null)
			return;

		inPlayer = player;
		step = (player != null) ? MatchPlayerChange.ChangingStep.Changeable : MatchPlayerChange.ChangingStep.SubSelect;
		Refresh();
	}

	/// <summary>
	/// Confirms the swap picked so far.
	/// </summary>
	public void OnClickChange()
	{
		if (step != MatchPlayerChange.ChangingStep.Changeable)
			return;

		changes.Add(new ChangeData(outPlayer.playerID, inPlayer.playerID));

		if (onChangeCompelte != null)
			onChangeCompelte(new List<ChangeData>(changes));

		ResetSelect();
	}

	public void OnClickCancel()
	{
		if (onChangeCancel != null)
			onChangeCancel();
	}

	private void ResetSelect()
	{
		outPlayer = null;
		inPlayer = null;
		step = MatchPlayerChange.ChangingStep.MainSelect;
		Refresh();
	}

	private void Refresh()
	{
		UIUtil.SetLabel(label_OutPlayer, outPlayer != null && outPlayer.playerBase != null ? outPlayer.playerBase.name : string.Empty);
		UIUtil.SetLabel(label_InPlayer, inPlayer != null && inPlayer.playerBase != null ? inPlayer.playerBase.name : string.Empty);
	}
}
