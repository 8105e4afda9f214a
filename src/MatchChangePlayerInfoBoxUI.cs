/*
 * Fills a match player info box used when swapping players. Apply first stores the pitcher mode,
 * then takes one of two paths. With no player, it shows one of two empty-slot groups and hides the
 * player widgets. With a player, it fills the base info, position or pitch rank, stamina and
 * skill. The mode lives in a property, so the two-argument Apply reuses whatever the last
 * three-argument call set (false by default). The card icon atlas pass runs last, after every
 * child widget is filled.
 */
using UnityEngine;

public class MatchChangePlayerInfoBoxUI : UIBase
{
	[SerializeField]						Unit.PlayerBaseUI			unit_PlayerBase;

	[SerializeField]						GameObject					go_RootPositionRank;
											/// <summary>
											/// Not serialized: SetPositionRankUI creates it from a
											/// prefab under go_RootPositionRank and caches it here.
											/// </summary>
											Unit.PlayerPositionRankUI	unit_PositionRank;
	[SerializeField]						GameObject					go_RootPitchRank;
											/// <summary>
											/// Not serialized: SetPitchRankUI creates it from a
											/// prefab under go_RootPitchRank and caches it here.
											/// </summary>
											Unit.PlayerPitchRankUI		unit_PitchRank;

	[SerializeField]						UIProgressBar				progress_Stamina;
	[SerializeField]						UILabel						label_SkillName;
	[SerializeField]						ToolTip						item_ToolTip;

	[SerializeField]						GameObject					go_NullGroup;
	[SerializeField]						GameObject					go_NullPitcherGroup;
	private bool							isPitcher				{ get; set; }


	public override void Clear()
	{
		base.Clear();
	}


	public void Apply(Match.Player player, bool bPitcher, Match.Player outPlayer = null)
	{
		isPitcher = bPitcher;
		this.Apply(player, outPlayer);
	}

	public void Apply(Match.Player player, Match.Player outPlayer = null)
	{
		if (null == player)
		{
			// The pitcher empty group is chosen only when the outgoing player has the pitcher
			// flag, has P, SP, RP or CP as main position, and has zero at index 5 of his pitcher
			// record; otherwise the general empty group is shown.
			bool bNullPlayer = false;

			if (null != go_NullPitcherGroup && null != outPlayer)// P 포지션 작업
			{
				if (outPlayer.isPitcher
					&& (outPlayer.playerBase.mainPosition == PlayerPosition.P
						|| outPlayer.playerBase.mainPosition == PlayerPosition.SP
						|| outPlayer.playerBase.mainPosition == PlayerPosition.RP
						|| outPlayer.playerBase.mainPosition == PlayerPosition.CP))
				{
					if (outPlayer.recorder.pitcherRecord.record[5] == 0)
						bNullPlayer = true;
				}

				// From the second inning onward, an outgoing player in the SP position never
				// selects the pitcher empty group, overriding the check above.
				if (Match.Instance.gameMgr.gameInfo.inning != 1 && outPlayer.position == PlayerPosition.SP)
					bNullPlayer = false;
			}

			UIUtil.SetActive(go_NullPitcherGroup, bNullPlayer);
			if (null != go_NullGroup)
				UIUtil.SetActive(go_NullGroup, !bNullPlayer);

			// Player widgets are hidden so a previous player's data does not stay visible beside
			// the empty group.
			Reset();
			return;
		}

		if (null != go_NullGroup)				UIUtil.SetActive(go_NullGroup, false);
		if (null != go_NullPitcherGroup)		UIUtil.SetActive(go_NullPitcherGroup, false);

		// All units are activated first; the rank setters then hide the one not matching the mode,
		// e.g. a pitcher shows the pitch rank and hides the position rank.
		SetActivePlayer(true);
		SetPlayerBaseUI(player);

		SetPositionRankUI(player, isPitcher);
		SetPitchRankUI(player, isPitcher);

		SetStamina(player, isPitcher);
		SetSkill(player.playerBase);
		Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);
	}


	public void Reset()
	{
		SetActivePlayer(false);
	}


	private void SetActivePlayer(bool bActive)
	{
		if (null != unit_PlayerBase)			unit_PlayerBase.SetActive(bActive);
		if (null != unit_PositionRank)			unit_PositionRank.SetActive(bActive);
		if (null != unit_PitchRank)				unit_PitchRank.SetActive(bActive);
	}


	private void SetPlayerBaseUI(Match.Player player)
	{
		if (null != unit_PlayerBase)
		{
			unit_PlayerBase.Apply(player.playerBase);
			unit_PlayerBase.SetPlayerPosition(player.playerBase.mainPosition, true);
			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}
	}


	private void SetPositionRankUI(Match.Player player, bool bPitcher)
	{
		// If the prefab load yields null, the rank step is skipped and the load is tried again on
		// the next Apply.
		if (null == unit_PositionRank)
			unit_PositionRank = UIUtil.GetPrefab<Unit.PlayerPositionRankUI>(go_RootPositionRank, new UIResc("AssetFolder/_UI_/RecordNormal/PlayerPositionRank"), true);

		if (null != unit_PositionRank)
		{
			unit_PositionRank.Apply(player.playerBase);
			unit_PositionRank.SetActive(!bPitcher);
		}
	}


	private void SetPitchRankUI(Match.Player player, bool bPitcher)
	{
		if (null == unit_PitchRank)
			unit_PitchRank = UIUtil.GetPrefab<Unit.PlayerPitchRankUI>(go_RootPitchRank, new UIResc("AssetFolder/_UI_/RecordNormal/PlayerPitchRank"), true);

		if (null != unit_PitchRank)
		{
			unit_PitchRank.SetActive(bPitcher);
			unit_PitchRank.Apply(player);
		}
	}


	private void SetStamina(Match.Player player, bool bPitcher)
	{
		if (null != progress_Stamina)
		{
			// The stamina bar is shown and filled only in pitcher mode.
			UIUtil.SetActive(progress_Stamina, bPitcher);
			if (bPitcher)
				UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate, true);
		}
	}


	private void SetSkill(PlayerBase player)
	{
		if (null == player)
			return;

		// A skillUID of zero or less means no skill, so the table lookup is done only for positive
		// ids.
		SkillData skillData = 0 < player.skillUID ? SkillListTBL.GetData(player.skillUID) : null;

		if (null != label_SkillName)
		{
			// With no skill, the label and tooltip are hidden but still receive the text for
			// string id 910113.
			UIUtil.SetActive(label_SkillName, null == skillData ? false : true);
			UIUtil.SetLabel(label_SkillName, Manage.Utility.GetString(null == skillData ? 910113 : skillData.nameID));
		}

		if (null != item_ToolTip)
		{
			UIUtil.SetActive(item_ToolTip, null == skillData ? false : true);
			item_ToolTip.SetString(Manage.Utility.GetString(null == skillData ? 910113 : skillData.skillExplainID));
			item_ToolTip.SetStringColor(CustomColor.Color_12);
		}
	}
}
