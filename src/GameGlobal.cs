using UnityEngine;

/// <summary>
/// The match's shared tuning values and the managers of the match in play, for code that is
/// not handed them (state machine behaviours, the defense AI). Distances are in metres from
/// home plate, times in seconds.
/// </summary>
public class GameGlobal : Singleton<GameGlobal>
{
	public Match.GameManager gameMgr;
	public PlayerManager playerMgr;
	public DefenseAIManager defenseAIMgr { get { return gameMgr != null ? gameMgr.defenseAIMgr : null; } }

	// batting: the swing and the bunt meet the ball this long after they start
	public float hitMotionTime = 0.3f;
	public float buntTiming = 0.2f;

	// a batted ball landing beyond these distances counts as out of the infield, an outfield hit, a long hit, a long home run
	public float inFieldDistance = 38f;
	public float outFieldDistance = 70f;
	public float bigHitDistance = 100f;
	public float bigHomerunDistance = 130f;

	// player stats run between these limits
	public float minStatusLimit = 0f;
	public float maxStatusLimit = 100f;

	// camera
	public float fovSpeedMin = 0.5f;
	public float fovSpeedMax = 1.5f;
	public float fovAttackMin = 30f;
	public float fovAttackMax = 60f;
	public float fovDefenseMin = 30f;
	public float fovDefenseMax = 60f;
	public float limitAngleX = 60f;
	public float moveCameraY = 10f;
}
