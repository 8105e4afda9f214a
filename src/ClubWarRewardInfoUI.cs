/*
 * Shows two club war reward lists, one for rank rewards and one for contribution rewards. Init
 * pools the scroll view rows and sets the fixed header texts of both panels. Apply then rebuilds
 * each list from its table singleton, so Init has to run first. Each row is named from a counter,
 * and the scroll view is sorted by those names after filling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubWarRewardInfoUI : UIBase
{
	#region [UI] SerializeField
	[SerializeField]
	RankRewardUI uiRankReward;
	[SerializeField]
	ContributionRewardUI uiContributionReward;
	[SerializeField]
	Unit.StringUIs uiStrings;
	#endregion [UI] SerializeField

    #region [Override] Method
    public override void Init()
    {
        base.Init();

		// Each panel is checked for null, so a screen built with only one of them still works.
		if (uiRankReward != null)
			uiRankReward.Init();
		if (uiContributionReward != null)
			uiContributionReward.Init();

        Unit.StringUIs.SetLabel(uiStrings, (int)RankingRewardInfo.TitleHorLabel, 970570);
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion [Override] Method
    #region [Public] Method
    public void Apply()
    {
		if (uiRankReward != null)
			uiRankReward.Apply();
		if (uiContributionReward != null)
			uiContributionReward.Apply();
    }
    #endregion [Public] Method

    [Serializable]
	public class RankRewardUI
	{
		[SerializeField]
		Unit.StringUIs uiStrings;
		[SerializeField]
		Unit.ScrollViewUI uiScrollView;
		public void Init()
		{
			if (uiScrollView != null)
			{
				uiScrollView.MakeGameObjectPool(10, 5);
			}

			Unit.StringUIs.SetLabel(uiStrings, (int)RankRewardCol.RankLabel, 970512);
			Unit.StringUIs.SetLabel(uiStrings, (int)RankRewardCol.RankRewardLabel, 970513);
			Unit.StringUIs.SetLabel(uiStrings, (int)RankRewardCol.RankEntryLabel, 970514);
		}
		public void Apply()
		{
			// Rows from an earlier Apply are cleared first, so a second Apply rebuilds the list
			// instead of appending to it. If the table list is null the view stays empty.
			uiScrollView.RemoveAll();

			List<ClubBattleRankingRewardData> lstData = Singleton<ClubBattleRankingRewardTBL>.Inst.lstData;
			if (lstData == null)
				return;

			int iIndex = 0;
			ClubBattleRankingRewardData data;
			using (var enumerator = lstData.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					data = enumerator.Current;

					ApplyItem(iIndex, data);

					iIndex++;
				}
			}

			uiScrollView.SortAlphabetically();
		}
		private void ApplyItem(int index, ClubBattleRankingRewardData data)
		{
			var item = uiScrollView.AddItem<ClubWarRankingRewardItemUI>();
			if (item != null)
			{
				item.Init();
				item.Apply(data);
				// D3 pads the index to three digits, e.g. 7 becomes Item_007 and 12 becomes
				// Item_012. Padded names compare as text the way the numbers do, whereas Item_12
				// would come before Item_7.
				item.name = string.Format("Item_{0}", index.ToString("D3"));
			}
		}
	}

	[Serializable]
	public class ContributionRewardUI
	{
		[SerializeField]
		Unit.StringUIs uiStrings;
		[SerializeField]
		Unit.ScrollViewUI uiScrollView;
		public void Init()
		{
			if (uiScrollView != null)
			{
				uiScrollView.MakeGameObjectPool(10, 5);
			}

			// This panel reuses the RankRewardCol slots for its headers but with its own string
			// ids.
			Unit.StringUIs.SetLabel(uiStrings, (int)RankRewardCol.RankLabel, 970515);
			Unit.StringUIs.SetLabel(uiStrings, (int)RankRewardCol.RankRewardLabel, 970516);
			Unit.StringUIs.SetLabel(uiStrings, (int)RankRewardCol.RankEntryLabel, 970517);
		}
		public void Apply()
		{
			uiScrollView.RemoveAll();

			List<ClubBattlePointRewardData> lstData = Singleton<ClubBattlePointRewardTBL>.Inst.lstData;
			if (lstData == null)
				return;

			// Counting down from 100 gives the first table row Item_100, the next Item_099 and so
			// on, so text order of the names is the reverse of table order.
			int iIndex = 100;
			ClubBattlePointRewardData data;
			using (var enumerator = lstData.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					data = enumerator.Current;

					ApplyItem(iIndex, data);

					iIndex--;
				}
			}

			uiScrollView.SortAlphabetically();
		}
		private void ApplyItem(int index, ClubBattlePointRewardData data)
		{
			var item = uiScrollView.AddItem<ClubWarContributionRewardItemUI>();
			if (item != null)
			{
				item.Init();
				item.Apply(data);
				item.name = string.Format("Item_{0}", index.ToString("D3"));
			}
		}
	}
}
