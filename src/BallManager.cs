using UnityEngine;
using Match;

/// <summary>
/// The ball in the match: the pitch along its spline from the pitcher's hand to the plate, then
/// a batted or thrown ball flying by its physics (BallPhysics), moved on every fixed update, and
/// the ball held in a fielder's hand.
/// </summary>
public class BallManager
{
	/// <summary> Control points of a pitch's spline when its data gives none. </summary>
	private const int cnDefaultSplinePoints = 5;

	public GameObject ballObject { get; private set; }
	public BallPhysics ballPhysics { get; private set; }
	public BallType ballType { get; private set; }
	public BSpline splineBall { get; private set; }
	/// <summary> Where the pitch crosses the plate. </summary>
	public Vector3 splineZeroPos { get; private set; }
	/// <summary> How far along its spline the pitch is: 0 in the hand, 1 at the plate. </summary>
	public float pitchRatio { get; private set; }

	private float m_fThrowDistance = 18.44f;
	/// <summary> The hand that holds the ball, when a fielder has it. </summary>
	private GameObject m_Holder;
	private float m_fDestroyTime;

	public BallManager()
	{
		ballObject = new GameObject("Ball");
		ballPhysics = ballObject.AddComponent<BallPhysics>();
		Reset();
	}

	public void Reset()
	{
		ballType = BallType.None;
		pitchRatio = 0f;
		m_Holder = null;
		ResetPhysics();
	}

	public void ResetPhysics()
	{
		ballPhysics.Initialize();
	}

	public void SetBallType(BallType type)
	{
		ballType = type;
	}

	public void SetThrowDistance(float fDistance)
	{
		m_fThrowDistance = fDistance;
	}

	public Vector3 GetBallPos()
	{
		return ballObject.transform.position;
	}

	/// <summary>
	/// Lays the pitch's spline from vStart to the plate at vEnd (x and height): straight, bent by
	/// the pitch data's start points between its slowest (SPMin) and sharpest (SPMax) shapes as
	/// movement (0 to 100) says, and on past the plate to the catcher.
	/// </summary>
	public void BuildSplinePoint(BallData data, int movement, Vector3 vStart, Vector3 vEnd, bool bPitch = true)
	{
		vEnd.z = 0f;
		int count = (data != null && data.count >= 4 && data.SPMax != null && data.SPMin != null) ? data.count : cnDefaultSplinePoints;
		float fMove = Mathf.Clamp01(movement / 100f);
		// A spline is built once from its points, so each pitch gets a new one.
		if (splineBall != null)
		{
			Object.Destroy(splineBall.gameObject);
		}
		GameObject go = new GameObject("BallSpline");
		splineBall = go.AddComponent<BSpline>();
		splineBall.m_controlPoints = new BSplineControlPoint[count];
		for (int i = 0; i < count; i++)
		{
			float t = (float)i / (count - 2);
			Vector3 p = vStart + (vEnd - vStart) * t;
			if (count == data?.count)
			{
				p += data.SPMin[i] + (data.SPMax[i] - data.SPMin[i]) * fMove;
			}
			GameObject point = new GameObject("SplinePoint" + i);
			point.transform.SetParent(go.transform);
			point.transform.position = p;
			splineBall.m_controlPoints[i] = point.AddComponent<BSplineControlPoint>();
		}
		splineBall.Initialize();
		splineZeroPos = vEnd;
		pitchRatio = 0f;
		if (bPitch)
		{
			m_Holder = null;
			ballType = BallType.PitchBall;
			ballObject.transform.position = vStart;
		}
	}

	/// <summary> Lays a pitch's spline for a preview, without putting the ball on it. </summary>
	public void BuildSplinePoint_Sample(BallData data, int movement, Vector3 vStart, Vector3 vEnd, bool bPitch)
	{
		BuildSplinePoint(data, movement, vStart, vEnd, bPitch);
	}

	/// <summary> Moves the pitch on: fTime after release at fSpeed km/h over the throw distance. </summary>
	public void UpdateBallLocation(float fTime, float fSpeed)
	{
		pitchRatio = fTime * (fSpeed / 3.6f) / m_fThrowDistance;
		if (splineBall != null)
		{
			ballObject.transform.position = splineBall.FindPosition(pitchRatio);
		}
	}

