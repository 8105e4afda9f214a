/*
 * Fills two reward sections for a season difficulty level: pennant race rewards and post-season
 * rewards. Init sets the section titles and prepares every reward slot with the same item unit
 * resource and the shared tooltip. Apply looks up the level's difficulty data and fills both
 * sections, doing nothing when none exists. The post-season section switches between its item
 * group and an empty group, depending on whether the level has post-season rewards that are not
 * empty.
 */
using UnityEngine;

public class SeasonRewardInfoUI : UIBase
{
	private enum Count
	{
		/// <summary>
		/// Sets the default size of the post-season slot array and the number of times its fill
		/// loop runs.
		/// </summary>
		Reward = 3,
	}

	[SerializeField]
	private UILabel label_PennantRaceTitle = null;
	[SerializeField]
	private UIGrid grid_PennantRaceItems = null;

	[SerializeField]
	private Unit.ItemUnitUX[] uxPennantRaceRewardItems = new Unit.ItemUnitUX[0];


	[SerializeField]
	private UILabel label_PostSeasonTitle = null;

	[SerializeField]
	private GameObject goPostSeasonRewardItemGroup = null;
	[SerializeField]
	private Unit.ItemUnitUX[] uxPostSeasonRewardItems = new Unit.ItemUnitUX[(int)Count.Reward];

	[SerializeField]
	private GameObject goPostSeasonRewardEmptyGroup = null;
	[SerializeField]
	private UILabel label_RewardEmptyDesc = null;


	public override void Init()
	{
		base.Init();

		// StringUIs
		{
			UIUtil.SetLabel(label_PennantRaceTitle, Manage.Utility.GetString(911002));
			UIUtil.SetLabel(label_PostSeasonTitle, Manage.Utility.GetString(911003));
			UIUtil.SetLabel(label_RewardEmptyDesc, Manage.Utility.GetString(911135));
		}

		// GetItems
		{
			int index = 0;

			for (index = 0; index < uxPennantRaceRewardItems.Length; ++index)
			{
				uxPennantRaceRewardItems[index].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
			}

			for (index = 0; index < uxPostSeasonRewardItems.Length; ++index)
			{
				uxPostSeasonRewardItems[index].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
			}
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(int level)
	{
		var data = Season.Utility.GetSeasonDifficultData(level);
		if (data != null)
		{
			SetPennantRaceRewardGroup(data);

			PostSeasonRewardGroup(data);
		}
	}

	// 페넌트 레이스 보상 그룹
	private void SetPennantRaceRewardGroup(SeasonSettingDifficult info)
	{
		int index = 0;

		// Fetches rewards with a fixed first argument of 1 and the level's difficulty.
		var rewards = Season.Utility.GetTeamRankReward(1, info.difficult);
		if (rewards != null)
		{
			for (index = 0; index < rewards.Length; ++index)
			{
				// Rewards beyond the number of slots are skipped, and slots beyond the reward
				// count keep whatever they showed before.
				if (uxPennantRaceRewardItems.Length > index)
				{
					uxPennantRaceRewardItems[index].Apply(rewards[index], true);
				}
			}

			// The grid is repositioned after the slots are filled.
			grid_PennantRaceItems.Reposition();
		}
	}

	// 포스트 시즌 보상 그룹
	private void PostSeasonRewardGroup(SeasonSettingDifficult info)
	{
		// 포스트 시즌 보상 상자를 주지 않는다면 강제로 로직을 종료한다.
		if (!info.isHasPostSeason)
		{
			UIUtil.SetActive(goPostSeasonRewardItemGroup, false);
			UIUtil.SetActive(goPostSeasonRewardEmptyGroup, true);
			return;
		}

		// Rewards are looked up for the PostSeason_S series at this difficulty.
		SeasonPostSeasonRewardData PostSeasonReward = Season.Utility.GetPostSeasonRewardData(SeasonSeries.PostSeason_S, true, info.difficult);
		if (PostSeasonReward != null)
		{
			// 보상 개수가 0 이라면 대체 그룹을 활성화 한다.
			if (0 == PostSeasonReward.GetRewardCount())
			{
				UIUtil.SetActive(goPostSeasonRewardItemGroup, false);
				UIUtil.SetActive(goPostSeasonRewardEmptyGroup, true);
				return;
			}

			UIUtil.SetActive(goPostSeasonRewardEmptyGroup, false);
			UIUtil.SetActive(goPostSeasonRewardItemGroup, true);

			// 아이템 그룹
			ItemUnit unitItem = default(ItemUnit);

			// All three slots are filled by index, and each call overwrites the same unitItem
			// variable.
			for (int index = 0; index < (int)Count.Reward; ++index)
			{
				PostSeasonReward.GetRewardItem(index, out unitItem);
				uxPostSeasonRewardItems[index].Apply(unitItem, true);
			}
		}
		else
		{
			// When no post-season data is found, the empty group is shown as well.
			UIUtil.SetActive(goPostSeasonRewardItemGroup, false);
			UIUtil.SetActive(goPostSeasonRewardEmptyGroup, true);
		}
	}
}
