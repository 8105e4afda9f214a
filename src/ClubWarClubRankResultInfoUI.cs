/*
 * Shows the club war rank result screen, combining a paged ranking list with the user's own
 * ranking panel. Init must run before Apply, because Init hooks the list's detail and paging
 * clicks to this class and fills the fixed labels. A single detail flag is kept in sync between
 * the list's toggle and the user panel. Page changes are not handled here; they are passed out
 * through onClickPrev and onClickNext.
 */
using UnityEngine;
using System;

public class ClubWarClubRankResultInfoUI : UIBase
{
	[SerializeField]
	private Unit.StringUIs uiStrings;

	[SerializeField]
	private ClubWarRankingListUI uiRankingList;

	[SerializeField]
	private ClubWarUserRankingInfoUI uiUserRankingInfo;


	public Action				onClickDetail;
	public Action<int>			onClickPrev;
	public Action<int>			onClickNext;
	public Action				onClickNextStep;

	/// <summary>
	/// Detail mode shared by the list toggle and the user panel. Init and Apply reset it to false,
	/// and OnClick_Detail flips it.
	/// </summary>
	private bool				isDetail;

	public override void Init ()
	{
		base.Init();

		if(uiRankingList != null)
		{
			uiRankingList.Init();
			// Routing the list's clicks through this class lets one handler update both children
			// and forward paging outward.
			uiRankingList.onClickDetail = OnClick_Detail;
			uiRankingList.onClickPrev = OnClick_PrevPage;
			uiRankingList.onClickNext = OnClick_NextPage;
		}

		if(uiUserRankingInfo != null)
			uiUserRankingInfo.Init();

		StaticUIs();

		isDetail = false;
	}

	public override void Clear ()
	{
		base.Clear ();
	}

	private void StaticUIs()
	{
		// Each call fills one label in uiStrings: the first number picks the slot and the second
		// picks its text.
		Unit.StringUIs.SetLabel(uiStrings, 0, 970528);
		Unit.StringUIs.SetLabel(uiStrings, 1, 970529);
		Unit.StringUIs.SetLabel(uiStrings, 2, 970519);
		Unit.StringUIs.SetLabel(uiStrings, 3, 970520);
		Unit.StringUIs.SetLabel(uiStrings, 4, 970521);
		Unit.StringUIs.SetLabel(uiStrings, 5, 970522);
		Unit.StringUIs.SetLabel(uiStrings, 6, 970523);
		Unit.StringUIs.SetLabel(uiStrings, 7, 970524);
		Unit.StringUIs.SetLabel(uiStrings, 8, 970544);
		Unit.StringUIs.SetLabel(uiStrings, 9, 970526);
		Unit.StringUIs.SetLabel(uiStrings, 10, 970527);
		Unit.StringUIs.SetLabel(uiStrings, 11, 970545);
		Unit.StringUIs.SetLabel(uiStrings, 12, 970535);
		Unit.StringUIs.SetLabel(uiStrings, 13, 970542);
		Unit.StringUIs.SetLabel(uiStrings, 14, 970543);
	}

	public void Apply(int page)
	{
		// Each page shown starts out of detail mode, and the list toggle is set to match.
		isDetail = false;

		if(uiRankingList != null)
		{
			uiRankingList.Apply( page );

			uiRankingList.SetDetailToggleState(isDetail);
		}

		if(uiUserRankingInfo != null)
			uiUserRankingInfo.Apply();
	}

	public void OnClick_Detail()
	{
		// The flag is flipped first and then pushed to both children so they agree. For example,
		// the first click after Apply turns detail on and the second turns it off.
		isDetail = !isDetail;

		if(uiRankingList != null)
			uiRankingList.SetDetailToggleState(isDetail);

		if(uiUserRankingInfo != null)
			uiUserRankingInfo.ShowDetailInfo(isDetail);
	}

	public void OnClick_PrevPage(int page)
	{
		// The page number comes from the list unchanged. If no listener is set, the click does
		// nothing.
		if(onClickPrev != null)
			onClickPrev( page );
	}

	public void OnClick_NextPage(int page)
	{
		if(onClickNext != null)
			onClickNext( page );
	}

	public void OnClick_NextStep()
	{
		// This only forwards the click; Init does not wire it to any child.
		if(onClickNextStep != null)
			onClickNextStep();
	}
}
