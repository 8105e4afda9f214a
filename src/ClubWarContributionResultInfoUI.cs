/*
 * Shows the finished club war's contribution result, using the same member ranking list and user
 * panel as the progress view but with more fixed labels. Its previous and close buttons raise
 * onClickPrevResult and onClickCloseResult. ClubWarContributionInfoUI sets both of these in its
 * Init.
 */
using UnityEngine;
using System;

public class ClubWarContributionResultInfoUI : UIBase
{
	[SerializeField]
	private Unit.StringUIs uiStrings;

	[SerializeField]
	private ClubWarContributionRankListUI uiMemberRankingList;

	[SerializeField]
	private ClubWarContributionUserRankInfoUI uiUserRankingInfo;


	public Action				onClickPrevResult;
	public Action				onClickCloseResult;


	public override void Init()
	{
		base.Init();

		if(uiMemberRankingList != null)
			uiMemberRankingList.Init();

		if(uiUserRankingInfo != null)
			uiUserRankingInfo.Init();

		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void StaticUIs()
	{
		// Each call sets one label slot of uiStrings, and the slot indexes run in order from 0.
		Unit.StringUIs.SetLabel(uiStrings, 0, 970519);
		Unit.StringUIs.SetLabel(uiStrings, 1, 970541);
		Unit.StringUIs.SetLabel(uiStrings, 2, 970523);
		Unit.StringUIs.SetLabel(uiStrings, 3, 970540);
		Unit.StringUIs.SetLabel(uiStrings, 4, 970544);
		Unit.StringUIs.SetLabel(uiStrings, 5, 970526);
		Unit.StringUIs.SetLabel(uiStrings, 6, 970545);
		Unit.StringUIs.SetLabel(uiStrings, 7, 970535);
		Unit.StringUIs.SetLabel(uiStrings, 8, 970546);
		Unit.StringUIs.SetLabel(uiStrings, 9, 970547);
		Unit.StringUIs.SetLabel(uiStrings, 10, 970528);
	}

	public void Apply()
	{
		// Each child is refreshed only if it is assigned, and a missing one is skipped.
		if(uiMemberRankingList != null)
			uiMemberRankingList.Apply();

		if(uiUserRankingInfo != null)
			uiUserRankingInfo.Apply();
	}

	public void OnClick_PrevResult()
	{
		// If no listener is set, the click does nothing.
		if(onClickPrevResult != null)
			onClickPrevResult();
	}

	public void OnClick_CloseResult()
	{
		if(onClickCloseResult != null)
			onClickCloseResult();
	}
}