	/// <summary> The bat meets the pitch at vHitPos: the pitch ends there. </summary>
	public void OnHit(Vector3 vHitPos)
	{
		ballObject.transform.position = vHitPos;
		pitchRatio = 1f;
	}

	/// <summary>
	/// Launches a batted ball from vPos at fLH degrees up and fLR degrees left/right (0 to
	/// center field) with fForce km/h, slicing toward the line when bSlice.
	/// </summary>
	public void MakeHitBall(Vector3 vPos, float fLH, float fLR, float fForce, bool bSlice, float fSliceAngle = 0f, float fSlicePoint = 0f)
	{
		m_Holder = null;
		ballPhysics.Initialize();
		ballPhysics.SetMass(0.145f);
		ballPhysics.SetStartPos(vPos);
		ballPhysics.SetRotation(Quaternion.Euler(0f, fLR, 0f));
		ballPhysics.SetLHDegree(fLH);
		ballPhysics.SetSlice(bSlice, fSliceAngle, fSlicePoint);
		ballPhysics.AddForce(fForce, false, false, true);
		ballObject.transform.position = vPos;
		ballType = BallType.HitBall;
	}

	/// <summary>
	/// Throws the ball from vStart on heading vDir at fLH degrees up with fSpeed m/s; bMoveCatch
	/// when it is thrown on the run.
	/// </summary>
	public void MakeThrowBall(Vector3 vStart, Vector3 vDir, float fLH, float fSpeed, bool bMoveCatch = false)
	{
		m_Holder = null;
		vDir.y = 0f;
		ballPhysics.Initialize();
		ballPhysics.SetMass(0.145f);
		ballPhysics.SetStartPos(vStart);
		ballPhysics.SetRotation(vDir.sqrMagnitude > 0f ? Quaternion.LookRotation(vDir) : Quaternion.identity);
		ballPhysics.SetLHDegree(fLH);
		float fAngle = fLH;
		// A throw that cannot fly is raised a degree at a time until it can.
		while (ballPhysics.AddForce(fSpeed * 0.145f, true, true, true) == false && fAngle < 89f)
		{
			fAngle++;
			ballPhysics.SetLHDegree(fAngle);
		}
		ballObject.transform.position = vStart;
		ballType = BallType.HitBall;
	}

	/// <summary> A fielder's hand takes the ball: it stays there until it is thrown. </summary>
	public void CatchTheBall(GameObject hand)
	{
		m_Holder = hand;
		ballPhysics.Initialize();
		if (hand != null)
		{
			ballObject.transform.position = hand.transform.position;
		}
	}

	/// <summary> Moves a held ball to another hand (glove to throwing hand). </summary>
	public void SetParent(GameObject hand)
	{
		m_Holder = hand;
		if (hand != null)
		{
			ballObject.transform.position = hand.transform.position;
		}
	}

	/// <summary> Takes the ball out of play fTime seconds from now (a throw for show). </summary>
	public void SetDestroyTime(float fTime)
	{
		m_fDestroyTime = fTime;
	}

	/// <summary> Takes the pitch out of play (caught by the catcher, or gone by). </summary>
	public void DestroyBall()
	{
		ballType = BallType.None;
		pitchRatio = 1f;
	}

	/// <summary> Moves a flying ball on by the fixed time step, or keeps it in the holder's hand. </summary>
	public void FixedUpdate()
	{
		if (0f < m_fDestroyTime)
		{
			m_fDestroyTime -= Time.fixedDeltaTime;
			if (m_fDestroyTime <= 0f)
				DestroyBall();
		}
		if (m_Holder != null)
		{
			ballObject.transform.position = m_Holder.transform.position;
			return;
		}
		if (ballType == BallType.HitBall)
		{
			ballPhysics.AddAliveTime(Time.fixedDeltaTime);
			ballObject.transform.position = ballPhysics.GetPosition(ballPhysics.GetAliveTime());
		}
	}
}
