/*
 * Shows club war ranking while a war is in progress: a paged ranking list with the user's own
 * ranking info beside it, plus a detail toggle shared by both. Init connects the list's prev, next
 * and detail clicks, sets detail off and fills the fixed labels once. Apply loads a page and
 * always turns detail off again. Page clicks go to the owner's callbacks unchanged, while the
 * detail toggle stays local to this panel.
 */
using UnityEngine;
using System;


public class ClubWarClubRankProgressInfoUI : UIBase
{
	public Action onClickDetail;
	public Action<int> onClickPrev;
	public Action<int> onClickNext;

	[UnityEngine.SerializeField]
	private Unit.StringUIs uiStrings;
	[UnityEngine.SerializeField]
	private ClubWarRankingListUI uiRankingList;
	[UnityEngine.SerializeField]
	private ClubWarUserRankingInfoUI uiUserRankingInfo;
	/// <summary>
	/// The list's toggle and the user info's detail view both follow this flag; it is set false in
	/// Init and again on every Apply.
	/// </summary>
	private bool isDetail;


	public override void Init()
	{
		base.Init();

		if (uiRankingList != null)
		{
			uiRankingList.Init();
			uiRankingList.onClickPrev = OnClick_PrevPage;
			uiRankingList.onClickNext = OnClick_NextPage;
			uiRankingList.onClickDetail = OnClick_Detail;
		}

		if (uiUserRankingInfo != null)
		{
			uiUserRankingInfo.Init();
		}

		isDetail = false;
		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}


	#region static methods

	/// <summary>
	/// Each index picks a label slot in uiStrings, so slots 0 to 12 must be laid out in this order
	/// or the texts land on the wrong labels.
	/// </summary>
	private void StaticUIs()
	{
		Unit.StringUIs.SetLabel(uiStrings, 0, SystemMessageType.ClubWarClubRankProgressInfoUI_Title);
		Unit.StringUIs.SetLabel(uiStrings, 1, SystemMessageType.ClubWarClubRankProgressInfoUI_DetailClose);
		Unit.StringUIs.SetLabel(uiStrings, 2, SystemMessageType.ClubWarClubRankProgressInfoUI_Score);
		Unit.StringUIs.SetLabel(uiStrings, 3, SystemMessageType.ClubWarClubRankProgressInfoUI_DefenceWin);
		Unit.StringUIs.SetLabel(uiStrings, 4, SystemMessageType.ClubWarClubRankProgressInfoUI_AttackWin);
		Unit.StringUIs.SetLabel(uiStrings, 5, SystemMessageType.ClubWarClubRankProgressInfoUI_TotalWin);
		Unit.StringUIs.SetLabel(uiStrings, 6, SystemMessageType.ClubWarClubRankProgressInfoUI_DefenceWinAdd);
		Unit.StringUIs.SetLabel(uiStrings, 7, SystemMessageType.ClubWarClubRankProgressInfoUI_AttackWinAdd);
		Unit.StringUIs.SetLabel(uiStrings, 8, SystemMessageType.ClubWarClubRankProgressInfoUI_Count1);
		Unit.StringUIs.SetLabel(uiStrings, 9, SystemMessageType.ClubWarClubRankProgressInfoUI_Count2);
		Unit.StringUIs.SetLabel(uiStrings, 10, SystemMessageType.ClubWarClubRankProgressInfoUI_Count3);
		Unit.StringUIs.SetLabel(uiStrings, 11, SystemMessageType.ClubWarClubRankProgressInfoUI_UserRankingAll);
		Unit.StringUIs.SetLabel(uiStrings, 12, SystemMessageType.ClubWarClubRankProgressInfoUI_UserRankingTitle);
	}

	#endregion static methods


	#region form methods

	public void Apply(int page)
	{
		// Page changes come back through Apply, so moving to another page also closes the detail
		// view.
		isDetail = false;

		if (uiRankingList != null)
		{
			uiRankingList.Apply(page);
			uiRankingList.SetDetailToggleState(isDetail);
		}

		if (uiUserRankingInfo != null)
		{
			uiUserRankingInfo.Apply();
		}
	}
	
	#endregion form methods
	
	
	#region event methods

	/// <summary>
	/// Each click flips the flag: the first click after Apply gives true, the second gives false,
	/// and both views are set from the same value to stay in step.
	/// </summary>
	public void OnClick_Detail()
	{
		isDetail = !isDetail;

		if (uiRankingList != null)
		{
			uiRankingList.SetDetailToggleState(isDetail);
		}
		if (uiUserRankingInfo != null)
		{
			uiUserRankingInfo.ShowDetailInfo(isDetail);
		}
	}

	/// <summary>
	/// The page goes on unchanged; the owner that receives it does the decrement or increment.
	/// </summary>
	public void OnClick_PrevPage(int page)
	{
		if (onClickPrev != null)
		{
			onClickPrev(page);
		}
	}

	public void OnClick_NextPage(int page)
	{
		if (onClickNext != null)
		{
			onClickNext(page);
		}
	}
	
	#endregion event methods
}
