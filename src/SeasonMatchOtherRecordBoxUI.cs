/*
 * Popup showing a list of finished match results for one round. Open activates the view and passes
 * the list to Apply, which fills one serialized slot per result in list order. Each slot turns
 * team numbers into short Korean team names and pitcher IDs into player names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup of the round's other finished matches in the user's league: each row shows both teams,
/// the score and the winning and losing pitchers. Rows beyond the results are hidden.
/// </summary>
public class SeasonMatchOtherRecordBoxUI : UIBase
{
	/// <summary>
	/// One finished match, teams given by team number.
	/// </summary>
	public class Result
	{
		public int awayTeamNo;
		public int homeTeamNo;
		public int awayScore;
		public int homeScore;
		public int winPitcherID;
		public int losePitcherID;
	}

	[Serializable]
	public class ResultSlotUI
	{
		public GameObject	slotRoot;
		public UILabel		label_AwayTeam;
		public UILabel		label_HomeTeam;
		public UILabel		label_AwayScore;
		public UILabel		label_HomeScore;
		public UILabel		label_WinPitcher;
		public UILabel		label_LosePitcher;

		public void SetActive(bool active)
		{
			if (slotRoot != null)
				slotRoot.SetActive(active);
		}

		public void Apply(Result result)
		{
			UIUtil.SetLabel(label_AwayTeam, GetTeamName(result.awayTeamNo));
			UIUtil.SetLabel(label_HomeTeam, GetTeamName(result.homeTeamNo));
			UIUtil.SetLabel(label_AwayScore, result.awayScore.ToString());
			UIUtil.SetLabel(label_HomeScore, result.homeScore.ToString());
			// A pitcher ID of 0 or less shows a dash instead of a name.
			UIUtil.SetLabel(label_WinPitcher, (0 < result.winPitcherID) ? Manage.Utility.GetPlayerNameText(result.winPitcherID) : "-");
			UIUtil.SetLabel(label_LosePitcher, (0 < result.losePitcherID) ? Manage.Utility.GetPlayerNameText(result.losePitcherID) : "-");
			// Activates the slot here, so a slot hidden by a shorter earlier list shows again when
			// it is reused.
			SetActive(true);
		}

		string GetTeamName(int teamNo)
		{
			// The team number is first mapped to a team ID, then to the short Korean name.
			return Manage.Utility.GetTeamNameFromID(Manage.Utility.GetTeamIDFromTeamNO(teamNo), UnitEnum.Language.Korean, UnitEnum.Length.Short);
		}
	}

	[SerializeField] UILabel		label_Round;
	[SerializeField] ResultSlotUI[]	resultSlots;

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
		return true;
	}

	public void Apply(List<Result> results, int roundNo)
	{
		UIUtil.SetLabel(label_Round, roundNo.ToString());
		for (int i = 0; i < resultSlots.Length; ++i)
		{
			// Results beyond the number of slots are not shown. The list must be non-null, since
			// its Count is read on every pass.
			if (i < results.Count)
				resultSlots[i].Apply(results[i]);
			else
				resultSlots[i].SetActive(false);
		}
	}

	public void OnClickClose()
	{
		Shuts();
	}

	public static SeasonMatchOtherRecordBoxUI Open(List<Result> results, int roundNo)
	{
		SeasonMatchOtherRecordBoxUI ui = MainUI.ActiveUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI, new UIResc("ui/season/otherrecordbox"), true, false);
		if (ui != null)
			ui.Apply(results, roundNo);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI);
	}
}
