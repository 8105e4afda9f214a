/*
 * Contains the GameManager logic run around each pitch. It picks the defensive formation, either
 * by scanning the auto-formation table against the game state or by reapplying the stored choice.
 * It plays home-run stadium effects, cancels steals whose target base is still held by a runner
 * who isn't advancing, and picks the batter's swing animation. All of these read the shared
 * gameInfo, player and runner state and write their results to the defense AI, the effect manager
 * or the batter's animation parameters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	public partial class GameManager
	{
		public void AdjustDefenseFormation()
		{
			// Auto selection applies when the user's defending team has auto shift on, or when the
			// defense is AI-controlled; otherwise the stored formationId is reapplied unchanged.
			bool isAutoFormation = (this.defenseTeam.isMyTeam && GameSetting.IsPlayOptionAutoDefShift) || this.defenseTeam.isAI;
			if (!isAutoFormation)
			{
				this.defenseAIMgr.SetFormation(this.defenseTeam.defenseForm.formationId, false);
				return;
			}

			this.defenseTeam.defenseForm.formationId = 0;
			// Each matching row lowers uID, and rows at or above the current best are skipped, so
			// the loop ends with the smallest matching uID; int.MaxValue means no row matched.
			int uID = int.MaxValue;
			Player batter = this.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
			if (batter != null)
			{
				Player runner1B = this.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
				Player runner2B = this.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
				Player runner3B = this.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
				List<AutoFormationData> list = AutoDefenseFormationTBL.GetDataList();
				for (int i = 0; i < list.Count; i++)
				{
					AutoFormationData data = list[i];
					if (data.uID >= uID)
					{
						continue;
					}

					// The lead is taken from the isMyTeam side, so home 3, away 5 with the user at
					// home gives -2, which passes a row with scoreMin -3 and scoreMax 0; all range
					// checks are inclusive.
					int scoreDiff;
					if (this.homeTeam.isMyTeam)
					{
						scoreDiff = this.gameInfo.homeScore - this.gameInfo.awayScore;
					}
					else
					{
						scoreDiff = this.gameInfo.awayScore - this.gameInfo.homeScore;
					}
					if (data.scoreMin > scoreDiff || scoreDiff > data.scoreMax)
					{
						continue;
					}
					if (data.inningMin > this.gameInfo.inning || this.gameInfo.inning > data.inningMax)
					{
						continue;
					}
					if (data.outCountMin > this.gameInfo.outCount || this.gameInfo.outCount > data.outCountMax)
					{
						continue;
					}
					if (data.strikeCountMin > this.gameInfo.strikeCount || this.gameInfo.strikeCount > data.strikeCountMax)
					{
						continue;
					}
					if (data.ballCountMin > this.gameInfo.ballCount || this.gameInfo.ballCount > data.ballCountMax)
					{
						continue;
					}

					// A row lists every base layout it accepts by flag, and the layout must match
					// exactly: runners on 1B and 3B match only runner1B3B, not runner1B or
					// runner3B.
					bool runnerMatch =
						(data.runnerEmpty == 1 && runner1B == null && runner2B == null && runner3B == null) ||
						(data.runner1B == 1 && runner1B != null && runner2B == null && runner3B == null) ||
						(data.runner2B == 1 && runner1B == null && runner2B != null && runner3B == null) ||
						(data.runner3B == 1 && runner1B == null && runner2B == null && runner3B != null) ||
						(data.runner1B2B == 1 && runner1B != null && runner2B != null && runner3B == null) ||
						(data.runner1B3B == 1 && runner1B != null && runner2B == null && runner3B != null) ||
						(data.runner2B3B == 1 && runner1B == null && runner2B != null && runner3B != null) ||
						(data.runnerFull == 1 && runner1B != null && runner2B != null && runner3B != null);
					if (!runnerMatch)
					{
						continue;
					}

					// Speed limits are checked only for occupied bases, so an empty base never
					// rejects a row.
					if (runner1B != null)
					{
						var speed1B = runner1B.playerStatus.GetStatus(PlayerStatusType.C_Speed);
						if (data.runner1BSpeedMin > speed1B || speed1B > data.runner1BSpeedMax)
						{
							continue;
						}
					}
					if (runner2B != null)
					{
						var speed2B = runner2B.playerStatus.GetStatus(PlayerStatusType.C_Speed);
						if (data.runner2BSpeedMin > speed2B || speed2B > data.runner2BSpeedMax)
						{
							continue;
						}
					}
					if (runner3B != null)
					{
						var speed3B = runner3B.playerStatus.GetStatus(PlayerStatusType.C_Speed);
						if (data.runner3BSpeedMin > speed3B || speed3B > data.runner3BSpeedMax)
						{
							continue;
						}
					}

					var hitterSpeed = batter.playerStatus.GetStatus(PlayerStatusType.C_Speed);
					if (data.hitterSpeedMin > hitterSpeed || hitterSpeed > data.hitterSpeedMax)
					{
						continue;
					}
					var hitterPower = batter.playerStatus.GetStatus(PlayerStatusType.B_Power);
					if (data.hitterPowerMin > hitterPower || hitterPower > data.hitterPowerMax)
					{
						continue;
					}

					// HitType 0 accepts any batter, 1 only left-handed, 2 only non-left-handed;
					// any other value rejects the row.
					bool hitTypeMatch =
						data.HitType == 0 ||
						(data.HitType == 1 && batter.isLeftHand) ||
						(data.HitType == 2 && !batter.isLeftHand);
					if (!hitTypeMatch)
					{
						continue;
					}

					uID = data.uID;
				}
			}

			// The tutorial always uses the default formation, whatever the table matched.
			if (this.isTutorial)
			{
				uID = int.MaxValue;
			}

			if (uID == int.MaxValue)
			{
				this.defenseTeam.defenseForm.formationId = (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID);
			}
			else
			{
				this.defenseTeam.defenseForm.formationId = AutoDefenseFormationTBL.GetFormationData(uID).formationGroupID;
			}
			this.defenseAIMgr.SetFormation(this.defenseTeam.defenseForm.formationId, false);
		}

		public void PlayHomerunEffect()
		{
			if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
			{
				return;
			}

			// Fireworks play only in open stadiums after the fifth inning; paths of five or fewer
			// points are treated as absent.
			if (!this.stadiumMgr.stadiumData.isDome && this.gameInfo.inning > 5 && this.PathLength(this.stadiumMgr.stadiumData.HRFirePath) > 5)
			{
				this.effectMgr.PlayEffect(EffectType.HomeRun, this.stadiumMgr.stadiumData.HRFirePath);
			}

			if (this.PathLength(this.stadiumMgr.stadiumData.HRFlashPath) > 5)
			{
				this.effectMgr.PlayEffect(EffectType.Flash, this.stadiumMgr.stadiumData.HRFlashPath);
			}
		}

		public void CheckStealToggle()
		{
			// A 2B-to-3B steal is cancelled when 3B is occupied by a runner not stealing home, and
			// its delay is reset.
			if (this.gameInfo.stealInfo.steal2Bto3B
				&& this.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null
				&& !this.gameInfo.stealInfo.steal3BtoHome)
			{
				this.gameInfo.stealInfo.steal2Bto3B = false;
				this.gameInfo.stealInfo.stealDelayTime2Bto3B = 0f;
			}

			// This runs after the 3B check so that a cancelled 2B steal also cancels a 1B steal
			// into an occupied 2B.
			if (this.gameInfo.stealInfo.steal1Bto2B
				&& this.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null
				&& !this.gameInfo.stealInfo.steal2Bto3B)
			{
				this.gameInfo.stealInfo.steal1Bto2B = false;
				this.gameInfo.stealInfo.stealDelayTime1Bto2B = 0f;
			}
		}

		public SwingType GetHitSwingMotion(bool isBunt = false)
		{
			Player player = this.playerMgr.batter;
			float blendX = 0f;
			float blendY = 0f;

			// Each axis blend stays 0 when the indicator sits exactly on the strike-zone centre;
			// left and right (or above and below) are measured against half the zone on the other
			// side, with the sign flipped.
			Vector2 hitPos = this.gameInfo.hitIndicatorPos;
			if (hitPos.x < Utility.strikeZoneCenter.x)
			{
				blendX = Utility.Ratio(Utility.strikeZoneCenter.x, Utility.strikeZoneCenter.x + Utility.strikeZoneSize.width / 2f, hitPos.x);
			}
			else if (hitPos.x > Utility.strikeZoneCenter.x)
			{
				blendX = -Utility.Ratio(Utility.strikeZoneCenter.x, Utility.strikeZoneCenter.x - Utility.strikeZoneSize.width / 2f, hitPos.x);
			}

			if (hitPos.y < Utility.strikeZoneCenter.y)
			{
				blendY = Utility.Ratio(Utility.strikeZoneCenter.y, Utility.strikeZoneCenter.y + Utility.strikeZoneSize.height / 2f, hitPos.y);
			}
			else if (hitPos.y > Utility.strikeZoneCenter.y)
			{
				blendY = -Utility.Ratio(Utility.strikeZoneCenter.y, Utility.strikeZoneCenter.y - Utility.strikeZoneSize.height / 2f, hitPos.y);
			}

			// The batter's animator gets the two raw blend values before any dead-zone test.
			player.parameter.SetParameterFLOAT(Module1.kh<string>(3168018180u), blendX);
			player.parameter.SetParameterFLOAT(Module1.ki<string>(2196746007u), blendY);

			int blendIndex = 0;
			// blendIndex stays 0 while both blends lie inside the configured dead zones; leaving
			// either zone picks an indexed variant by handedness.
			if (-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) > blendX
				|| blendX > GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X)
				|| -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) > blendY
				|| blendY > GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y))
			{
				blendIndex = this.GetHitBlendXYIndex(blendX, blendY, player.isLeftHand);
			}

			// Fouls are checked before fair hits; a hit-by-pitch always uses Normal, and a miss
			// passes the raw blends on to GetHutSwingType.
			if (this.gameInfo.isHit)
			{
				if (this.gameInfo.isFoul)
				{
					return this.GetFoulSwingType(player, blendIndex, isBunt);
				}
				return this.GetHitSwingType(player, blendIndex, isBunt);
			}

			if (this.gameInfo.isHitByPitch)
			{
				return SwingType.Normal;
			}

			return this.GetHutSwingType(player, blendX, blendY, blendIndex, isBunt);
		}
	}
}
