using UnityEngine;

/// <summary>
/// The flight of one ball: a first flight and its bounces (BallBounceItem legs, under gravity,
/// each bounce keeping part of the force by surface and angle), then rolling legs slowed by
/// friction (BallRollItem). The outfield fence is met on the way: a first flight that clears it
/// is over the fence, a lower one hits it and the ball rolls back off it. Times are absolute from
/// the launch; the alive time is how far the ball in play has got.
/// </summary>
public class BallPhysics : MonoBehaviour
{
	/// <summary> Share of the ground speed a ball keeps when its bounces turn into a roll. </summary>
	private const float cfRollRetention = 0.7f;
	/// <summary> Below this launch angle (degrees) or speed (m/s) a bounce is a roll instead. </summary>
	private const float cfMinBounceDegree = 3f;
	private const float cfMinBounceSpeed = 2f;

	private BallBounceItem[] m_BounceItems;
	private BallRollItem[] m_RollItems;
	private int m_nBounceCount;
	private int m_nRollCount;

	private float m_fMass;
	private float m_fLHDegree;
	private float m_fLRDegree;
	private Quaternion m_QRotate = Quaternion.identity;
	private Vector3 m_v3StartPos = Vector3.zero;
	private float m_fOrigForce;
	private float m_fLiveTime;

	private bool m_bFenceImpact;
	private float m_fFenceImpactTime;
	private float m_fFenceImpactForce;

	private float m_fAliveTime;
	private float m_fActionTime;

	public BallPhysics()
	{
		m_BounceItems = new BallBounceItem[PhysicsUtil.cfBallImpactCount];
		for (int i = 0; i < m_BounceItems.Length; i++)
		{
			m_BounceItems[i] = new BallBounceItem();
		}
		m_RollItems = new BallRollItem[PhysicsUtil.cfBallRollCount];
		for (int i = 0; i < m_RollItems.Length; i++)
		{
			m_RollItems[i] = new BallRollItem();
		}
		Initialize();
	}

	public void Initialize()
	{
		for (int i = 0; i < m_BounceItems.Length; i++)
		{
			m_BounceItems[i].Initialize();
			m_BounceItems[i].SetStartTime(0f);
			m_BounceItems[i].SetEndTime(0f);
			m_BounceItems[i].AfterFence = false;
		}
		for (int i = 0; i < m_RollItems.Length; i++)
		{
			m_RollItems[i].Initialize();
		}
		m_nBounceCount = 0;
		m_nRollCount = 0;
		m_fMass = 0f;
		m_fLHDegree = 0f;
		m_fLRDegree = 0f;
		m_QRotate = Quaternion.identity;
		m_v3StartPos = Vector3.zero;
		m_fOrigForce = 0f;
		m_fLiveTime = 0f;
		m_bFenceImpact = false;
		m_fFenceImpactTime = 0f;
		m_fFenceImpactForce = 0f;
		m_fAliveTime = 0f;
		m_fActionTime = 0f;
		m_bSlice = false;
	}

	private bool m_bSlice;
	private float m_fSliceAngle;
	private float m_fSlicePoint;

	public void SetMass(float fMass) { m_fMass = fMass; }
	public void SetLHDegree(float fDegree) { m_fLHDegree = fDegree; }
	public float GetLHDegree() { return m_fLHDegree; }
	public float GetLRDegree() { return m_fLRDegree; }
	public void SetStartPos(Vector3 v3Pos) { m_v3StartPos = v3Pos; }
	public Vector3 GetStartPos() { return m_v3StartPos; }

	/// <summary> The launch heading; its yaw is the left/right angle of the first flight. </summary>
	public void SetRotation(Quaternion qt)
	{
		m_QRotate = qt;
		m_fLRDegree = PhysicsUtil.XZNormalAngle(Vector3.zero, qt * Vector3.forward);
	}

	/// <summary> A batted ball's slice toward the line, applied to the first flight. </summary>
	public void SetSlice(bool bSlice, float fSliceAngle, float fSlicePoint)
	{
		m_bSlice = bSlice;
		m_fSliceAngle = fSliceAngle;
		m_fSlicePoint = fSlicePoint;
	}

	public float GetOrigForce() { return m_fOrigForce; }
	public float GetLiveTime() { return m_fLiveTime; }
	public void SetAliveTime(float fTime) { m_fAliveTime = fTime; }
	public float GetAliveTime() { return m_fAliveTime; }
	public void SetActionTime(float fTime) { m_fActionTime = fTime; }

