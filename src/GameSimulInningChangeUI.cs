/*
 * Fills the inning-change panel, shown only in the ChangeInning state, with a title holding the
 * inning number and half marker, the team badge and cards for the next batters in the lineup.
 * Captions are set once in Init, while Apply runs again on each OnEnter that leaves the panel
 * active.
 */
using Match;
using Unit;
using UnityEngine;
using System;

public class GameSimulInningChangeUI : UIBase, IGameStateUI
{
	#region Members

	[Serializable]
	public class TitleGroup
	{
		#region Members

		public UILabel label_Inning;
		public UISprite sprite_TopInning;
		public UISprite sprite_BotInning;

		#endregion


		#region Functions

		public void Apply(GameScore gameScore)
		{
			if(label_Inning != null)
				UIUtil.SetLabel(label_Inning, (gameScore.inningType != InningType.Bottom) ? gameScore.inning : gameScore.inning + 1);

			if(sprite_TopInning != null)
				UIUtil.SetActive(sprite_TopInning, gameScore.inningType == InningType.Bottom);

			if(sprite_BotInning != null)
				UIUtil.SetActive(sprite_BotInning, gameScore.inningType == InningType.Top);
		}

		#endregion
	}

	[SerializeField]
	private TitleGroup titleGroup;

	[SerializeField]
	private TeamInfoUI unit_TeamInfo;

	[SerializeField]
	private GameSimulCardItem[] item_NextBatters = new GameSimulCardItem[3];

	[SerializeField]
	private StringUIs unit_Strings = new StringUIs(1);

	#endregion


	#region Properties

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }
	private Team offenceTeam { get { return gameMgr.defenseTeam; } }

	#endregion


	#region Functions

	public override void Init()
	{
		base.Init();
		SetStrings();
	}

	public void Apply()
	{
		if(titleGroup != null)
			titleGroup.Apply(gameScore);

		if(unit_TeamInfo != null)
		{
			unit_TeamInfo.Apply(offenceTeam.teamInfo);
			unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID, 0.4f);
		}

		// The batting order is used as a 0-based index into a nine-man lineup, so any value of 9
		// or more restarts at 0.
		int order = offenceTeam.curBattingOrder;

		if(9 <= order)
			order = 0;

		if(item_NextBatters != null)
		{
			int i = 0;

			// Cards are filled in order and the index wraps after 8; with curBattingOrder 7 and
			// three cards they show batters 7, 8 and 0. Every array slot must be assigned, because
			// elements are not null-checked.
			while(i < item_NextBatters.Length)
			{
				item_NextBatters[i].Apply(offenceTeam.batters[order], false);

				i++;
				order++;

				if(8 < order)
					order = 0;
			}
		}
	}

	private void SetStrings()
	{
		StringUIs.SetLabel(unit_Strings, 0, (int)StringType.UICAPTION_GAME_MYTEAM_ORDER);
	}


	#region IGameStateUI

	public void OnEnter(StateType state)
	{
		SetActive(state);

		if(isActive)
			Apply();
	}

	public void OnUpdate(StateType state)
	{

	}

	public void OnExit(StateType state)
	{

	}

	public void SetActive(StateType state)
	{
		bool flag = false;

		if(state == StateType.ChangeInning)
			flag = true;

		SetActive(flag);
	}

	#endregion

	#endregion
}
