/*
 * Fills a substitution panel from the first pending player change of the game manager's teams, and
 * shows it only while the match is in the ChangePlayer state. OnEnter toggles visibility through
 * SetActive, then, if the panel is active, writes the fixed captions and calls Apply. Apply takes
 * the defending team's change list first and falls back to the attacking team's. Either path sets
 * the title, the team badge and the outgoing and incoming player cards from entry 0 of the chosen
 * list; later entries are not shown.
 */
using Match;
using Unit;
using System;
using UnityEngine;

public class GameSimulChangeViewUI : UIBase, RelayEffect, IGameStateUI
{
	#region Members

	[SerializeField]
	private UILabel label_Title;
	[SerializeField]
	private TeamInfoUI unit_TeamInfo;
	[SerializeField]
	private GameSimulCardItem item_OutPlayer;
	[SerializeField]
	private GameSimulCardItem item_InPlayer;
	[SerializeField]
	private StringUIs unit_Strings = new StringUIs(3);

	#endregion


	#region Properties

	/// <summary>
	/// Resolved through the match singleton on every access, so the teams read below are the
	/// manager's current ones at call time.
	/// </summary>
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private Team defenceTeam { get { return gameMgr.defenseTeam; } }
	private Team offenceTeam { get { return gameMgr.attackTeam; } }

	#endregion


	#region Functions

	public void Apply()
	{
		// Defence wins when both teams have changes queued; if both lists are null or empty
		// nothing is updated and the panel keeps its previous contents.
		if(defenceTeam.changeList != null && 0 < defenceTeam.changeList.Count)
			ApplyForDefence();
		else if(offenceTeam.changeList != null && 0 < offenceTeam.changeList.Count)
			ApplyForOffence();
	}

	private void ApplyForDefence()
	{
		if(defenceTeam.changeList == null || defenceTeam.changeList.Count <= 0)
			return;

		// The incoming player's pitcher flag picks both the title string and which card overload
		// is used below.
		bool isPitcher = defenceTeam.changeList[0].inPlayer.isPitcher;

		if(label_Title != null)
			UIUtil.SetLabel(label_Title, isPitcher ? (int)StringType.NAME_PITCHERCHANGE : (int)StringType.NAME_CHANGE);

		if(unit_TeamInfo != null)
		{
			unit_TeamInfo.Apply(defenceTeam.teamInfo);
			unit_TeamInfo.SetTeamSubColorFromTeamID(defenceTeam.teamInfo.teamID, 0.4f);
		}

		if(item_OutPlayer != null)
		{
			// For a pitcher change each card gets only its own player; otherwise it also receives
			// the other player of the swap.
			if(isPitcher)
				item_OutPlayer.Apply(defenceTeam.changeList[0].outPlayer, isPitcher);
			else
				item_OutPlayer.Apply(defenceTeam.changeList[0].outPlayer, defenceTeam.changeList[0].inPlayer, isPitcher);
		}

		if(item_InPlayer != null)
		{
			if(isPitcher)
				item_InPlayer.Apply(defenceTeam.changeList[0].inPlayer, isPitcher);
			else
				item_InPlayer.Apply(defenceTeam.changeList[0].inPlayer, defenceTeam.changeList[0].outPlayer, isPitcher);
		}
	}

	private void ApplyForOffence()
	{
		if(offenceTeam.changeList == null || offenceTeam.changeList.Count <= 0)
			return;

		// The title is the pinch-hit caption when the incoming player is a batter, otherwise the
		// generic change caption.
		if(label_Title != null)
			UIUtil.SetLabel(label_Title, offenceTeam.changeList[0].inPlayer.isBatter ? (int)StringType.NAME_PINCHHIT : (int)StringType.NAME_CHANGE);

		if(unit_TeamInfo != null)
		{
			unit_TeamInfo.Apply(offenceTeam.teamInfo);
			unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID, 0.4f);
		}

		if(item_OutPlayer != null)
			item_OutPlayer.Apply(offenceTeam.changeList[0].outPlayer, offenceTeam.changeList[0].inPlayer, false);

		if(item_InPlayer != null)
			item_InPlayer.Apply(offenceTeam.changeList[0].inPlayer, offenceTeam.changeList[0].outPlayer, false);
	}

	private void SetStrings()
	{
		StringUIs.SetLabel(unit_Strings,   0, (int)StringType.UICAPTION_GAME_CURMEMBER);
		StringUIs.SetLabel(unit_Strings,   1, (int)StringType.UICAPTION_GATE_GET_TEAM);
		StringUIs.SetLabel(unit_Strings,   2, (int)StringType.UICAPTION_GAME_CHANGEMEMBER);
	}


	#region IGameStateUI

	public void OnEnter(Match.StateType state)
	{
		SetActive(state);

		if(isActive)
		{
			SetStrings();
			Apply();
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
		bool flag = false;

		if(state == Match.StateType.ChangePlayer)
			flag = true;

		SetActive(flag);
	}

	#endregion


	#region RelayEffect

	/// <summary>
	/// Completion is just the negation of isPlaying, which nothing in this class sets, so it
	/// follows whatever value the relay's driver assigns.
	/// </summary>
	public bool isComplete { get { return !isPlaying; } }
	public int playIndex { get; set; }
	public bool isPlaying { get; set; }
	public Action<int> onComplete { get; set; }

	public void OnPlay()
	{

	}

	public void OnUpdate()
	{

	}

	private bool IsPlaying()
	{
		return false;
	}

	#endregion

	#endregion
}
