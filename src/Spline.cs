/*
 * Evaluates a 3D curve built from input points as a local offset, optionally rotated and shifted
 * to a start position. Initialize copies the points and fits padded control points with a
 * SplineData weight table. FindSplinePoint maps progress 0..1 to a span and one of 256 sub-steps,
 * blends four control points with interpolated SplineData basis weights, then redraws y and z from
 * the original points on all but the last span. Initialize must run first, otherwise
 * FindSplinePoint returns zero.
 */
using UnityEngine;

public class Spline {
    int m_ctrlPoints;
    int m_OrigNumPoints;

    Vector3[] m_Points;
    Vector3[] m_OrigPoints;

    float m_fRatio;

    /// <summary>
    /// The SPPosition tables are read at segment + 1, up to SPL_WEIGHT, so each needs 257 entries.
    /// </summary>
    const int   SPL_WEIGHT = 256;

    Quaternion  m_Rotation = Quaternion.identity;
    bool        bInitialize;
    bool        m_bApplyRotate;

    Vector3     m_StartPos = Vector3.zero;
    SplineData  m_SplineData;

    float m_fThrowRatio = 1.0f;

    public Spline()
    {
        m_ctrlPoints = 0;
        m_Points = null;
        m_OrigPoints = null;
        m_Rotation = Quaternion.identity;
    }

    ~Spline()
    {
        m_Points = null;
        m_OrigPoints = null;
    }

    public void SetRatio( float fRatio )
    {
        m_fRatio = fRatio;
    }

    public float GetRatio()
    {
        return m_fRatio;
    }

    public void SetThrowRatio(float ratio)
    {
        m_fThrowRatio = ratio;
    }

    public bool Initialize( int numPoints, Vector3[] Points, SplineData spData ) 
    {
        m_fRatio =0f;

        // With 4 points, fitted control points fill slots 1 to 4 and slots 0 and 5 later copy
        // slots 2 and 3; numPoints must be at least 2.
        m_ctrlPoints = numPoints + 2;
        m_OrigNumPoints = numPoints;

        m_Points = new Vector3[m_ctrlPoints];
        m_OrigPoints = new Vector3[numPoints];

        for( int i =0; i < numPoints; i++ )
        {
            m_OrigPoints[i] = Points[i];
        }

        m_SplineData = spData;

        int numTerms = numPoints;
        float[] B = m_SplineData.GetRapGTable(numPoints);

        // Since numTerms equals numPoints, every branch reduces to m_Points[j+1] = sum of
        // Points[i] * B[n*j + i], so B needs n*n entries.
        for( int j=0; j<numTerms; j++ )
        {
            Vector3 q = Vector3.zero;

            for( int i=0; i<numTerms;i++ )
            {
                if( j < numTerms /2 )
                    q = q + Points[i] * B[numTerms*j + i];
                else if( j >= numPoints - numTerms /2 )
                    q = q + Points[numPoints - numTerms + i] * B[numTerms*(numTerms - numPoints + j)+i];
                else
                    q = q + Points[j -numTerms /2 +i] * B[numTerms*(numTerms/2)+i];
            }
            m_Points[j+1] = q;
        }

        m_Points[0] = m_Points[2];
        m_Points[m_ctrlPoints-1] = m_Points[m_ctrlPoints-3];

        bInitialize = true;


        return true;
    }
    
    public void SetRotation( Quaternion rot)
    {
        m_Rotation = rot;
    }

    public Quaternion GetRotation()
    {
        return m_Rotation;
    }

    public void SetApplyRotate( bool bApply )
    {
        m_bApplyRotate = bApply;
    }

    public bool GetApplyRotate()
    {
        return m_bApplyRotate;
    }

    public void SetStartPos( Vector3 Pos )
    {
        m_StartPos = Pos;
    }

