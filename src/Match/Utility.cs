using UnityEngine;

namespace Match
{
	/// <summary>
	/// Shared helpers of the match: the diamond (bases, dugouts, default spots) in metres with home
	/// plate at the origin, +z toward second base and first base on the +x side; the strike zone;
	/// status-to-value interpolation and rolls; handedness; floor and fence tests; and the end-of-
	/// inning emotion and motion choices of the fielders.
	/// </summary>
	public static class Utility
	{
		#region Field
		// 90 feet between bases; each base lies on a 45-degree line from home.
		const float BASE_DISTANCE = 27.43f;
		static readonly float BASE_OFFSET = BASE_DISTANCE / Mathf.Sqrt(2f);

		// A step off the base toward the middle of the infield.
		const float NEAR_BASE_DISTANCE = 1.5f;

		// In front of the dugouts, level with the field points the fielders walk to.
		const float DUGOUT_X = 27.5f;
		const float DUGOUT_Z = 2.5f;

		// Lifts a shadow a little over the floor so it does not sink into the ground texture.
		const float SHADOW_LIFT = 0.01f;

		// A lead of this many runs or more counts as big, and conceding this many or more is a big inning.
		const int BIG_RUN_GAP = 4;

		const float GRAVITY = 9.81f;

		// One throwing error per play at most.
		const int MAX_ERROR_COUNT = 1;

		/// <summary>
		/// 0 and 4 are home plate, 1 to 3 are first to third base. Any other number gives home.
		/// </summary>
		public static Vector3 GetBasePos(int nBase)
		{
			switch (nBase)
			{
				case 1:
					return new Vector3(BASE_OFFSET, 0f, BASE_OFFSET);
				case 2:
					return new Vector3(0f, 0f, BASE_OFFSET * 2f);
				case 3:
					return new Vector3(-BASE_OFFSET, 0f, BASE_OFFSET);
			}
			return Vector3.zero;
		}

		/// <summary>
		/// BaseType counts from Base_1 = 0, so it is one behind the base number.
		/// </summary>
		public static Vector3 GetBasePos(BaseType baseType)
		{
			return GetBasePos((int)baseType + 1);
		}

		/// <summary>
		/// A spot a short step from the base toward the middle of the infield.
		/// </summary>
		public static Vector3 GetNearBasePos(int nBase)
		{
			Vector3 basePos = GetBasePos(nBase);
			Vector3 center = new Vector3(0f, 0f, BASE_OFFSET);
			return basePos + (center - basePos).normalized * NEAR_BASE_DISTANCE;
		}

		/// <summary>
		/// The home team sits on the first-base side.
		/// </summary>
		public static bool Is1BDugOut(bool isHomeTeam)
		{
			return isHomeTeam;
		}

		public static Vector3 GetDugOutPos(bool isHomeTeam)
		{
			return new Vector3(Is1BDugOut(isHomeTeam) ? DUGOUT_X : -DUGOUT_X, 0f, DUGOUT_Z);
		}

