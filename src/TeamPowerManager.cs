using System.Collections.Generic;

/// <summary>
/// Team power of each roster: its pitchers' and batters' power added.
/// </summary>
public class TeamPowerManager : Singleton<TeamPowerManager>
{
	Dictionary<int, int> teamPower = new Dictionary<int, int>();

	public void Initialize()
	{
		teamPower.Clear();
	}

	public void SetTeamPower(int roster, int pitcherPower, int batterPower)
	{
		teamPower[roster] = pitcherPower + batterPower;
	}

	public int GetTeamPower(int roster)
	{
		int power;
		return teamPower.TryGetValue(roster, out power) ? power : 0;
	}

	public void Destroy()
	{
		teamPower.Clear();
	}
}
