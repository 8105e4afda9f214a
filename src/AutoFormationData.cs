using UnityEngine;

/// <summary>
/// One row of the auto defence formation table: the game state (score, inning, count, runners,
/// runner and hitter abilities, batting hand) in which a formation group is taken by itself.
/// Min and max are both inclusive; a runner flag of 1 allows its one base state.
/// </summary>
public class AutoFormationData
{
	public int uID;
	public int formationGroupID;
	public bool isAutoIcon;

	public int scoreMin;
	public int scoreMax;
	public int inningMin;
	public int inningMax;
	public int outCountMin;
	public int outCountMax;
	public int strikeCountMin;
	public int strikeCountMax;
	public int ballCountMin;
	public int ballCountMax;

	public int runnerEmpty;
	public int runner1B;
	public int runner2B;
	public int runner3B;
	public int runner1B2B;
	public int runner1B3B;
	public int runner2B3B;
	public int runnerFull;

	public float runner1BSpeedMin;
	public float runner1BSpeedMax;
	public float runner2BSpeedMin;
	public float runner2BSpeedMax;
	public float runner3BSpeedMin;
	public float runner3BSpeedMax;
	public float hitterSpeedMin;
	public float hitterSpeedMax;
	public float hitterPowerMin;
	public float hitterPowerMax;

	/// <summary>
	/// 0 either hand, 1 left-handed batters only, 2 right-handed only.
	/// </summary>
	public int HitType;
}
