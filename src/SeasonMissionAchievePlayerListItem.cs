using UnityEngine;

/// <summary>
/// One player who achieved the selected season mission.
/// </summary>
public class SeasonMissionAchievePlayerListItem : UIBase
{
	[SerializeField] Unit.PlayerBaseUI uiPlayer;

	public void Apply(PlayerBase player)
	{
		if (uiPlayer != null)
			uiPlayer.Apply(player);
	}
}
