/*
 * Shows season progress as "round / max rounds" beside the action point track, and passes roster
 * and recovery requests from the common info panel on to whoever subscribes. Init must run first,
 * because it points the common panel's callbacks at this object's relays. Apply and Refresh then
 * each update the common panel and recompute progress from the same SeasonManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Progress panel of the season info page: the round reached out of the pennant race's rounds,
/// the action point track, and the roster and recovery panel, whose requests go to the owner.
/// </summary>
public class SeasonProgressInfoUI : UIBase
{
	[SerializeField] SeasonCommonInfoUI			uiCommonInfo;
	[SerializeField] SeasonActionPointInfoUI	uiActionPointInfo;
	[SerializeField] UILabel					label_Progress;

	public dgOnChangePlayRoster onRosterChange;
	public Action<List<int>, int> onRecoveryCondition;
	public Action<List<int>, int> onRecoveryStamina;

	public override void Init()
	{
		base.Init();
		if (uiCommonInfo != null)
		{
			uiCommonInfo.Init();
			// The panel calls private relays rather than the public delegates. An owner can
			// therefore assign or replace onRosterChange and the recovery actions after Init and
			// still receive the events.
			uiCommonInfo.onRosterChange = OnRosterChange;
			uiCommonInfo.onRecoveryCondition = OnRecoveryCondition;
			uiCommonInfo.onRecoveryStamina = OnRecoveryStamina;
		}
	}

	public override void Clear()
	{
		if (uiCommonInfo != null)
			uiCommonInfo.Clear();
		base.Clear();
	}

	public void Apply(SeasonManager sMgr)
	{
		if (uiCommonInfo != null)
			uiCommonInfo.Apply();
		SetProgress(sMgr);
	}

	public void Refresh(SeasonManager sMgr)
	{
		if (uiCommonInfo != null)
			uiCommonInfo.Refresh();
		SetProgress(sMgr);
	}

	void SetProgress(SeasonManager sMgr)
	{
		if (uiActionPointInfo != null)
			uiActionPointInfo.Apply(sMgr.seasonInfo);

		// With no valid pennant race the maximum falls back to 0, so the label reads for example
		// "3 / 0" instead of failing. A 144-round schedule at round 12 shows "12 / 144".
		int maxRound = (sMgr.pennantRace != null && sMgr.pennantRace.isValid) ? sMgr.pennantRace.matchSchedule.maxRoundNumber : 0;
		UIUtil.SetLabel(label_Progress, string.Format("{0} / {1}", sMgr.seasonInfo.roundNumber, maxRound));
	}

	void OnRosterChange(int roster)
	{
		// Each relay does nothing when no owner has subscribed.
		if (onRosterChange != null)
			onRosterChange(roster);
	}

	void OnRecoveryCondition(List<int> uIDs, int uID)
	{
		if (onRecoveryCondition != null)
			onRecoveryCondition(uIDs, uID);
	}

	void OnRecoveryStamina(List<int> uIDs, int uID)
	{
		if (onRecoveryStamina != null)
			onRecoveryStamina(uIDs, uID);
	}
}
