using System;
using UnityEngine;

/// <summary>
/// The mode screen's detail panel: the inning and rule toggles, the roster in play, the club war
/// mark and the button to the record history.
/// </summary>
public class VersusModeDetailInfoUI : UIBase, IVersusMode
{
	[SerializeField] UIToggle	toggle_Inning1;
	[SerializeField] UIToggle	toggle_Inning4;
	[SerializeField] UIToggle	toggle_Fullcount;
	[SerializeField] UILabel	label_Roster;
	[SerializeField] GameObject	go_ClubWarMark;

	public Action<Match.GameRule, Versus.eInningType>	onInningRule;
	public Action<IVersusMode>							onRosterChange;
	public Action										onHistory;

	VersusInfo curInfo;

	public void Apply(VersusInfo info)
	{
		curInfo = info;
		if (info == null)
			return;

		UIUtil.SetLabel(label_Roster, info.playRoster.ToString());
		SetInningToggle(info);
		SetClubWarState();
	}

	/// <summary>
	/// Marks the mode's inning count and rule.
	/// </summary>
	public void SetInningToggle(VersusInfo info)
	{
		if (info == null)
			return;

		if (toggle_Inning1 != null)
			toggle_Inning1.value = info.inningType == Versus.eInningType.Inning1;
		if (toggle_Inning4 != null)
			toggle_Inning4.value = info.inningType == Versus.eInningType.Inning4;
		if (toggle_Fullcount != null)
			toggle_Fullcount.value = info.setInfo.ruleType != Match.GameRule.Normal;
	}

	/// <summary>
	/// The club war mark shows while a club war is open.
	/// </summary>
	public void SetClubWarState()
	{
		ClubManager clubMgr = Singleton<ClubManager>.Inst;
		UIUtil.SetActive(go_ClubWarMark, clubMgr.clubWarInfo != null && clubMgr.clubWarInfo.isOpenedClubWar);
	}

	public void OnClickInning1()
	{
		OnInningRule(Versus.eInningType.Inning1);
	}

	public void OnClickInning4()
	{
		OnInningRule(Versus.eInningType.Inning4);
	}

	void OnInningRule(Versus.eInningType inning)
	{
		if (curInfo != null && onInningRule != null)
			onInningRule(curInfo.setInfo.ruleType, inning);
	}

	public void OnClickRoster()
	{
		if (onRosterChange != null)
			onRosterChange(this);
	}

	/// <summary>
	/// Shows the roster the mode now plays with.
	/// </summary>
	public void SetRoster(int roster)
	{
		UIUtil.SetLabel(label_Roster, roster.ToString());
	}

	public void OnClickHistory()
	{
		if (onHistory != null)
			onHistory();
	}
}