		/// <summary>
		/// Where each role stands before a pitch. A right-handed batter stands on the third-base
		/// side of the plate, a left-handed one on the first-base side. Runners stand on their
		/// bases. Roles not listed stand at home.
		/// </summary>
		public static Vector3 GetDefaultPosition(E_PLAYER_POSITION role, bool isLeftHand = false)
		{
			switch (role)
			{
				case E_PLAYER_POSITION.ePP_P:
					return new Vector3(0f, 0f, 18.44f);
				case E_PLAYER_POSITION.ePP_C:
					return new Vector3(0f, 0f, -1.2f);
				case E_PLAYER_POSITION.ePP_1B:
					return new Vector3(21f, 0f, 25f);
				case E_PLAYER_POSITION.ePP_2B:
					return new Vector3(9f, 0f, 36f);
				case E_PLAYER_POSITION.ePP_3B:
					return new Vector3(-20f, 0f, 24f);
				case E_PLAYER_POSITION.ePP_SS:
					return new Vector3(-10f, 0f, 35f);
				case E_PLAYER_POSITION.ePP_LF:
					return new Vector3(-42f, 0f, 70f);
				case E_PLAYER_POSITION.ePP_CF:
					return new Vector3(0f, 0f, 88f);
				case E_PLAYER_POSITION.ePP_RF:
					return new Vector3(42f, 0f, 70f);
				case E_PLAYER_POSITION.ePP_BATTER:
					return new Vector3(isLeftHand ? 0.9f : -0.9f, 0f, 0f);
				case E_PLAYER_POSITION.ePP_RUNNER_1B:
					return GetBasePos(1);
				case E_PLAYER_POSITION.ePP_RUNNER_2B:
					return GetBasePos(2);
				case E_PLAYER_POSITION.ePP_RUNNER_3B:
					return GetBasePos(3);
				case E_PLAYER_POSITION.ePP_JUDGE_H:
					return new Vector3(0f, 0f, -2.5f);
				case E_PLAYER_POSITION.ePP_JUDGE_1B:
					return new Vector3(BASE_OFFSET + 3f, 0f, BASE_OFFSET - 1f);
				case E_PLAYER_POSITION.ePP_JUDGE_2B:
					return new Vector3(-4f, 0f, BASE_OFFSET * 2f + 3f);
				case E_PLAYER_POSITION.ePP_JUDGE_3B:
					return new Vector3(-BASE_OFFSET - 3f, 0f, BASE_OFFSET - 1f);
				case E_PLAYER_POSITION.ePP_COACH_1B:
					return new Vector3(BASE_OFFSET + 4f, 0f, BASE_OFFSET - 6f);
				case E_PLAYER_POSITION.ePP_COACH_3B:
					return new Vector3(-BASE_OFFSET - 4f, 0f, BASE_OFFSET - 6f);
			}
			return Vector3.zero;
		}

		/// <summary>
		/// The shadow lies on the floor under the foot; with no floor found it lies at ground level.
		/// </summary>
		public static Vector3 GetShadowPos(Vector3 footPos)
		{
			Vector3 floorPos;
			if (!IsFloor(footPos, out floorPos))
				floorPos = new Vector3(footPos.x, 0f, footPos.z);

			floorPos.y += SHADOW_LIFT;
			return floorPos;
		}
		#endregion

		#region Strike zone
		static Vector3 m_strikeZoneCenter;
		static Rect m_strikeZoneSize;
		static bool m_isStrikeZone;

		/// <summary>
		/// The centre of the zone over home plate: x 0, y the zone's height from the table.
		/// </summary>
		public static Vector3 strikeZoneCenter
		{
			get
			{
				if (!m_isStrikeZone)
					CalcStrikeZone();
				return m_strikeZoneCenter;
			}
		}

		/// <summary>
		/// The zone as a rectangle in x and y, so Contains tests a pitch's x and y.
		/// </summary>
		public static Rect strikeZoneSize
		{
			get
			{
				if (!m_isStrikeZone)
					CalcStrikeZone();
				return m_strikeZoneSize;
			}
		}

		/// <summary>
		/// Reads the zone's width, height and centre height from the game config table again.
		/// </summary>
		public static void CalcStrikeZone()
		{
			float width = GameConfigTBL.GetData(GameConfigType.StrikeZoneWidth);
			float height = GameConfigTBL.GetData(GameConfigType.StrikeZoneHeight);
			float posY = GameConfigTBL.GetData(GameConfigType.StrikeZonePosY);

			m_strikeZoneCenter = new Vector3(0f, posY, 0f);
			m_strikeZoneSize = new Rect(-width * 0.5f, posY - height * 0.5f, width, height);
			m_isStrikeZone = true;
		}
		#endregion

		#region Status
		/// <summary>
		/// Where value lies between min and max, unclamped: min gives 0, max gives 1, half way 0.5,
		/// and values outside give less than 0 or more than 1.
		/// </summary>
		public static float Ratio(float min, float max, float value)
		{
			return (value - min) / (max - min);
		}

		/// <summary>
		/// The value for a status: the lowest status limit gives worstValue, the highest gives
		/// bestValue, in between it is interpolated; a status past the limits is held at them.
		/// </summary>
		public static float CalcStatus(float bestValue, float worstValue, float status)
		{
			float rate = Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, status);
			return Mathf.Lerp(worstValue, bestValue, rate);
		}

		public static float CalcStatus(GameConfigType bestType, GameConfigType worstType, float status)
		{
			return CalcStatus(GameConfigTBL.GetData(bestType), GameConfigTBL.GetData(worstType), status);
		}

