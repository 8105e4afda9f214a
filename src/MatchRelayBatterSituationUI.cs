/*
 * Shows the current batter's situation panel on a left or a right item according to batting hand
 * and reacts to match state changes. OnEnter first sets visibility through SetActive(state), then
 * chooses one item and applies a player to it. preBatter keeps the last batter shown so that
 * TurnEnd and PitchAndSteal can redraw without animation. As a relay effect, OnPlay starts the
 * visible item's exit animation, and OnUpdate polls both items until they stop, then reports
 * playIndex once.
 */
using System;
using UnityEngine;

public class MatchRelayBatterSituationUI : UIBase, RelayEffect, Match.IGameStateUI
{
	/// <summary>
	/// In every state that draws, one of these two is made active and the other inactive.
	/// </summary>
	[SerializeField] private MatchRelayBatterSituationItem item_relayBatterL;
	[SerializeField] private MatchRelayBatterSituationItem item_relayBatterR;

	/// <summary>
	/// Set by BatterAdmission and ChangePlayer, and also by TurnEnd or PitchAndSteal when it is
	/// still null.
	/// </summary>
	Match.Player preBatter = null;

	RelayMatchSimulator relaySimulator { get { return Match.Instance.relaySimulator; } }
	SimulationResult simulationResult { get { return relaySimulator.simulationResult; } }
	Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	Match.GameSituation gameSituation { get { return gameMgr.gameSituation; } }
	Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
	Match.Team awayTeam { get { return gameMgr.awayTeam; } }
	Match.Team homeTeam { get { return gameMgr.homeTeam; } }
	Match.InningType inningType { get { return gameInfo.gameScore.inningType; } }
	Match.InningType curinningType { get; set; }
	bool isInit { get; set; }
	Match.Player curPitcher { get { return gameMgr.defenseTeam.pitcher; } }
	Match.Player curBatter { get { return gameMgr.attackTeam.curBatter; } }

	public override void Init ()
	{
		curinningType = inningType;

		if(item_relayBatterL != null) {
			item_relayBatterL.Init();
		}

		if(item_relayBatterR != null) {
			item_relayBatterR.Init();
		}
	}

	
	public override void SetActive ( bool value )
	{ 
		// Skips the base call when visibility is unchanged.
		if(isActive == value) return;

		base.SetActive(value);
	}

	/// <summary>
	/// 일반 타석타자 
	/// </summary>
	/// <returns><c>true</c>, if left was ised, <c>false</c> otherwise.</returns>
	private bool IsLeft() { return IsLeft(curBatter); }

	/// <summary>
	/// 선수 기준 
	/// </summary>
	/// <returns><c>true</c>, if left was ised, <c>false</c> otherwise.</returns>
	/// <param name="player">Player.</param>
	private bool IsLeft(Match.Player player) {
		// A null player maps to the right item.
		if (player == null) return false;

		// For LTBH and RTBH the side follows the current pitcher's IsLeftThrowHand(true). For any
		// other hand, the left item is used when isLeftHand is false.
		if (player.playerBase.batterHand == PlayerHand.LTBH ||
			player.playerBase.batterHand == PlayerHand.RTBH)
			return curPitcher.playerBase.IsLeftThrowHand(true);

		return player.isLeftHand == false;
	}

