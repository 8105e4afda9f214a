/*
 * Drives a scrolling list of season award cards that advances on its own every two seconds. Init
 * builds the item pool, hooks the centre-on-child callback and creates the timer. Apply then
 * rebuilds every card and starts the rotation, so Init must run first. Each card gets a fixed
 * order from 1 to 14, and Update, through SetNextScroll, centres the card whose order follows
 * currScrollOrder. When centring finishes, OnFinishedScrollCenter writes the centred card's award
 * title into the title label.
 */
using UnityEngine;
using System.Collections.Generic;
using Season;
using System;

public class SeasonMainAwardRankUI : UIBase 
{
	bool					isActiveAutoScroll	= false;
	/// <summary>
	/// Order of the card most recently targeted for centring; it wraps to 0 after the last child.
	/// </summary>
	byte					currScrollOrder		= 0;
	ExpireTimer				timer;

	[SerializeField] Unit.StringUIs		stringUIs = new Unit.StringUIs(1);
	[SerializeField]	Unit.ScrollViewUI 	uiAwardRankList;	// 로테이션

	SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
	int userTeamID { get { return seasonMgr.userTeamID; } } 

	public override void Init()
	{
		base.Init();
		uiAwardRankList.MakeGameObjectPool(14, 1);

		// Every finished centring updates the title label through OnFinishedScrollCenter.
		uiAwardRankList.grid.GetComponent<UICenterOnChild>().onCenter = OnFinishedScrollCenter;
		isActiveAutoScroll = false;

		timer = new ExpireTimer();

		SetDefaultUI();
	}


	void Update()
	{
		if (isActiveAutoScroll)
		{
			if (timer.isExpire)
			{
				// The timer is re-armed only after it expires, so cards advance once every two
				// seconds while rotation is on.
				SetNextScroll();
				timer.Active(2f);
			}
		}
	} // Update()

	void SetDefaultUI() 
	{
		stringUIs.SetLabel(0, Manage.Utility.GetString(911013));
	}

