/*
 * Marks one curve control point with a small sphere gizmo. It keeps a cached copy of its position,
 * which is refreshed at Start and on each gizmo draw.
 */
using UnityEngine;

public class BSplineControlPoint : MonoBehaviour 
{
    public Color gizmoColor = Color.red;
    [HideInInspector]
    public Vector3 cachedPosition;

	// Use this for initialization
	void Start () 
    {
        cachedPosition = this.transform.position;
	}

    public void SetSplineColor(Color color)
    {
        gizmoColor = color;
    }

    void OnDrawGizmos()
    {
        cachedPosition = this.transform.position;
        
        Gizmos.color = gizmoColor;
        Gizmos.DrawSphere(cachedPosition, 0.05f);
    }

    /// <summary>
    /// Returns the cached copy, not the live transform position.
    /// </summary>
    public Vector3 GetPosition()
    {
        return cachedPosition;
    }
}
