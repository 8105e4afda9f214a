using UnityEngine;

/// <summary>
/// Season match reports sent while a match runs outside the game scene (the quick simulation).
/// </summary>
public static class SeasonMatchProtocol
{
	public static Net.Result OnSend_N_SEASON_INGAME_TURNEND(Match.GameKeeper gKeeper)
	{
		return Net.GProtocol.OnSend_N_SEASON_INGAME_TURNEND(gKeeper);
	}
}