    Vector3 FindSplinePoint( float fDelta )
    {
        if( !bInitialize )
            return Vector3.zero;

        int idx;
        int segment;
        float p,s;
        float t;
        float n,m,l,o;

        float yMin, yMax, z;

        Vector3 retPoint = Vector3.zero;
        Vector3 p0;
        Vector3 p1,p2,p3;

        // With 4 points and fDelta 0.5, fPos is 1.5, so idx is 1, segment 128 and t 0, blending
        // control points 1 to 4.
        if( fDelta < 1.0f)
        {
            int nperiod = m_ctrlPoints-3;
            float fPos = fDelta * nperiod;
            idx = (int) fPos;
            s = (fPos - idx) * SPL_WEIGHT;
            segment = (int) s;
            t = s - segment;
        }
        else
        {
            // Progress of 1 or more clamps to the last span with t 1, which reads table entry 256.
            fDelta = 1.0f;
            idx = m_ctrlPoints-4;
            segment = SPL_WEIGHT-1;
            t = 1.0f;
        }

        p0 = m_Points[idx];
        p1 = m_Points[idx+1];
        p2 = m_Points[idx+2];
        p3 = m_Points[idx+3];

        // Each weight is lerped between neighbouring entries by t; table 0 weights p3 and table 3
        // weights p0.
        p = m_SplineData.SPPosition0[segment];
        s = m_SplineData.SPPosition0[segment+1];
        l = p + t * (s-p);

        p= m_SplineData.SPPosition1[segment];
        s = m_SplineData.SPPosition1[segment+1];
        m = p + t * (s-p);

        p = m_SplineData.SPPosition2[segment];
        s = m_SplineData.SPPosition2[segment+1];
        n = p + t * (s-p);

        p = m_SplineData.SPPosition3[segment];
        s = m_SplineData.SPPosition3[segment+1];
        o = p + t * (s-p);

        retPoint += p0 *o;
        retPoint += p1 *n;
        retPoint +=p2 *m;
        retPoint +=p3 *l;

        // The replacement passes through the original points at each span's ends and bends by the
        // next-to-current span ratio: original z 0, 1, 3 gives yMin 1 and, at local fraction 0.5,
        // z 0.375; equal spans give a straight line, as does a zero-length current span.
        if( idx < m_OrigNumPoints - 2 )
        {
            z = fDelta * (m_OrigNumPoints -1.0f) - idx;

            yMin = (m_OrigPoints[idx+1].z == m_OrigPoints[idx].z) ? 0.0f : (m_OrigPoints[idx+2].z - m_OrigPoints[idx+1].z) / (m_OrigPoints[idx+1].z - m_OrigPoints[idx].z) -1.0f;

            retPoint.z = m_OrigPoints[idx].z + z * (m_OrigPoints[idx+1].z - m_OrigPoints[idx].z) * (1.0f -yMin * 0.5f * (1.0f - z));

            yMax = (m_OrigPoints[idx+1].y == m_OrigPoints[idx].y) ? 0.0f : (m_OrigPoints[idx+2].y - m_OrigPoints[idx+1].y) / (m_OrigPoints[idx+1].y - m_OrigPoints[idx].y) - 1.0f;

            retPoint.y = m_OrigPoints[idx].y + z* (m_OrigPoints[idx+1].y - m_OrigPoints[idx].y) * (1.0f - yMax * 0.5f * (1.0f - z));
        }

        retPoint.z = retPoint.z * m_fThrowRatio;

        return retPoint;
    }

    public Vector3 FindPosition( Quaternion rot, Vector3 startPos, float fDelta )
    {
        Vector3 pos = FindSplinePoint(fDelta);

        // Rotation turns the local offset about its origin before the start position is added.
        if( m_bApplyRotate )
        {
            pos = rot * pos;
        }

        pos += startPos;

        return pos;
    }

    public Vector3 FindPosition( float fDelta )
    {
        Vector3 pos = FindSplinePoint(fDelta);

        if (m_bApplyRotate)
        {            
            pos = m_Rotation * pos;
        }

        pos += m_StartPos;

        return pos;
    }

    /// <summary>
    /// Skips rotation and start position, but z still carries the throw ratio.
    /// </summary>
    public Vector3 FindABSPosition(float fDelta)
    {
        Vector3 pos = FindSplinePoint(fDelta);
        return pos;
    }

    public  void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Vector3 prev = FindPosition(0.0f);
        Vector3 cur;
        float to = 1.0f;

        // Steps of 0.01 stop below 1.0, so the exact end point is never drawn.
        for (float ft = 0; ft < to; ft += 0.01f)
        {
            cur = FindPosition(ft);

            Gizmos.DrawLine(prev, cur);
            prev = cur;
        }
    }
}
