using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 클럽 검색 목록: a name to search for and the clubs the search found, a row each.
/// </summary>
public class ClubSearchClubListUI : UIBase
{
	[SerializeField] private UIInput			input_ClubName;
	[SerializeField] private Unit.ScrollViewUI	unit_ScrollView;
	[SerializeField] private UILabel			label_JoinSendCount;

	private Club.SearchInfo searchInfo { get { return Singleton<ClubManager>.Inst.searchInfo; } }

	public override void Init()
	{
		base.Init();

		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	public override void Clear()
	{
		if (unit_ScrollView != null)
			unit_ScrollView.Clear();

		base.Clear();
	}

	public void Apply()
	{
		if (input_ClubName != null)
			input_ClubName.value = searchInfo.clubName ?? string.Empty;

		Refresh();
	}

	/// <summary>
	/// Redraws the rows from the stored results.
	/// </summary>
	public void Refresh()
	{
		if (unit_ScrollView == null)
			return;

		unit_ScrollView.RemoveAll();

		List<Club.ClubSearch> lstResult = searchInfo.lstResult;
		if (lstResult != null)
		{
			for (int i = 0; i < lstResult.Count; ++i)
			{
				ClubSearchListItemUI item = unit_ScrollView.AddItem<ClubSearchListItemUI>();
				if (item == null)
					continue;

				item.Apply(lstResult[i]);
				item.onEnterCancel = OnEnterCancel;
			}
		}

		if (label_JoinSendCount != null)
			UIUtil.SetLabel(label_JoinSendCount, searchInfo.joinSendCount.ToString(), null);
	}

	/// <summary>
	/// 검색: searches by the typed name from the first page.
	/// </summary>
	public void OnClickSearch()
	{
		searchInfo.clubName = input_ClubName != null ? (input_ClubName.value ?? string.Empty).Trim() : string.Empty;
		searchInfo.pageNO = 0;
		searchInfo.searchState = Club.SearchInfo.SearchState.Normal;
		searchInfo.OnSearch(true);
	}

	/// <summary>
	/// 다음 페이지.
	/// </summary>
	public void OnClickNextPage()
	{
		if (searchInfo.lstResult != null)
			searchInfo.OnNextPage();
	}

	/// <summary>
	/// 가입 신청한 클럽 목록.
	/// </summary>
	public void OnClickJoinSendList()
	{
		ClubInterface.OnClubJoinSendList();
	}

	private void OnEnterCancel(Club.ClubBase clubBase)
	{
		if (clubBase != null)
			ClubInterface.OnClubEnterCancel(clubBase.clubKey);
	}
}
