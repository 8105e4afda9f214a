using UnityEngine;

/// <summary>
/// The batting physics of a swing: whether the bat meets the ball, the angles the ball leaves at
/// and its force, from the batter's contact, eye and power against the pitch (GameConfigTBL,
/// GlobalConstTBL).
/// </summary>
public partial class AIPlayerFunction
{
	private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }

	/// <summary>
	/// Whether the ball at point passes inside the contact box around the bat's spot (indicatorPos).
	/// The box grows with contact, from ContactBoxExtMin to ContactBoxExtMax.
	/// </summary>
	public bool CheckContactBoxExtInside(float contact, Vector3 point, Vector2 indicatorPos)
	{
		float boxSize = Match.Utility.CalcStatus(GameConfigType.ContactBoxExtMax, GameConfigType.ContactBoxExtMin, contact);
		float half = boxSize * 0.5f;
		return Mathf.Abs(point.x - indicatorPos.x) <= half && Mathf.Abs(point.y - indicatorPos.y) <= half;
	}

	/// <summary>
	/// An AI batter may still swing through the pitch: the chance grows with the pitch's speed,
	/// power, control and movement (MissSwing_* of GlobalConstTBL, in percent).
	/// </summary>
	public bool CalcAIContactMiss(Match.Player pitcher)
	{
		if (pitcher == null)
			return false;

		PlayerPitchStat pitch = pitcher.playerStatus.GetPitch(gameInfo.pitchID);
		float percent = GlobalConstTBL.GetValue(GlobalConstType.MissSwing_Default_Stat);
		percent += StatValue(GlobalConstType.MissSwing_SPD_MAX, GlobalConstType.MissSwing_SPD_MIN, pitch.speed);
		percent += StatValue(GlobalConstType.MissSwing_POW_MAX, GlobalConstType.MissSwing_POW_MIN, pitch.power);
		percent += StatValue(GlobalConstType.MissSwing_CON_MAX, GlobalConstType.MissSwing_CON_MIN, pitch.control);
		percent += StatValue(GlobalConstType.MissSwing_MOV_MAX, GlobalConstType.MissSwing_MOV_MIN, pitch.move);
		return Match.Utility.CheckRandomPer100(percent);
	}

	private float StatValue(GlobalConstType bestType, GlobalConstType worstType, float status)
	{
		return Match.Utility.CalcStatus(GlobalConstTBL.GetValue(bestType), GlobalConstTBL.GetValue(worstType), status);
	}

	/// <summary>
	/// The left/right angle of the hit: an early swing (timingOffset below 0) pulls the ball, a late
	/// one pushes it, and a ball off the bat's spot sideways (offsetX) turns it by a spread that
	/// narrows as contact rises. A left-handed batter pulls to the other side.
	/// </summary>
	public float CalcContactZoneOutLRHitAngle(int index, Vector3 point, float timingOffset, float contact, float offsetX, bool isLeftHand)
	{
		float timingAngle = (timingOffset < 0f)
			? timingOffset * GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Fast_Max)
			: timingOffset * GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Slow_Max);
		float spread = Match.Utility.CalcStatus(GameConfigType.Hit_Zone_Contect_Degree_LR_Min, GameConfigType.Hit_Zone_Contect_Degree_LR_Max, contact);
		float angle = GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Mid) + timingAngle + offsetX * spread;
		return isLeftHand ? -angle : angle;
	}

	/// <summary>
	/// The up/down angle of the hit: a ball above the bat's spot (offsetY above 0) is hit under
	/// and rises, one below it is hit on top and goes into the ground; the spread narrows with
	/// contact, a good eye pulls the angle toward the best one, and a little chance is added.
	/// </summary>
	public float CalcContactZoneOutLHHitAngle(int index, Vector3 point, float battingEye, float contact, float offsetY)
	{
		float spread = (0f <= offsetY)
			? Match.Utility.CalcStatus(GameConfigType.Hit_Zone_Contect_Degree_H_Min, GameConfigType.Hit_Zone_Contect_Degree_H_Max, contact)
			: Match.Utility.CalcStatus(GameConfigType.Hit_Zone_Contect_Degree_L_Min, GameConfigType.Hit_Zone_Contect_Degree_L_Max, contact);
		float angle = GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Mid) + offsetY * spread;

		// The eye rate is a percentage of the way toward the corrected angle.
		float eyeRate = Match.Utility.CalcStatus(GameConfigType.Hit_Zone_BattingEye_Degree_LH_Max, GameConfigType.Hit_Zone_BattingEye_Degree_LH_Min, battingEye);
		angle = Mathf.Lerp(angle, GameConfigTBL.GetData(GameConfigType.Hit_Zone_BattingEye_Degree_LH_Correct), eyeRate * 0.01f);

		angle += Random.Range(-GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_Ran_L), GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_Ran_H));

		return Mathf.Clamp(angle, GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Min), Mathf.Max(GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Min), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Max)));
	}

	/// <summary>
	/// A swing at a ball out of the zone: the farther the ball from the zone (StrikeZoneDistance1..4)
	/// the more power is lost (PenaltyPower1..5, in percent, more for a pitch that moves), less for a
	/// good eye; the angles turn toward the side the ball was on.
	/// </summary>
	public void HitPenalty(PlayerPitchStat pitch, Vector3 ballPos, float hitPower, float battingEye, out float penaltyPower, out float penaltyLH, out float penaltyLR)
	{
		Rect zone = Match.Utility.strikeZoneSize;
		float dx = (ballPos.x < zone.x) ? ballPos.x - zone.x : ((ballPos.x > (zone.x + zone.width)) ? ballPos.x - (zone.x + zone.width) : 0f);
		float dy = (ballPos.y < zone.y) ? ballPos.y - zone.y : ((ballPos.y > (zone.y + zone.height)) ? ballPos.y - (zone.y + zone.height) : 0f);
		float distance = Mathf.Sqrt(dx * dx + dy * dy);

		GameConfigType penaltyType;
		if (distance <= GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance1))
			penaltyType = GameConfigType.PenaltyPower1;
		else if (distance <= GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance2))
			penaltyType = GameConfigType.PenaltyPower2;
		else if (distance <= GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance3))
			penaltyType = GameConfigType.PenaltyPower3;
		else if (distance <= GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance4))
			penaltyType = GameConfigType.PenaltyPower4;
		else
			penaltyType = GameConfigType.PenaltyPower5;

		float percent = GameConfigTBL.GetData(penaltyType);
		if (pitch != null)
			percent += pitch.move * GameConfigTBL.GetData(GameConfigType.PenaltyPowerConstMove);
		percent -= Match.Utility.CalcStatus(GameConfigType.Ball_Penalty_Decreas_Eye_Max, GameConfigType.Ball_Penalty_Decreas_Eye_Min, battingEye);

		penaltyPower = Mathf.Clamp01(percent * 0.01f);

		float midLH = GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Mid);
		float midLR = GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Mid);
		penaltyLH = (dy > 0f) ? (GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Max) - midLH) * penaltyPower
			: ((dy < 0f) ? (GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Min) - midLH) * penaltyPower : 0f);
		penaltyLR = (dx > 0f) ? (GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Max) - midLR) * penaltyPower
			: ((dx < 0f) ? (GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Min) - midLR) * penaltyPower : 0f);
	}

	/// <summary>
	/// The force the ball leaves the bat with: the batter's hit power, raised by a faster, heavier
	/// pitch (Hit_Pitcher_Speed_Min..Max mapped to Hit_Pitcher_Power_Variable1..2, in percent) and by
	/// meeting it with the sweet spot (Variable3 scaled by contact).
	/// </summary>
	public float CalcHitPower(int hitParamID, float pitchPower, float hitPower, Vector3 point, float contact)
	{
		float rate = Mathf.Clamp01(Match.Utility.Ratio(GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Speed_Min), GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Speed_Max), pitchPower));
		if (float.IsNaN(rate))
			rate = 0f;
		float percent = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable1), GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable2), rate);
		percent += Match.Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable3), 0f, contact);
		return hitPower * (100f + percent) / 100f;
	}
}
