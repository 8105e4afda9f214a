/*
 * Builds the reward part of the homerun result screen. ApplyRewardInfo looks up the reward for the
 * result's point total in HomerunGameResultRewardTBL and uses that one item for both labels. The
 * base label shows it with any club gold buff added, and the bonus label lists whatever the
 * manager's reward info holds beyond that base amount. GetRewardText formats single entries and
 * GetBounsRewardText chains them together.
 */
using System;
using UnityEngine;

using static Homerun;

public class HomerunResultRewardInfoUI : UIBase
{
	[SerializeField]
	private UILabel label_BaseTitle					= null;					// 기본 획득 보상 타이틀

	[SerializeField]
	private UILabel label_BonusTitle				= null;					// 특별 보상 타이틀

	[SerializeField]
	private UILabel label_BaseReward				= null;					// 기본 획득 보상

	[SerializeField]
	private UILabel label_BonusReward				= null;					// 보너스 획득 보상

	/*************************************************************/
	/* Public Method
	/*************************************************************/
	#region Public Method

		public override void Init()
		{
			base.Init();
			this.SetDefaultInfo();
		}

		public override void Clear()
		{
			base.Clear();
		}

	#endregion

	/*************************************************************/
	/* Private Method
	/*************************************************************/
	#region Private Method

		private void SetDefaultInfo()
		{
			UIUtil.SetLabel(this.label_BaseTitle, 914025, null);
			UIUtil.SetLabel(this.label_BonusTitle, 914026, null);
		}
	#endregion

	/*************************************************************/
	/* Event Method
	/*************************************************************/
	#region Event Method

		public void ApplyRewardInfo()
		{
			// When there is no result, both reward labels keep their previous text.
			ResultInfo result = Singleton<HomerunManager>.Inst.GetResult();
			if (result == null)
			{
				return;
			}

			ItemUnitEx itemInfo = null;
			// The item chosen by point total is the reference for both labels; if it stays null,
			// the base label shows the no-reward string.
			HomerunGameResultRewardTBL.GetRewardItemData(result.point, out itemInfo);
			this.SetBaseRewardInfo(itemInfo);
			this.SetBonusRewardInfo(itemInfo);
		}

		private void SetBaseRewardInfo(ItemUnitEx itemInfo)
		{
			// AdjustBuff returns -1 for a null item, and GetRewardText ignores the count in that
			// case.
			long itemCount = this.AdjustBuff(itemInfo);
			string rewardText = this.GetRewardText(itemInfo, itemCount);
			UIUtil.SetLabel(this.label_BaseReward, rewardText, null);
		}

		private void SetBonusRewardInfo(ItemUnitEx itemInfo)
		{
			// Tracks whether the entry matching the base item has been seen, so only the first
			// matching entry is reduced by the base amount.
			bool baseEntrySeen = false;
			string bonusText = string.Empty;
			RewardInfo rewardInfo = Singleton<HomerunManager>.Inst.GetRewardInfo();

			if (rewardInfo != null)
			{
				for (int i = 0; i < rewardInfo.lstRewardItem.Count; i++)
				{
					ItemUnitEx rewardItem = rewardInfo.lstRewardItem[i];
					if (itemInfo.itemID == rewardItem.itemID)
					{
						if (baseEntrySeen)
						{
							bonusText = this.GetBounsRewardText(rewardItem, bonusText);
						}
						else
						{
							baseEntrySeen = true;
							long itemCount = rewardItem.itemCount;
							// Subtracts the unbuffed table count: a base of 1000 gold and a reward
							// entry of 1300 gold shows 300 as bonus, and a remainder of zero or
							// less adds nothing.
							itemCount -= itemInfo.itemCount;
							if (itemCount > 0L)
							{
								ItemUnitEx bonusItem = new ItemUnitEx(rewardItem.itemID, itemCount);
								bonusText = this.GetBounsRewardText(bonusItem, bonusText);
							}
						}
					}
					else
					{
						bonusText = this.GetBounsRewardText(rewardItem, bonusText);
					}
				}

				// An empty result after the loop becomes the no-reward string; with no reward info
				// at all, the label is set to an empty string.
				if (bonusText.Equals(string.Empty))
				{
					bonusText = this.GetRewardText(null, 0L);
				}
			}

			UIUtil.SetLabel(this.label_BonusReward, bonusText, null);
		}

		private string GetRewardText(ItemUnitEx itemInfo, long itemCount = 0L)
		{
			string result = string.Empty;

			// Cash and game money put the amount first, and other items put the name first; a
			// positive itemCount replaces the item's own count.
			if (itemInfo == null)
			{
				result = Manage.Utility.GetString(914031);
			}
			else if (itemInfo.itemData.effectCategory == ITEM_EFFECT_CATEGORY.Cash ||
					 itemInfo.itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney)
			{
				if (0L < itemCount)
				{
					result = string.Format("r0", Manage.Utility.GetMoneyText(itemCount), Manage.Utility.GetString(itemInfo.itemData.itemName));
				}
				else
				{
					result = string.Format("r1", Manage.Utility.GetMoneyText(itemInfo.itemCount), Manage.Utility.GetString(itemInfo.itemData.itemName));
				}
			}
			else
			{
				if (0L < itemCount)
				{
					result = string.Format("r3", Manage.Utility.GetString(itemInfo.itemData.itemName), Manage.Utility.GetMoneyText(itemCount));
				}
				else
				{
					result = string.Format("r2", Manage.Utility.GetString(itemInfo.itemData.itemName), Manage.Utility.GetMoneyText(itemInfo.itemCount));
				}
			}

			return result;
		}

		private string GetBounsRewardText(ItemUnitEx item, string bonusText)
		{
			string result = bonusText;
			// The first entry is appended as is, and later entries pass through the separator
			// format first.
			if (!bonusText.Equals(string.Empty))
			{
				result = result + string.Format("Obtain_AddRewards_LineFeed", this.GetRewardText(item, 0L));
			}
			else
			{
				result = result + this.GetRewardText(item, 0L);
			}
			return result;
		}

		private long AdjustBuff(ItemUnitEx itemInfo)
		{
			if (itemInfo == null)
			{
				return -1L;
			}

			long adjustedCount = 0L;
			if (Club.Utility.IsUseBuff(ClubBuffType.Homerun_RewardGold))
			{
				long baseCount = itemInfo.itemCount;
				// The buff amount is added on top of the base, so if CalcBuff_Discount returns 100
				// for a base of 1000, the label shows 1100.
				long buffCount = Club.Utility.CalcBuff_Discount(baseCount, ClubBuffType.Homerun_RewardGold);
				adjustedCount = baseCount + buffCount;
			}
			else
			{
				adjustedCount = itemInfo.itemCount;
			}
			return adjustedCount;
		}

	#endregion
}
