using System;
using UnityEngine;

/// <summary>
/// The page of user ranks for one rank kind. A row's lineup button and the reward/rank switch are
/// reported to the owner.
/// </summary>
public class VersusHistoryRankListUI : UIBase
{
	[SerializeField] private Unit.ScrollViewUI uiScrollView;
	[SerializeField] private UILabel label_Empty;

	public HistoryRankTabUI.dgOnUserLineupView onLineupView;
	public Action<bool> onChangeReward;

	private Versus.eRankKind currKind;
	private VersusInfo currVsInfo;
	private Versus.UserRankList currRankList;

	public override void Init()
	{
		base.Init();

		if (uiScrollView != null)
			uiScrollView.MakeGameObjectPool(10, 5);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(Versus.eRankKind eKind, VersusInfo vsInfo, Versus.UserRankList vsUserRankList)
	{
		currKind = eKind;
		currVsInfo = vsInfo;
		currRankList = vsUserRankList;

		Refresh();
	}

	/// <summary>
	/// Shows the list again with the ranks of the last Apply, best rank first.
	/// </summary>
	public void Refresh()
	{
		SetActive(true);

		if (uiScrollView == null)
			return;

		uiScrollView.RemoveAll();

		int count = 0;
		if (currRankList != null)
		{
			currRankList.Sort();
			foreach (Versus.UserRankInfo rankInfo in currRankList.userRankList)
			{
				VersusModeWeeklyRankItemUI item = uiScrollView.AddItem<VersusModeWeeklyRankItemUI>();
				if (item == null)
					continue;
				item.Init();
				item.Apply(rankInfo);
				count++;
			}
		}

		UIUtil.SetActive(label_Empty, count == 0);

		uiScrollView.Reposition();
		uiScrollView.ResetPosition();
	}

	/// <summary>
	/// The lineup of the user in row index of the list.
	/// </summary>
	public void OnClickLineupView(int index)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (currRankList == null || index < 0 || index >= currRankList.userRankList.Count)
			return;

		Versus.UserRankInfo rankInfo = currRankList.userRankList[index];
		if (onLineupView != null)
			onLineupView(rankInfo.userIndex, (byte)rankInfo.userDevision);
	}

	public void OnClickRewardTab()
	{
		if (onChangeReward != null)
			onChangeReward(true);
	}

	public void OnClickRankTab()
	{
		if (onChangeReward != null)
			onChangeReward(false);
	}
}
