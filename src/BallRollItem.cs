using UnityEngine;

/// <summary>
/// One rolling leg of the ball on the ground: from its start position along its heading, slowing
/// by a constant friction until it stops or meets the fence. Times passed to CalcPosition and
/// returned by CalcZPosTime count from the leg start; start and end times are absolute.
/// </summary>
public class BallRollItem
{
	/// <summary> Deceleration of a rolling ball on grass, in m/s². </summary>
	private const float cfRollFriction = 3.5f;

	private bool m_bUse = false;
	private Vector3 m_v3StartPos = Vector3.zero;
	private Vector3 m_v3Dir = Vector3.forward;
	private float m_fSpeed = 0f;
	private float m_fStartTime = 0f;
	private float m_fEndTime = 0f;

	/// <summary> True for a roll that comes back off the fence. </summary>
	public bool AfterFence { get; set; }

	public void Initialize()
	{
		m_bUse = false;
		m_v3StartPos = Vector3.zero;
		m_v3Dir = Vector3.forward;
		m_fSpeed = 0f;
		m_fStartTime = 0f;
		m_fEndTime = 0f;
		AfterFence = false;
	}

	/// <summary>
	/// Starts the roll at v3StartPos, time fStartTime, heading vDir at fSpeed m/s. fMaxDist, when
	/// positive, stops the roll there (the fence). Returns the distance rolled.
	/// </summary>
	public float SetRoll(Vector3 v3StartPos, Vector3 vDir, float fSpeed, float fStartTime, float fMaxDist)
	{
		m_bUse = true;
		m_v3StartPos = new Vector3(v3StartPos.x, 0f, v3StartPos.z);
		vDir.y = 0f;
		m_v3Dir = Vector3.Normalize(vDir);
		m_fSpeed = Mathf.Max(0f, fSpeed);
		m_fStartTime = fStartTime;
		float fStopDist = m_fSpeed * m_fSpeed / (2f * cfRollFriction);
		float fDist = fStopDist;
		if (fMaxDist > 0f && fMaxDist < fStopDist)
		{
			fDist = fMaxDist;
		}
		m_fEndTime = m_fStartTime + CalcZPosTime(fDist);
		return fDist;
	}

	/// <summary> The ball's speed at fTime after the leg start. </summary>
	public float GetSpeed(float fTime)
	{
		return Mathf.Max(0f, m_fSpeed - cfRollFriction * fTime);
	}

	public Vector3 GetDirection()
	{
		return m_v3Dir;
	}

	public bool GetUseItem()
	{
		return m_bUse;
	}

	public Vector3 GetStartPos()
	{
		return m_v3StartPos;
	}

	public float GetStartTime()
	{
		return m_fStartTime;
	}

	public float GetEndTime()
	{
		return m_fEndTime;
	}

	/// <summary> The position fTime after the leg start; the ball rests where the leg ends. </summary>
	public Vector3 CalcPosition(float fTime)
	{
		float fLen = m_fEndTime - m_fStartTime;
		if (fTime > fLen)
		{
			fTime = fLen;
		}
		if (fTime < 0f)
		{
			fTime = 0f;
		}
		float fDist = m_fSpeed * fTime - 0.5f * cfRollFriction * fTime * fTime;
		return m_v3StartPos + m_v3Dir * fDist;
	}

	/// <summary>
	/// The time after the leg start when the ball has rolled fDist, from s = v*t - a*t²/2. A
	/// distance the ball never reaches gives float.MaxValue.
	/// </summary>
	public float CalcZPosTime(float fDist)
	{
		if (fDist <= 0f)
		{
			return 0f;
		}
		float fDisc = m_fSpeed * m_fSpeed - 2f * cfRollFriction * fDist;
		if (fDisc < 0f)
		{
			return float.MaxValue;
		}
		return (m_fSpeed - Mathf.Sqrt(fDisc)) / cfRollFriction;
	}
}
