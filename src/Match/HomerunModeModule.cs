/*
 * Runs a timed home-run mode on top of HomerunDerbyModule by overriding its state hooks. Wait
 * jumps to MatchInfo, which buffs the batter and starts the shared timer, then BatterAdmission,
 * then PitcherAdmission with a three-second countdown. After that, a per-pitch cycle starts in
 * PitchAndSteal and hands off to ThrowWait, until remainTime runs out and GameEnd and GameExit
 * follow. Each pitch may roll a special ball, whose table ID in specialBallID then drives pitch
 * type and speed, score multipliers and the recorded ball list. OnHit and OnHomerun build scores
 * in hrPoint from table values, combo, aim, cycling and crash targets, while hrDir and
 * isCyclingHomerun carry aim state between turns.
 */
using UnityEngine;
using System;

namespace Match
{
	public class HomerunModeModule : HomerunDerbyModule
	{
		protected const float homerunEffectTime = 1f;
		/// <summary>
		/// Seconds OnUpdatePitchAndSteal waits on the shared timer before releasing the next pitch
		/// after a cycling homerun; specialEffectTime does the same after a special ball appears.
		/// </summary>
		protected const float cyclingEffectTime = 2f;
		protected const float specialEffectTime = 2f;
		protected bool isBurningStat = false;
		protected const float homerunEndTime = 2f;
		protected float directionPlayTime;
		protected float directionTime;
		
		/// <summary>
		/// Row ID in HomerunSpecialBallTBL for the current pitch, or -1 for an ordinary ball. It is
		/// set once per pitch in OnEnterPitchAndSteal and read by the pitch, hit and homerun hooks
		/// that follow.
		/// </summary>
		protected int specialBallID = -1;
		
