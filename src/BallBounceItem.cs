/*
 * Models one flight segment of a ball. A caller sets mass, launch angles, rotation, start position
 * and start time, then AddForce turns a force into a velocity and works out where and when the
 * segment ends. Positions come from a closed-form drag-and-gravity curve in a local vertical plane
 * (CalcNoWind). That curve is turned into the world by m_Rotate or a slice yaw and offset by the
 * start position. AddForce finds the ground crossing, probes the path with CollisionCheck on the
 * invisible, visible and floor layers, and stores the impact point, the impact time and the angles
 * a following bounce should leave at; query methods read these against local segment time or the
 * absolute start/end times.
 */
using UnityEngine;
[System.Serializable]
public class BallBounceItem
{
    private float m_fForce = 0f;
    private float m_fVelocity = 0f;
    /// <summary>
    /// Horizontal heading in degrees; CalcSlice also blends the yaw away from this value.
    /// </summary>
    private float m_fLRDegree = 0f;
    /// <summary>
    /// Launch elevation in degrees, used by every sine and cosine in the motion formulas.
    /// </summary>
    private float m_fLHDegree = 0f;
    private float m_fMass = 0f;
    /// <summary>
    /// Local time from segment start to where this segment ends (ground, wall or floor), not a time
    /// on the absolute timeline.
    /// </summary>
    private float m_fImpactTime = 0f;
    private bool m_bFenceCollision = false;
    private float m_fImpactLRDegree = 0f;
    private float m_fImpactLHDegree = 0f;
    private Vector3 m_v3ImpactPos = Vector3.zero;
    private MeshAttribute m_MAttribute = MeshAttribute.Max;
    /// <summary>
    /// Local time of the apex, where vertical speed is zero; after it CalcPosition keeps y from
    /// dropping below the impact height.
    /// </summary>
    private float m_fMaxTime = 0f;
    /// <summary>
    /// Local time at which the path descends through height 0.02; CalcSlice scales SliceStartPoint
    /// by it.
    /// </summary>
    private float m_fGroundImpactTime = 0f;
    private int targetID = 0;
    private Quaternion m_Rotate = Quaternion.identity;
    /// <summary>
    /// Impact point as the collision probe first found it, before AddForce pulls the stored impact
    /// point back along the path.
    /// </summary>
    private Vector3 m_v3RealPickImpactPos = Vector3.zero;
    /// <summary>
    /// Set by HomeRunWallCheck only when the home-run checker is the first surface met on both of
    /// its probes.
    /// </summary>
    private bool m_bHomeRunChecker = false;
    private Vector3 m_HomeRunPos = Vector3.zero;
    private bool m_bOutFence = false;
    /// <summary>
    /// Absolute timeline bounds of this segment; CheckMyTimeRange and GetImpactZPos read them.
    /// </summary>
    private float m_fStartTime = 0f;
    private float m_fEndTime = 0f;
    /// <summary>
    /// Local time of the home-run checker hit; GetOverFenceTime adds m_fStartTime to it.
    /// </summary>
    private float m_HomeRunTime = 0f;
    private bool m_bUse = false;
    public Vector3 m_v3StartPos = Vector3.zero;
    public bool AfterFence
    {
        get;
        set;
    }
    public BallBounceItem()
    {
    }
    ~BallBounceItem()
    { }
    /// <summary>
    /// Resets flight results and slice state. Mass, start and end times, air resistance, gravity,
    /// the home-run position and time, the real pick position, m_bIsThrowNoBoundBall and AfterFence
    /// keep their values.
    /// </summary>
    public void Initialize()
    {
        m_fForce = 0f;
        m_fVelocity = 0f;
        m_fLRDegree = 0f;
        m_fLHDegree = 0f;
        m_Rotate = Quaternion.identity;
        m_v3StartPos = Vector3.zero;
        m_fImpactTime = 0f;
        m_bFenceCollision = false;
        m_v3ImpactPos = Vector3.zero;
        m_fImpactLRDegree = 0f;
        m_fImpactLHDegree = 0f;
        m_fMaxTime = 0f;
        m_MAttribute = MeshAttribute.Max;
        targetID = 0;
        m_bUse = false;
        m_bHomeRunChecker = false;
        m_bOutFence = false;
        m_bSlice = false;
        m_fSliceBaseAngle = 0f;
        m_fSliceAngle = 0f;
        m_fGroundImpactTime = 0f;
        SliceStartPoint = 0f;
    }
    public bool IsOverFence()
    {
        return m_bHomeRunChecker;
    }
    public void SetOverFence(bool bOverFence = true)
    {
        m_bHomeRunChecker = bOverFence;
    }
    public bool IsOutFence()
    {
        return m_bOutFence;
    }
    public void SetOutFence(bool bOutFence = true)
    {
        m_bOutFence = bOutFence;
    }
    public void SetHomeRunTime(float fTime)
    {
        m_HomeRunTime = fTime;
    }
    /// <summary>
    /// Records the current heading as the slice base and picks a target heading moved by
    /// fSliceAngle toward zero from the base's side: base -12 with angle 5 gives -7, base 12 gives
    /// 7, and base 0 takes the subtracting branch and gives -5. fSlicePoint is the fraction of the
    /// ground-impact time at which the curve starts.
    /// </summary>
    public void SetSlice(bool bSlice, float fSliceAngle, float fSlicePoint)
    {
        m_bSlice = bSlice;
        m_fSliceBaseAngle = m_fLRDegree;
        // When disabling, only the flag and base angle change, so the previous target angle and
        // start point stay stored.
        if (m_bSlice == false)
        {
            return;
        }
        if (m_fSliceBaseAngle < 0f)
        {
            m_fSliceAngle = m_fSliceBaseAngle + fSliceAngle;
        }
        else
        {
            m_fSliceAngle = m_fSliceBaseAngle - fSliceAngle;
        }
        SliceStartPoint = fSlicePoint;
    }
    public float GetImpactTime()
    {
        return m_fImpactTime;
    }
    /// <summary>
    /// Converts the local home-run time to the absolute timeline.
    /// </summary>
    public float GetOverFenceTime()
    {
        return m_fStartTime + m_HomeRunTime;
    }
    public Vector3 GetImpactPos()
    {
        return m_v3ImpactPos;
    }
    public bool GetFenceCollision()
    {
        return m_bFenceCollision;
    }
    /// <summary>
    /// Maps a local segment time to a world position. The local point is turned by the slice yaw
    /// while the slice window is active, otherwise by m_Rotate, and is then offset by the start
    /// position.
    /// </summary>
    public Vector3 CalcPosition(float fTime)
    {
        Vector3 fPos = Vector3.zero;
        Quaternion qSlice = new Quaternion();
        Vector3 tempPos = Vector3.one;
        Vector3 fPosNoWind = CalcNoWind(fTime);
        if (m_bSlice == true && CalcSlice(fTime, out qSlice) == true)
        {
            fPos = qSlice * fPosNoWind;
        }
        else
        {
            fPos = m_Rotate * fPosNoWind;
        }
        tempPos = m_v3StartPos + fPos;
        // Past the apex, y is held at the stored impact height, so sampling beyond the impact does
        // not sink the ball below the surface it hit. A NaN apex time skips this clamp.
        if (float.IsNaN(m_fMaxTime) == false)
        {
            if (fTime > m_fMaxTime)
            {
                if (tempPos.y < m_v3ImpactPos.y)
                {
                    tempPos.y = m_v3ImpactPos.y;
                }
            }
        }
        return tempPos;
    }
    private float m_fAirResist = 0f;
    private float m_fGravity = 0f;
    private bool m_bSlice = false;
    private float m_fSliceBaseAngle = 0f;
    private float m_fSliceAngle = 0f;
    private float SliceStartPoint = 0f;
    public bool m_bIsThrowNoBoundBall = false;
    /// <summary>
    /// Yaw for a slicing ball. With ground time 4 and SliceStartPoint 0.5 the window is 2..4; at
    /// time 3, t = (1/2)² = 0.25, so heading 10 blending toward 5 gives 8.75 degrees. Before the
    /// window, or when the window would start after ground impact, it returns false and the caller
    /// uses m_Rotate.
    /// </summary>
    private bool CalcSlice(float fTIme, out Quaternion qrt)
    {
        qrt = Quaternion.identity;
        if (m_fGroundImpactTime < 0f)
        {
            return false;
        }
        float tempStartTime = m_fGroundImpactTime * SliceStartPoint;
        if (m_fGroundImpactTime < tempStartTime)
        {
            return false;
        }
        else
        {
            if (fTIme >= tempStartTime)
            {
                float diffZ = m_fGroundImpactTime - tempStartTime;
                float t = (fTIme - tempStartTime) / diffZ;
                // Squaring eases the turn in. Mathf.Lerp clamps t, so after ground impact the yaw
                // stays at the slice angle.
                t = t * t;
                // NaN arises when the window has zero length and fTime equals its start (0/0).
                if (float.IsNaN(t))
                {
                    return false;
                }
                float degreeValue = Mathf.Lerp(m_fLRDegree, m_fSliceAngle, t);

                // Only a yaw is built, so while active this replaces m_Rotate entirely rather than
                // adding to it.
                qrt = Quaternion.Euler(0f, degreeValue, 0f);
                return true;
            }
        }
        return false;
    }
    private void CalcMaxY(out Vector3 v3Pos, out float fTime)
    {
        // Apex time v·sinθ/g: v 20 and θ 30° give 10/9.81 ≈ 1.02 s.
        fTime = m_fVelocity * Mathf.Sin(m_fLHDegree * Mathf.PI / 180f) / m_fGravity;
        // Abs keeps the sample time non-negative for downward launches, where the formula is
        // negative.
        v3Pos = CalcPosition(Mathf.Abs(fTime));
    }
    /// <summary>
    /// Local trajectory before rotation: x is always 0, z is forward distance under linear
    /// horizontal deceleration, and y is ordinary projectile height.
    /// </summary>
    private Vector3 CalcNoWind(float fTime)
    {
        float fZPos = 0f;
        float fYPos = 0f;
        float C = m_fVelocity * Mathf.Cos(m_fLHDegree * Mathf.PI / 180f);
        // The average of the start speed and the current horizontal speed, times t, equals C·t −
        // ½·a·t². For C 17.32, a 2 and t 1 this is 16.32.
        fZPos = (C + (C - m_fAirResist * fTime)) * 0.5f * fTime;
        fYPos = m_fVelocity * Mathf.Sin(m_fLHDegree * Mathf.PI / 180f) * fTime - 0.5f * m_fGravity * fTime * fTime;
        return new Vector3(0f, fYPos, fZPos);
    }
    /// <summary>
    /// Solves startY + vy·t − ½·g·t² = targetY as a quadratic. For start 1, target 0.02, vy 10 and
    /// g 9.81, the discriminant is 119.23 and the larger root is about 2.13 s.
    /// </summary>
    private float CalcImpactTime(float fStartY, float fTargetY)
    {
        float b = -(m_fVelocity * Mathf.Sin(m_fLHDegree * Mathf.PI / 180f));
        float a = 0.5f * m_fGravity;
        float S = fTargetY - fStartY;
        // A target above the apex gives a negative discriminant, and the result is NaN.
        float R = Mathf.Sqrt(b * b - 4f * a * S);
        float t1 = ((-b) + R) / (2f * a);
        float t2 = ((-b) - R) / (2f * a);
        // With a positive a, the larger root is the crossing on the way down.
        if (t1 > t2)
        {
            return t1;
        }
        else
        {
            return t2;
        }
    }
    /// <summary>
    /// Finds when and where the flight descends to height 0.02 and stores that time for slicing. It
    /// returns false, with time 0 and the start position, when there is no forward flight.
    /// </summary>
    private bool CalcGroundImpactPos(out float fTime, out Vector3 position)
    {
        fTime = CalcImpactTime(m_v3StartPos.y, 0.02f);
        // (int)(y·100) ≤ 1 holds for start heights below 0.02, so a ball already at the ground
        // line and not aimed upward gets no flight.
        if (m_fLHDegree <= 0f && (int)(m_v3StartPos.y * 100f) <= 1)
        {
            fTime = 0f;
            position = m_v3StartPos;
            return false;
        }
        if (fTime < 0.000001f)
        {
            fTime = 0f;
            position = m_v3StartPos;
            return false;
        }
        fTime = Mathf.Abs(fTime);
        // Stored before CalcPosition so the slice window already uses this flight's ground time.
        m_fGroundImpactTime = fTime;
        position = CalcPosition(fTime);
        return true;
    }
    /// <summary>
    /// Returns the descending crossing of height fY; above the apex, the NaN time flows into the
    /// position.
    /// </summary>
    public Vector3 GetYPos(float fY, out float fTime)
    {
        fTime = CalcImpactTime(m_v3StartPos.y, fY);
        return CalcPosition(fTime);
    }
    /// <summary>
    /// Inverts z(t) = C·t − ½·A·t² with A·t² − 2C·t + 2z = 0, taking the smaller root, which is the
    /// first time z is reached. C 17.32, A 2 and z 16.32 give t = 1. Distances past the maximum
    /// reach C²/(2A) give NaN.
    /// </summary>
    public float GetZPosTime(float fZPos)
    {
        if (m_fAirResist <= 0f)
        {
            return fZPos / (m_fVelocity * Mathf.Cos(m_fLHDegree * Mathf.PI / 180f));
        }
        float C = m_fVelocity * Mathf.Cos(m_fLHDegree * Mathf.PI / 180f);
        float A = m_fAirResist;
        float B = -2 * C;
        float D = 2 * fZPos;
        float t = (-B - Mathf.Sqrt(B * B - 4 * A * D)) / (2 * A);
        return t;
    }
    /// <summary>
    /// Local forward distance covered over the segment's absolute duration, ignoring rotation and
    /// slice.
    /// </summary>
    public float GetImpactZPos()
    {
        if (m_fEndTime <= m_fStartTime)
        {
            return 0f;
        }
        Vector3 zPos = CalcNoWind(m_fEndTime - m_fStartTime);
        return zPos.z;
    }
    /// <summary>
    /// Walks the path as 20 straight chords over [0, fImpactTime] and tests each with
    /// Match.Utility.IsBallCollideToObject. On the first hit it refines the time along that chord.
    /// v3Dir returns the unnormalized direction of the chord that hit.
    /// </summary>
    public bool CollisionCheck(int Mask, out float fTime, out Vector3 v3ImpactPos, out Vector3 v3Dir, out Attribute pickAttr, out Vector3 v3PickedNormal, float fImpactTime = 0f, bool CheckSphere = false)
    {
        float fNow = 0f;
        Vector3 v3NowPos = CalcPosition(fNow);
        fTime = -1f;
        v3ImpactPos = Vector3.zero;
        v3Dir = Vector3.zero;
        pickAttr = null;
        v3PickedNormal = Vector3.zero;
        for (int t = 0; t < 20; t++)
        {
            // With the default fImpactTime of 0, every sample is the start point.
            float fNext = fImpactTime * (t + 1) / 20f;
            Vector3 v3PrePos = CalcPosition(fNext);
            v3Dir = v3PrePos - v3NowPos;
            // v3NowPos-v3PrePos should be Line.
            // collide: yes or no.
            if (Match.Utility.IsBallCollideToObject(Mask, v3NowPos, v3PrePos, out v3ImpactPos, out pickAttr, out v3PickedNormal, CheckSphere))
            {
                float fLength = Vector3.Distance(v3NowPos, v3PrePos);
                if (fLength <= 0f)
                {
                    v3ImpactPos = v3NowPos;
                    fTime = fNow;
                    return true;
                }
                // A short chord is interpolated by distance. A chord of 0.08 with the hit 0.02 in
                // gives a time a quarter of the way between samples.
                if (fLength < 0.1f)
                {
                    float fLength2 = Vector3.Distance(v3NowPos, v3ImpactPos);
                    // return ball time.
                    fTime = fNow + (fNext - fNow) * (fLength2 / fLength);
                    return true;
                }
                // Longer chords are retested in 0.1 pieces. A chord of 0.35 gives 3 pieces; a hit
                // in piece 1 gives rate 2/3 and time fImpactTime·(t + 0.667)/20.
                int nStepCount = (int)(fLength / 0.1f);
                float fRest = fLength % 0.1f;
                for (int s = 0; s < nStepCount; s++)
                {
                    Vector3 v3StepStart = v3NowPos + s * 0.1f * Vector3.Normalize(v3Dir);
                    Vector3 v3StepEnd = v3NowPos + (s + 1) * 0.1f * Vector3.Normalize(v3Dir);
                    Vector3 v3StepImpactPos;
                    Attribute stepAttr;
                    Vector3 v3StepNormal;
                    if (Match.Utility.IsBallCollideToObject(Mask, v3StepStart, v3StepEnd, out v3StepImpactPos, out stepAttr, out v3StepNormal, CheckSphere))
                    {
                        float fRate = (float)(s + 1) / (float)nStepCount;
                        v3ImpactPos = v3StepImpactPos;
                        fTime = fImpactTime * (t + fRate) / 20f;
                        pickAttr = stepAttr;
                        v3PickedNormal = v3StepNormal;
                        return true;
                    }
                }
                // No piece hit, so the hit lies in the leftover tail. The point is put at the end
                // of the last full piece and the time 90% through the chord.
                v3ImpactPos = v3NowPos + (fLength - fRest) * Vector3.Normalize(v3Dir);
                fTime = fImpactTime * (t + 0.9f) / 20f;
                return true;
            }
            fNow = fNext;
            v3NowPos = v3PrePos;
        }
        return false;
    }
    /// <summary>
    /// Raycasts between two points on Mask; Unity normalizes the ray direction and the cast length
    /// is the point distance. It returns true only when the hit object carries an Attribute, though
    /// v3ImpactPos keeps the hit point either way.
    /// </summary>
    public bool WorldInterSection(Vector3 v3StartPos, Vector3 v3EndPos, int Mask, out Vector3 v3ImpactPos, out Attribute pickAttr, out Vector3 v3PickedNormal)
    {
        Vector3 normal = v3EndPos - v3StartPos;
        v3ImpactPos = Vector3.zero;
        pickAttr = null;
        v3PickedNormal = Vector3.zero;
        Ray ray = new Ray(v3StartPos, normal);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Vector3.Distance(v3StartPos, v3EndPos), Mask))
        {
            v3ImpactPos = hit.point;
            Attribute attribute = hit.transform.gameObject.GetComponent<Attribute>();
            if (attribute != null)
            {
                pickAttr = attribute;
                v3PickedNormal = hit.normal;
                return true;
            }
        }
        v3PickedNormal = Vector3.zero;
        return false;
    }
    /// <summary>
    /// Horizontal (XZ) distance between two points.
    /// </summary>
    private float TriangleXDist(Vector3 v3Start, Vector3 v3End)
    {
        Vector3 v3Middle = new Vector3(v3End.x, v3Start.y, v3End.z);
        return Vector3.Distance(v3Start, v3Middle);
    }
    /// <summary>
    /// Absolute height difference between two points.
    /// </summary>
    private float TriangleYDist(Vector3 v3Start, Vector3 v3End)
    {
        Vector3 v3Middle = new Vector3(v3Start.x, v3End.y, v3Start.z);
        return Vector3.Distance(v3Start, v3Middle);
    }
    /// <summary>
    /// Mirrors the incoming direction about the surface normal and turns the result into an
    /// elevation and a heading. Example: direction (0,-1,1)/√2 on a floor normal (0,1,0) reflects
    /// to (0,1,1)/√2, fX = fY ≈ 0.707, so 45° before corrections.
    /// </summary>
    private void CalcReflectDir(Vector3 v3Direction, Vector3 v3ImpactPos, Vector3 v3Normal, bool bIsThrowBall, out float fLHDegree, out float fLRDegree, bool bGroundReflect = false, MeshAttribute meshAttrib = MeshAttribute.Max)
    {
        v3Direction.Normalize();
        Vector3 v3NextReflectPos = Vector3.Reflect(v3Direction, v3Normal);
        Vector3 v3MiddlePos = v3ImpactPos + v3NextReflectPos;
        float fX = TriangleXDist(v3ImpactPos, v3MiddlePos);
        float fY = TriangleYDist(v3ImpactPos, v3MiddlePos);

        // No-bound throws skip the axis corrections and keep the raw reflection slope.
        if (m_bIsThrowNoBoundBall == false)
        {
            fX *= DefenseConst_No_TBL.Ground_Bound_Angle_Correction_X;
            fY *= DefenseConst_No_TBL.Ground_Bound_Angle_Correction_Y;
        }

        // A purely vertical reflection makes fX zero and the slope infinite, which Atan turns into
        // 90 degrees.
        float Gradient = fY / fX;
        float fAngle = Mathf.Atan(Gradient) * Mathf.Rad2Deg;
        // The reflected vector's y sign decides whether the bounce goes up or down.
        if (v3NextReflectPos.y > 0f)
        {
            fLHDegree = fAngle;
        }
        else
        {
            fLHDegree = -fAngle;
        }
        // Non-ground (wall) bounces have their elevation divided by the fence correction.
        if (bGroundReflect == false)
        {
            fLHDegree = fLHDegree / DefenseConst_No_TBL.Fence_Reflect_Angle_Correction;
        }
        // When the ball is not a throw, the elevation is further divided by the batter correction.
        if (bIsThrowBall == false)
        {
            fLHDegree = fLHDegree / (bIsThrowBall == false ? DefenseConst_No_TBL.Fence_Reflect_Angle_Correction_By_Batter : DefenseConst_No_TBL.Fence_Reflect_Angle_Correction_By_Pitcher);
        }
        fLRDegree = PhysicsUtil.XZNormalAngle(Vector3.zero, v3NextReflectPos);
    }
    /// <summary>
    /// Decides whether the flight crosses the home-run checker. The probe window is the time needed
    /// to cover the horizontal distance to the ground impact, falling back to the impact time when
    /// that time is NaN, negative or infinite.
    /// </summary>
    private void HomeRunWallCheck()
    {
        float fImpactTime = 0f;
        Vector3 v3ImpactPos = Vector3.zero;
        Vector3 v3Dir = Vector3.zero;
        Attribute pickAttr = null;
        Vector3 v3PickedNormal = Vector3.zero;

        float fZTime = 0f;
        Vector3 v3StartPos = m_v3StartPos;
        Vector3 v3EndPos = m_v3ImpactPos;

        // Heights are zeroed so only horizontal distance drives the time lookup.
        v3StartPos.y = v3EndPos.y = 0f;

        // Calculate Z.
        fZTime = GetZPosTime(Vector3.Distance(v3StartPos, v3EndPos));
        if (float.IsNaN(fZTime) || fZTime < 0f || float.IsInfinity(fZTime))
        {
            fZTime = m_fImpactTime;
        }

        int Mask = PhysicsUtil.MakeLayer(GameObjectLayer.InvCollision);
        if (CollisionCheck(Mask, out fImpactTime, out v3ImpactPos, out v3Dir, out pickAttr, out v3PickedNormal, fZTime) == true)
        {
            if (pickAttr != null)
            {
                if (pickAttr.m_MeshAttrib == MeshAttribute.HR_HomerunChecker)
                {
                    // The second probe adds the visible layer, so the flag is set only when no
                    // visible surface lies in front of the checker.
                    Mask = PhysicsUtil.MakeLayer(GameObjectLayer.VisCollision, GameObjectLayer.InvCollision);
                    if (CollisionCheck(Mask, out fImpactTime, out v3ImpactPos, out v3Dir, out pickAttr, out v3PickedNormal, fZTime) == true)
                    {
                        if (pickAttr != null)
                        {
                            if (pickAttr.m_MeshAttrib == MeshAttribute.HR_HomerunChecker)
                            {
                                m_bHomeRunChecker = true;
                                m_HomeRunPos = v3ImpactPos;
                                m_HomeRunTime = fImpactTime;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Looks for the first surface hit before ground impact: the visible-collision layer first,
    /// then the floor. It fills the impact point, reflection angles, time, mesh attribute and
    /// target id.
    /// </summary>
    private bool BallCollisionCheck(bool bIsThrowBall, out Vector3 v3ImpactPos, out float fLRDegree, out float fLHDegree, out float fImpactTime, out MeshAttribute meshAttrib, out int tID)
    {
        v3ImpactPos = Vector3.zero;
        fLRDegree = 0f;
        fLHDegree = 0f;
        fImpactTime = 0f;
        meshAttrib = MeshAttribute.Max;
        tID = 0;
        Vector3 v3ImpactNormal = Vector3.zero;
        Vector3 v3Dir = Vector3.zero;
        Attribute pickAttr = null;
        float tempTime = 0f;

        int Mask = PhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);
        if (CollisionCheck(Mask, out tempTime, out v3ImpactPos, out v3Dir, out pickAttr, out v3ImpactNormal, m_fImpactTime) == true)
        {
            fImpactTime = tempTime;
            meshAttrib = pickAttr.m_MeshAttrib;
            tID = pickAttr.targetID;
            // Wall hits call CalcReflectDir without the ground flag, so the fence correction
            // applies.
            CalcReflectDir(v3Dir, v3ImpactPos, v3ImpactNormal, bIsThrowBall, out fLHDegree, out fLRDegree);
            return true;
        }
        Mask = PhysicsUtil.MakeLayer(GameObjectLayer.Floor);
        if (CollisionCheck(Mask, out tempTime, out v3ImpactPos, out v3Dir, out pickAttr, out v3ImpactNormal, m_fImpactTime) == true)
        {
            // For the mound, fImpactTime stays 0 and meshAttrib stays Max; only the reflection
            // angles and target id are filled.
            if (pickAttr.m_MeshAttrib == MeshAttribute.MD_Mound)
            {
                tID = pickAttr.targetID;
                CalcReflectDir(v3Dir, v3ImpactPos, v3ImpactNormal, bIsThrowBall, out fLHDegree, out fLRDegree, true);
                return true;
            }
            fImpactTime = tempTime;
            meshAttrib = pickAttr.m_MeshAttrib;
            tID = pickAttr.targetID;
            CalcReflectDir(v3Dir, v3ImpactPos, v3ImpactNormal, bIsThrowBall, out fLHDegree, out fLRDegree, true, MeshAttribute.Max);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Launches the segment. The force is converted unless already converted and divided by mass to
    /// get velocity, so SetMass and the angle setters must be called first; a mass of 0 gives an
    /// infinite velocity. It returns false when the final impact time is not positive or is NaN.
    /// </summary>
    public bool AddForce(float fForce, bool bConverted, bool bIsThrowBall = false, int BounceIdx = 0, float fAirResist = 0f)
    {
        if (bConverted)
        {
            m_fForce = fForce;
        }
        else
        {
            m_fForce = PhysicsUtil.ConvertForce(fForce);
        }

        // Calculate Velocity.
        m_fVelocity = m_fForce / m_fMass;

        // Calculate Air Resist.
        m_fAirResist = fAirResist;

        // Standard gravity for normal flight; a first-segment throw uses half of it.
        m_fGravity = 9.81f;
        m_bIsThrowNoBoundBall = false;
        if (bIsThrowBall && BounceIdx == 0)
        {
            // 투수는 바운스가 없다.
            m_bIsThrowNoBoundBall = true;
            m_fGravity = 4.905f; // 전용 중력값을 사용하도록 함
        }
        // Marks the item as used; GetUsedItem reads this flag.
        m_bUse = true;

        Vector3 v3MaxYPos = Vector3.zero;
        // Calculate MaxY. and time
        m_fMaxTime = 0f;
        // Apex time must be set before any CalcPosition call, since the height clamp depends on
        // it.
        CalcMaxY(out v3MaxYPos, out m_fMaxTime);

        // With no forward flight the segment ends where it starts: start and end times are equal,
        // which CheckMyTimeRange treats as always in range.
        if (CalcGroundImpactPos(out m_fImpactTime, out m_v3ImpactPos) == false)
        {
            m_fImpactLHDegree = 0f;
            m_fImpactLRDegree = m_fLRDegree;
            m_fEndTime = m_fStartTime + m_fImpactTime;
            SetSlice(false, 0f, 0f);
            return true;
        }
        m_fGroundImpactTime = m_fImpactTime;
        if (m_bIsThrowNoBoundBall)
        {
            float C = m_fVelocity * Mathf.Cos(m_fLHDegree * Mathf.PI / 180f);
            // Caps the deceleration so horizontal speed reaches zero no sooner than impact. C 30
            // with time 0.5 and resistance 80 gives 40 > 30, so resistance becomes 60.
            if (C < m_fAirResist * m_fImpactTime)
            {
                m_fAirResist = C / m_fImpactTime;
            }
        }

        // To World.
        Vector3 v3ImpactPos2NonBound = Vector3.zero;
        float fImpactLRDeg = 0f;
        float fImpactLHDeg = 0f;
        float fImpactTime = 0f;
        MeshAttribute meshAttrib = MeshAttribute.Max;
        int targetID = 0;
        m_bFenceCollision = false;
        // Must run before BallCollisionCheck, which overwrites the impact time and point it relies
        // on.
        HomeRunWallCheck();
        if (BallCollisionCheck(bIsThrowBall, out v3ImpactPos2NonBound/*임팩트 위치값 - 논바운드 인경우 리턴 값이 없다.*/
                                                , out fImpactLRDeg/*충돌지점에서 좌우각*/
                                                , out fImpactLHDeg/*충돌지점에서 위아래각*/
                                                , out fImpactTime/*충돌까지 걸린 시간 - 정말 맞은 위치*/
                                                , out meshAttrib/*물체 타입*/
                                                , out targetID/*물체ID*/
                                                ) == true)
        {//외야 펜스 혹은 움직이는 조형물과의 충돌
            // Real Impact Position.
            m_v3RealPickImpactPos = v3ImpactPos2NonBound;
            // A wall, floor or mound hit replaces the ground impact.
            m_v3ImpactPos = v3ImpactPos2NonBound;
            m_fImpactLRDegree = fImpactLRDeg;
            m_fImpactLHDegree = fImpactLHDeg;
            // reset impact time.
            m_fImpactTime = fImpactTime;
            m_MAttribute = meshAttrib;

            this.targetID = targetID;

            Vector3 v3StartPos = m_v3StartPos;
            Vector3 v3EndPos = m_v3ImpactPos;
            v3StartPos.y = v3EndPos.y = 0f;

            // Calculate Z.
            float fZTime = GetZPosTime(Vector3.Distance(v3StartPos, v3EndPos));
            // The time is recomputed from horizontal distance; when that fails, the collision time
            // is kept.
            if (float.IsNaN(fZTime) || fZTime < 0f || float.IsInfinity(fZTime))
            {
                fZTime = m_fImpactTime;
            }
            else
            {
                // Scaling by 0.999 places the stored impact point just short of the hit along the
                // path.
                fZTime *= 0.999f;
                m_v3ImpactPos = CalcPosition(fZTime);
            }
            m_fImpactTime = fZTime;

            if (meshAttrib != MeshAttribute.MD_Mound)
            {
                m_bFenceCollision = true;
            }
        }
        else
        {
            // Ready for ground reflect.
            Vector3 v3DirEnd = CalcPosition(m_fImpactTime - 0.1f);
            // The incoming direction runs from the point 0.1 s before impact to the impact,
            // reflected about a flat upward normal.
            Vector3 v3DirStart = m_v3ImpactPos;
            m_v3RealPickImpactPos = m_v3ImpactPos;
            Vector3 v3Normal = new Vector3(0f, 1f, 0f);
            // Equal points would give a zero direction, so the ground angles keep their earlier
            // values.
            if (v3DirEnd != v3DirStart)
            {
                // Calculate.
                CalcReflectDir(v3DirStart - v3DirEnd, m_v3ImpactPos, v3Normal, bIsThrowBall, out m_fImpactLHDegree, out m_fImpactLRDegree, true);
            }
        }
        if (m_fImpactTime <= 0f)
        {
            return false;
        }
        if (float.IsNaN(m_fImpactTime))
        {
            return false;
        }
        // End time is placed on the absolute timeline.
        SetEndTime(m_fStartTime + m_fImpactTime);
        return true;
    }
    public void SetMass(float fMass)
    {
        m_fMass = fMass;
    }
    public void SetLHDegree(float fDegree)
    {
        m_fLHDegree = fDegree;
    }
    public float GetLHDegree()
    {
        return m_fLHDegree;
    }
    public void SetLRDegree(float fLRDegree)
    {
        m_fLRDegree = fLRDegree;
    }
    public float GetLRDegree()
    {
        return m_fLRDegree;
    }
    public void SetRotate(Quaternion qt)
    {
        m_Rotate = qt;
    }
    public Quaternion GetRoate()
    {
        return m_Rotate;
    }
    public void SetStartPos(Vector3 v3Pos)
    {
        m_v3StartPos = v3Pos;
    }
    public Vector3 GetStartPos()
    {
        return m_v3StartPos;
    }
    public float GetImpactLRDegree()
    {
        return m_fImpactLRDegree;
    }
    public float GetImpactLHDegree()
    {
        return m_fImpactLHDegree;
    }
    public MeshAttribute GetImapctMeshAttribute()
    {
        return m_MAttribute;
    }
    public int GetTargetID()
    {
        return targetID;
    }
    public void SetStartTime(float fTime)
    {
        m_fStartTime = fTime;
    }
    public float GetStartTime()
    {
        return m_fStartTime;
    }
    public void SetEndTime(float fTime)
    {
        m_fEndTime = fTime;
    }
    public float GetEndTime()
    {
        return m_fEndTime;
    }
    public float GetMaxTime()
    {
        return m_fMaxTime;
    }
    public bool GetUsedItem()
    {
        return m_bUse;
    }
    /// <summary>
    /// Apex height in world space: the apex position already includes the start height, which is
    /// then added again.
    /// </summary>
    public float GetMaxY()
    {
        Vector3 v3Pos = Vector3.zero;
        float fTime = 0f;
        CalcMaxY(out v3Pos, out fTime);
        return v3Pos.y + m_v3StartPos.y;
    }
    /// <summary>
    /// Inclusive range test on the absolute timeline; a zero-length segment accepts every time.
    /// </summary>
    public bool CheckMyTimeRange(float fTime)
    {
        if (m_fStartTime != m_fEndTime)
        {
            if (fTime >= m_fStartTime)
            {
                if (fTime <= m_fEndTime)
                {
                    return true;
                }
            }
        }
        else
        {
            return true;
        }
        return false;
    }
    public void OnDrawGizmos()
    {
    }
    /// <summary>
    /// Scans in 0.05 s steps for the first time on the way up where the ball is above yPos, then
    /// for the first time after the apex where it is below yPos. It returns false when yPos is
    /// above the apex or a value is NaN.
    /// </summary>
    public bool GetYPosTime(float yPos, out float fTime1, out float fTime2)
    {
        fTime1 = -1f;
        fTime2 = -1f;
        // Local apex time is recomputed here; the scan is also bounded by the stored m_fMaxTime.
        float fMaxTime = m_fVelocity * Mathf.Sin(m_fLHDegree * Mathf.PI / 180f) / m_fGravity;
        Vector3 v3MaxYPos = CalcPosition(fMaxTime);
        if (float.IsNaN(m_v3StartPos.y))
        {
            return false;
        }
        if (float.IsNaN(v3MaxYPos.z))
        {
            return false;
        }
        if (float.IsNaN(v3MaxYPos.x))
        {
            return false;
        }
        if (float.IsNaN(v3MaxYPos.y))
        {
            return false;
        }
        if (float.IsNaN(m_fMaxTime))
        {
            return false;
        }
        if (yPos > v3MaxYPos.y)
        {
            return false;
        }
        int i = 1;
        while (i < 1000)
        {
            float fUpTime = 0.05f * i;
            if (fUpTime > m_fMaxTime)
            {
                fUpTime = m_fMaxTime;
            }
            // If the upward scan reaches the apex without passing yPos, m_fEndTime is used as the
            // first time.
            if (fUpTime == m_fMaxTime)
            {
                fTime1 = m_fEndTime;
                break;
            }
            Vector3 v3UpPos = CalcPosition(fUpTime);
            if (v3UpPos.y > yPos)
            {
                fTime1 = fUpTime;
                break;
            }
            ++i;
        }
        if (fTime1 < 0f)
        {
            return false;
        }
        int j = 1;
        while (j < 1000)
        {
            float fTempTime = fMaxTime + 0.05f * j;
            if (fTempTime > m_fImpactTime)
            {
                fTempTime = m_fImpactTime;
            }
            // If the downward scan reaches the impact without going below yPos, the impact time is
            // used.
            if (fTempTime == m_fImpactTime)
            {
                fTime2 = m_fImpactTime;
                break;
            }
            Vector3 v3Pos = CalcPosition(fTempTime);
            if (v3Pos.y < yPos)
            {
                fTime2 = fTempTime;
                break;
            }
            ++j;
        }
        if (fTime2 < 0f)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Splits the flight into the spans where the ball is below fHeight: from the start until it
    /// rises past the height, and from when it falls back below until impact.
    /// </summary>
    public bool GetCatchableRange(float fHeight, out float start1, out float end1, out float start2, out float end2)
    {
        float startY = 0f, endY = 0f;

        // Apex below the reach height: it returns sentinel bounds of -1 to float.MaxValue and
        // false.
        if (GetMaxY() < fHeight)
        {
            start1 = -1f;
            end1 = float.MaxValue;
            start2 = -1f;
            end2 = float.MaxValue;
            return false;
        }
        // When the height cannot be bracketed, both windows cover the whole flight, but it still
        // returns false.
        if (GetYPosTime(fHeight, out startY, out endY) == false)
        {
            start1 = 0f;
            start2 = 0f;
            end1 = m_fImpactTime;
            end2 = m_fImpactTime;
            return false;
        }
        start1 = 0f;
        end1 = startY;
        start2 = endY;
        end2 = m_fImpactTime;
        return true;
    }
    public Vector3 GetHomeRunPos()
    {
        return m_HomeRunPos;
    }
    public Vector3 GetRealPickImpactPos()
    {
        return m_v3RealPickImpactPos;
    }
    public float GetForce()
    {
        return m_fForce;
    }
};