		public static float CalcStatus(GameRuleData bestType, GameRuleData worstType, float status)
		{
			return CalcStatus(GameRuleTBL.GetData(bestType), GameRuleTBL.GetData(worstType), status);
		}

		/// <summary>
		/// True with a chance of percent out of 100: 0 never, 100 always.
		/// </summary>
		public static bool CheckRandomPer100(float percent)
		{
			return UnityEngine.Random.Range(0f, 100f) < percent;
		}

		public static float Random(float min, float max)
		{
			return UnityEngine.Random.Range(min, max);
		}

		/// <summary>
		/// A stealer's start delay, drawn from the config's range (AI teams have their own). A
		/// faster runner draws from a narrower range nearer the minimum.
		/// </summary>
		public static float GetRandomStealDelayTime(bool isAI, float speed)
		{
			float min = GameConfigTBL.GetData(isAI ? GameConfigType.StealStartTimeMinAI : GameConfigType.StealStartTimeMin);
			float max = GameConfigTBL.GetData(isAI ? GameConfigType.StealStartTimeMaxAI : GameConfigType.StealStartTimeMax);
			return UnityEngine.Random.Range(min, CalcStatus(min, max, speed));
		}

		/// <summary>
		/// A pressure pitch: a runner stands in scoring position (second or third base).
		/// </summary>
		public static bool IsTense()
		{
			if (Instance.gameMgr == null || Instance.gameMgr.playerMgr == null || Instance.gameMgr.playerMgr.runnerMgr == null)
				return false;

			AttackAIManager runnerMgr = Instance.gameMgr.playerMgr.runnerMgr;
			return runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null
				|| runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null;
		}

