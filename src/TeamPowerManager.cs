using System.Collections.Generic;

/// <summary>
/// Team power of each roster: its pitchers' and batters' power added.
/// </summary>
public class TeamPowerManager : Singleton<TeamPowerManager>
{
	/// <summary> The rosters whose power the server keeps (N_TEAM_POWER_UPDATE). </summary>
	const int ROSTER_COUNT = 2;

	Dictionary<int, int> pitcherPower = new Dictionary<int, int>();
	Dictionary<int, int> batterPower = new Dictionary<int, int>();

	public void Initialize()
	{
		pitcherPower.Clear();
		batterPower.Clear();
	}

	public void SetTeamPower(int roster, int pitcherPower, int batterPower)
	{
		this.pitcherPower[roster] = pitcherPower;
		this.batterPower[roster] = batterPower;
	}

	public int GetTeamPower(int roster)
	{
		return Get(pitcherPower, roster) + Get(batterPower, roster);
	}

	/// <summary> Pitcher and batter power of rosters 1 and 2, in that order (0 when not set). </summary>
	public int[] GetTeamPowerAllInfo()
	{
		int[] info = new int[ROSTER_COUNT * 2];
		for (int roster = 1; roster <= ROSTER_COUNT; roster++)
		{
			info[(roster - 1) * 2] = Get(pitcherPower, roster);
			info[(roster - 1) * 2 + 1] = Get(batterPower, roster);
		}
		return info;
	}

	public void Destroy()
	{
		pitcherPower.Clear();
		batterPower.Clear();
	}

	static int Get(Dictionary<int, int> power, int roster)
	{
		int value;
		return power.TryGetValue(roster, out value) ? value : 0;
	}
}
