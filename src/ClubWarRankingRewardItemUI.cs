/*
 * Fills one row of the season ranking reward list. Init builds the item slots, and Apply stores
 * the reward data, sets the rank icon and fills one slot per reward. Init must run before Apply,
 * which writes into those slots.
 */
using UnityEngine;

/// <summary>
/// Class : ClubWarRankingRewardItemUI
/// 컨텐츠 명 : 클럽전 시즌 랭킹 보상 정보 UI
/// </summary>
[RequireComponent(typeof(UIDragScrollView))]
public class ClubWarRankingRewardItemUI : UIBase
{
	#region [UI] SerializeFields
	[SerializeField]
	private UISprite sprite_RankIcon;
	[SerializeField]
	private UISprite sprite_RankBG;
	[SerializeField]
	private Unit.ItemUnitUX[] uxItemUnits;
	#endregion [UI] SerializeFields

	private ClubBattleRankingRewardData rewardData;

	public override void Init()
	{
		base.Init();

		InitItem();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void InitItem()
	{
		for (int i = 0; i < uxItemUnits.Length; i++)
		{
			// A slot is only built and hidden while it has no item unit yet, so a second Init
			// leaves filled slots as they are.
			if (uxItemUnits[i].gcItemUnit == null)
			{
				uxItemUnits[i].Init(AppResc.uiItemUnit42R, Singleton<ItemToolTip>.Inst);
				uxItemUnits[i].goItemRoot.SetActive(false);
			}
		}
	}

	public void Apply(ClubBattleRankingRewardData data)
	{
		if (data == null)
			return;

		rewardData = data;

		SetRankInfo();
		SetItemReward();
	}

	private void SetRankInfo()
	{
		UIUtil.SetSprite(sprite_RankIcon, rewardData.rankIcon);
	}

	private void SetItemReward()
	{
		ItemUnit itemData;
		for (int i = 0; i < rewardData.RewardItem.Length; ++i)
		{
			// RewardItem and RewardItemValue are read at the same index, so each reward id is
			// paired with the amount at its position.
			itemData = new ItemUnit(rewardData.RewardItem[i], rewardData.RewardItemValue[i]);
			uxItemUnits[i].Apply(itemData);
		}
	}
}
