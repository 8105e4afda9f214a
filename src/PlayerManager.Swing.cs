/*
 * Resolves a batter's swing into either an early exit or a batted ball. The swing is ignored while
 * a ball is in play, and a hit-by-pitch skips straight to the hit report. Otherwise it samples the
 * pitch spline at the moment of contact, checks timing and the contact box, and then picks launch
 * angles and force. Those come from beginner-care table rows, or from a calculation using batter
 * stats, offset from the zone, pitch release and penalties. A forced-game setting can override the
 * outcome, and the result is written into gameInfo and handed to ballMgr.MakeHitBall.
 */
using UnityEngine;
using System;
using Match;

public partial class PlayerManager
{
	/// <summary>
	/// 스윙
	/// </summary>
	public void OnSwing(Vector2 indicatorPos)
	{
		// A swing only counts while no ball type is active; any other state drops the input
		// without touching gameInfo.
		if (ballMgr.ballType != BallType.None)
		{
			return;
		}

		// isHit is cleared first, so every early return below leaves a swing with no hit.
		gameInfo.isHit        = false;
		gameInfo.isSwing      = true;
		gameInfo.isHitByPitch = CheckHitByPitch();

		if (gameMgr.gameForce.isActive)
		{
			// While a forced game is active, its pitch script decides hit-by-pitch and replaces
			// the computed check.
			gameInfo.isHitByPitch = gameMgr.gameForce.pitchForce.isHitByPitch;
		}

		if (gameInfo.isHitByPitch)
		{
			// A hit-by-pitch reports immediately, and no batted ball is created.
			SetHitReport();
			return;
		}

		// Converts the swing-motion time into a fraction of the spline and samples ahead of
		// hitRatio. For example, hitMotionTime 0.1 and ballSpeed 0.5 add 0.2 to the ratio.
		var hitMotionRatio = Singleton<GameGlobal>.Inst.hitMotionTime / gameInfo.ballSpeed;
		var point          = ballMgr.splineBall.FindPosition(gameInfo.hitRatio + hitMotionRatio);
		var dist           = Mathf.Abs(point.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1f));
		var zoneBegin      = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
		var zoneEnd        = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
		// Timing is where dist falls between the zone begin and end values. The check below
		// accepts only 0..1.
		var timing         = Match.Utility.Ratio(zoneBegin, zoneEnd, dist);
		// The contact stat used depends on the pitcher's throwing hand, not the batter's.
		var contact        = m_PlayerBatter.playerStatus.GetStatus(m_PlayerPitcher.isLeftHand
		                                                           ? Match.PlayerStatusType.B_ContactLeft
		                                                           : Match.PlayerStatusType.B_ContactRight);
		var battingEye     = m_PlayerBatter.playerStatus.GetStatus(Match.PlayerStatusType.B_BattingEye);
		var power          = m_PlayerBatter.playerStatus.GetStatus(Match.PlayerStatusType.B_Power);

		gameInfo.swingTiming = Match.GameUtil.ConvertTiming(timing);

		// Under auto tracking or an AI batter, the contact box uses the maximum status limit and
		// is centred on the strike zone. The caller's indicator position is discarded.
		if (gameMgr.isAutoTracking || attackTeam.isAI)
		{
			gameInfo.isContactMiss   = !aiPlayerFunc.CheckContactBoxExtInside(Singleton<GameGlobal>.Inst.maxStatusLimit,
			                                                                  point,
			                                                                  Match.Utility.strikeZoneCenter);
			gameInfo.hitIndicatorPos = gameInfo.pitchPos;
			indicatorPos             = Match.Utility.strikeZoneCenter;
		}
		else
		{
			gameInfo.isContactMiss = !aiPlayerFunc.CheckContactBoxExtInside(contact, point, indicatorPos);
		}

