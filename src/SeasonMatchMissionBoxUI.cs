/*
 * Shows a season match mission popup in one of two modes. View shows the mission being played and
 * no achievement mark. Result shows the previous mission with a success or failed mark. The static
 * Open activates the widget through MainUI and passes the mission and level to Apply. Apply hands
 * the same mode and mission to the nested CurrentMissionUI, which fills the target player, team,
 * description and reward, and to the combo UI, which draws the reward track. Init fills the fixed
 * labels, and every close path goes through the static Close.
 */
using System;
using UnityEngine;

public class SeasonMatchMissionBoxUI : UIBase {

	public enum Type { View, Result }

	[Serializable]
	public class CurrentMissionUI {

		public UILabel   label_MissionDesc;
		public UISprite  sprite_Achieve;
		public UITexture texture_Reward;
		public UILabel   label_Reward;

		public Unit.PlayerBaseUI uiPlayerInfo;
		public Unit.TeamInfoUI uiTeamInfo;


		/// <summary>
		/// The player and team section is filled before the description, reward and mark, and both
		/// steps use the same mode to choose between playMission and prevMission.
		/// </summary>
		public void Apply(Type type, Season.MatchMission matchMission) {
			SetPlayer(type, matchMission);
			SetMission(type, matchMission);
		}

		private void SetPlayer(Type type, Season.MatchMission matchMission) {

			if (type == Type.View) {
				SetMissionTarget(matchMission.playMission.playerID);
			}
			else {
				SetMissionTarget(matchMission.prevMission.playerID);
			}

		} // << SetPlayer >>

		/// <summary>
		/// Only a positive playerID shows a player card, and zero or negative hides the player but
		/// still shows the team. If building the card returns null, the method returns early and
		/// the previous visibility of both parts stays as it was.
		/// </summary>
		private void SetMissionTarget(int playerID) {
			if (0 < playerID) {
				var player = PlayerFactory.BuildNewCard(playerID, 1);

				if (null == player) {
					return;
				}

				// Team data comes from the season manager, while the displayed name is the user's
				// team name from UserBase.
				var teamInfo = Singleton<SeasonManager>.Inst.userTeam;
				var userName = Singleton<UserBase>.Inst.TeamName;

				uiTeamInfo.Apply(teamInfo);
				uiTeamInfo.SetUserName(userName);
				uiPlayerInfo.Apply(player);
				SetActivePlayer(true);
				SetActiveTeam(true);
			}
			else {
				SetActivePlayer(false);
				SetActiveTeam(true);
			}
		} // << SetMissionTarget >>

		private void SetActivePlayer(bool isActive) {
			uiPlayerInfo.SetActive(isActive);
		}// << SetActivePlayer >>

		private void SetActiveTeam(bool isActive) {
			uiTeamInfo.SetActive(isActive);
		}// << SetActiveTeam >>

		private void SetMission(Type type, Season.MatchMission matchMission) {

			if (type == Type.View) {
				SetMissionInfo(matchMission.playMission);
				// View mode passes an empty name, which makes SetMissionAchieve hide the mark.
				SetMissionAchieve(string.Empty);
			}
			else {
				SetMissionInfo(matchMission.prevMission);
				SetMissionAchieve(matchMission.isSucceeded ? AchieveSprite.success : AchieveSprite.failed);
			}
		} // << SetMission >>

		/// <summary>
		/// If the table has no entry for the mission uID, the description and reward keep their
		/// previous contents. The format receives goals, currCount and goals in that order.
		/// </summary>
		private void SetMissionInfo(Season.MatchMission.Info matchInfo) {
			SeasonGameMissionData.Level currLevel = null;
			var missionData = SeasonGameMissionTBL.GetData(matchInfo.uID);

			if (missionData != null) {
				currLevel = missionData.GetLevel(matchInfo.level);
				SetMissionReward(currLevel);

				UIUtil.SetLabel(label_MissionDesc,
					Manage.Utility.GetStringFormat(missionData.stringID, matchInfo.goals, matchInfo.currCount, matchInfo.goals));
			}
		} // << SetMissionInfo >>

		private void SetMissionReward(SeasonGameMissionData.Level level) {
			UIUtil.SetTexture(texture_Reward, Manage.Utility.GetItemIcon(level.itemID));
			UIUtil.SetLabel(label_Reward, Manage.Utility.GetMoneyText(level.itemValue));
		} // << SetMissionReward >>

		private void SetMissionAchieve(string spriteName) {
			// An empty sprite name means hide; any other name shows the sprite and sets it.
			if (spriteName == string.Empty) {
				UIUtil.SetActive(sprite_Achieve, false);
				return;
			}

			UIUtil.SetActive(sprite_Achieve, true);
			UIUtil.SetSprite(sprite_Achieve, spriteName);
		} // << SetMissionAchieve >>
	}

	/// <summary>
	/// Indices 0 through 4 of these labels are filled once in StaticUIs.
	/// </summary>
	[SerializeField] private Unit.StringUIs        stringUIs;
	[SerializeField] private CurrentMissionUI      uiCurrMission;
	[SerializeField] private SeasonMatchMissionComboUI uiCombo;
	

	public override void Init() {
		base.Init();
		StaticUIs();
	}

	public override void Clear() {
		base.Clear();
	}

	public override bool Shuts() {
		Close();
		return true;
	}

	private void StaticUIs() {

		Unit.StringUIs.SetLabel(stringUIs, 0, 911024);

		Unit.StringUIs.SetLabel(stringUIs, 1, 911030);

		Unit.StringUIs.SetLabel(stringUIs, 2, 911031);

		Unit.StringUIs.SetLabel(stringUIs, 3, 911032);

		Unit.StringUIs.SetLabel(stringUIs, 4, 911035);
	}

	public void Apply(Type type, Season.MatchMission matchMission, int level) {
		// A null mission is ignored, so both sections keep whatever they last showed.
		if (null != matchMission) {
			uiCurrMission.Apply(type, matchMission);
			uiCombo.Apply(type, matchMission, level);
		}
	} // >> Apply

	public void OnClickClose() {
		Close();
	}

	public static SeasonMatchMissionBoxUI Open(Type type, Season.MatchMission matchMission, int level) {
		SeasonMatchMissionBoxUI result = null;

		// With a null mission, any open box is closed first, then the error is logged, the editor
		// is paused with Debug.Break, and the method returns null.
		if (null == matchMission) {
			Close();
			Debug.LogError("미션이 잘못되있습니다.");
			Debug.Break();
			return null;
		}
		else {
			result = MainUI.ActiveUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI, new UIResc("Widget_Rival_Mission_Output"), true, false);
			// Apply runs only if MainUI returned an instance.
			if (null != result) {
				result.Apply(type, matchMission, level);
			}
			return result;
		}
	}

	/// <summary>
	/// OnClickClose and Shuts both route here, so each of them also plays the cancel sound.
	/// </summary>
	public static void Close() {
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI);
	}
}
