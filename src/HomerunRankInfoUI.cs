/*
 * Shows the homerun ranking list. Init builds a pooled scroll view and sets the four header
 * captions. ApplyRankInfo clears the list and adds one row per user rank entry from the manager.
 */
using UnityEngine;
using static Homerun;

public class HomerunRankInfoUI : UIBase
{
	[SerializeField]
	Unit.StringUIs		stringUIs;
	[SerializeField]
	Unit.ScrollViewUI	uiScrollView;


	//====================================================================================
	// Virtual Methods.
	//====================================================================================

	public override void Init()
	{
		base.Init();

		uiScrollView.MakeGameObjectPool(10, 5);

		SetTopBarInfo();
	}
	public override void Clear()
	{
		uiScrollView.RemoveAll();

		base.Clear();
	}

	void SetTopBarInfo()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 914003);
		Unit.StringUIs.SetLabel(stringUIs, 1, 914004);
		Unit.StringUIs.SetLabel(stringUIs, 2, 914005);
		Unit.StringUIs.SetLabel(stringUIs, 3, 914006);

	}

	public void ApplyRankInfo(HomerunManager hMgr)
	{
		// Clearing first means a null info or a null list leaves the list empty.
		uiScrollView.RemoveAll();

		var info = hMgr.GetRankInfo();
		if (info != null)
		{
			// UI Control.
			if (info.lstUserRank != null)
			{
				uiScrollView.ResetPosition();

				int count = info.lstUserRank.Count;
				for (int i = 0; i < count; ++i)
				{
					// Passes the 1-based list position, which is separate from the recorded rank
					// used in the row name.
					AddItem(info.lstUserRank[i], i + 1);
				}
				// Scrolling is enabled only at six or more rows. For example, five entries leave
				// the list fixed.
				uiScrollView.scrollView.enabled = (uiScrollView.grid.transform.childCount >= 6);
			}
		}
	}
	void AddItem(Homerun.UserRankInfo info, int index)
	{
		var item = uiScrollView.AddItem<HomerunRankListItem>();
		if (item != null)
		{
			// Apply User Info.
			item.Apply(info, index);
			item.name = string.Format(RankListItemNameFormat, info.recordInfo.rank.ToString(Defines.IntegerFormat), index.ToString(Defines.IntegerFormat));
		}

		// The grid is repositioned after every added row, not once at the end.
		uiScrollView.Reposition();
	}
}