		// These miss exits are skipped only when a forced game is active and the batting team is
		// AI. In that case a late swing or a box miss can still produce a hit.
		if (!gameMgr.gameForce.isActive || !attackTeam.isAI)
		{
			if (timing < 0f || 1f < timing)
			{
				return;
			}

			if (gameInfo.isContactMiss)
			{
				return;
			}

			if (attackTeam.isAI && aiPlayerFunc.CalcAIContactMiss(pitcher))
			{
				return;
			}
		}

		var isForced       = false;
		var lhValue        = 0f;
		var lrValue        = 0f;
		var hitForce       = 0f;
		var careGameNumber = GameCommonTBL.GetData(GameCommonData.BeginnerCareGameNumber);

		// 초보 케어
		if (0 < gameMgr.playCount && gameMgr.playCount <= careGameNumber)
		{
			if (attackTeam.isMyTeam)
			{
				// Score difference is taken from the local team's side, so a forced hit can only
				// happen while that team is tied or behind.
				var scoreDiff = gameMgr.awayTeam.isMyTeam
				                ? gameInfo.awayScore - gameInfo.homeScore
				                : gameInfo.homeScore - gameInfo.awayScore;

				if (scoreDiff <= 0)
				{
					var forcedHitBegin = GameCommonTBL.GetData(GameCommonData.ForcedHitGameNumber1st);
					var forcedHitEnd   = GameCommonTBL.GetData(GameCommonData.ForcedHitGameNumberEnd);
					// The float cast keeps the progress fraction from truncating. With
					// careGameNumber 5 and playCount 2, t is 0.4, so a begin of 50 and an end of
					// 10 give 34 percent.
					var forcedHitRate  = Mathf.Lerp(forcedHitBegin, forcedHitEnd, (float)gameMgr.playCount / careGameNumber);

					if (Match.Utility.CheckRandomPer100(forcedHitRate))
					{
						var careData = BeginnerCareTBL.GetRandomData(ForcedType.Hit);
						lhValue      = careData.degreeY;
						lrValue      = careData.degreeX;
						hitForce     = careData.hitForce;
						isForced     = true;
					}
				}
			}
			else
			{
				// While the local team is fielding, the same ramp decides a forced out for the
				// opponent.
				var forcedOutBegin = GameCommonTBL.GetData(GameCommonData.ForcedOutGameNumber1st);
				var forcedOutEnd   = GameCommonTBL.GetData(GameCommonData.ForcedOutGameNumberEnd);
				var forcedOutRate  = Mathf.Lerp(forcedOutBegin, forcedOutEnd, (float)gameMgr.playCount / careGameNumber);

				if (Match.Utility.CheckRandomPer100(forcedOutRate))
				{
					var careData = BeginnerCareTBL.GetRandomData(ForcedType.Out);
					lhValue      = careData.degreeY;
					lrValue      = careData.degreeX;
					hitForce     = careData.hitForce;
					isForced     = true;
				}
			}
		}

