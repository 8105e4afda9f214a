/*
 * Popup listing the homerun derby result rewards for the current season level. Open activates the
 * view and fills it through Apply. Init prepares each slot's item view with tooltip support before
 * use. Shuts, the close button and the static Close all end by deactivating the same UI entry.
 */
using System;
using UnityEngine;

/// <summary>
/// The season homerun derby's result rewards at the season's difficulty, one slot per result in
/// the table's order. Slots beyond the rewards are hidden.
/// </summary>
public class SeasonHRDerbyRewardBoxUI : UIBase
{
	[Serializable]
	public class RewardSlotUI
	{
		public GameObject		slotRoot;
		public UILabel			label_Result;
		public Unit.ItemUnitUX	uxItem;
	}

	[SerializeField] RewardSlotUI[] rewardSlots;

	public override void Init()
	{
		base.Init();
		// Slots without an item view are skipped here and in Apply.
		foreach (RewardSlotUI slot in rewardSlots)
			if (slot.uxItem != null)
				slot.uxItem.Init(new UIResc(AppResc.uiItemUnit64R), (Unit.ItemUnitUI.ToolTip)Singleton<ItemToolTip>.Inst);
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
		return true;
	}

	public void Apply()
	{
		SeasonHomerunResultRewards data = SeasonHomerunResultRewardTBL.GetData(Singleton<SeasonManager>.Inst.seasonLevel);
		// A missing table row counts as zero rewards and hides every slot. Rewards beyond the
		// number of slots are not shown.
		int count = (data != null) ? data.rewards.Count : 0;
		for (int i = 0; i < rewardSlots.Length; ++i)
		{
			RewardSlotUI slot = rewardSlots[i];
			bool active = (i < count);
			if (slot.slotRoot != null)
				slot.slotRoot.SetActive(active);
			if (!active)
				continue;

			SeasonHomerunResultRewards.RewardInfo info = data.rewards[i];
			// The result value is shown as plain number text.
			UIUtil.SetLabel(slot.label_Result, info.result.ToString());
			if (slot.uxItem != null)
				slot.uxItem.Apply(new ItemUnit(info.itemID, info.itemValue), true, false);
		}
	}

	public void OnClickClose()
	{
		Shuts();
	}

	public static SeasonHRDerbyRewardBoxUI Open()
	{
		SeasonHRDerbyRewardBoxUI ui = MainUI.ActiveUI<SeasonHRDerbyRewardBoxUI>(UI.SeasonHRDerbyRewardBoxUI, new UIResc("ui/season/hrderbyrewardbox"), true, false);
		if (ui != null)
			ui.Apply();
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonHRDerbyRewardBoxUI>(UI.SeasonHRDerbyRewardBoxUI);
	}
}