		//===========================================
		//	생성자
		//===========================================
		public HomerunModeModule() : base(){}
		/// <summary>
		/// 초기화
		/// </summary>
		public override bool Initialize()
		{
			// Loads the bonus-time values and throw distance from the tables and routes burning
			// start to the interface; returns true whatever the base returns.
			base.Initialize ();
			
			hrBonusTime = HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BonusTime);
			hrBonusDistance = HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BonusTimeDistance);
			ballMgr.SetThrowDistance (GameConfigTBL.GetData (GameConfigType.ThrowDistance));
			hrDerby.hrInfo.onBurningStart = gameInterface.OnBurningStart;
			return true;
		}

		public override void Destroy ()
		{
			base.Destroy ();
		}
		
		//=================================================
		//	다른 클래스에서 받아오는 함수
		//=================================================
		public override PlayModuleType GetModuleType ()
		{
			return PlayModuleType.HomerunMode;
		}

		public override void OnUpdate (StateType state)
		{
			base.OnUpdate (state);
		}

		protected override void OnEnterWait ()
		{
			// The wait state is skipped and the mode goes straight to match info.
			gameMgr.SetGameState (StateType.MatchInfo);
		}

		//=================================================
		//	Match Info State
		//=================================================
		protected override void OnEnterMatchInfo ()
		{			
			base.OnEnterMatchInfo ();

			gameSound.StopSound (EffectSoundType.CrowdIdle);
			
			gameSound.PlaySound (EffectSoundType.CrowdIdleFullcount);
			attackTeam.curBatter.hitParamID = 1;
			// buffStatus is set once here on entering match info, while dyncStatus is rewritten on
			// every pitch in OnEnterPitchAndSteal.
			hrDerby.hrInfo.AdjustPowerBuff (attackTeam.curBatter);
			attackTeam.curBatter.playerBase.buffStatus.Add (PlayerAddStat.B_Power, (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_PlusPower));
			attackTeam.curBatter.playerStatus.RefreshStatus ();
			
			attackTeam.curBatter.playerBase.buffStatus.Add (PlayerAddStat.B_LContact, (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_PlusContact));
			attackTeam.curBatter.playerBase.buffStatus.Add (PlayerAddStat.B_RContact, (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_PlusContact));

			gameInterface.OnReset ();
			
			// Starts the shared timer and seeds the on-screen countdown at 3 seconds;
			// BatterAdmission and PitcherAdmission read this timer to time their hand-offs.
			SinglePlayModule.timer.Active = true;
			gameInfo.hrModeStartTime = 3f;
			
			gameMgr.SetGameState (StateType.BatterAdmission);
		}
		
		protected override void OnUpdateMatchInfo ()
		{
		}
		
		//=================================================
		//	Attack Lineup Info State
		//=================================================
		protected override void OnEnterAttackLineupInfo ()
		{
		}
		
		protected override void OnUpdateAttackLineupInfo ()
		{
		}

		//=================================================
		//	Pitcher Admission State
		//=================================================
		protected override void OnEnterPitcherAdmission ()
		{				
			gameCamera.ActiveBatterCamera (attackTeam.curBatter.isLeftHand);

			gameCamera.camera.nearClipPlane = 2f;
			gameInterface.OnReset ();
			playerMgr.ActiveSetItemEffect (true, true, false);
		}
		
		protected override void OnUpdatePitcherAdmission ()
		{
			if (SinglePlayModule.timer.Active == true)
			{
				float delayTime = 3f;
				
				// Counts hrModeStartTime down from 3, so at 1.2 s on the timer it shows 1.8; once
				// the timer passes 3 s it is stopped and the first pitch begins.
				gameInfo.hrModeStartTime = delayTime - SinglePlayModule.timer.Time;
				
				if (SinglePlayModule.timer.Time > delayTime)
				{
					SinglePlayModule.timer.Active = false;
					
					gameMgr.SetGameState (StateType.PitchAndSteal);
				}
			}
		}

		//=================================================
		//	Batter Admission State
		//=================================================
		protected override void OnEnterBatterAdmission ()
		{	
			playerMgr.ActiveSetItemEffect (true, true, false);
			
			directionPlayTime = 0f;
			
			// Left-handed batters get the _R admission direction and right-handed batters the _L
			// one; directionTime receives the direction's length.
			if (attackTeam.curBatter.isLeftHand)
			{
				gameMgr.PlayDirection (IngameDirectionType.BatterAdmission_R, out directionTime, false, E_PLAYER_POSITION.TOTAL);
			}
			else
			{
				gameMgr.PlayDirection (IngameDirectionType.BatterAdmission_L, out directionTime, false, E_PLAYER_POSITION.TOTAL);
			}
		}
		
		protected override void OnUpdateBatterAdmission ()
		{			
			// While the timer runs, the admission lasts just over 4 seconds; when the timer is
			// off, holding the left mouse button moves on instead.
			if (SinglePlayModule.timer.Active == true)
			{
				if (4f < SinglePlayModule.timer.Time)
				{
					SinglePlayModule.timer.Active = false;
					
					gameMgr.SetGameState (StateType.PitcherAdmission);
				}
			}
			else if (Input.GetMouseButton (0))
			{
				SinglePlayModule.timer.Active = false;
				
				gameMgr.SetGameState (StateType.PitcherAdmission);
			}
		}

		//=================================================
		//	Pitch And Steal State
		//=================================================
		protected override void OnEnterPitchAndSteal ()
		{
			isCalcTime = true;
			
			gameCamera.ActiveBatterCamera (attackTeam.curBatter.isLeftHand);				
			gameCamera.camera.nearClipPlane = 2f;
			
			// Time left means another pitch; otherwise the round is finished and the game ends.
			if (0f < remainTime)
			{
				// Picks this pitch's target field: 0 left, 1 center, 2 right, since the int
				// overload of Range excludes the upper bound.
				int rand = UnityEngine.Random.Range (0, 3);
				
				gameInfo.ResetResult ();
				
				// dyncStatus holds per-pitch stats. It is reset when burning is off, so burning
				// power lasts only while burning is on, and the contact values are set after that
				// reset so they apply on every pitch.
				if (hrDerby.hrInfo.isBurning)
				{
					attackTeam.curBatter.playerBase.dyncStatus.Set (PlayerAddStat.B_Power, (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BurningPower));
				}
				else
				{
					attackTeam.curBatter.playerBase.dyncStatus.Reset ();
				}
				
				attackTeam.curBatter.playerBase.dyncStatus.Set (PlayerAddStat.B_LContact, (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BurningContact));
				attackTeam.curBatter.playerBase.dyncStatus.Set (PlayerAddStat.B_RContact, (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BurningContact));
				attackTeam.curBatter.playerStatus.RefreshStatus ();
				
				gameInterface.OnStadiumHR (false, false, false);
				
				// After a cycling homerun the hand-off is held so OnUpdatePitchAndSteal can wait
				// cyclingEffectTime.
				if (isCyclingHomerun == true)
				{
					isCalcTime = false;
				}
				
				if (rand == 0)
				{
					hrDir.left = true;
				}
				else if (rand == 1)
				{
					hrDir.center = true;
				}
				else if (rand == 2)
				{
					hrDir.right = true;
				}
				
				int specialGroupID = hrDerby.hrInfo.specialGroupID;
				
				// The roll uses the group, homerun count, combo, total points, whole seconds
				// played and a 0–99 draw. With a PlayTime of 60 and remainTime 42.7, seconds
				// played is (int)17.3 = 17.
				specialBallID = HomerunSpecialBallTBL.GetBallType (specialGroupID, userPlayer.totalCount, hrCombo, hrPoint.totalPoint, (int)(HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_PlayTime) - remainTime), UnityEngine.Random.Range (0, 100));
				
				// A special ball shows its own effect instead of the stadium and bulls-eye target
				// and holds the hand-off for specialEffectTime.
				if (-1 < specialBallID)
				{
					gameInterface.OnSpecialBall (specialBallID);
					gameSound.PlaySound (EffectSoundType.BallAppear);
					
					isCalcTime = false;
				}
				else
				{
					gameInterface.OnStadiumHR (hrDir.left, hrDir.center, hrDir.right);
					gameInterface.OnBullsEye (hrDir.left, hrDir.center, hrDir.right);
				}
				
				gameInterface.OnReset ();
				playerMgr.ActiveSetItemEffect (false, true, true);
				
				gameInterface.OnStartTime (0);
				ballMgr.Reset ();
				ballMgr.CatchTheBall (defenseTeam.pitcher.playerThrowHand);
				
				// Goes straight to ThrowWait only when no effect delay was requested above.
				if (isCalcTime == true)
				{
					gameMgr.SetGameState (StateType.ThrowWait);
				}
			}
			else
			{
				isCalcTime = false;
				
				specialBallID = -1;
				
				hrDerby.rounds.RoundFinish (hrDerby.roundNumber);
				gameMgr.SetGameState (StateType.GameEnd);
			}
		}
		
		protected override void OnUpdatePitchAndSteal ()
		{			
			// Checks in priority order: special ball delay, cycling delay, then an immediate
			// hand-off while isCalcTime is still false; isCalcTime is set back to true before each
			// move.
			if (SinglePlayModule.timer.Active == true && -1 < specialBallID)
			{
				if (specialEffectTime <= SinglePlayModule.timer.Time)
				{
					isCalcTime = true;
					
					gameMgr.SetGameState (StateType.ThrowWait);
				}
			}
			else if (SinglePlayModule.timer.Active == true && isCyclingHomerun == true)
			{
				if (cyclingEffectTime <= SinglePlayModule.timer.Time)
				{
					isCalcTime = true;
					
					gameMgr.SetGameState (StateType.ThrowWait);
				}
			}
			else if (isCalcTime == false)
			{
				isCalcTime = true;
				
				gameMgr.SetGameState (StateType.ThrowWait);
			}
		}
		
		protected override void OnExitPitchAndSteal ()
		{			
			aiFunc.CalcPitching (defenseTeam.pitcher, false);
			
			// Aims at the strike-zone center with a random offset of up to 0.1 in any direction
			// and puts the indicator on the same spot.
			gameInfo.pitchPos = (Vector2)Utility.strikeZoneCenter + UnityEngine.Random.insideUnitCircle * 0.1f;
			gameInfo.pitchIndicatorPos = gameInfo.pitchPos;
			
			gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID ();
			gameInfo.pitchRelease = PitchRelease.Normal;
			
			// Table speeds are scaled by 0.001, so a stored 30000 becomes 30.
			float ballSpeed = HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BallSpeed) * 0.001f;
			
			HomerunSpecialBallData hrBallData = null;
			
			if (specialBallID > -1)
			{
				hrBallData = HomerunSpecialBallTBL.GetData (specialBallID);
				
				if (hrBallData != null)
				{
					// Kind 1 swaps in the pitch type named by effect1, with movement effect2 and
					// speed effect3, but only if the pitcher has that pitch (pitchID above zero);
					// kind 2 changes only the speed.
					if (hrBallData.specialBallKind == 1)
					{
						PlayerPitchStat pitchStat = defenseTeam.pitcher.playerStatus.GetPitch ((PitchType)hrBallData.specialBallEffect1);
						
						if (0 < pitchStat.pitchID)
						{
							gameInfo.pitchID = pitchStat.pitchID;
							
							pitchStat.move = hrBallData.specialBallEffect2;
							ballSpeed = hrBallData.specialBallEffect3 * 0.001f;
						}
					}
					else if (hrBallData.specialBallKind == 2)
					{
						ballSpeed = hrBallData.specialBallEffect1 * 0.001f;
					}
				}
			}
			
			gameInfo.ballSpeed = ballSpeed;
		}
		
		//=================================================
		//	Hit State
		//=================================================
		protected override void OnEnterHit ()
		{
			// Clamps the distance to the table maximum before the base hit handling and scoring
			// read it.
			gameInfo.impactDistance = Mathf.Min (gameInfo.impactDistance, HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_MaxDistance));

			base.OnEnterHit ();

			if (gameInfo.isFoul == false)
			{
				GameKeeper.OnSend_N_HOMERUNMODE_DATA (hrPoint.totalPoint, gameInfo.hitResult == HitResult.Homerun,  userPlayer.maxCombo, (int)userPlayer.maxDistance);
				
				if (hrDerby.hrInfo.isBurning == false)
				{
					// Outside burning, each fair hit fills the gauge by its distance over
					// BurningMax; for example, 120 / 400 adds 0.3.
					hrDerby.hrInfo.AddBurning (gameInfo.impactDistance / HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BurningMax));
				}
			}			
		}

		protected override void OnExitTurnEnd ()
		{			
			base.OnExitTurnEnd ();

			if (gameInfo.isFoul == false && gameInfo.isSwing == true)
			{
				// After a fair swing, a scored aim or cycling bonus, or a pending cycling homerun,
				// clears the cycling flag, the target display and every direction flag, so aiming
				// starts over.
				if (hrPoint.aimHomerunPoint != 0 ||
					hrPoint.cyclingPoint != 0 ||
					isCyclingHomerun == true)
				{
					isCyclingHomerun = false;

					gameInterface.OnStadiumHR (false, false, false);
					hrDir.Reset ();
				}
			}
		}

		//=================================================
		//	HomeRun State
		//=================================================
		protected override void OnEnterHomeRun ()
		{
			if (-1 < specialBallID)
			{
				HomerunSpecialBallData hrBallData = HomerunSpecialBallTBL.GetData (specialBallID);
				
				if (hrBallData != null)
				{
					// Kind 4 special balls that end in a homerun are added to the list later
					// copied into the game result.
					if (hrBallData.specialBallKind == 4)
					{
						hrDerby.hrInfo.AddSpecialBall(hrBallData.specialBallUID);
					}
				}
			}
			
			gameInterface.OnStadiumHR (hrDir.left, hrDir.center, hrDir.right);
		}
		
		protected override void OnUpdateHomeRun ()
		{
			// A homerun whose first bounce struck a TG_Target mesh stays on screen for 1 second of
			// timer time; any other homerun ends the turn at once.
			if (SinglePlayModule.timer.Active == true &&
				ballMgr.ballPhysics.GetBallBounceItem (0).GetImapctMeshAttribute () == MeshAttribute.TG_Target)
			{
				if (1f <= SinglePlayModule.timer.Time)
				{
					gameMgr.SetGameState (StateType.TurnEnd);
				}
			}
			else
			{
				gameMgr.SetGameState (StateType.TurnEnd);
			}
		}

		//=================================================
		//	Game End State
		//=================================================
		protected override void OnEnterGameEnd ()
		{

		}
		
		protected override void OnUpdateGameEnd ()
		{
			if (SinglePlayModule.timer.Active == true)
			{
				// Waits just over 2 seconds of timer time before exiting.
				if (2f < SinglePlayModule.timer.Time)
				{
					gameMgr.SetGameState (StateType.GameExit);
				}
			}
		}

		//=================================================
		//	Game Exit State
		//=================================================
		protected override void OnEnterGameExit ()
		{
			base.OnEnterGameExit ();

			// The game's record goes to the result screen, which sends it when HomerunScene opens.
			Homerun.ResultInfo result = Singleton<HomerunManager>.Inst.GetResult ();
			// The result is filled before the switch to the Result state, so that state sees this
			// game's values.
			result.point = userPlayer.curPoint;
			result.hrCount = userPlayer.totalCount;
			result.combo = userPlayer.maxCombo;
			result.distance = userPlayer.maxDistance;
			result.lstSpecialBallUID = hrDerby.hrInfo.specialBalls.ToArray ();
			Singleton<HomerunManager>.Inst.OnStatus (Homerun.HomerunState.Result);
		}
		
		protected override void OnUpdateGameExit ()
		{
		}
		
		protected override void OnExitGameExit ()
		{
		}
		
		//====================================================
		//	다른 함수
		//====================================================
		protected override void OnHit ()
		{			
			// Builds a non-homerun hit's score parts. burningMult is written here only while
			// burning, and a kind 3 special ball multiplies whatever it holds by effect1.
			hrPoint.distancePoint = HomerunDistancePointTBL.GetPoint (gameInfo.impactDistance);
			
			HomerunSpecialBallData specialData = null;
			
			if (-1 < specialBallID)
			{
				specialData = HomerunSpecialBallTBL.GetData (specialBallID);
			}
			
			hrPoint.hitPoint = (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_HitPoint);
			
			if (hrDerby.hrInfo.isBurning == true)
			{
				hrPoint.burningMult = (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BurningEffect);
			}
			
			if (specialData != null)
			{
				if (specialData.specialBallKind == 3)
				{
					hrPoint.burningMult *= specialData.specialBallEffect1;
				}
			}
			
			gameInterface.OnHRResult (HRGameResult.Hit, hrPoint.totalPoint);
			
			base.OnHit ();
		}
		
		protected override void OnHomerun()
		{	
			hrPoint.distancePoint = HomerunDistancePointTBL.GetPoint (gameInfo.impactDistance);
			hrPoint.homerunPoint = (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_HomerunPoint);
			
			// The local multiplier starts at 1 and tracks hrPoint.burningMult; a burning effect of
			// 2 with a kind 3 ball whose effect1 is 3 gives 6.
			int burningMult = 1;
			
			if (hrDerby.hrInfo.isBurning == true)
			{
				burningMult *= (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BurningEffect);
				hrPoint.burningMult = (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_BurningEffect);
			}
			
			HomerunSpecialBallData specialData = null;
			
			if (-1 < specialBallID)
			{
				specialData = HomerunSpecialBallTBL.GetData (specialBallID);
			}
			
			if (specialData != null)
			{
				if (specialData.specialBallKind == 3)
				{
					burningMult *= specialData.specialBallEffect1;
					hrPoint.burningMult *= specialData.specialBallEffect1;
				}
			}
			
			// The homerun score shown is (distance + homerun point) times the multiplier, for
			// example (50 + 100) × 6 = 900. Combo, aim, cycling and crash points are reported
			// separately.
			int resultPoint = (hrPoint.distancePoint + hrPoint.homerunPoint) * burningMult;
			
			gameInterface.OnHRResult (HRGameResult.Homerun, resultPoint, 0, burningMult);
			
			hrCombo++;
			
			if (0 < hrCombo)
			{
				// The combo point is hrCombo times ComboPoint, so at hrCombo 3 with a ComboPoint
				// of 10 it is 30.
				hrPoint.comboPoint = hrCombo * (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_ComboPoint);
				gameInterface.OnHRResult (HRGameResult.Combo, hrPoint.comboPoint, hrCombo);
			}
			
			// LRValue splits the field at ±15: below -15 is left, 15 and above is right, and
			// anything between is center. Landing in any field flagged in hrDir earns the
			// bulls-eye point.
			if ((hrDir.left == true && gameInfo.LRValue < -15f) ||
				(hrDir.right == true && 15f <= gameInfo.LRValue) ||
				(hrDir.center == true && -15f <= gameInfo.LRValue && gameInfo.LRValue < 15f))
			{
				hrPoint.aimHomerunPoint = (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_AimHomerun);
				gameInterface.OnHRResult (HRGameResult.BullsEye, hrPoint.aimHomerunPoint);
			}
			
			// The landing field is then added to hrDir, so flags build up across homeruns until
			// OnExitTurnEnd clears them after a bonus.
			if (gameInfo.LRValue < -15f)
			{
				hrDir.left = true;
			}
			else if (15f <= gameInfo.LRValue)
			{
				hrDir.right = true;
			}
			else
			{
				hrDir.center = true;
			}
			
			// A cycling homerun needs hrDir.cycling and a first bounce on a TG_Target mesh. It
			// scores once, and isCyclingHomerun then makes the next pitch wait cyclingEffectTime.
			if (hrDir.cycling == true && isCyclingHomerun == false)
			{
				if (ballMgr.ballPhysics.GetBallBounceItem (0).GetImapctMeshAttribute () == MeshAttribute.TG_Target)
				{
					isCyclingHomerun = true;
					hrPoint.cyclingPoint = (int)HomerunDefineTBL.GetData (eHomerunDefine.eHomerunDefine_CyclingHomerun);
					
					gameInterface.OnHRResult (HRGameResult.Cycling, hrPoint.cyclingPoint);
				}
			}
			
			// The target ID of the first bounce selects the crash bonus; when no table row is
			// found, no crash point is scored.
			HomerunCrashPointData crashPointData = HomerunCrashPointTBL.GetData (ballMgr.ballPhysics.GetBallBounceItem (0).GetTargetID ());
			if (crashPointData != null)
			{
				hrPoint.objectPoint = crashPointData.objectCrashPoint;
				gameInterface.OnHRResult (HRGameResult.Crash, hrPoint.objectPoint);
			}

			base.OnHomerun ();
		}
	}
}