	public void OnEnter (Match.StateType state)
	{
		SetActive(state);

		switch(state)
		{
		case Match.StateType.BatterAdmission:
			
			UIUtil.SetActive(item_relayBatterL, IsLeft());
			UIUtil.SetActive(item_relayBatterR, !IsLeft());
				
			// IsLeft reads curBatter and curPitcher at each call, so the toggle and the branch
			// agree only while both stay unchanged.
			if(IsLeft())
			{
				item_relayBatterL.Apply(curBatter);
				item_relayBatterL.PlayInAnimation();
			} else {
				item_relayBatterR.Apply(curBatter);
				item_relayBatterR.PlayInAnimation();
			}

			preBatter = curBatter;

			break;

		case Match.StateType.TurnEnd:

			// Draws only when nothing has been shown yet, and plays no in-animation.
			if(preBatter == null)
			{
				preBatter = gameMgr.attackTeam.curBatter;

				UIUtil.SetActive(item_relayBatterL, IsLeft());
				UIUtil.SetActive(item_relayBatterR, !IsLeft());

				if(IsLeft())
				{
					item_relayBatterL.Apply(preBatter);
				} else {
					item_relayBatterR.Apply(preBatter);
				}
			}
			break;

		case Match.StateType.HomeRun:
		case Match.StateType.Score:

			break;

		case Match.StateType.PitchAndSteal:

			// IDs are compared, so pitches to the same batter keep the recorded player, while a
			// new batter replaces it.
			if(preBatter == null || preBatter.playerID != curBatter.playerID)
			{
				preBatter = curBatter;
			}

			UIUtil.SetActive(item_relayBatterL, IsLeft(preBatter));
			UIUtil.SetActive(item_relayBatterR, !IsLeft(preBatter));

			if(IsLeft(preBatter))
			{
				item_relayBatterL.Apply(preBatter);
			} else {
				item_relayBatterR.Apply(preBatter);
			}
			break;

		case Match.StateType.ChangeInning:
	    case Match.StateType.ChangeInningEnd:
			break;

	    // Redraws like BatterAdmission so that a substitute is shown with the in-animation.
	    case Match.StateType.ChangePlayer:

			UIUtil.SetActive(item_relayBatterL, IsLeft());
			UIUtil.SetActive(item_relayBatterR, !IsLeft());

			if(IsLeft())
			{
				item_relayBatterL.Apply(curBatter);
				item_relayBatterL.PlayInAnimation();
			} else {
				item_relayBatterR.Apply(curBatter);
				item_relayBatterR.PlayInAnimation();
			}

			preBatter = curBatter;
			break;

		}
	}

	public void OnUpdate (Match.StateType state)
	{
	}
	
	public void OnExit (Match.StateType state)
	{
	}

	/// <summary>
	/// The listed states show the panel. ChangeInning, ChangeInningEnd and any unlisted state hide
	/// it.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool value = false;

		switch(state)
		{
		case Match.StateType.PitcherAdmission:
		case Match.StateType.BatterAdmission:
		case Match.StateType.PlayerStatusView:
		case Match.StateType.PitchAndSteal:
		case Match.StateType.ThrowWait:
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
		case Match.StateType.Hit:
		case Match.StateType.ThrowEnd:
		case Match.StateType.Hold:
		case Match.StateType.Control:
		case Match.StateType.ControlEnd:
		case Match.StateType.TurnEnd:
		case Match.StateType.HomeRun:
		case Match.StateType.Score:
		case Match.StateType.ChangePlayer:
			value = true;
			
			break;
		case Match.StateType.ChangeInning:
		case Match.StateType.ChangeInningEnd:
			
			break;
		}

		SetActive(value);
	}

	#region RelayEffect implementation

	public bool isComplete { get { return !isPlaying; } }
	public int playIndex { get; set; }
	public bool isPlaying { get; set; }
	public Action<int> onComplete { get; set; }

	/// <summary>
	/// Only one item is animated, the left one if it is active and otherwise the right one. If
	/// neither is active, nothing plays and the next OnUpdate completes at once.
	/// </summary>
	public void OnPlay ()
	{
		isPlaying = true;

		if(item_relayBatterL.isActive)
		{
			item_relayBatterL.PlayOutorGoAnimation();
		} else if(item_relayBatterR.isActive) {
			item_relayBatterR.PlayOutorGoAnimation();
		}
	}

	public void OnUpdate ()
	{
		// For example, OnPlay sets isPlaying. While either item is still animating nothing
		// happens. On the first update where both are idle, the flag is cleared before
		// onComplete(playIndex) runs, so the callback fires once per play.
		if(IsPlaying() == false)
		{
			if(isPlaying)
			{
				isPlaying = false;

				if(onComplete != null)
				{
					onComplete(playIndex);
				}
			}
		}
	}

	bool IsPlaying ()
	{
		if(item_relayBatterL.isPlaying) return true;
		if(item_relayBatterR.isPlaying) return true;

		return false;
	}

	#endregion
}
