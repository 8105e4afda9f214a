/*
 * Shows one award card in a rotating award list. Apply records the award type and display order,
 * sets the empty-state text, then fills up to three ranked player slots from the given list. Slots
 * beyond the list length are hidden, and an empty list swaps the ranking group for the empty
 * group. The owning list reads RECORD_TYPE and ORDER back to find a card and to title it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Season;

public class SeasonMainAwardRankItemUI : UIBase
{
	[SerializeField] GameObject go_RankingListGroup; // 랭킹 목록
	[SerializeField] GameObject go_RankingEmptyGroup; // 랭킹 빈 목록
	[SerializeField] UILabel label_EmptyDesc; // 비어있음 글씨

	/// <summary>
	/// Award type of the last Apply; the list reads it through RECORD_TYPE to choose the title when
	/// this card is centred.
	/// </summary>
	Season.PlayerAwardType currRecordType;
	public Season.PlayerAwardType RECORD_TYPE { get { return currRecordType; } }

	/// <summary>
	/// Scroll order given to Apply (1 to 14 in the owning list); the list matches it through ORDER
	/// when auto scrolling.
	/// </summary>
	int order;
	public int ORDER { get { return order; } }

	/// <summary>
	/// Fixed at three slots, indexed by rank minus one; SetPlayerListInfo reads indexes 0 to 2
	/// only.
	/// </summary>
	[SerializeField] MainAwardRankPlayerItemUI[] uiRankPlayer = new MainAwardRankPlayerItemUI[3];

	[Serializable]
	public class MainAwardRankPlayerItemUI
	{
		[SerializeField] GameObject gameObject;
		[SerializeField] Unit.PlayerBaseUI uiPlayerBase;
		[SerializeField] UISprite sprite_Check;
		[SerializeField] UISprite sprite_Rank;
		[SerializeField] UILabel label_Rank;
		[SerializeField] UILabel label_Point;

		public void Apply(PlayerAwardType type, PlayerBase pb, int rank, int point, bool userTeam)
		{
			uiPlayerBase.Apply(pb);
			UIUtil.SetLabel(label_Rank, rank);
			// The background colour depends only on the rank number, and the check mark shows only
			// for the user's team.
			UIUtil.SetColor(sprite_Rank, Manage.Utility.GetColorByRankBG(rank));
			UIUtil.SetActive(sprite_Check, userTeam);
			UIUtil.SetLabel(label_Point, point);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(gameObject, bActive);
		}
	}

	public void Apply(PlayerAwardType awardType, byte order, List<PlayerPoint> playerList)
	{
		currRecordType = awardType;
		this.order = order;

		SetDefaultUI();
		SetPlayerListInfo(playerList);
	}

	void SetDefaultUI()
	{
		UIUtil.SetLabel(label_EmptyDesc, Manage.Utility.GetString(911145));
	} // SetDefaultUI()

	// 몇 점
	void SetPlayerListInfo(List<PlayerPoint> playerList)
	{
		int count = playerList.Count;
		int maxCount = 3;

		// Visibility follows the list length alone, so a slot whose entry is null or has no player
		// base stays visible with whatever it showed before.
		for (int i = 0; i < maxCount; i++)
		{
			if (i < count)
				uiRankPlayer[i].SetActive(true);
			else
				uiRankPlayer[i].SetActive(false);
		}

		if (count != 0)
		{
			UIUtil.SetActive(go_RankingListGroup, true);
			UIUtil.SetActive(go_RankingEmptyGroup, false);
		}
		else
		{
			UIUtil.SetActive(go_RankingListGroup, false);
			UIUtil.SetActive(go_RankingEmptyGroup, true);
		}

		// Entries past the third are ignored, and rank is index plus one, so playerList[0] is
		// shown as rank 1.
		for (int i = 0; i < maxCount; i++)
		{
			if (i >= count)
				break;

			PlayerPoint playerPoint = playerList[i];
			if (playerPoint == null)
				continue;

			var pb = Season.Utility.GetPlayerBase(playerPoint.record);
			if (pb != null)
				uiRankPlayer[i].Apply(currRecordType, pb, i + 1, playerPoint.point, playerPoint.userTeam);
		}
	} // SetPlayerListInfo()
}
