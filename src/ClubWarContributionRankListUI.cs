/*
 * Builds the scrolling list of club members' war contributions. Ranked entries come from the club
 * war data. Every club member with no entry gets a zero-valued placeholder. Rows are then ordered
 * by item name, which encodes the rank.
 */
using UnityEngine;

public class ClubWarContributionRankListUI : UIBase {
	[SerializeField]
	private Unit.ScrollViewUI uiScrollView;


	private ClubManager			clubMgr { get { return Singleton<ClubManager>.Inst; } }


	public void Init()
	{
		uiScrollView.MakeGameObjectPool(10, 5);
	}

	public void Apply()
	{
		// Old rows are removed first so repeated calls do not stack. Without contribution data the
		// list stays empty.
		uiScrollView.RemoveAll();

		// 기여도 정보가 없을 수 도 있으니 정보를 받을 떄까지 부든다.
		if( clubMgr.clubWarInfo == null ||
			clubMgr.clubWarInfo.warContributionInfo == null) 
			return;

		// 클럽 기여도 랭킹 리스트를 만든다.
		foreach (Club.ClubWarMemberInfo info in clubMgr.clubWarInfo.warContributionInfo.lstRankData)
			ApplyItem(info);

		// 정보가 없는 유저는 클럽전 기본 정보를 만든다.
		Club.ClubWarMemberInfo memInfo;
		for (int i=0; i<clubMgr.members.length; i++)
		{
			// Members with no ranking record get a placeholder with rank 0, which is shown as
			// unranked.
			memInfo = clubMgr.clubWarInfo.warContributionInfo.GetMemberRankingInfo(clubMgr.members[i].userKey);
			if( memInfo == null )
			{
				memInfo = new Club.ClubWarMemberInfo();
				memInfo.SetClubMember(clubMgr.members[i].userKey);
				memInfo.SetClubWarInfo( 0, 0 );
				ApplyItem(memInfo);
			}
		}
		RefreshScrollViewUI();
	}

	private void ApplyItem(Club.ClubWarMemberInfo info)
	{
		ClubWarTopRankItemUI item = uiScrollView.AddItem<ClubWarTopRankItemUI>();
		if(item != null)
		{
			item.Apply(info);
			// The rank is zero-padded so that the alphabetical sort follows numeric order, for
			// example rank 7 becomes "ClubWarTopRankItemUI_007". Rank 0 uses UNRANK instead.
			item.name = string.Format("ClubWarTopRankItemUI_{0}", info.clubMemerRank == 0 ? ClubWarUserRankInfo.UNRANK : info.clubMemerRank.ToString("000"));
			item.Init();
		}
	}

	private void RefreshScrollViewUI()
	{
		uiScrollView.SortAlphabetically();
		uiScrollView.Reposition();
		uiScrollView.ResetPosition();

		// Scrolling is enabled only above ten rows: ten rows stay fixed, and eleven rows scroll.
		uiScrollView.scrollView.enabled = (uiScrollView.grid.transform.childCount > 10);
	}
}