	/// <summary> Moves the ball in play on by fDeltaTime. </summary>
	public void AddAliveTime(float fDeltaTime)
	{
		m_fAliveTime += fDeltaTime;
		m_fActionTime += fDeltaTime;
	}

	public BallBounceItem GetBallBounceItem(int index) { return m_BounceItems[index]; }
	public BallRollItem GetBallRollItem(int index) { return m_RollItems[index]; }

	/// <summary>
	/// Launches the ball with fForce (a speed in km/h unless bConverted, then speed times mass):
	/// builds the flight legs, meets the fence, then the rolls (unless bRoll is false). A thrown
	/// ball's first leg flies without the bounce rules. False when the ball cannot fly at all.
	/// </summary>
	public bool AddForce(float fForce, bool bConverted, bool bIsThrowBall = false, bool bRoll = true)
	{
		float fImpactForce = bConverted ? fForce : PhysicsUtil.ConvertForce(fForce);
		m_fOrigForce = fImpactForce;
		m_fLiveTime = 0f;
		m_nBounceCount = 0;
		m_nRollCount = 0;
		m_bFenceImpact = false;
		for (int i = 0; i < m_RollItems.Length; i++)
		{
			m_RollItems[i].Initialize();
		}

		float fLRDegree = m_fLRDegree;
		float fLHDegree = m_fLHDegree;
		Quaternion qRotate = m_QRotate;
		Vector3 v3Pos = m_v3StartPos;
		bool bOut = false;

		for (int i = 0; i < m_BounceItems.Length; i++)
		{
			BallBounceItem item = m_BounceItems[i];
			item.Initialize();
			item.AfterFence = false;
			item.SetMass(m_fMass);
			item.SetLRDegree(fLRDegree);
			item.SetLHDegree(fLHDegree);
			item.SetRotate(qRotate);
			item.SetStartPos(v3Pos);
			item.SetStartTime(m_fLiveTime);
			item.SetEndTime(m_fLiveTime);
			if (i == 0)
			{
				item.SetSlice(m_bSlice, m_fSliceAngle, m_fSlicePoint);
			}
			if (item.AddForce(fImpactForce, true, bIsThrowBall, i, 0f) == false || item.GetImpactTime() <= 0f)
			{
				if (i == 0)
				{
					return false;
				}
				break;
			}
			m_nBounceCount = i + 1;
			item.SetEndTime(m_fLiveTime + item.GetImpactTime());

			// The fence on this leg's heading: clearing it ends the flight outside the park,
			// meeting it lower is a fence impact.
			Vector3 vGround = new Vector3(v3Pos.x, 0f, v3Pos.z);
			Vector3 vImpact = item.GetImpactPos();
			Vector3 vImpactGround = new Vector3(vImpact.x, 0f, vImpact.z);
			float fLegDist = Vector3.Distance(vGround, vImpactGround);
			Vector3 vFencePos;
			float fHeading = PhysicsUtil.XZNormalAngle(vGround, vImpactGround);
			float fFenceDist = PhysicsUtil.GetFenceImpactDistance(vGround, fHeading, out vFencePos);
			if (fLegDist > fFenceDist && fLegDist > 0f)
			{
				float fFenceTime = item.GetImpactTime() * (fFenceDist / fLegDist);
				Vector3 vAtFence = item.CalcPosition(fFenceTime);
				if (vAtFence.y > PhysicsUtil.cfFenceHeight)
				{
					if (i == 0)
					{
						item.SetOverFence(true);
					}
					else
					{
						item.SetOutFence(true);
					}
					item.SetHomeRunTime(fFenceTime);
					m_fLiveTime += item.GetImpactTime();
					bOut = true;
					break;
				}
				// The ball meets the fence: the leg ends there and the ball drops and rolls back.
				float fSpeed = fLegDist / item.GetImpactTime();
				item.SetEndTime(m_fLiveTime + fFenceTime);
				m_fLiveTime += fFenceTime;
				m_bFenceImpact = true;
				m_fFenceImpactTime = m_fLiveTime;
				m_fFenceImpactForce = fSpeed * m_fMass;
				if (bRoll)
				{
					Vector3 vBack = vGround - vFencePos;
					BallRollItem roll = m_RollItems[0];
					roll.SetRoll(vFencePos, vBack, fSpeed * PhysicsUtil.cfBoundFence, m_fLiveTime, 0f);
					roll.AfterFence = true;
					m_nRollCount = 1;
					m_fLiveTime = roll.GetEndTime();
				}
				return true;
			}

			m_fLiveTime += item.GetImpactTime();

			// The next bounce starts where this one landed, keeping part of the force.
			v3Pos = vImpact;
			fLRDegree = item.GetImpactLRDegree();
			fLHDegree = item.GetImpactLHDegree();
			qRotate = Quaternion.Euler(0f, fLRDegree, 0f);
			fImpactForce *= BounceAtten(fLHDegree);
			if (Mathf.Abs(fLHDegree) < cfMinBounceDegree || fImpactForce / m_fMass < cfMinBounceSpeed)
			{
				break;
			}
		}

		if (bOut || !bRoll || m_nBounceCount == 0)
		{
			return true;
		}

		// The roll starts at the last landing with the ground speed of the last leg.
		BallBounceItem last = m_BounceItems[m_nBounceCount - 1];
		Vector3 vStart = last.GetImpactPos();
		Vector3 vLegStart = last.GetStartPos();
		Vector3 vDir = new Vector3(vStart.x - vLegStart.x, 0f, vStart.z - vLegStart.z);
		float fRollSpeed = vDir.magnitude / Mathf.Max(0.01f, last.GetImpactTime()) * cfRollRetention;
		if (vDir.sqrMagnitude <= 0f)
		{
			vDir = m_QRotate * Vector3.forward;
		}
		Vector3 vFence;
		float fToFence = PhysicsUtil.GetFenceImpactDistance(vStart, PhysicsUtil.XZNormalAngle(Vector3.zero, vDir), out vFence);
		BallRollItem first = m_RollItems[0];
		float fRolled = first.SetRoll(vStart, vDir, fRollSpeed, m_fLiveTime, fToFence);
		m_nRollCount = 1;
		m_fLiveTime = first.GetEndTime();
		if (fRolled >= fToFence && m_RollItems.Length > 1)
		{
			// Reached the fence still rolling: it hits the fence and comes back off it.
			float fSpeed = first.GetSpeed(first.GetEndTime() - first.GetStartTime());
			if (!m_bFenceImpact)
			{
				m_bFenceImpact = true;
				m_fFenceImpactTime = m_fLiveTime;
				m_fFenceImpactForce = fSpeed * m_fMass;
			}
			BallRollItem back = m_RollItems[1];
			back.SetRoll(vFence, -vDir, fSpeed * PhysicsUtil.cfBoundFence, m_fLiveTime, 0f);
			back.AfterFence = true;
			m_nRollCount = 2;
			m_fLiveTime = back.GetEndTime();
		}
		return true;
	}

