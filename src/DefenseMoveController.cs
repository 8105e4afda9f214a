using System.Collections.Generic;
using UnityEngine;
using Match;

/// <summary>
/// Moves a fielder's body along the run his AI sets up (from a start to an end position between a
/// start and an end time on the defense clock, evenly or speeding up first), and keeps the value
/// flags (running, catching, ready...) his AI and state machines share.
/// </summary>
public class DefenseMoveController : MonoBehaviour
{
	private Player m_Player;
	private Dictionary<DefenseValueType, bool> m_Values = new Dictionary<DefenseValueType, bool>();

	private bool m_bMove;
	private float m_fStartTime;
	private float m_fEndTime;
	private Vector3 m_vStartPos;
	private Vector3 m_vEndPos;
	/// <summary> Top speed and the time to reach it; 0 for an even move. </summary>
	private float m_fSpeed;
	private float m_fAccelTime;

	public void Setup(Player player)
	{
		m_Player = player;
		ResetMove();
		ResetValue();
	}

	public void AddValue(DefenseValueType type, bool value)
	{
		m_Values[type] = value;
	}

	public bool GetValue(DefenseValueType type)
	{
		bool value;
		return m_Values.TryGetValue(type, out value) && value;
	}

	public void ResetValue()
	{
		m_Values.Clear();
	}

	public void ResetMove()
	{
		m_bMove = false;
		m_fSpeed = 0f;
		m_fAccelTime = 0f;
	}

	public void SetMove(float fStartTime, float fEndTime, Vector3 vStartPos, Vector3 vEndPos)
	{
		m_bMove = true;
		m_fStartTime = fStartTime;
		m_fEndTime = fEndTime;
		m_vStartPos = vStartPos;
		m_vEndPos = vEndPos;
		m_fSpeed = 0f;
		m_fAccelTime = 0f;
	}

	public void SetMoveAccel(float fSpeed, float fStartTime, float fEndTime, Vector3 vStartPos, Vector3 vEndPos, float fAccelTime)
	{
		SetMove(fStartTime, fEndTime, vStartPos, vEndPos);
		m_fSpeed = fSpeed;
		m_fAccelTime = fAccelTime;
	}

	private void Update()
	{
		GameManager gameMgr = Singleton<GameGlobal>.Inst.gameMgr;
		if (!m_bMove || m_Player == null || gameMgr == null || gameMgr.defenseAIMgr == null)
			return;
		float fNow = gameMgr.defenseAIMgr.CurTime;
		if (fNow < m_fStartTime)
			return;
		float fDist = Vector3.Distance(m_vStartPos, m_vEndPos);
		float fCovered;
		if (fNow >= m_fEndTime || fDist <= 0f)
		{
			fCovered = fDist;
			m_bMove = false;
		}
		else if (m_fSpeed > 0f && m_fAccelTime > 0f)
		{
			// Even acceleration to top speed over the accel time, then top speed.
			float t = fNow - m_fStartTime;
			float fAccel = m_fSpeed / m_fAccelTime;
			fCovered = t < m_fAccelTime ? 0.5f * fAccel * t * t : 0.5f * fAccel * m_fAccelTime * m_fAccelTime + (t - m_fAccelTime) * m_fSpeed;
			fCovered = Mathf.Min(fCovered, fDist);
		}
		else
		{
			fCovered = fDist * (fNow - m_fStartTime) / (m_fEndTime - m_fStartTime);
		}
		Vector3 vPos = m_vStartPos + (fDist > 0f ? (m_vEndPos - m_vStartPos) / fDist * fCovered : Vector3.zero);
		m_Player.SetPosition(vPos);
	}
}
