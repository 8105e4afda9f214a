/*
 * Debug controls that edit a running game through the inherited gameMgr: inning, strike, ball and
 * out counts, scores, a forced direction, and item effects on every batter and pitcher of both
 * teams. Public fields hold settings that other code reads back through overallValue and
 * admissionValue. Count and score edits always raise the static onEvent afterwards, while inning
 * edits raise it only when a bound blocks the change.
 */
using UnityEngine;

public class cheat_util : cheatBase
{
	public delegate void delegateVoid();

	/// <summary>
	/// Static, so every instance shares one listener list; each caller null-checks it first because
	/// it stays null until something is assigned.
	/// </summary>
	public static cheat_util.delegateVoid onEvent;

	public bool speedAccept;

	public float AISimulationSpeed;

	public bool stop;

	public bool staticOverall;

	public bool forceLack;

	public bool randomBallCount;

	public int overallAway = 130;

	public int overallHome = 130;

	public int LackCount = 1000000;

	public IngameDirectionType ingameDirection;

	public int batterAdmissionNO = 1;

	public int pitcherAdmissionNO = 1;

	public bool useForceAdmission;

	public bool useActive;

	/// <summary>
	/// Sets Time.timeScale to 0 on every frame while stop is set; clearing stop leaves the scale at
	/// 0, since nothing here restores it.
	/// </summary>
	private void Update()
	{
		if (this.stop)
		{
			Time.timeScale = 0f;
		}
	}

	public void Initialize(CheatManager mod)
	{
		this._mod = mod;
	}

	/// <summary>
	/// Returns overallHome when home is true, else overallAway; both default to 130.
	/// </summary>
	public int overallValue(bool home)
	{
		return (!home) ? this.overallAway : this.overallHome;
	}

	public void SetDirection()
	{
		// With Max selected, returns before touching any game state.
		if (this.ingameDirection == IngameDirectionType.Max)
		{
			return;
		}
		// The interface is reset before the chosen direction starts playing.
		this.gameMgr.gameInterface.OnReset();
		this.gameMgr.PlayDirection(this.ingameDirection);
	}

	/// <summary>
	/// Picks batterAdmissionNO for batters and pitcherAdmissionNO otherwise; both start at 1.
	/// </summary>
	public int admissionValue(bool bBatter)
	{
		return (!bBatter) ? this.pitcherAdmissionNO : this.batterAdmissionNO;
	}

	/// <summary>
	/// Raises the inning by one while it is below inningLimit, without notifying onEvent; at the
	/// limit the inning stays put and onEvent fires instead. Example: inning 9 with limit 9 stays 9
	/// and invokes onEvent.
	/// </summary>
	public void IncInning()
	{
		if (this.gameMgr.gameInfo.inning < this.gameMgr.gameInfo.inningLimit)
		{
			this.gameMgr.gameInfo.SetInning(this.gameMgr.gameInfo.inning + 1);
		}
		else if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	/// <summary>
	/// Mirrors IncInning with 1 as the floor: inning 1 stays 1 and fires onEvent.
	/// </summary>
	public void DecInning()
	{
		if (this.gameMgr.gameInfo.inning > 1)
		{
			this.gameMgr.gameInfo.SetInning(this.gameMgr.gameInfo.inning - 1);
		}
		else if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	/// <summary>
	/// Any bound on the count is left to gameInfo; onEvent fires after every call either way.
	/// </summary>
	public void IncStrikeCount()
	{
		this.gameMgr.gameInfo.IncStrikeCount();
		if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	public void DecStrikeCount()
	{
		this.gameMgr.gameInfo.DecStrikeCount();
		if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	public void IncBallCount()
	{
		this.gameMgr.gameInfo.IncBallCount();
		if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	public void DecBallCount()
	{
		this.gameMgr.gameInfo.DecBallCount();
		if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	public void IncOutCount()
	{
		this.gameMgr.gameInfo.IncOutCount();
		if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	public void DecOutCount()
	{
		this.gameMgr.gameInfo.DecOutCount();
		if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	/// <summary>
	/// Writes the home or away score field directly, with no bound check here, then notifies
	/// onEvent.
	/// </summary>
	public void IncScore(bool bHome)
	{
		if (bHome)
		{
			this.gameMgr.gameInfo.gameScore.homeScore++;
		}
		else
		{
			this.gameMgr.gameInfo.gameScore.awayScore++;
		}
		if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	public void DecScore(bool bHome)
	{
		if (bHome)
		{
			this.gameMgr.gameInfo.gameScore.homeScore--;
		}
		else
		{
			this.gameMgr.gameInfo.gameScore.awayScore--;
		}
		if (cheat_util.onEvent != null)
		{
			cheat_util.onEvent.Invoke();
		}
	}

	/// <summary>
	/// Sets alwaysActive and toggles item effects for all batters and pitchers of both the attack
	/// and defense teams, skipping null players and players whose parts is null.
	/// </summary>
	public void SetEffAlwaysShow(bool bShow)
	{
		for (int i = 0; i < this.gameMgr.attackTeam.batters.Length; i++)
		{
			if (this.gameMgr.attackTeam.batters[i] != null)
			{
				if (this.gameMgr.attackTeam.batters[i].parts != null)
				{
					this.gameMgr.attackTeam.batters[i].parts.alwaysActive = bShow;
					this.gameMgr.attackTeam.batters[i].parts.ActiveSetItemEffect(-1, bShow);
				}
			}
		}
		for (int j = 0; j < this.gameMgr.defenseTeam.batters.Length; j++)
		{
			if (this.gameMgr.defenseTeam.batters[j] != null)
			{
				if (this.gameMgr.defenseTeam.batters[j].parts != null)
				{
					this.gameMgr.defenseTeam.batters[j].parts.alwaysActive = bShow;
					this.gameMgr.defenseTeam.batters[j].parts.ActiveSetItemEffect(-1, bShow);
				}
			}
		}
		for (int k = 0; k < this.gameMgr.attackTeam.pitchers.Length; k++)
		{
			if (this.gameMgr.attackTeam.pitchers[k] != null)
			{
				if (this.gameMgr.attackTeam.pitchers[k].parts != null)
				{
					this.gameMgr.attackTeam.pitchers[k].parts.alwaysActive = bShow;
					this.gameMgr.attackTeam.pitchers[k].parts.ActiveSetItemEffect(-1, bShow);
				}
			}
		}
		for (int l = 0; l < this.gameMgr.defenseTeam.pitchers.Length; l++)
		{
			if (this.gameMgr.defenseTeam.pitchers[l] != null)
			{
				if (this.gameMgr.defenseTeam.pitchers[l].parts != null)
				{
					this.gameMgr.defenseTeam.pitchers[l].parts.alwaysActive = bShow;
					this.gameMgr.defenseTeam.pitchers[l].parts.ActiveSetItemEffect(-1, bShow);
				}
			}
		}
	}
}