	// 항목 세팅
	public void Apply()
	{
		if (uiAwardRankList == null)
			return;

		uiAwardRankList.RemoveAll();

		// Walks enum values 0 to 30, and only the fourteen listed awards produce cards. The byte
		// argument is each card's scroll order, which does not follow enum order. MVP, Pitcher,
		// Batter and CP use ranking group keys 0 (the default), 1, 2 and 3, while the Golden
		// awards look up a position ranking.
		for (int i = 0; i < 31; i++)
		{
			switch((Season.PlayerAwardType)i)
			{
			case Season.PlayerAwardType.Season_MVP:
				ApplyItem((Season.PlayerAwardType)i, (byte)1, userTeamID);
				break; 

			case Season.PlayerAwardType.Best_Batter:
				ApplyItem((Season.PlayerAwardType)i, (byte)3, userTeamID, 2);
				break; 

			case Season.PlayerAwardType.Best_Pitcher:
				ApplyItem((Season.PlayerAwardType)i, (byte)2, userTeamID, 1);
				break; 

			case Season.PlayerAwardType.Best_CP:
				ApplyItem((Season.PlayerAwardType)i, (byte)4, userTeamID, 3);
				break; 

			case Season.PlayerAwardType.Golden_LF:
				ApplyItem((Season.PlayerAwardType)i, (byte)10, PlayerPosition.LF, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_CF:
				ApplyItem((Season.PlayerAwardType)i, (byte)11, PlayerPosition.CF, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_RF:
				ApplyItem((Season.PlayerAwardType)i, (byte)12, PlayerPosition.RF, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_DH:
				ApplyItem((Season.PlayerAwardType)i, (byte)13, PlayerPosition.DH, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_P:
				ApplyItem((Season.PlayerAwardType)i, (byte)14, PlayerPosition.P, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_C:
				ApplyItem((Season.PlayerAwardType)i, (byte)5, PlayerPosition.C, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_1B:
				ApplyItem((Season.PlayerAwardType)i, (byte)6, PlayerPosition.FB, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_2B:
				ApplyItem((Season.PlayerAwardType)i, (byte)7, PlayerPosition.SB, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_3B:
				ApplyItem((Season.PlayerAwardType)i, (byte)8, PlayerPosition.TB, userTeamID);
				break; 

			case Season.PlayerAwardType.Golden_SS:
				ApplyItem((Season.PlayerAwardType)i, (byte)9, PlayerPosition.SS, userTeamID);
				break; 
			}
		}

		// Scrolling is reset to the start before the rotation begins.
		uiAwardRankList.ResetPosition();
		SetActiveAutoScroll(true, 2f);
	} // Apply()

	// 항목 추가
	void ApplyItem(PlayerAwardType type, byte order, PlayerPosition pos, int userTeamID)
	{
		List<PlayerPoint> list = new List<PlayerPoint>();
		// With no position info, no card is made for this award, which leaves a gap in the order
		// sequence.
		PlayerPosInfo posInfo = seasonMgr.playerPosRanking.FindPlayerPosInfo(pos);
		if (posInfo == null)
			return;

		// Copies at most the first three players, in ranking order.
		for (int i = 0; i < posInfo.players.Count; i++)
		{
			if (i >= 3)
				break;
			
			list.Add(posInfo.players[i]);
		}

		SeasonMainAwardRankItemUI ui = null;

		ui = uiAwardRankList.AddItem<SeasonMainAwardRankItemUI>();
		if (ui != null)
		{
			ui.Apply(type, order, list);
		}

		// Order 5 gives the object name Item05.
		ui.name = string.Format("Item{0}", order.ToString("00"));
		uiAwardRankList.Reposition();
	} // ApplyItem()

	void ApplyItem(PlayerAwardType type, byte order, int userTeamID, int groupKey = 0)
	{
		// Asks for the top three of the group key. Null entries are dropped, so fewer than three
		// players may reach the card.
		List<PlayerPoint> topList = seasonMgr.playerPosRanking.GetTopPlayerList(groupKey, 3);
		List<PlayerPoint> list = new List<PlayerPoint>();

		for (int i = 0; i < 3; i++)
		{
			if (i >= topList.Count)
				break;

			PlayerPoint pp = topList[i];
			if (pp == null)
				continue;

			list.Add(pp);
		}
			
		SeasonMainAwardRankItemUI ui = null;

		ui = uiAwardRankList.AddItem<SeasonMainAwardRankItemUI>();
		if (ui != null)
		{
			ui.Apply(type, order, list);
			ui.name = string.Format("Item{0}", order.ToString("00"));
		}

		uiAwardRankList.Reposition();
	}


	void SetAwardTitle(string title)
	{
		stringUIs.SetLabel(1, title);
	}

	#region set auto scrolling
	void SetActiveAutoScroll(bool isActive, float time)
	{
		isActiveAutoScroll = isActive;

		// Arms the timer for two seconds and restarts at order 1, so the first advance centres the
		// order-2 card.
		timer.Active(2f);

		currScrollOrder = (byte)1;
	}

	void SetNextScroll()
	{
		SeasonMainAwardRankItemUI item;
		// Children are matched by ORDER rather than by position, so their sibling order in the
		// grid does not matter.
		int maxCount = uiAwardRankList.grid.childCount;

		for (int i = 0; i < maxCount; i++)
		{
			item = uiAwardRankList.grid.GetChild(i).GetComponent<SeasonMainAwardRankItemUI>();
			if (item == null)
				continue;

			if (item.ORDER == currScrollOrder + 1)
				uiAwardRankList.grid.GetComponent<UICenterOnChild>().CenterOn(item.transform);
		}

		// With 14 children, the order climbs to 14 and resets to 0, and the next call centres
		// order 1, which closes the cycle.
		currScrollOrder++;
		if (currScrollOrder >= maxCount)
			currScrollOrder = 0;
	} // SetNextScroll()
	#endregion

	public void OnFinishedScrollCenter(GameObject center)
	{
		// Expects the centred child to carry SeasonMainAwardRankItemUI; its award type picks the
		// title text.
		var item = center.GetComponent<SeasonMainAwardRankItemUI>();
		SetAwardTitle(Utility.GetStringPlayerAwardTitle(item.RECORD_TYPE));
	} // OnFinishedScrollCenter()
}
