using UnityEngine;
using UnityEngine.Animations;

[RequireComponent(typeof(Animator))]
public class AIHeadLookAt : MonoBehaviour
{
    public Vector3 TargetPos { get; set; }
    Animator animator;

    private float Weight = 0.3f;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void SetWeight(float fWeight)
    {
        Weight = fWeight;
    }

    /// <summary>
    /// Turns the head look on (the default weight) or off (no weight), leaving the component on.
    /// </summary>
    public void SetLookAtWeight(bool bLook)
    {
        Weight = bLook ? 0.3f : 0f;
    }

    /// <summary>
    /// Switches the head look on or off as a whole.
    /// </summary>
    public void EnableLookTarget(bool bEnable)
    {
        enabled = bEnable;
    }

    /// <summary>
    /// Unity calls this only when the Animator layer has IK Pass enabled. animator is null until
    /// Start runs.
    /// </summary>
    public void OnAnimatorIK(int layerIndex)
    {
        if (animator != null)
        {
            animator.SetLookAtPosition(TargetPos);
            animator.SetLookAtWeight(Weight);
        }
    }
}
