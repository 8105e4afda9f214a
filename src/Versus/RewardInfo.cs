/*
 * Holds the rewards earned in versus play. Each RewardItemEx tags an ItemUnit with the reward
 * category it came from, and trophyRewards holds plain ints. GetRewadItems returns one category's
 * valid items. GetTotalRewardItem merges all categories and sums the counts for each itemID
 * through AddRewardItem. GetRankKind maps a category to its eRankKind.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Versus
{
    public class RewardInfo
    {
        public enum Type : int
        {
            PlayCount = 0,
            PointRank,
            SuccessiveRank,
            HomeRunRank,
            StrikeOutRank,
        }

        public class RewardItemEx
        {
			public RewardInfo.Type type { get; private set; }
			public ItemUnit item;

			public bool isValid { get { return item.isValid; } }

			public RewardItemEx(RewardInfo.Type rType, int iID, int iCount)
			{
				item = new ItemUnit(iID, iCount);
				type = rType;
			}
        }

        public List<RewardItemEx> rewardItems = new List<RewardItemEx>();
        public List<int> trophyRewards = new List<int>();

		/// <summary>
		/// Any value outside the five listed cases maps to eRankKind.Max.
		/// </summary>
		public static eRankKind GetRankKind(RewardInfo.Type type)
		{
			switch (type) {
				case RewardInfo.Type.PlayCount:			return eRankKind.UserClass;
				case RewardInfo.Type.PointRank:			return eRankKind.UserRank;
				case RewardInfo.Type.SuccessiveRank:	return eRankKind.MaxSuccessive;
				case RewardInfo.Type.HomeRunRank:		return eRankKind.HomeRun;
				case RewardInfo.Type.StrikeOutRank:		return eRankKind.StrikeOut;
			}

			return eRankKind.Max;
		}

		public List<ItemUnit> GetRewadItems(RewardInfo.Type type)
		{
			List<ItemUnit> result = new List<ItemUnit>(5);

			foreach (var reward in rewardItems) {
				// Null entries and entries whose ItemUnit reports isValid false are skipped here
				// and in GetTotalRewardItem.
				if (reward == null) continue;
				if (!reward.isValid) continue;
				if (reward.type != type) continue;

				result.Add(reward.item);
			}

			return result;
		}



		// 보상 아이템 종류별 합산함
		public List<ItemUnit> GetTotalRewardItem()
		{
			List<ItemUnit> result = new List<ItemUnit>(8);

			foreach (var reward in rewardItems) {
				if (reward == null) continue;
				if (!reward.isValid) continue;

				AddRewardItem(reward.item, ref result);
			}

			return result;
		}

		/// <summary>
		/// Merges by itemID. For example, (A,2), (B,1), (A,3) becomes (A,5), (B,1). The element is
		/// written back after AddCount so that the sum stays in the list when ItemUnit is a value
		/// type, because the indexer then returns a copy.
		/// </summary>
		private void AddRewardItem(ItemUnit reward, ref List<ItemUnit> rewards)
		{
			for (int i = 0; i < rewards.Count; ++i) {
				ItemUnit iU = rewards[i];
				if (iU.itemID == reward.itemID) {
					iU.AddCount(reward.itemCount);
					rewards[i] = iU;
					return;
				}
			}

			rewards.Add(reward);
		}



		/// <summary>
		/// Returns the field itself, not a copy, so a caller that changes the result changes this
		/// RewardInfo.
		/// </summary>
		public List<int> GetTrophyRewards()
		{
			return trophyRewards;
		}
    }
}