	/// <summary> Bounce retention on the grass by impact angle, as BallBounce blends it. </summary>
	private float BounceAtten(float fLHDegree)
	{
		float a = Mathf.Abs(fLHDegree);
		if (a < 15f)
			return Mathf.Lerp(PhysicsUtil.cfBoundAtten1, PhysicsUtil.cfBoundAtten2, a / 15f) * PhysicsUtil.cfBoundNormal;
		if (a < 30f)
			return Mathf.Lerp(PhysicsUtil.cfBoundAtten2, PhysicsUtil.cfBoundAtten3, (a - 15f) / 15f) * PhysicsUtil.cfBoundNormal;
		return Mathf.Lerp(PhysicsUtil.cfBoundAtten3, PhysicsUtil.cfBoundAtten4, (a - 30f) / 60f) * PhysicsUtil.cfBoundNormal;
	}

	/// <summary> Where the ball is fTime after the launch; at rest after its live time. </summary>
	public Vector3 GetPosition(float fTime)
	{
		if (m_nBounceCount == 0)
		{
			return m_v3StartPos;
		}
		for (int i = 0; i < m_nBounceCount; i++)
		{
			BallBounceItem item = m_BounceItems[i];
			if (fTime <= item.GetEndTime() || (i == m_nBounceCount - 1 && m_nRollCount == 0))
			{
				float fLocal = Mathf.Max(0f, fTime - item.GetStartTime());
				if (m_nRollCount == 0 && !item.IsOverFence() && !item.IsOutFence())
				{
					fLocal = Mathf.Min(fLocal, item.GetEndTime() - item.GetStartTime());
				}
				return item.CalcPosition(fLocal);
			}
		}
		for (int i = 0; i < m_nRollCount; i++)
		{
			BallRollItem roll = m_RollItems[i];
			if (fTime <= roll.GetEndTime() || i == m_nRollCount - 1)
			{
				return roll.CalcPosition(fTime - roll.GetStartTime());
			}
		}
		return m_BounceItems[m_nBounceCount - 1].GetImpactPos();
	}

