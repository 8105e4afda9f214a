using System.Collections.Generic;
using UnityEngine;
using Match;

/// <summary>
/// The attacking side's runners: the batter (slot 0) and the runners of first, second and third
/// base (slots 1 to 3), which runner is heading for each base, and the counts the match reads.
/// </summary>
public partial class AttackAIManager
{
	/// <summary> Slot 0 the batter, slots 1 to 3 the runners starting on 1B, 2B and 3B. </summary>
	public PlayerAIAttack[] m_PlayerRunner = new PlayerAIAttack[4];
	/// <summary> The runner heading for each base (1 to 3, 4 home); ePP_NONE when nobody is. </summary>
	private E_PLAYER_POSITION[] m_eAheadBase = new E_PLAYER_POSITION[5];
	/// <summary> The runners still moving in the current play. </summary>
	public List<E_PLAYER_POSITION> workRunner = new List<E_PLAYER_POSITION>();

	public bool bTagupScene;
	public bool bStealScene;
	/// <summary> Whether the batted ball was caught on the fly, and how the defense took it. </summary>
	public bool isCatch;
	public HITBALL_CATCH_TYPE hitBallType;

	private GameManager gameMgr { get { return Singleton<GameGlobal>.Inst.gameMgr; } }
	private GameInfo gameInfo { get { return gameMgr.gameInfo; } }

	/// <summary> Outs so far in the inning, counting the runners put out in this play. </summary>
	public int currOutCount
	{
		get
		{
			int count = gameInfo.outCount;
			for (int i = 0; i < m_PlayerRunner.Length; i++)
			{
				if (m_PlayerRunner[i] != null && m_PlayerRunner[i].isOut)
					count++;
			}
			return count;
		}
	}

	/// <summary> Runners on base (the batter not counted). </summary>
	public int runnerCount { get { return GetBaseRunnerCount(); } }

	/// <summary> The slot of a batter or runner role; -1 for any other role. </summary>
	private int ConvertType2Index(E_PLAYER_POSITION ePosition)
	{
		if (ePosition >= E_PLAYER_POSITION.ePP_BATTER && ePosition <= E_PLAYER_POSITION.ePP_RUNNER_3B)
			return (int)ePosition - (int)E_PLAYER_POSITION.ePP_BATTER;
		return -1;
	}

	public void Initialize(bool simulator)
	{
		for (int i = 0; i < m_PlayerRunner.Length; i++)
			m_PlayerRunner[i] = null;
		for (int i = 0; i < m_eAheadBase.Length; i++)
			m_eAheadBase[i] = E_PLAYER_POSITION.ePP_NONE;
		workRunner.Clear();
		bTagupScene = false;
		bStealScene = false;
		isCatch = false;
		hitBallType = HITBALL_CATCH_TYPE.None;
	}

	public void Destroy()
	{
		Initialize(false);
	}

	public int GetBaseRunnerCount()
	{
		int count = 0;
		for (int i = 1; i < m_PlayerRunner.Length; i++)
		{
			if (m_PlayerRunner[i] != null && !m_PlayerRunner[i].isOut && !m_PlayerRunner[i].isScore)
				count++;
		}
		return count;
	}

	public BaseRunnerState GetBaseRunnerState()
	{
		bool b1 = m_PlayerRunner[1] != null, b2 = m_PlayerRunner[2] != null, b3 = m_PlayerRunner[3] != null;
		if (b1 && b2 && b3) return BaseRunnerState.BaseFull;
		if (b2 && b3) return BaseRunnerState.Base2B3B;
		if (b1 && b3) return BaseRunnerState.Base1B3B;
		if (b1 && b2) return BaseRunnerState.Base1B2B;
		if (b3) return BaseRunnerState.Base3B;
		if (b2) return BaseRunnerState.Base2B;
		if (b1) return BaseRunnerState.Base1B;
		return BaseRunnerState.None;
	}

	public bool IsAllRunnerOutOrScore()
	{
		for (int i = 0; i < m_PlayerRunner.Length; i++)
		{
			if (m_PlayerRunner[i] != null && !m_PlayerRunner[i].isOut && !m_PlayerRunner[i].isScore)
				return false;
		}
		return true;
	}

	/// <summary> Records that ePosition is now heading for nBase. </summary>
	public void SetAheadBase(E_PLAYER_POSITION ePosition, int nBase)
	{
		for (int i = 0; i < m_eAheadBase.Length; i++)
		{
			if (m_eAheadBase[i] == ePosition)
				m_eAheadBase[i] = E_PLAYER_POSITION.ePP_NONE;
		}
		if (0 <= nBase && nBase < m_eAheadBase.Length)
			m_eAheadBase[nBase] = ePosition;
	}
}
