/*
 * Turns a Transform in place, without moving it, from a start orientation to an end orientation
 * over a set time, one step per call to Update. SetTarget must be called before any rotation is
 * set. The SetRotate overloads store the start, end and duration and snap the transform to the
 * start at once. SetRotateThrow also stores a middle orientation, so that Update turns through it
 * in two equal halves of the time. Update blends with Quaternion.Lerp, puts the end in place
 * exactly once the elapsed time passes the duration, and then clears IsStart.
 */
using UnityEngine;

//위치를 전혀 움직이지 않고 단순히 회전만 문제 없이 되는 함수

public class AIRotator
{
    /// <summary>
    /// True while a rotation is running; Update does nothing while it is false.
    /// </summary>
    public bool IsStart { get; set; }

    Transform targetTransform = null;

    private float fCurTime = 0f;

    private float fTargetTime = float.MaxValue;
    private Quaternion qStart = Quaternion.identity;
    private Quaternion qEnd = Quaternion.identity;

    /// <summary>
    /// When set, Update spends the first half of the time turning from qStart to qMid and the
    /// second half from qMid to qEnd.
    /// </summary>
    private bool bExistMid = false;
    private Quaternion qMid = Quaternion.identity;

    /// <summary>
    /// A positive value makes Update set the elapsed time back to zero once it reaches this value,
    /// and this happens a single time. For example, with fStart 0.2 and fTime 0.5, the turn runs
    /// for about 0.2 s, restarts from qStart and then runs the full 0.5 s. The value -1 turns this
    /// off.
    /// </summary>
    private float fStartTime = -1f;

    public AIRotator()
    {
        targetTransform = null;
        IsStart = false;

        fTargetTime = float.MaxValue;
        qStart = Quaternion.identity;
        qEnd = Quaternion.identity;

        fStartTime = -1f;
    }

    public void SetTarget(Transform transfrom)
    {
        targetTransform = transfrom;
    }

    public void ResetRotator()
    {
        IsStart = false;

        fTargetTime = float.MaxValue;
        qStart = Quaternion.identity;
        qEnd = Quaternion.identity;

        bExistMid = false;
        qMid = Quaternion.identity;

        fStartTime = -1f;
    }

    /// <summary>
    /// Drops y so that only the heading is compared, then takes the signed XZ angle from
    /// PhysicsUtil.GetAngleXZ. A NaN or zero angle gives a plain turn. Any other angle makes
    /// CalcMidRotPosition build a middle direction, with its bool chosen from the hand and the
    /// angle's sign and range. For the left hand, 150 gives true and 90 gives false. For the right
    /// hand it is the mirror: -150 gives false and -90 gives true.
    /// </summary>
    public void SetRotateThrow(Vector3 end, float fTime, bool LeftHand)
    {
        end.y = 0;
        end = Vector3.Normalize(end);

        Quaternion qStart = Quaternion.LookRotation(targetTransform.forward);
        Quaternion qEnd = Quaternion.LookRotation(end);
        float fAngle = PhysicsUtil.GetAngleXZ(targetTransform.forward, end);

        if (float.IsNaN(fAngle) || fAngle == 0.0f)
        {
            SetRotate(qStart, qEnd, fTime);
        }
        else if (LeftHand == true)
        {
            if (fAngle > 0.0f)
            {
                if (fAngle > 120.0f && fAngle < 180.0f)
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(qStart, qEnd, true));

                    SetRotate(qStart, qEnd, fTime);
                }
                else
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(qStart, qEnd, false));

                    SetRotate(qStart, qEnd, fTime);
                }
            }
            else
            {
                if (fAngle >= -180.0f)
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(qStart, qEnd, true));

                    SetRotate(qStart, qEnd, fTime);
                }
                else
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(qStart, qEnd, false));

                    SetRotate(qStart, qEnd, fTime);
                }
            }
        }
        else
        {
            if (fAngle < 0.0f)
            {
                if (fAngle > -180.0f && fAngle < -120.0f)
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(qStart, qEnd, false));

                    SetRotate(qStart, qEnd, fTime);
                }
                else
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(qStart, qEnd, true));

                    SetRotate(qStart, qEnd, fTime);
                }
            }
            else
            {
                if (fAngle > 180.0f)
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(qStart, qEnd, true));

                    SetRotate(qStart, qEnd, fTime);
                }
                else
                {
                    bExistMid = true;
                    qMid = Quaternion.LookRotation(PhysicsUtil.CalcMidRotPosition(qStart, qEnd, false));

                    SetRotate(qStart, qEnd, fTime);
                }
            }
        }
    }


    /// <summary>
    /// Drops y so that only the heading changes, and clears any middle orientation. The start is
    /// the target's current forward.
    /// </summary>
    public void SetRotate(Vector3 end, float fTime = 0.5f, float fStart = -1f)
    {
        end.y = 0.0f;

        bExistMid = false;
        qMid = Quaternion.identity;

        SetRotate(Quaternion.LookRotation(targetTransform.forward), Quaternion.LookRotation(Vector3.Normalize(end)), fTime, fStart);
    }

    public void SetRotate(Vector3 start, Vector3 end, float fTime)
    {
        SetRotate(Quaternion.LookRotation(start), Quaternion.LookRotation(end), fTime);
    }

    /// <summary>
    /// Does nothing if no target is set. The transform is snapped to start at once and the elapsed
    /// time is reset.
    /// </summary>
    public void SetRotate(Quaternion start, Quaternion end, float fTime, float fStart = -1f)
    {
        if (targetTransform != null)
        {
            IsStart = true;

            fCurTime = 0f;
            fTargetTime = fTime;

            qStart = start;
            qEnd = end;

            fStartTime = fStart;

            targetTransform.rotation = qStart;
        }
    }

    public void Update()
    {
        if (IsStart == true)
        {
            //지정한 시간에 도달했다면 회전 종료
            if (fCurTime > fTargetTime)
            {
                targetTransform.rotation = qEnd;
                IsStart = false;

                return;
            }

            //회전시킬 비중을 구함
            float fRatio;


            //가중치 회전(mid가 있을 때)
            if (bExistMid == false)
            {
                // For example, fTime 0.5 and fCurTime 0.25 give a ratio of 0.5, which is halfway
                // between start and end.
                fRatio = fCurTime / fTargetTime;

                targetTransform.rotation = Quaternion.Lerp(qStart, qEnd, fRatio > 1 ? 1 : fRatio);
            }
            else
            {
                fRatio = fCurTime / fTargetTime;

                // For example, a ratio of 0.25 gives Lerp(start, mid, 0.5), and a ratio of 0.75
                // gives Lerp(mid, end, 0.5).
                if (fRatio <= 0.5f)
                {
                    targetTransform.rotation = Quaternion.Lerp(qStart, qMid, fRatio * 2);
                }
                else
                {
                    float fRatioValue = (fRatio - 0.5f) * 2;

                    targetTransform.rotation = Quaternion.Lerp(qMid, qEnd, fRatioValue > 1 ? 1: fRatioValue);
                }
            }

            // Time is added after the rotation is applied, so the first Update after a rotation is
            // set applies ratio 0.
            if (fStartTime > 0 && fStartTime <= fCurTime)
            {
                fStartTime = -1f;
                fCurTime = 0f;
            }
            else
            {
                fCurTime += Time.deltaTime;
            }
        }        
    }
}
