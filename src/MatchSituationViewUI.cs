using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match record as the field view: one card per situation of the game, oldest first, under
/// the two teams' names. Its button goes back to the text view (or closes it in a match).
/// </summary>
public class MatchSituationViewUI : UIBase
{
	[SerializeField] private UILabel label_AwayTeam;
	[SerializeField] private UILabel label_HomeTeam;
	[SerializeField] private UIScrollView scroll_Situation;
	[SerializeField] private UIGrid grid_Situation;
	[SerializeField] private MatchSituationInfoUI prefab_Info;
	[SerializeField] private GameObject go_NoticeScroll;

	public Action<MatchSituationRecordUI.Record> onClickButton { get; set; }

	private List<MatchSituationInfoUI> items = new List<MatchSituationInfoUI>();
	private bool isInGame;

	public override void Clear()
	{
		items.Clear();
		base.Clear();
	}

	public void Apply(Match.GameSituation situation, string awayTeam, string homeTeam, bool isInGame)
	{
		this.isInGame = isInGame;

		UIUtil.SetLabel(label_AwayTeam, awayTeam);
		UIUtil.SetLabel(label_HomeTeam, homeTeam);

		int count = situation != null ? situation.count : 0;
		for (int i = 0; i < count; ++i)
		{
			if (items.Count <= i)
			{
				MatchSituationInfoUI item = MakeUI<MatchSituationInfoUI>(grid_Situation != null ? grid_Situation.gameObject : gameObject, new UIResc("MatchSituationInfoUI", prefab_Info));
				if (item == null)
					break;
				items.Add(item);
			}

			UIUtil.SetActive(items[i], true);
			items[i].Apply(situation[i]);
		}

		for (int i = count; i < items.Count; ++i)
			UIUtil.SetActive(items[i], false);

		if (grid_Situation != null)
			grid_Situation.Reposition();
	}

	/// <summary>
	/// The notice that the list scrolls; showing it puts the list back at its start.
	/// </summary>
	public void SetActiveNoticeScroll(bool isActive)
	{
		UIUtil.SetActive(go_NoticeScroll, isActive);

		if (isActive && scroll_Situation != null)
			scroll_Situation.ResetPosition();
	}

	public void OnClickButton()
	{
		if (onClickButton != null)
			onClickButton(isInGame ? MatchSituationRecordUI.Record.None : MatchSituationRecordUI.Record.Text);
	}
}
