using UnityEngine;

public partial class PlayerManager
{
	/// <summary>
	/// Plays or stops the set item effect on the batter, the pitcher, and the other fielders.
	/// </summary>
	public void ActiveSetItemEffect(bool bBatter, bool bPitcher, bool bDefender)
	{
		SetItemEffect(m_PlayerBatter, bBatter);
		SetItemEffect(m_PlayerPitcher, bPitcher);
		SetItemEffect(m_PlayerCatcher, bDefender);
		if (m_PlayerDefender != null)
		{
			for (int i = 0; i < m_PlayerDefender.Length; i++)
				SetItemEffect(m_PlayerDefender[i], bDefender);
		}
	}

	private void SetItemEffect(Match.Player player, bool bShow)
	{
		if (player != null && player.parts != null)
			player.parts.ActiveSetItemEffect(-1, bShow);
	}

	/// <summary>
	/// Shows the role parts of every fielder except the one at ePosition, whose parts are hidden
	/// (the camera stands where they would block the view).
	/// </summary>
	public void ExceptActiveParts(E_PLAYER_POSITION ePosition)
	{
		for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_P; pos <= E_PLAYER_POSITION.ePP_RF; pos++)
		{
			Match.Player player = GetPlayer(pos);
			if (player != null && player.parts != null)
				player.parts.ActivePlayerRoleParts(pos != ePosition);
		}
	}

	/// <summary>
	/// A walk-off home run: the batter plays his home run situation and the fielders stop playing.
	/// </summary>
	public void OnWalkOff_ATK_HOMERUN()
	{
		runnerMgr.SetSituation(E_PLAYER_POSITION.ePP_BATTER, 4);
		defenseAIMgr.SetPlay(false);
	}

	/// <summary>
	/// Switches a head look on or off.
	/// </summary>
	private void LookAtComponent(AIHeadLookAt lookAt, bool bEnable)
	{
		if (lookAt != null)
			lookAt.EnableLookTarget(bEnable);
	}
}
