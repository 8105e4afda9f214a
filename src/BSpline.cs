/*
 * Draws and samples a curve through the world positions of a set of control-point objects, by
 * handing those positions to a Spline built with a fresh SplineData. Initialize must succeed
 * before FindPosition returns anything but Vector3.zero. It runs from Start at play time and again
 * on every gizmo draw, so the curve also shows in the editor. Other components sample it with a
 * ratio from 0 to 1.
 */
using UnityEngine;

public class BSpline : MonoBehaviour
{
    public BSplineControlPoint[] m_controlPoints;
    public Color gizmoColor = Color.red;

    private SplineData m_SplineData;
    private Spline m_Spline;

    public float fSplineTime;

	// Use this for initialization
	void Start () 
    {
        Initialize();	
	}

    public void SetSplineColor(Color color)
    {
        gizmoColor = color;
    }

    public bool Initialize()
    {
        if (m_controlPoints == null)
        {
            Debug.LogWarning("m_controlPoints is null");
            return false;                
        }
        // At least four control points are required; with three or fewer, nothing is built and
        // false is returned.
        if (m_controlPoints.Length <= 3)
        {
            Debug.LogWarning("m_controlPoints is less than 4");
            return false;
        }

        m_SplineData = new SplineData();
        m_SplineData.Initialize();

        Vector3[] points = new Vector3[m_controlPoints.Length];
        for (int i = 0; i < m_controlPoints.Length; ++i)
        {
            // World positions are read when the spline is built.
            points[i] = m_controlPoints[i].transform.position;
        }
        // Only the first successful call builds a Spline. Later calls still copy the points but
        // never pass them to the existing spline.
        if (m_Spline == null)
        {
            Quaternion rot = Quaternion.identity;
            bool bRotate = false;

            m_Spline = new Spline();
            if (m_Spline.Initialize(m_controlPoints.Length, points, m_SplineData) == false)
            {
                Debug.LogWarning("Spline create failed");
                return false;
            } 

            rot = m_Spline.GetRotation();
            bRotate = m_Spline.GetApplyRotate();

            m_Spline.SetApplyRotate(bRotate);
            m_Spline.SetRotation(rot);
            
        }
        return true;
    }

    private void Clean()
    {
        m_Spline = null;
    }

    public Vector3 FindPosition(float fDelta)
    {
        if (m_Spline == null)
        {
            // Before a successful Initialize, every sample is the origin.
            return Vector3.zero;
        }
        return m_Spline.FindPosition(fDelta);
    }

    public void SetApplyRotation(bool bApply)
    {
        if (m_Spline != null)
        {
            m_Spline.SetApplyRotate(bApply);
        }
    }

    public void SetRotation(Quaternion rot)
    {
        if (m_Spline != null)
        {
            m_Spline.SetRotation(rot);
        }
    }

    void OnDrawGizmos()
    {
        // Runs Initialize here so the curve can be drawn in edit mode, where Start has not run.
        Initialize();

        Gizmos.color = gizmoColor;
        Vector3 vCur = Vector3.zero;
        Vector3 vPas = FindPosition(0f);
        // Joins samples taken 0.01 apart into about 100 segments. Because the loop stops while f
        // is below 1, the curve's exact endpoint at 1 is not drawn.
        for (float f = 0f; f < 1f; f += 0.01f)
        {
            vCur = FindPosition(f);
            Gizmos.DrawLine(vPas, vCur);

            vPas = vCur;
        }
    }
}
