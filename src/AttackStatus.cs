/// <summary>
/// Action state of a batter-runner, in the order PlayerAIAttack switches on it.
/// </summary>
public enum AttackStatus
{
	wait,
	run,
	reach,
	halfway,
	turn,
	steal,
	returnbase,
	moveStop,
	moveDugout,
	leadreturn,
	homebaseEnoughReach,
	runSlowmovePos,
	walkTo1B,
	runStop
}
