/*
 * Shows club war progress. Init prepares the member contribution ranking list and the user's own
 * contribution panel and fills the fixed labels. Each Apply then refreshes both children from
 * current data.
 */
using UnityEngine;

// 클럽전 진행 정보
public class ClubWarContributionProgressInfoUI : UIBase
{
	[SerializeField]
	private Unit.StringUIs uiStrings;

	[SerializeField]
	private ClubWarContributionRankListUI uiMemberRankingList;

	[SerializeField]
	private ClubWarContributionUserRankInfoUI uiUserRankingInfo;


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
		// Each call sets one label slot of uiStrings to a fixed text.
		Unit.StringUIs.SetLabel(uiStrings, 0, 970519);
		Unit.StringUIs.SetLabel(uiStrings, 1, 970541);
		Unit.StringUIs.SetLabel(uiStrings, 2, 970523);
		Unit.StringUIs.SetLabel(uiStrings, 3, 970540);
		Unit.StringUIs.SetLabel(uiStrings, 4, 970525);
		Unit.StringUIs.SetLabel(uiStrings, 5, 970526);
		Unit.StringUIs.SetLabel(uiStrings, 6, 970534);
		Unit.StringUIs.SetLabel(uiStrings, 7, 970535);
	}

	public void Apply()
	{
		// Both children read shared club data themselves, so Apply passes no arguments.
		if(uiMemberRankingList != null)
			uiMemberRankingList.Apply();

		if(uiUserRankingInfo != null)
			uiUserRankingInfo.Apply();
	}
}
