/*
 * Picks swing animations and plays scripted direction motions for the match. GetHitBlendXYIndex
 * turns an analog blend position into a 3x3 grid cell numbered 1 to 9, and GetHutSwingType maps
 * that cell to a directional miss animation. The swing-type methods read shared match state:
 * isHomerun, gameInfo's hit result, impact distance and strike count. IsEqualSituation checks an
 * AI situation table row against the current count, runners and score. The direction helpers test
 * numeric conditions and route motion names to the player manager by target code.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace Match {
    public partial class GameManager
    {
		public int GetHitBlendXYIndex(float blendX, float blendY, bool bLeft)
		{
			// The starting value is always overwritten: the X bands cover every value, and each Y
			// branch handles indexes 1 to 3.
			int index = 5;

			// X bands: below minus the dead zone gives 1, from minus the dead zone up to (but not
			// including) plus the dead zone gives 2, and anything higher gives 3. For example,
			// with a dead zone of 0.2, blendX -0.5 gives 1, 0.1 gives 2 and 0.2 gives 3.
			if(-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) > blendX)
			{
				index = 1;
			}
			else if(GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) > blendX)
			{
				index = 2;
			}
			else
			{
				index = 3;
			}

			// The Y band picks the row: the bottom row is 7 to 9, the top row (blendY at or above
			// plus the dead zone) is 1 to 3, and the middle row is 4 to 6. bLeft swaps the outer
			// columns. For example, blendX -0.5 and blendY -0.5 give 7, or 9 when bLeft is true.
			if(-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) > blendY)
			{
				if(index == 1)
				{
					index = bLeft ? 9 : 7;
				}
				else if(index == 2)
				{
					index = 8;
				}
				else if(index == 3)
				{
					index = bLeft ? 7 : 9;
				}
			}
			else if(GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) <= blendY)
			{
				if(index == 1)
				{
					index = bLeft ? 3 : 1;
				}
				else if(index == 2)
				{
					index = 2;
				}
				else if(index == 3)
				{
					index = bLeft ? 1 : 3;
				}
			}
			else
			{
				if(index == 1)
				{
					index = bLeft ? 6 : 4;
				}
				else if(index == 2)
				{
					index = 5;
				}
				else if(index == 3)
				{
					index = bLeft ? 4 : 6;
				}
			}

			return index;
		}

		/// <summary>
		/// Checks run in priority order: homerun mode, then bunt, then big homerun, then power,
		/// then normal.
		/// </summary>
		public SwingType GetHitSwingType(Player player, int index, bool isBunt = false)
		{
			if(isHomerun)
			{
				if(gameInfo.hitResult == HitResult.Homerun)
				{
					return SwingType.HomerunModeHomerun;
				}

				return SwingType.HomerunModeHit;
			}

			if(isBunt)
			{
				return SwingType.BuntSwing;
			}

			var distance = gameInfo.impactDistance;

			// The distance must be strictly greater here. A long hit that is not a homerun falls
			// through to the power check.
			if(Singleton<GameGlobal>.Inst.bigHomerunDistance < distance)
			{
				if(gameInfo.hitResult == HitResult.Homerun)
				{
					if(Utility.CheckRandomPer100(50))
					{
						return SwingType.BigHomerun_1;
					}
					else
					{
						return SwingType.BigHomerun_2;
					}
				}
			}

			// This comparison includes the limit, so a distance equal to bigHitDistance counts as
			// a power swing.
			if(Singleton<GameGlobal>.Inst.bigHitDistance <= distance)
			{
				return SwingType.Power;
			}

			return SwingType.Normal;
		}

		public SwingType GetFoulSwingType(Player player, int index, bool isBunt = false)
		{
			return isBunt ? SwingType.BuntFoul : SwingType.Foul;
		}

		public SwingType GetHutSwingType(Player player, float blendX, float blendY, int index, bool isBunt = false)
		{
			if(isHomerun)
			{
				// Values above 30 pick variant 1, so it is chosen about 70% of the time.
				if(30f < UnityEngine.Random.Range(0f, 100f))
				{
					return SwingType.HomerunModeHut_1;
				}
				else
				{
					return SwingType.HomerunModeHut_2;
				}
			}
			else if(gameInfo.strikeCount < 2)
			{
				if(isBunt)
				{
					return SwingType.BuntHut;
				}

				// Cell numbers follow the grid layout, from 1 at top-left to 9 at bottom-right.
				// Any other index falls back to Center_1.
				switch(index)
				{
					case 1: return SwingType.Hut_TL;
					case 2: return SwingType.Hut_Top;
					case 3: return SwingType.Hut_TR;
					case 4: return SwingType.Hut_Left;
					case 5: return SwingType.Hut_Center_1;
					case 6: return SwingType.Hut_Right;
					case 7: return SwingType.Hut_BL;
					case 8: return SwingType.Hut_Bottom;
					case 9: return SwingType.Hut_BR;
				}

				return SwingType.Hut_Center_1;
			}
			else
			{
				// With two or more strikes, the miss plays an out animation instead of a
				// directional one.
				if(isBunt)
				{
					return SwingType.BuntOut;
				}

				// The integer Random.Range excludes its upper bound, so this yields OutRight or OutLeft.
				return (SwingType)UnityEngine.Random.Range((int)SwingType.OutRight, (int)SwingType.OutLeft + 1);
			}
		}

		/// <summary>
		/// A value of -1 in the count and runner fields, or ScoreType.Any for the score type, acts
		/// as a wildcard. scoreUnit must lie inside the inclusive range from scoreUnitMin to
		/// scoreUnitMax. For example, a row with outCount 2, every other field -1, and a range of 0
		/// to 3 matches any count with two outs when scoreUnit is 0 to 3.
		/// </summary>
		public bool IsEqualSituation(int situationID, int scoreType, int scoreUnit)
		{
			AISituationData aiData = AISituationTBL.GetData(situationID);

			if(null == aiData)
			{
				return false;
			}

			if(aiData.outCount != -1)
			{
				if(aiData.outCount != gameInfo.outCount)
				{
					return false;
				}
			}

			if(aiData.ballCount != -1)
			{
				if(aiData.ballCount != gameInfo.ballCount)
				{
					return false;
				}
			}

			if(aiData.strikeCount != -1)
			{
				if(aiData.strikeCount != gameInfo.strikeCount)
				{
					return false;
				}
			}

			if((int)aiData.runnerState != -1)
			{
				if(aiData.runnerState != playerMgr.runnerMgr.GetBaseRunnerState())
				{
					return false;
				}
			}

			if( AISituationTBL.ScoreType.Any != aiData.scoreType )
			{
				if((int)aiData.scoreType != scoreType)
				{
					return false;
				}
			}

			if(aiData.scoreUnitMin > scoreUnit)
			{
				return false;
			}

			if(aiData.scoreUnitMax < scoreUnit)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Condition codes: 0 is always true; 1 needs impactDistance at least value; 2 needs it at
		/// most value; 3 needs LRValue at least value; 4 needs LRValue at most value. Unknown codes
		/// log an error and return false.
		/// </summary>
		private	bool isDirectionCondition(int condition, int value)
		{
			switch(condition)
			{
				case 0: return true;
				case 1:
				{
					if(value <= gameInfo.impactDistance)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				case 2:
				{
					if(gameInfo.impactDistance <= value)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				case 3:
				{
					if(value > gameInfo.LRValue)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				case 4:
				{
					if(gameInfo.LRValue <= value)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				default:
				{
					Debug.LogErrorFormat("GameManager.isDirectionCondition can't find type {0}.", condition);
					break;
				}
			}

			return false;
		}

		/// <summary>
		/// Target codes: 11 is the pitcher, 12 the catcher, 13 the batter, and 14 and 15 the given
		/// position. Any other code returns null, so PlayDirectionMotion does nothing.
		/// </summary>
		private Player GetDirectionTargetPlayer(int targetType, E_PLAYER_POSITION position)
		{
			switch(targetType)
			{
				case 11: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P);
				case 12: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
				case 13: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
				case 14: return playerMgr.GetPlayer(position);
				case 15: return playerMgr.GetPlayer(position);
			}

			return null;
		}

		private void PlayDirectionMotion(int targetType, E_PLAYER_POSITION position, string motion, int indexMin, int indexMax)
		{
			var player = GetDirectionTargetPlayer(targetType, position);

			if(null == player)
			{
				return;
			}

			switch(targetType)
			{
				case 11:
				{
					// Enum.Parse throws if motion is not a member name of the target enum. Adding
					// 1 to the upper bound makes indexMax itself possible.
					var p_situation = (E_PITCHER_SITUATION)Enum.Parse(typeof(E_PITCHER_SITUATION), motion);

					playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, (int)p_situation, UnityEngine.Random.Range(indexMin, indexMax + 1), true);
					break;
				}
				case 12:
				{
					var c_situation = (E_CATCHER_SITUATION)Enum.Parse(typeof(E_CATCHER_SITUATION), motion);

					playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_C, (int)c_situation, UnityEngine.Random.Range(indexMin, indexMax + 1), true);

					// For the Change motion, the catcher is moved to the pitcher's position before
					// both players are reset.
					if(c_situation == E_CATCHER_SITUATION.Change)
					{
						player.SetPosition(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P).GetPosition(), false, false);
						playerMgr.ResetPosition(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P));
						playerMgr.ResetPosition(player);
					}

					break;
				}
				case 13:
				{
					var situation = (E_BATTER_SITUATION)Enum.Parse(typeof(E_BATTER_SITUATION), motion);

					playerMgr.SetAtkSituation(E_PLAYER_POSITION.ePP_BATTER, (int)situation, UnityEngine.Random.Range(indexMin, indexMax + 1), true);
					break;
				}
				// Code 14 applies a batter situation to an arbitrary offensive position, while
				// code 15 applies a defender situation.
				case 14:
				{
					var situation = (E_BATTER_SITUATION)Enum.Parse(typeof(E_BATTER_SITUATION), motion);

					playerMgr.SetAtkSituation(position, (int)situation, UnityEngine.Random.Range(indexMin, indexMax + 1), true);
					break;
				}
				case 15:
				{
					var d_situation = (E_DEFENDER_SITUATION)Enum.Parse(typeof(E_DEFENDER_SITUATION), motion);

					playerMgr.SetDefSituation(position, (int)d_situation, UnityEngine.Random.Range(indexMin, indexMax + 1), true);
					break;
				}
			}
		}

		public bool PlayDirection(IngameDirectionType type)
		{
			float delay;
			// The delay is discarded; the call passes false and E_PLAYER_POSITION.TOTAL to the
			// full overload.
			return PlayDirection(type, out delay, false, E_PLAYER_POSITION.TOTAL);
		}
	}
}
