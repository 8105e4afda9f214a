/*
 * Compact reward row that shows either a versus-rank grade icon or a single reward item. Start
 * sets up the empty-grade label hidden, Init prepares the item view, and one of the two Apply
 * overloads fills the row.
 */
using UnityEngine;

public class RewardSimpleInfoListItem : UIBase
{
	[SerializeField]
	private GameObject go_GradeIcon;
	[SerializeField]
	private UILabel label_Name;
	[SerializeField]
	private UILabel label_GradeEmpty;
	[SerializeField]
	private UISprite sprite_GradeIcon;
	[SerializeField]
	private Unit.ItemUnitUX uxRewardItem;

	public void Start()
	{
		UIUtil.SetLabel(label_GradeEmpty, 912079, null);
		UIUtil.SetActive(label_GradeEmpty, false);
	}

	public void Init(UIResc item_prefab)
	{
		// Item setup is skipped when no item root is assigned in the inspector.
		if (uxRewardItem.goItemRoot != null)
			uxRewardItem.Init(item_prefab, Singleton<ItemToolTip>.Inst);
	}

	public void Apply(VersusInfo vsInfo)
	{
		// The item view is hidden first, so this overload only ever shows grade information.
		UIUtil.SetActive(uxRewardItem.goItemRoot, false);

		int rankPoint = vsInfo.resultInfo.rank_Point;
		// A rank point of zero or below means no rank, so the empty label replaces the icon.
		if (rankPoint <= 0)
		{
			UIUtil.SetActive(go_GradeIcon, false);
			UIUtil.SetActive(sprite_GradeIcon, false);
			UIUtil.SetActive(label_GradeEmpty, true);
			return;
		}

		VersusNewResultRewardData rewardData = VersusNewWeeklyResultRewardTBL.GetData(vsInfo.modeType, Versus.eRankKind.UserRank, rankPoint);
		// When no reward row matches, the method leaves the icon and label visibility as it was
		// before this call.
		if (rewardData == null)
			return;

		UIUtil.SetActive(go_GradeIcon, true);
		UIUtil.SetActive(sprite_GradeIcon, true);
		UIUtil.SetActive(label_GradeEmpty, false);
		UIUtil.SetSprite(sprite_GradeIcon, rewardData.rankIcon, true);
		UIUtil.SetLabel(label_Name, Manage.Utility.GetString(900151), null);
	}

	public void Apply(ItemUnit info)
	{
		// An invalid item leaves the row untouched.
		if (!info.isValid)
			return;

		go_GradeIcon.SetActive(false);

		if (uxRewardItem.gcItemUnit != null)
			uxRewardItem.gcItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0f));

		uxRewardItem.Apply(info, true, false);
	}
}
