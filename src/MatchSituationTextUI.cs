using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match record as text: the home runs of the game, three to a row, then the team's
/// pitchers' strikeouts, three to a row. Its button switches to the field view.
/// </summary>
public class MatchSituationTextUI : UIBase
{
	private const int ROW_COUNT = 3;

	[SerializeField] private UIGrid grid_Rows;
	[SerializeField] private MatchSituationTextItemUI prefab_Row;

	public Action<MatchSituationRecordUI.Record> onClickButton { get; set; }

	private List<MatchSituationTextItemUI> rows = new List<MatchSituationTextItemUI>();
	private int usedRows;

	public override void Clear()
	{
		rows.Clear();
		base.Clear();
	}

	public void Apply(Match.GameSituation situation, TeamRecord teamRec, TeamRecord otherRec)
	{
		usedRows = 0;

		// Home runs.
		List<Match.GameSituationInfo> homeRuns = new List<Match.GameSituationInfo>();
		for (int i = 0; situation != null && i < situation.count; ++i)
		{
			if (situation[i] != null && situation[i].situation == Match.GameSituationType.HR)
				homeRuns.Add(situation[i]);
		}
		for (int i = 0; i < homeRuns.Count; i += ROW_COUNT)
			NextRow().Apply(At(homeRuns, i), At(homeRuns, i + 1), At(homeRuns, i + 2));

		// Strikeouts of the team's pitchers.
		List<PitcherRecord> pitchers = new List<PitcherRecord>();
		if (teamRec != null && teamRec.pitcherRecords != null)
		{
			foreach (PitcherRecord record in teamRec.pitcherRecords)
			{
				if (record != null && record.GetRecord(PitcherRecord.Type.PStrikeOut) > 0)
					pitchers.Add(record);
			}
		}
		for (int i = 0; i < pitchers.Count; i += ROW_COUNT)
			NextRow().Apply(PitcherRecord.Type.PStrikeOut, At(pitchers, i), At(pitchers, i + 1), At(pitchers, i + 2));

		// No record at all shows one empty row.
		if (usedRows == 0)
			NextRow().Apply(string.Empty);

		for (int i = usedRows; i < rows.Count; ++i)
			UIUtil.SetActive(rows[i], false);

		RefreshSort();
	}

	public void RefreshSort()
	{
		if (grid_Rows != null)
			grid_Rows.Reposition();
	}

	public void OnClickButton()
	{
		if (onClickButton != null)
			onClickButton(MatchSituationRecordUI.Record.View);
	}

	private MatchSituationTextItemUI NextRow()
	{
		if (rows.Count <= usedRows)
		{
			MatchSituationTextItemUI row = MakeUI<MatchSituationTextItemUI>(grid_Rows != null ? grid_Rows.gameObject : gameObject, new UIResc("MatchSituationTextItemUI", prefab_Row));
			rows.Add(row);
		}

		MatchSituationTextItemUI item = rows[usedRows++];
		UIUtil.SetActive(item, true);
		return item;
	}

	private static T At<T>(List<T> list, int index) where T : class
	{
		return index < list.Count ? list[index] : null;
	}
}