		/// <summary>
		/// True once the fielders of the given team have made the most throwing errors a play allows.
		/// </summary>
		public static bool IsErrorMaxCount(bool isHomeTeam)
		{
			DefenseAIManager defenseAIMgr = Instance.gameMgr.defenseAIMgr;
			int count = 0;
			for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P; pos <= E_PLAYER_POSITION.ePP_RF; pos++)
			{
				DefenseAI defenseAI = defenseAIMgr.GetDefensePlayer(pos);
				if (defenseAI == null || defenseAI.m_Player == null || defenseAI.m_Player.isHomeTeam != isHomeTeam)
					continue;
				count += defenseAI.currentTurnErrorCount;
			}
			return count >= MAX_ERROR_COUNT;
		}

		public static string GetString(int id)
		{
			return Manage.Utility.GetString(id);
		}
		#endregion

		#region Hand
		/// <summary>
		/// isThrow asks for the throwing hand, otherwise the batting hand. A switch hitter counts as
		/// batting right.
		/// </summary>
		public static bool IsLeftHand(bool isThrow, PlayerHand hand)
		{
			if (isThrow)
				return hand == PlayerHand.LTRH || hand == PlayerHand.LTLH || hand == PlayerHand.LTBH;

			return hand == PlayerHand.RTLH || hand == PlayerHand.LTLH;
		}

		public static bool IsLeftPitch(PlayerPitcherHand hand)
		{
			return hand == PlayerPitcherHand.L_Over || hand == PlayerPitcherHand.L_Side || hand == PlayerPitcherHand.L_Under;
		}

		public static bool IsInFielder(E_PLAYER_POSITION position)
		{
			return GameUtil.IsInFielder(position);
		}
		#endregion

		#region Vector
		/// <summary>
		/// Moves dst further along the line from src by dist; a negative dist pulls it back toward src.
		/// </summary>
		public static Vector3 ExtendVector(Vector3 src, Vector3 dst, float dist)
		{
			return dst + (dst - src).normalized * dist;
		}

		/// <summary>
		/// The point dist away from src toward dst.
		/// </summary>
		public static Vector3 SetVectorDist(Vector3 src, Vector3 dst, float dist)
		{
			return src + (dst - src).normalized * dist;
		}

		/// <summary>
		/// Straight flight at the throw speed, after the motion time.
		/// </summary>
		public static float GetExpectedThrowTime(Vector3 src, Vector3 dst, float throwSpeed, float motionTime = 0f)
		{
			return motionTime + Vector3.Distance(src, dst) / throwSpeed;
		}

		/// <summary>
		/// As GetExpectedThrowTime, but with isArc the ball flies the lowest arc that carries it the
		/// distance at the throw speed, so it covers the ground at v cos(angle). Beyond the
		/// speed's reach the 45-degree arc is taken.
		/// </summary>
		public static float GetExpectedThrowTimeNew(Vector3 src, Vector3 dst, float throwSpeed, float motionTime, bool isArc)
		{
			src.y = 0f;
			dst.y = 0f;
			float dist = Vector3.Distance(src, dst);
			if (!isArc)
				return motionTime + dist / throwSpeed;

			float sin2 = Mathf.Min(1f, GRAVITY * dist / (throwSpeed * throwSpeed));
			float angle = Mathf.Asin(sin2) * 0.5f;
			return motionTime + dist / (throwSpeed * Mathf.Cos(angle));
		}

		#endregion

		#region Floor
		static int floorMask { get { return 1 << (int)GameObjectLayer.Floor; } }
		static int fenceMask { get { return (1 << (int)GameObjectLayer.InvCollision) | (1 << (int)GameObjectLayer.VisCollision); } }

		/// <summary>
		/// Looks straight down from high above the point for the floor; hitPos is the floor point,
		/// or the point itself when there is none.
		/// </summary>
		public static bool IsFloor(Vector3 pos, out Vector3 hitPos)
		{
			RaycastHit hit;
			if (Physics.Raycast(new Vector3(pos.x, 100f, pos.z), new Vector3(0f, -1f, 0f), out hit, 200f, floorMask))
			{
				hitPos = hit.point;
				return true;
			}
			hitPos = pos;
			return false;
		}

		public static bool IsFloor(Vector3 pos)
		{
			Vector3 hitPos;
			return IsFloor(pos, out hitPos);
		}

		/// <summary>
		/// Looks along the ground from home plate to the point instead of down from the sky: the
		/// point is on the field when no fence stands in between. When one does, hitPos is where
		/// the line meets it; otherwise it is the point itself.
		/// </summary>
		public static bool IsFloor_NotCheckFromSky(Vector3 pos, out Vector3 hitPos)
		{
			Vector3 start = new Vector3(0f, 0.5f, 0f);
			Vector3 end = new Vector3(pos.x, 0.5f, pos.z);
			float dist = Vector3.Distance(start, end);
			RaycastHit hit;
			if (dist > 0f && Physics.Raycast(start, end - start, out hit, dist, fenceMask))
			{
				hitPos = hit.point;
				return false;
			}
			hitPos = pos;
			return true;
		}

		public static bool IsFloor_NotCheckFromSky(Vector3 pos)
		{
			Vector3 hitPos;
			return IsFloor_NotCheckFromSky(pos, out hitPos);
		}

		/// <summary>
		/// Moves the player to the animation's root position, but a step that would cross the fence
		/// stops half a metre inside it.
		/// </summary>
		public static void Move_PlayerPos_Check_Outside(Vector3 rootPosition, Player player)
		{
			Vector3 hitPos;
			if (!IsFloor_NotCheckFromSky(rootPosition, out hitPos))
			{
				hitPos.y = 0f;
				rootPosition = (Vector3.Distance(Vector3.zero, hitPos) - 0.5f) * Vector3.Normalize(hitPos);
			}
			player.SetPosition(rootPosition, true, false);
		}

		/// <summary>
		/// Whether the ball's path from start to end meets an object on the mask that carries an
		/// Attribute; impactPos is the hit point of any object met.
		/// </summary>
		public static bool IsBallCollideToObject(int mask, Vector3 start, Vector3 end, out Vector3 impactPos, out Attribute pickAttr, out Vector3 pickedNormal, bool checkSphere = false)
		{
			impactPos = Vector3.zero;
			pickAttr = null;
			pickedNormal = Vector3.zero;

			float dist = Vector3.Distance(start, end);
			RaycastHit hit;
			if (dist <= 0f || !Physics.Raycast(new Ray(start, end - start), out hit, dist, mask))
				return false;

			impactPos = hit.point;
			Attribute attribute = hit.transform != null ? hit.transform.gameObject.GetComponent<Attribute>() : null;
			if (attribute == null)
				return false;

			pickAttr = attribute;
			pickedNormal = hit.normal;
			return true;
		}
		#endregion

		#region Animation
		/// <summary>
		/// Puts clip in place of the named clip in the player's override controller.
		/// </summary>
		public static void ReplaceAnimationClip(Player player, Animator animator, string clipName, AnimationClip clip)
		{
			if (player.myOverrideController == null)
				return;

			player.myOverrideController[clipName] = clip;
			if (animator != null && animator.runtimeAnimatorController != player.myOverrideController)
				animator.runtimeAnimatorController = player.myOverrideController;
		}
		#endregion

		#region Inning end
		/// <summary>
		/// How the fielding team feels as the half inning ends: inningScore is what it just gave
		/// up. The last inning (or later) with the fielders ahead ends the game.
		/// </summary>
		public static INNING_END_EMOTION_TYPE GetInningEndEmotionType(int homeScore, int awayScore, int inningScore, bool isHomeTeam, int inning)
		{
			int myScore = isHomeTeam ? homeScore : awayScore;
			int otherScore = isHomeTeam ? awayScore : homeScore;
			int lead = myScore - otherScore;
			int leadBefore = lead + inningScore;

			bool isFinal = Instance.gameMgr != null && inning >= Instance.gameMgr.gameInfo.inningLimit;
			if (isFinal && lead > 0)
				return inningScore > 0 ? INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT : INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO;

			if (lead >= 0)
			{
				if (inningScore <= 0)
					return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO;
				if (inningScore >= BIG_RUN_GAP)
					return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG;
				if (lead == 0 && leadBefore > 0)
					return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE;
				return lead >= BIG_RUN_GAP ? INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD : INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD;
			}

			if (inningScore > 0)
				return INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT;
			return -lead >= BIG_RUN_GAP ? INNING_END_EMOTION_TYPE.ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO : INNING_END_EMOTION_TYPE.ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO;
		}

		// SituationEndType values of the walk off the field: a cheer, a plain walk, a head-down walk.
		const int END_MOTION_CHEER = 2;
		const int END_MOTION_WALK = 12;
		const int END_MOTION_DOWN = 13;

		/// <summary>
		/// The walk-off motion that fits the emotion; 0 leaves the choice to the caller.
		/// </summary>
		static int GetEndMotion(INNING_END_EMOTION_TYPE emotionType)
		{
			switch (emotionType)
			{
				case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO:
				case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT:
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO:
				case INNING_END_EMOTION_TYPE.ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO:
					return END_MOTION_CHEER;
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD:
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD:
				case INNING_END_EMOTION_TYPE.ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO:
					return END_MOTION_WALK;
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE:
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG:
				case INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT:
					return END_MOTION_DOWN;
			}
			return 0;
		}

		/// <summary>
		/// The pitcher who struck out the last batter: in a good spot he reacts on the mound
		/// through tSituationP (common type 3, the strikeout reaction; detail 1 ends the game, 2
		/// ends the inning); otherwise he walks off with the fitting end motion.
		/// </summary>
		public static void GetPSOEndMotionType(INNING_END_EMOTION_TYPE emotionType, out E_DEF_ANIMATOR_TRIGGER endTrigger, out int endType, out E_PARAMETER_DEFENDER target, out int targetType, out int targetDetailType)
		{
			endTrigger = E_DEF_ANIMATOR_TRIGGER.Max;
			endType = 0;
			target = E_PARAMETER_DEFENDER.TOTAL;
			targetType = 0;
			targetDetailType = 0;

			int motion = GetEndMotion(emotionType);
			if (motion == END_MOTION_CHEER)
			{
				target = E_PARAMETER_DEFENDER.tSituationP;
				targetType = 3;
				targetDetailType = (emotionType == INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO) ? 1 : 2;
				return;
			}

			endTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
			endType = (motion == 0) ? END_MOTION_WALK : motion;
		}

		/// <summary>
		/// The fielder who made the last catch.
		/// </summary>
		public static void GetDEndMotionType(INNING_END_EMOTION_TYPE emotionType, out E_DEF_ANIMATOR_TRIGGER endTrigger, out int endType)
		{
			endTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
			endType = GetEndMotion(emotionType);
		}

		/// <summary>
		/// The first baseman who caught the last out.
		/// </summary>
		public static void Get1BEndMotionType(INNING_END_EMOTION_TYPE emotionType, out E_DEF_ANIMATOR_TRIGGER endTrigger, out int endType)
		{
			endTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
			endType = GetEndMotion(emotionType);
		}
		#endregion
	}
}
