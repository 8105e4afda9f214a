/*
 * Moves a point in a straight line between two positions over a time window and pushes each
 * position out through SetPos. Setup arms a move, Update takes the current time, and End snaps to
 * the end position once.
 */
using UnityEngine;

public class DefenseMove
{
	public int type = 1;
	public SetPosDelegate SetPos;

	protected float m_StartTime;
	protected float m_EndTime;
	protected bool m_End;

	protected Vector3 m_StartPos = Vector3.zero;
	protected Vector3 m_EndPos = Vector3.zero;

	public void Setup(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
	{
		m_StartTime = StartTime;
		m_EndTime = EndTime;
		m_StartPos = startPos;
		m_EndPos = endPos;
		m_End = false;

	}

	public void End()
	{
		if (null == SetPos) return;

		if (false == m_End)
		{
			SetPos(m_EndPos);
			m_End = true;
		}
	}

	public void Update(float fTime)
	{
		if (null == SetPos) return;

		if (m_EndTime <= fTime)
		{
			End();
			return;
		}

		// A zero or negative window jumps straight to the end, so the division below never divides
		// by zero.
		if (m_EndTime <= m_StartTime)
		{
			End();
			return;
		}

		if (fTime <= m_StartTime)
		{
			SetPos(m_StartPos);
			return;
		}

		UpdateMoveLinear(fTime);

	}

	private void UpdateMoveLinear(float fTime)
	{
		if (null == SetPos) return;

		Vector3 Dir = m_EndPos - m_StartPos;
		float Range = fTime - m_StartTime;

		float TotalTime = m_EndTime - m_StartTime;
		// For example, with a start time of 2, an end time of 4 and a current time of 3, the
		// position is halfway.
		Vector3 Pos = m_StartPos + Dir * (Range / TotalTime);

		SetPos(Pos);


	}
}
