using UnityEngine;

/// <summary>
/// The ball's physical constants (bounce and roll counts, bounce retention by surface and angle)
/// and the geometry the fielding AI shares: angles in the XZ plane, throws solved for a flight
/// time, the outfield fence, and the point of a flight nearest a fielder.
/// </summary>
public static class PhysicsUtil
{
	/// <summary> How many flight legs (first flight and bounces) a batted or thrown ball has. </summary>
	public const int cfBallImpactCount = 5;
	/// <summary> How many rolling legs follow the flight (a roll, and a roll back off the fence). </summary>
	public const int cfBallRollCount = 3;

	/// <summary> Bounce retention by impact angle: 0, 15, 30 and 90 degrees. </summary>
	public const float cfBoundAtten1 = 0.45f;
	public const float cfBoundAtten2 = 0.55f;
	public const float cfBoundAtten3 = 0.65f;
	public const float cfBoundAtten4 = 0.75f;
	/// <summary> Bounce retention by surface. </summary>
	public const float cfBoundNormal = 0.8f;
	public const float cfBoundMound = 0.7f;
	public const float cfBoundStand = 0.6f;
	public const float cfBoundWeb = 0.2f;
	public const float cfBoundCement = 0.9f;
	public const float cfBoundFence = 0.4f;
	public const float cfBoundWire = 0.3f;

	/// <summary> The ball's mass in kg; a force is speed (m/s) times this. </summary>
	private const float cfBallMass = 0.145f;
	/// <summary> Gravity of a thrown ball's first leg (BallBounceItem uses half of 9.81). </summary>
	private const float cfThrowGravity = 4.905f;
	private const float cfGravity = 9.81f;
	/// <summary> Fence distance from home plate at the foul poles and at center field, and its height. </summary>
	private const float cfFenceDistancePole = 98f;
	private const float cfFenceDistanceCenter = 122f;
	public const float cfFenceHeight = 3.5f;

	/// <summary> A speed in km/h (the unit of hit and pitch speeds) to a force on the ball. </summary>
	public static float ConvertForce(float fSpeed)
	{
		return fSpeed / 3.6f * cfBallMass;
	}

	/// <summary> A force on the ball back to a speed in km/h. </summary>
	public static float RevertForce(float fForce)
	{
		return fForce / cfBallMass * 3.6f;
	}

	public static int MakeLayer(params GameObjectLayer[] layers)
	{
		int mask = 0;
		for (int i = 0; i < layers.Length; i++)
		{
			mask |= 1 << (int)layers[i];
		}
		return mask;
	}

	/// <summary> Turns v about the Y axis by fAngle degrees (positive turns from +z toward +x). </summary>
	public static Vector3 RotateVectorToAngle(Vector3 v, float fAngle)
	{
		return Quaternion.Euler(0f, fAngle, 0f) * v;
	}

	/// <summary> The signed angle in degrees from vFrom to vTo seen from above (positive toward +x). </summary>
	public static float GetAngleXZ(Vector3 vFrom, Vector3 vTo)
	{
		float a = (float)System.Math.Atan2(vFrom.x, vFrom.z);
		float b = (float)System.Math.Atan2(vTo.x, vTo.z);
		float d = (b - a) * Mathf.Rad2Deg;
		while (d > 180f) d -= 360f;
		while (d < -180f) d += 360f;
		return d;
	}

