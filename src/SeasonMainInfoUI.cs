/*
 * Hosts the season main screen's info panel. Init finds the state and progress child panels by
 * name, initializes them, and routes the progress panel's roster and recovery callbacks through
 * this class to its own public delegates. Apply and Refresh store the season manager and forward
 * it to whichever child panels were found. Button handlers play the OK sound and then raise a
 * delegate or open a popup. The award box and roster change are refused with a message while a
 * match is playing.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class SeasonMainInfoUI : UIBase
{
	public override void Init()
	{
		base.Init();
		// Either child panel may be missing; each later use checks for null, so the screen still
		// works with only one of them.
		this.uiStateInfo = GameObjectUtil.FindChildComponentByName<SeasonStateInfoUI>(base.transform, Module1.kf<string>(1879211486U));
		if (this.uiStateInfo != null)
		{
			this.uiStateInfo.Init();
		}
		this.uiProgressInfo = GameObjectUtil.FindChildComponentByName<SeasonProgressInfoUI>(base.transform, Module1.kh<string>(3506457459U));
		if (this.uiProgressInfo != null)
		{
			this.uiProgressInfo.Init();
			// The progress panel's events end up on this class's private relays, so owners only
			// need to subscribe here.
			this.uiProgressInfo.onRosterChange = new dgOnChangePlayRoster(this.OnClickRosterChange);
			this.uiProgressInfo.onRecoveryCondition = new Action<List<int>, int>(this.OnRecoveryCondition);
			this.uiProgressInfo.onRecoveryStamina = new Action<List<int>, int>(this.OnRecoveryStamina);
		}
		UIUtil.SetButton(this.btn_SeasonInit, true, 911502, null);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(SeasonManager sMgr, SeasonMainScene.Mode mode)
	{
		this.seasonMgr = sMgr;
		if (this.uiStateInfo != null)
		{
			this.uiStateInfo.Apply(sMgr, mode);
		}
		if (this.uiProgressInfo != null)
		{
			this.uiProgressInfo.Apply(sMgr);
		}
	}

	public void Refresh(SeasonManager sMgr)
	{
		this.seasonMgr = sMgr;
		if (this.uiStateInfo != null)
		{
			this.uiStateInfo.Refresh(sMgr);
		}
		if (this.uiProgressInfo != null)
		{
			this.uiProgressInfo.Refresh(sMgr);
		}
	}

	public void OnMatchStart()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onMatchStart != null)
		{
			this.onMatchStart();
		}
	}

	public void OnSeasonInit()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// The popup's init event is wired to OnSeasonExit, so completing it raises onSeasonExit
		// for the owner.
		SeasonInitUI seasonInitUI = SeasonInitUI.Open(this.seasonMgr.seasonInfo);
		seasonInitUI.onSeasonInit = new dgOnUIEvent(this.OnSeasonExit);
		GuideViewUI.SetSeasonKey(-1);
	}

	public void OnSeasonExit()
	{
		if (this.onSeasonExit != null)
		{
			this.onSeasonExit();
		}
	}

	public void OnSeasonCancel()
	{
	}

	public void OnSeasonProgressInfo()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onSeasonProgressInfo != null)
		{
			this.onSeasonProgressInfo();
		}
	}

	public void OnSeasonActionPoint()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		SeasonProgressBoxUI.Open(SeasonProgressBoxUI.Type.ActionPoint);
	}

	public void OnSeasonAwardBox()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// Two guards run in order: a running match shows message 911152, and a user team with zero
		// games shows 911231. The award box opens only when both checks pass.
		if (this.seasonMgr.seasonInfo.isMatchPlaying)
		{
			MessageUI.Active(911152, -1f, true, false, null, true);
			return;
		}
		if (this.seasonMgr.userTeam.rankInfo.gameCount == 0)
		{
			MessageUI.Active(911231, -1f, true, false, null, true);
			return;
		}
		SeasonAwardBoxUI.Open();
	}

	public void OnClickRosterChange(int roster)
	{
		// Uses the same match-in-progress message as the award box; the owner's onRosterChange
		// fires only when no match is playing.
		if (this.seasonMgr.seasonInfo.isMatchPlaying)
		{
			MessageUI.Active(911152, -1f, true, false, null, true);
			return;
		}
		if (this.onRosterChange != null)
		{
			this.onRosterChange(roster);
		}
	}

	/// <summary>
	/// Arguments are passed through unchanged; with no owner handler set, the event is dropped.
	/// </summary>
	private void OnRecoveryCondition(List<int> uIDs, int _uID)
	{
		if (this.onRecoveryCondition != null)
		{
			this.onRecoveryCondition(uIDs, _uID);
		}
	}

	private void OnRecoveryStamina(List<int> uIDs, int _uID)
	{
		if (this.onRecoveryStamina != null)
		{
			this.onRecoveryStamina(uIDs, _uID);
		}
	}

	/// <summary>
	/// Set by Apply or Refresh. OnSeasonInit, OnSeasonAwardBox and OnClickRosterChange read it, so
	/// one of those two must have run first.
	/// </summary>
	private SeasonManager seasonMgr;

	public dgOnUIEvent onMatchStart;

	public dgOnUIEvent onSeasonExit;

	public dgOnUIEvent onSeasonProgressInfo;

	public dgOnChangePlayRoster onRosterChange;

	public Action<List<int>, int> onRecoveryStamina;

	public Action<List<int>, int> onRecoveryCondition;

	private SeasonProgressInfoUI uiProgressInfo;

	private SeasonStateInfoUI uiStateInfo;

	[SerializeField]
	private UIButton btn_SeasonInit;
}
