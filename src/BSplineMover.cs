/*
 * Moves a camera along a BSpline over fMoveTime seconds while keeping it aimed at a target object.
 * With bAnimOnActive set, playback starts in Start; otherwise it starts when SetActive is called.
 * Each frame the elapsed time is divided by fMoveTime to give the spline ratio. Ground mode aims
 * at the target's position with its height set to zero.
 */
using UnityEngine;

public class BSplineMover : MonoBehaviour 
{
    public GameObject  m_CameraTarget;
    public BSpline     m_MoveSpline;
    public Camera      m_RenderCamera;

    public float       fMoveTime;
        
    public bool        bLoop;
    public bool        bAnimOnActive = true;
    protected float    fAnimTime;
    protected bool     bActive;
    protected bool     bComplete;
    protected bool     m_bGroundMode;

	// Use this for initialization
	void Start()
    {
        if (bAnimOnActive == true)
        {
            bActive = true;
            bComplete = false;
        }
	}

    public void SetActive()
    {
        bActive = true;
        fAnimTime = 0f;
        bComplete = true;
    }

    public void SetGroundMode(bool bGround)
    {
        m_bGroundMode = bGround;
    }
	
	// Update is called once per frame
	void Update () 
    {
        Vector3 v1;
        Vector3 v2;

        if(bActive)
        {
            // Without a target, the camera is not moved. The run is marked complete every frame.
            if (m_CameraTarget == null)
            {
                bComplete = true;
                return;
            }

            v1 = m_CameraTarget.transform.position;
            if (m_bGroundMode == true)
                v1.y = 0f;

            // For example, 1.5 s into a 3 s move, the ratio is 0.5.
            m_RenderCamera.transform.position = m_MoveSpline.FindPosition(fAnimTime / fMoveTime);

            v2 = m_CameraTarget.transform.position;
            // In ground mode, a target at (4, 2, 6) is looked at as (4, 0, 6).
            if (m_bGroundMode == true)
            {
                v2.y = 0f;
                m_RenderCamera.transform.LookAt(v2);
            }
            else
                m_RenderCamera.transform.LookAt(m_CameraTarget.transform);

            fAnimTime += Time.deltaTime;
            // When the time is used up, looping restarts from the start of the curve. Otherwise
            // playback stops and the run is marked complete.
            if(fMoveTime <= fAnimTime)
            {
                if (bLoop == false)
                {
                    bComplete = true;
                    bActive = false;
                    return;
                }
                fAnimTime = 0f;
            }
        }
	}
}
