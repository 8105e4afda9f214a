/*
 * Renders one reward tier slot on the combo track, made of the reward item icon, a round label,
 * the arrow and label color, and an achievement sprite. Both Apply methods set the item, align the
 * slot under the current thumb and set the label before choosing the mark. ApplyView only colors
 * the slot by whether the tier is reached. ApplyResult compares the mission's combo, the previous
 * mission's combo and the previous tier to choose between a success mark, a failed mark or none.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMatchMissionItemSlotUI : UIBase {

	[SerializeField] private UISprite sprite_Arrow;
	[SerializeField] private UILabel label_Round;
	[SerializeField] private UISprite sprite_Achieve;
	[SerializeField] private Unit.ItemUnitUX uxRewardItem;

	public void ApplyView(int currCombo, SeasonGameMissionComboRewardData data, Vector3 pos) {
		SetItem(data);
		SetItemPosition(pos);
		SetRoundLabel(data.missionCombo);
		SetViewUIs(currCombo, data.missionCombo);
	}

	private void SetViewUIs(int currCombo, int goalRound) {
		// A tier counts as reached once the current combo is at or above it. View mode never shows
		// a mark, only the color.
		if (goalRound <= currCombo) {
			SetAchieveUIs(string.Empty, CustomColor.Color_20);
		}
		else {
			SetAchieveUIs(string.Empty, CustomColor.Color_12);
		}
	}

	public void ApplyResult(int index, Season.MatchMission mission, List<SeasonGameMissionComboRewardData> lst, Vector3 pos) {
		// For index 0 there is no earlier tier, so a new SeasonGameMissionComboRewardData is used
		// as prevData.
		var prevData = (0 < index) ? lst[index - 1] : new SeasonGameMissionComboRewardData();
		var currData = lst[index];

		SetItem(currData);
		SetItemPosition(pos);
		SetRoundLabel(currData.missionCombo);
		SetResultUIs(mission, prevData, currData);
	}

	private void SetResultUIs(Season.MatchMission mission, SeasonGameMissionComboRewardData prevData, SeasonGameMissionComboRewardData currData) {

		// 현재 ComboCount와 item 슬롯의 RoundCount가 동일할 때
		if (mission.comboCount == currData.missionCombo) {
			SetAchieveUIs(AchieveSprite.success, CustomColor.Color_20);
		}
		else {

			// Tiers below the previous combo were already passed before this match, so they get
			// the reached color and no mark.
			if (currData.missionCombo < mission.prevMission.comboCount) {
				SetAchieveUIs(string.Empty, CustomColor.Color_20);
			}
			else if (mission.prevMission.comboCount < mission.comboCount) {
				SetAchieveUIs(string.Empty, CustomColor.Color_12);
			}
			else {

				// When the combo did not grow, the failed mark goes to a tier above the previous
				// one that the previous combo had reached. For example, with tiers 3 and 5, a
				// previous combo of 3 and a current combo of 0, slot 5 is marked failed.
				if (prevData.missionCombo < currData.missionCombo &&
					prevData.missionCombo <= mission.prevMission.comboCount) {
					SetAchieveUIs(AchieveSprite.failed, CustomColor.Color_12);
				}
				else {
					SetAchieveUIs(string.Empty, CustomColor.Color_12);
				}
			}
		}
	} // << SetResultUIs >>

	private void SetItem(SeasonGameMissionComboRewardData data) {
		int itemID = 0, itemValue = 0;

		// Only the first reward entry is shown, and the icon is built only if ItemTBL knows the
		// item.
		data.GetRewardItem(0, out itemID, out itemValue);
		var itemInfo = ItemTBL.GetData(itemID);

		if (null != itemInfo) {
			uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
			uxRewardItem.Apply(new ItemUnit(itemInfo.uID, itemValue));
		}
	}

	private void SetRoundLabel(int round) {
		UIUtil.SetLabel(label_Round, Manage.Utility.GetStringFormat(911034, round.ToString()));
	}

	/// <summary>
	/// Only x and z follow the thumb, and the slot keeps its own y.
	/// </summary>
	private void SetItemPosition(Vector3 pos) {
		Vector3 itemPos = new Vector3();
		itemPos.x = pos.x;
		itemPos.y = this.transform.localPosition.y;
		itemPos.z = pos.z;

		this.transform.localPosition = itemPos;
	}

	private void SetAchieveUIs(string spriteName, UIColor color) {
		// The colors are set even when the mark is hidden.
		UIUtil.SetColor(sprite_Arrow, color);
		UIUtil.SetColor(label_Round, color);

		if (spriteName == string.Empty) {
			UIUtil.SetActive(sprite_Achieve, false);
			return;
		}

		UIUtil.SetActive(sprite_Achieve, true);
		UIUtil.SetSprite(sprite_Achieve, spriteName, false);
	}

}