		// Without a care override, angles and force are computed from stats and contact geometry.
		if (!isForced)
		{
			var penaltyPower = 0f;
			var penaltyLH    = 0f;
			var penaltyLR    = 0f;
			var zoneWidth    = 0f;
			var zoneHeight   = 0f;

			if (gameMgr.isAutoTracking || attackTeam.isAI)
			{
				zoneWidth  = Match.Utility.strikeZoneSize.width * GlobalConstTBL.GetValue(GlobalConstType.BattingZone_Size);
				zoneHeight = Match.Utility.strikeZoneSize.height * GlobalConstTBL.GetValue(GlobalConstType.BattingZone_Size);
			}
			else
			{
				// In manual play the contact box is square, and its side is taken from the contact
				// stat.
				zoneWidth = zoneHeight = Match.Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax),
				                                                  GameConfigTBL.GetData(GameConfigType.ContactBoxExtMin),
				                                                  contact);
			}

			// timingOffset maps timing 0..1 to -1..1. For example, 0.75 becomes 0.5.
			var timingOffset = timing * 2f - 1f;
			// Offsets are scaled so the zone edge is ±1. A 0.1 miss in a 0.4-wide zone gives 0.5.
			var offsetX      = (point.x - indicatorPos.x) / zoneWidth * 2f;
			var offsetY      = (point.y - indicatorPos.y) / zoneHeight * 2f;

			if (gameMgr.isAutoTracking || attackTeam.isAI)
			{
				var trackingRate = Match.Utility.CalcStatus(GlobalConstTBL.GetValue(GlobalConstType.ContactBallTrackingMax),
				                                            GlobalConstTBL.GetValue(GlobalConstType.ContactBallTrackingMin),
				                                            battingEye);
				// Tracking pulls offsetY toward 0.5 by trackingRate. With offsetY 1.5 and a rate
				// of 0.4, the result is 1.1.
				offsetY -= (offsetY - 0.5f) * trackingRate;
			}

			lrValue = aiPlayerFunc.CalcContactZoneOutLRHitAngle(0, point, timingOffset, contact, offsetX, m_PlayerBatter.isLeftHand);
			lhValue = aiPlayerFunc.CalcContactZoneOutLHHitAngle(0, point, battingEye, contact, offsetY);

			// When the vertical angle's magnitude exceeds the backnet default, a contact-based
			// chance adds a random extra angle.
			if (GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Default_Angle) < Mathf.Abs(lhValue))
			{
				var percent = Match.Utility.CalcStatus(GameConfigType.Hit_Foul_Backnet_Protage_Contact_Max,
				                                       GameConfigType.Hit_Foul_Backnet_Protage_Contact_Min,
				                                       contact);
				if (Match.Utility.CheckRandomPer100(percent))
				{
					var backnetMin = GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Plus_Angle_Min);
					var backnetMax = GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Plus_Angle_Max);
					lhValue       += UnityEngine.Random.Range(backnetMin, backnetMax);
				}
			}

			// Both bounds start from the same base power, so the range exists only through the
			// widening below.
			var powerMin = GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Base);
			var powerMax = GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Base);

			if (gameMgr.isAutoTracking || attackTeam.isAI)
			{
				// The range is widened downward by a contact-derived amount and upward by a
				// power-derived amount.
				powerMin -= Match.Utility.CalcStatus(0f, GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Variable), contact);
				powerMax += Match.Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Zone_Power_Variable), 0f, power);
			}
			else
			{
				powerMin        -= Match.Utility.CalcStatus(0f, GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Variable), contact);
				powerMax        += Match.Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_Variable), 0f, power);
				// Average distance from the indicator, in zone units. Mathf.Lerp clamps it at 1,
				// so any contact on or beyond the edge uses the full outskirt multiplier.
				var outskirtRate = (Mathf.Abs(offsetX) + Mathf.Abs(offsetY)) * 0.5f;
				outskirtRate     = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Center),
				                              GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Outskirt),
				                              outskirtRate);
				powerMin        *= outskirtRate;
				powerMax        *= outskirtRate;
			}

			// Random.Range with float bounds can return either end.
			var hitPower = UnityEngine.Random.Range(powerMin, powerMax);

			var rangeMin = 0f;
			var rangeMax = 0f;
			var lhModify = 0f;

			// lhModify is a percentage chosen by which window lhValue falls in: the minus window
			// first, then the plus window. The manual branch scales by the same Hit_Zone per-power
			// and per-contact entries as the zone branch.
			if (gameMgr.isAutoTracking || attackTeam.isAI)
			{
				rangeMin = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Degree_Min);
				rangeMax = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Degree_Max);

				if (rangeMin < lhValue && lhValue < rangeMax)
				{
					// The ratio of lhValue across the degree window interpolates between the
					// modify min and max.
					var ratio = Match.Utility.Ratio(rangeMin, rangeMax, lhValue);
					rangeMin  = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Modify_Min);
					rangeMax  = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Modify_Max);
					lhModify  = Mathf.Lerp(rangeMin, rangeMax, ratio);
					lhModify *= Match.Utility.CalcStatus(GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Max,
					                                     GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Min,
					                                     power);
				}
				else
				{
					rangeMin = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Degree_Min);
					rangeMax = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Degree_Max);

					if (rangeMin < lhValue && lhValue < rangeMax)
					{
						var ratio = Match.Utility.Ratio(rangeMin, rangeMax, lhValue);
						rangeMin  = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Modify_Min);
						rangeMax  = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Modify_Max);
						lhModify  = Mathf.Lerp(rangeMin, rangeMax, ratio);
						lhModify *= Match.Utility.CalcStatus(GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Max,
						                                     GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Min,
						                                     contact);
					}
				}
			}
			else
			{
				rangeMin = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Degree_Min);
				rangeMax = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Degree_Max);

				if (rangeMin < lhValue && lhValue < rangeMax)
				{
					var ratio = Match.Utility.Ratio(rangeMin, rangeMax, lhValue);
					rangeMin  = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Modify_Min);
					rangeMax  = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Modify_Max);
					lhModify  = Mathf.Lerp(rangeMin, rangeMax, ratio);
					lhModify *= Match.Utility.CalcStatus(GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Max,
					                                     GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Min,
					                                     power);
				}
				else
				{
					rangeMin = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Degree_Min);
					rangeMax = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Degree_Max);

					if (rangeMin < lhValue && lhValue < rangeMax)
					{
						var ratio = Match.Utility.Ratio(rangeMin, rangeMax, lhValue);
						rangeMin  = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Modify_Min);
						rangeMax  = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Modify_Max);
						lhModify  = Mathf.Lerp(rangeMin, rangeMax, ratio);
						lhModify *= Match.Utility.CalcStatus(GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Max,
						                                     GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Min,
						                                     contact);
					}
				}
			}

			// A modify of -20 multiplies power by 0.8. Outside both windows it stays 0 and power
			// is unchanged.
			if (lhModify != 0f)
			{
				hitPower *= (100f + lhModify) / 100f;
			}

			var pitchStat = pitcher.playerStatus.GetPitch(gameInfo.pitchID);

			// Penalties apply only to pitches outside the strike zone; otherwise they stay 0 and
			// the three lines below change nothing.
			if (!Match.GameUtil.IsStrike(ballMgr.splineZeroPos))
			{
				aiPlayerFunc.HitPenalty(pitchStat, ballMgr.splineZeroPos, hitPower, battingEye,
				                        out penaltyPower, out penaltyLH, out penaltyLR);
			}

			lrValue  += penaltyLR;
			lhValue  += penaltyLH;
			hitPower *= 1f - penaltyPower;
			// With timingOffset 0.5 and a variable of 5, power is scaled by 0.9. The sign of the
			// offset decides whether power drops or rises.
			hitPower *= 1f - timingOffset / GameConfigTBL.GetData(GameConfigType.Hit_Timing_Power_Variable);

			var pitchPower = (float)pitchStat.power;
			var releaseMin = 0f;
			var releaseMax = 0f;

			// A release value not listed leaves both bounds at 0, which zeroes pitchPower.
			switch (gameInfo.pitchRelease)
			{
				case Match.PitchRelease.Fail:
					releaseMin = GameRuleTBL.GetData(GameRuleData.Fail_Piching_Power_Min);
					releaseMax = GameRuleTBL.GetData(GameRuleData.Fail_Piching_Power_Max);
					break;

				case Match.PitchRelease.Normal:
					releaseMin = GameRuleTBL.GetData(GameRuleData.Normal_Piching_Power_Min);
					releaseMax = GameRuleTBL.GetData(GameRuleData.Normal_Piching_Power_Max);
					break;

				case Match.PitchRelease.Power:
					releaseMin = GameRuleTBL.GetData(GameRuleData.Power_Piching_Power_Min);
					releaseMax = GameRuleTBL.GetData(GameRuleData.Power_Piching_Power_Max);
					break;

				case Match.PitchRelease.Best:
					releaseMin = GameRuleTBL.GetData(GameRuleData.Max_Piching_Power_Min);
					releaseMax = GameRuleTBL.GetData(GameRuleData.Max_Piching_Power_Max);
					break;
			}

			// The release values act as percentages. With bounds 90 and 110 and releaseRate 0.5,
			// the factor is 1.0, so pitch power is kept.
			pitchPower *= Mathf.Lerp(releaseMin, releaseMax, gameInfo.releaseRate) * 0.01f;
			hitForce    = aiPlayerFunc.CalcHitPower(m_PlayerBatter.hitParamID, pitchPower, hitPower, point, contact);
		}

		if (gameMgr.gameForce.isActive)
		{
			// A scripted miss discards everything computed above and leaves the swing without a
			// hit.
			if (gameMgr.gameForce.hitForce.isHitMiss)
			{
				return;
			}

			if (gameMgr.gameForce.hitForce.isForceHit)
			{
				// A scripted hit replaces the contact point, both angles and force, and clears any
				// AI bunt.
				point            = gameMgr.gameForce.hitForce.hitPosition;
				lhValue          = gameMgr.gameForce.hitForce.LHValue;
				lrValue          = gameMgr.gameForce.hitForce.LRValue;
				hitForce         = gameMgr.gameForce.hitForce.hitForce;
				gameInfo.isSwing = true;
				gameInfo.aiBunt  = false;
			}
		}

		gameInfo.hitPos           = point;
		gameInfo.LHValue          = lhValue;
		gameInfo.LRValue          = lrValue;
		gameInfo.hitForce         = hitForce;
		gameInfo.isHit            = true;
		// isHit is set only on this path, after every early exit has been passed.
		gameInfo.isAttackThrowEnd = true;

		// Slice timing is derived from force alone, before the angles are adjusted.
		gameInfo.slicePoint = PhysicsUtil.CalculateHitBallSliceTimeRate(gameInfo.hitForce);

		// Slice is enabled only when the vertical angle is 90 or less. It is computed with the raw
		// LR angle, before folding.
		if (gameInfo.LHValue <= 90f)
		{
			gameInfo.hitSlice   = true;
			gameInfo.sliceAngle = PhysicsUtil.CalculateHitBallSliceValue(gameInfo.LHValue,
			                                                              gameInfo.LRValue,
			                                                              gameInfo.hitForce,
			                                                              m_PlayerBatter.isLeftHand);
		}

		// LR is folded into -90..90 and then mirrored. For example, 120 becomes -60 and then 60.
		if (90f < gameInfo.LRValue)
		{
			gameInfo.LRValue -= 180f;
		}
		else if (gameInfo.LRValue < -90f)
		{
			gameInfo.LRValue += 180f;
		}

		gameInfo.LRValue *= -1f;

		if (gameMgr.gameForce.isActive)
		{
			// Forced games zero the slice amount and timing, but hitSlice keeps the value set
			// above.
			gameInfo.sliceAngle = 0f;
			gameInfo.slicePoint = 0f;
		}

		ballMgr.MakeHitBall(gameInfo.hitPos,
		                    gameInfo.LHValue,
		                    gameInfo.LRValue,
		                    gameInfo.hitForce,
		                    gameInfo.hitSlice,
		                    gameInfo.sliceAngle,
		                    gameInfo.slicePoint);

		if (ballMgr.ballPhysics != null)
		{
			// Impact distance is the length of the first impact position. It is recorded only when
			// the ball has physics.
			gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
		}

		// The foul check and the fence play run on the ball just made, before the report is sent
		// and the physics are reset.
		gameInfo.isFoul = CheckFoulBall(-1);
		CaclForceHomerunFencePlay();

		SetHitReport();
		ballMgr.ResetPhysics();
	}
}
