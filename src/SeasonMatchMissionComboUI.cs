/*
 * Draws a combo reward track for the mission box: a progress bar with a thumb, a combo count
 * label, and one slot per reward tier looked up by level. Each slot is placed by first moving the
 * bar to that tier's fraction and then reading the thumb's local position. After all slots are
 * placed, the bar is set to the actual combo. View and Result differ only in the thumb color, the
 * label text, the final bar value and how each slot marks itself.
 */
using System;
using UnityEngine;

public class SeasonMatchMissionComboUI : UIBase {

	[SerializeField] private UILabel label_ComboCount;
	[SerializeField] private UISprite sprite_ThumbBox;
	[SerializeField] private UISprite sprite_ThumbArrow;
	[SerializeField] private UISprite sprite_ProgressBox;
	[SerializeField] private UIProgressBar progressBar_Rate;

	[SerializeField] private SeasonMatchMissionItemSlotUI[] uiItem;

	private Transform thumb { get { return progressBar_Rate.thumb; } }

	public void Apply(SeasonMatchMissionBoxUI.Type type, Season.MatchMission matchMission, int level) {

		if(type == SeasonMatchMissionBoxUI.Type.View) {
			SetViewItemSlot(level, matchMission.comboCount);
		}else if(type == SeasonMatchMissionBoxUI.Type.Result) {
			SetResultItemSlot(level, matchMission);
		}
		
	}

	private void SetViewItemSlot(int level, int comboCount) {

		SetColorThumbBox(CustomColor.Color_20);
		var lst = SeasonGameMissionComboRewardTBL.GetMissionRewards(level);
		int maxCombo = 0;
		int index = 0;

		if (null != lst) {
			// The last tier's combo is the full bar. For example, with tiers 3, 5 and 10, maxCombo
			// is 10 and the slot for tier 5 sits where the thumb is at 0.5.
			maxCombo = lst[lst.Count - 1].missionCombo;

			for (index = 0; index < lst.Count; index++) {

				// Tiers beyond the number of slot objects are skipped.
				if (uiItem.Length <= index) { break; }

				SetProgressRate(lst[index].missionCombo, maxCombo);
				uiItem[index].ApplyView(comboCount, lst[index], GetThumbPosition());
			}

			// The -1 is never shown, because isSuccess defaults to true and then only currCombo is
			// formatted.
			SetLabelThumbBox(-1, comboCount);
			SetProgressRate(comboCount, maxCombo);
		}
	} // << SetViewItemSlot >>

	private void SetResultItemSlot(int level, Season.MatchMission matchMission) {

		var colorTp = matchMission.isSucceeded ? CustomColor.Color_20 : CustomColor.Color_12;
		SetColorThumbBox(colorTp);
		var lst = SeasonGameMissionComboRewardTBL.GetMissionRewards(level);
		int maxCombo = 0;
		int index = 0;


		if (null != lst) {
			maxCombo = lst[lst.Count - 1].missionCombo;

			for (index = 0; index < lst.Count; index++) {

				if (uiItem.Length <= index) { break; }

				SetProgressRate(lst[index].missionCombo, maxCombo);
				uiItem[index].ApplyResult(index, matchMission, lst, GetThumbPosition());
			}

			// On failure the label uses a different format with the previous combo plus one. On
			// success it shows the play mission's combo.
			SetLabelThumbBox(matchMission.prevMission.comboCount, matchMission.playMission.comboCount, matchMission.isSucceeded);
			// The bar ends at the mission's combo on success, or at the previous mission's combo
			// on failure.
			SetProgressRate(matchMission.isSucceeded ? matchMission.comboCount : matchMission.prevMission.comboCount, maxCombo);
		}
	} // << SetResultItemSlot >>

	private void SetProgressRate(int currCombo, int maxRound) {
		// Zero or negative combos give an empty bar. For example, 4 of 10 gives 0.4.
		float rate = (0 < currCombo) ? ((float)currCombo / (float)maxRound) : 0f;
		UIUtil.SetProgressBar(progressBar_Rate, rate);
		progressBar_Rate.Start();
	}

	private void SetLabelThumbBox(int prevCombo, int currCombo, bool isSuccess = true) {
		UIUtil.SetLabel(label_ComboCount, 
			!isSuccess ? 
			Manage.Utility.GetStringFormat(911202, (prevCombo + 1)) :
			Manage.Utility.GetStringFormat(911033, currCombo));	
	}

	private void SetColorThumbBox(UIColor color) {
		UIUtil.SetColor(sprite_ThumbBox, color);
		UIUtil.SetColor(sprite_ThumbArrow, color);
		UIUtil.SetColor(sprite_ProgressBox, color);
	}

	private Vector3 GetThumbPosition() { return thumb.localPosition; }

}