	/// <summary> The heading in degrees from vFrom to vTo in the XZ plane, 0 along +z. </summary>
	public static float XZNormalAngle(Vector3 vFrom, Vector3 vTo)
	{
		Vector3 d = vTo - vFrom;
		return (float)System.Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The direction half way through a turn from qStart to qEnd; bOtherSide takes the long way
	/// round instead of the short one.
	/// </summary>
	public static Vector3 CalcMidRotPosition(Quaternion qStart, Quaternion qEnd, bool bOtherSide)
	{
		Vector3 vStart = qStart * Vector3.forward;
		Vector3 vEnd = qEnd * Vector3.forward;
		float fAngle = GetAngleXZ(vStart, vEnd);
		if (bOtherSide)
		{
			fAngle = fAngle >= 0f ? fAngle - 360f : fAngle + 360f;
		}
		vStart.y = 0f;
		return RotateVectorToAngle(vStart, fAngle * 0.5f);
	}

	/// <summary>
	/// The speed (m/s) and launch angle (degrees) of a throw that covers fDist on the ground in
	/// fTime, landing at its launch height under a thrown ball's gravity.
	/// </summary>
	public static void CalcDegreeAndVel_ByTime2(float fDist, float fTime, out float fSpeed, out float fAngle)
	{
		if (fTime <= 0f)
		{
			fTime = 0.01f;
		}
		float vx = fDist / fTime;
		float vy = 0.5f * cfThrowGravity * fTime;
		fSpeed = Mathf.Sqrt(vx * vx + vy * vy);
		fAngle = (float)System.Math.Atan2(vy, vx) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The hit force (km/h) and angle of a batted ball that is fHeight above its start after
	/// covering fDist on the ground in fTime.
	/// </summary>
	public static void CalcDegreeAndVel_ByTime_HitBall(float fHeight, float fDist, float fTime, out float fHitForce, out float fHitDegree)
	{
		if (fTime <= 0f)
		{
			fTime = 0.01f;
		}
		float vx = fDist / fTime;
		float vy = (fHeight + 0.5f * cfGravity * fTime * fTime) / fTime;
		fHitForce = Mathf.Sqrt(vx * vx + vy * vy) * 3.6f;
		fHitDegree = (float)System.Math.Atan2(vy, vx) * Mathf.Rad2Deg;
	}

	/// <summary> Where along its flight (0 to 1) a batted ball of this force starts to slice: harder hits slice later. </summary>
	public static float CalculateHitBallSliceTimeRate(float fHitForce)
	{
		return Mathf.Clamp(0.3f + fHitForce / 400f, 0.3f, 0.8f);
	}

	/// <summary>
	/// How many degrees a batted ball slices toward the line: more on balls pulled toward the
	/// lines, on lower and on harder hits.
	/// </summary>
	public static float CalculateHitBallSliceValue(float fLHDegree, float fLRDegree, float fHitForce, bool bLeftHand)
	{
		float fLine = Mathf.Clamp01(Mathf.Abs(fLRDegree) / 45f);
		float fLow = 1f - Mathf.Clamp01(Mathf.Abs(fLHDegree) / 90f);
		float fPower = Mathf.Clamp01(fHitForce / 180f);
		return 8f * fLine * fLow * fPower;
	}

	/// <summary> The fence's distance from home plate on the heading fAngle (0 is center field, 45 the lines). </summary>
	private static float GetFenceDistance(float fAngle)
	{
		float t = Mathf.Clamp01(Mathf.Abs(fAngle) / 45f);
		return Mathf.Lerp(cfFenceDistanceCenter, cfFenceDistancePole, t);
	}

	/// <summary>
	/// How far a ball starting at vPos on the heading fLRDegree travels on the ground before it
	/// meets the fence, and where (vImpactPos, on the ground).
	/// </summary>
	public static float GetFenceImpactDistance(Vector3 vPos, float fLRDegree, out Vector3 vImpactPos)
	{
		Vector3 vDir = RotateVectorToAngle(Vector3.forward, fLRDegree);
		Vector3 vStart = new Vector3(vPos.x, 0f, vPos.z);
		float fStep = 1f;
		float fDist = 0f;
		for (int i = 0; i < 400; i++)
		{
			Vector3 p = vStart + vDir * (fDist + fStep);
			if (p.magnitude >= GetFenceDistance(XZNormalAngle(Vector3.zero, p)))
			{
				// Halves the step until the crossing is found within 1 cm.
				while (fStep > 0.01f)
				{
					fStep *= 0.5f;
					p = vStart + vDir * (fDist + fStep);
					if (p.magnitude < GetFenceDistance(XZNormalAngle(Vector3.zero, p)))
					{
						fDist += fStep;
					}
				}
				break;
			}
			fDist += fStep;
		}
		vImpactPos = vStart + vDir * fDist;
		return fDist;
	}

	/// <summary>
	/// The point of the ball's path, on the ground plane, nearest to vPos, and when the ball is
	/// there. False when the ball never comes within reach (5 m) of vPos.
	/// </summary>
	public static bool GetNearestPosition(BallPhysics ball, Vector3 vPos, out Vector3 vNearPos, out float fTime)
	{
		float fLive = ball.GetLiveTime();
		Vector3 vTarget = new Vector3(vPos.x, 0f, vPos.z);
		float fBest = float.MaxValue;
		vNearPos = Vector3.zero;
		fTime = 0f;
		for (float t = 0f; t <= fLive; t += 0.02f)
		{
			Vector3 p = ball.GetPosition(t);
			Vector3 pg = new Vector3(p.x, 0f, p.z);
			float d = Vector3.Distance(pg, vTarget);
			if (d < fBest)
			{
				fBest = d;
				vNearPos = p;
				fTime = t;
			}
		}
		return fBest <= 5f;
	}
}
