using UnityEngine;
using Match;

/// <summary>
/// The AI of a player on the field, the base of the fielder's (DefenseAI) and the runner's
/// (PlayerAIAttack): the player it drives, where he started and where he is going, and the
/// clock of his current action.
/// </summary>
public class PlayerAI
{
	/// <summary> The match player this AI moves. </summary>
	public Match.Player m_Player;
	/// <summary> Where the player stood when the action began. </summary>
	public Vector3 m_vOrigPos;
	/// <summary> Where the current action takes him. </summary>
	public Vector3 m_TargetPos;
	/// <summary> Runs while an action is under way; Update advances it. </summary>
	protected CustomTimer m_Timer = new CustomTimer();

	public virtual void Init(Match.Player player)
	{
		m_Player = player;
		m_vOrigPos = player.playerObject != null ? player.playerObject.transform.position : Vector3.zero;
		m_TargetPos = m_vOrigPos;
		m_Timer.Active = false;
		m_Timer.Time = 0f;
	}

	/// <summary> Called once a frame by the player manager. </summary>
	public virtual void Update()
	{
		m_Timer.AddDeltaTime();
	}
}