	/// <summary> Where the ball in play is now. </summary>
	public Vector3 GetPosition()
	{
		return GetPosition(m_fAliveTime);
	}

	public Vector3 GetYPos(int index, float fHeight, out float fTime)
	{
		return m_BounceItems[index].GetYPos(fHeight, out fTime);
	}

	/// <summary> Where bounce index lands; past the last bounce, the last landing. </summary>
	public Vector3 GetImpactPosition(int index = 0)
	{
		if (m_nBounceCount > 0 && index >= m_nBounceCount)
		{
			index = m_nBounceCount - 1;
		}
		return m_BounceItems[index].GetImpactPos();
	}

	/// <summary> When bounce index lands, from the launch; past the last bounce, the last landing. </summary>
	public float GetImpactTime(int index)
	{
		if (m_nBounceCount > 0 && index >= m_nBounceCount)
		{
			index = m_nBounceCount - 1;
		}
		return m_BounceItems[index].GetEndTime();
	}

	/// <summary> Whether the ball has landed once by now. </summary>
	public bool IsImpacted()
	{
		return m_nBounceCount > 0 && m_fAliveTime >= m_BounceItems[0].GetEndTime();
	}

	/// <summary> Whether the ball lands before fTime; index is its first landing. </summary>
	public bool IsBounce(float fTime, out int index)
	{
		index = 0;
		return m_nBounceCount > 0 && m_BounceItems[0].GetEndTime() <= fTime && !m_BounceItems[0].IsOverFence();
	}

	/// <summary> Whether the ball is rolling at fTime, and on which roll. </summary>
	public bool IsRoll(float fTime, out int nRoll)
	{
		for (int i = m_nRollCount - 1; i >= 0; i--)
		{
			if (fTime >= m_RollItems[i].GetStartTime())
			{
				nRoll = i;
				return true;
			}
		}
		nRoll = -1;
		return false;
	}

	/// <summary> Whether a flight leg clears the fence; index is that leg (0: on the fly). </summary>
	public bool IsOverFence(out int index)
	{
		for (int i = 0; i < m_nBounceCount; i++)
		{
			if (m_BounceItems[i].IsOverFence() || m_BounceItems[i].IsOutFence())
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	/// <summary> Whether the ball, having landed fair, bounces out over the fence. </summary>
	public bool IsOutSideFenceAfterFair(out int index)
	{
		for (int i = 1; i < m_nBounceCount; i++)
		{
			if (m_BounceItems[i].IsOutFence())
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	public bool CheckFenseImpact()
	{
		return m_bFenceImpact;
	}

	/// <summary> Whether the ball meets the fence no later than fTime. </summary>
	public bool CheckFenseImpact(float fTime)
	{
		return m_bFenceImpact && m_fFenceImpactTime <= fTime;
	}

	public float GetFenseImpactTime()
	{
		return m_fFenceImpactTime;
	}

	public float GetFenseImpactForce()
	{
		return m_fFenceImpactForce;
	}

	/// <summary>
	/// When the ball has travelled fDist on the ground from its launch point, over its legs and
	/// rolls; 0 when it never gets that far.
	/// </summary>
	public float GetZPosTime(float fDist)
	{
		for (int i = 0; i < m_nBounceCount; i++)
		{
			BallBounceItem item = m_BounceItems[i];
			Vector3 s = item.GetStartPos();
			Vector3 e = item.GetEndTime() > item.GetStartTime() ? item.CalcPosition(item.GetEndTime() - item.GetStartTime()) : s;
			float fLen = new Vector3(e.x - s.x, 0f, e.z - s.z).magnitude;
			if (fDist <= fLen)
			{
				float fLegTime = item.GetEndTime() - item.GetStartTime();
				return item.GetStartTime() + (fLen > 0f ? fLegTime * fDist / fLen : 0f);
			}
			fDist -= fLen;
		}
		for (int i = 0; i < m_nRollCount; i++)
		{
			BallRollItem roll = m_RollItems[i];
			float fLen = Vector3.Distance(roll.GetStartPos(), roll.CalcPosition(roll.GetEndTime() - roll.GetStartTime()));
			if (fDist <= fLen)
			{
				return roll.GetStartTime() + roll.CalcZPosTime(fDist);
			}
			fDist -= fLen;
		}
		return 0f;
	}
}
