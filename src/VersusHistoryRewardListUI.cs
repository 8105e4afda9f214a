using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weekly reward table of one rank kind: each row shows a rank band and its rewards, as the
/// rank info shows the reward of the user's own band.
/// </summary>
public class VersusHistoryRewardListUI : UIBase
{
	[SerializeField] private Unit.ScrollViewUI uiScrollView;
	[SerializeField] private UILabel label_Empty;

	private Versus.eRankKind currKind;
	private VersusInfo currVsInfo;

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

	/// <summary>
	/// Only keeps the kind and mode; the rows are made when the list is shown by Refresh.
	/// </summary>
	public void Apply(Versus.eRankKind eKind, VersusInfo vsInfo, Versus.UserRankList vsUserRankList)
	{
		currKind = eKind;
		currVsInfo = vsInfo;
	}

	public void Refresh()
	{
		SetActive(true);

		if (uiScrollView == null)
			return;

		uiScrollView.RemoveAll();

		List<VersusNewResultRewardData> lstData = null;
		if (currVsInfo != null)
			lstData = VersusNewWeeklyResultRewardTBL.GetDataList(currVsInfo.modeType, currKind);

		int count = 0;
		if (lstData != null)
		{
			foreach (VersusNewResultRewardData data in lstData)
			{
				GameObject go = uiScrollView.AddItem();
				if (go == null)
					continue;
				ApplyRow(go, data);
				count++;
			}
		}

		UIUtil.SetActive(label_Empty, count == 0);

		uiScrollView.Reposition();
		uiScrollView.ResetPosition();
	}

	/// <summary>
	/// A row's label takes the band, its item slots the rank icon, gold and two items in the order
	/// VersusHistoryRankInfoUI uses.
	/// </summary>
	private void ApplyRow(GameObject go, VersusNewResultRewardData data)
	{
		UILabel label_Rank = go.GetComponentInChildren<UILabel>(true);
		if (data.rankMin == data.rankMax)
			UIUtil.SetLabel(label_Rank, Manage.Utility.GetMoneyText(data.rankMax));
		else
			UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(914038, data.rankMin, data.rankMax));

		HistoryRankInfoItemUI[] slots = go.GetComponentsInChildren<HistoryRankInfoItemUI>(true);
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].Init(new UIResc((UIBase)AppResc.uiItemUnit64R));
			switch (i)
			{
			case 0:
				slots[i].ApplyRank(data.rankIcon);
				break;
			case 1:
				slots[i].ApplyReward(Manage.App.Utility.GetDefaultGoldItemID(), (int)data.rewardMoney, false);
				break;
			case 2:
				slots[i].ApplyReward(data.rewardItemId1, data.rewardItemValue1, false);
				break;
			case 3:
				slots[i].ApplyReward(data.rewardItemId2, data.rewardItemValue2, false);
				break;
			default:
				slots[i].SetActive(false);
				break;
			}
		}
	}
}
