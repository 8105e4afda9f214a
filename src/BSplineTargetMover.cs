/*
 * Plays two BSplines in step over fMoveTime seconds. One moves a camera object and the other moves
 * its look-at target, and both are sampled at the same elapsed ratio each frame.
 */
using UnityEngine;

public class BSplineTargetMover : MonoBehaviour 
{
    public BSpline     camTarget;
    public BSpline     moveCamera;

    public float       fMoveTime;

    public bool        bLoop;
    public bool        bAnimOnActive = true;

    protected float    fAnimTime;
    protected bool     bActive;

	// Use this for initialization
	void Start()
    {
        if (bAnimOnActive == true)
        {
            bActive = true;
        }
	}

    public void SetActive()
    {
        bActive = true;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(bActive)
        {
            float deltaTime = fAnimTime / fMoveTime;

            // Each BSpline's own transform is moved along its own curve.
            camTarget.transform.position = camTarget.FindPosition(deltaTime);
            moveCamera.transform.position = moveCamera.FindPosition(deltaTime);
            moveCamera.transform.LookAt(camTarget.transform);

            fAnimTime += Time.deltaTime;
            if(fMoveTime <= fAnimTime)
            {
                // Without looping, fAnimTime is not reset here and bActive stays true.
                if (bLoop == false)
                {
                    return;
                }
                fAnimTime = 0f;
            }
        }
	}
}
