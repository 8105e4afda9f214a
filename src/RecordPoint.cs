/*
 * Maps a statistic value to a point score through lists of ranges: each entry holds a min, a max
 * and a point, and GetPoint returns the point of the first entry whose range holds the value, or 0
 * when none does.
 */
using UnityEngine;
using System.Collections.Generic;

public class Int32RecordPoint
{
    public int minValue;
    public int maxValue;
    public int point;

    public Int32RecordPoint()
    {
    }

    public bool IsRange(int value)
    {
        // Both ends are inclusive, so a range of 0 to 9 holds 9.
        return minValue <= value && value <= maxValue;
    }
}

public class Int32RecordPointList
{
    private List<Int32RecordPoint> lstPoint = new List<Int32RecordPoint>();

    public Int32RecordPointList()
    {
    }

    public int Count
    {
        get { return lstPoint.Count; }
    }

    public void Add(Int32RecordPoint point)
    {
        lstPoint.Add(point);
    }

    public void Clear()
    {
        lstPoint.Clear();
    }

    public int GetPoint(int value)
    {
        // Entries are tested in insertion order, so with overlapping ranges the first one added
        // wins; an empty list returns 0.
        foreach (Int32RecordPoint rp in lstPoint)
        {
            if (rp.IsRange(value))
            {
                return rp.point;
            }
        }

        return 0;
    }
}


public class FloatRecordPoint
{
    public float minValue;
    public float maxValue;
    public int point;

    public FloatRecordPoint()
    {
    }

    public bool IsRange(float value)
    {
        // Half-open: maxValue is excluded, so with ranges 0 to 1.5 and 1.5 to 3 the value 1.5
        // falls in the second.
        return minValue <= value && value < maxValue;
    }
}


public class FloatRecordPointList
{
    private List<FloatRecordPoint> lstPoint = new List<FloatRecordPoint>();

    public FloatRecordPointList()
    {
    }

    public int Count
    {
        get { return lstPoint.Count; }
    }

    public void Add(FloatRecordPoint point)
    {
        lstPoint.Add(point);
    }

    public void Clear()
    {
        lstPoint.Clear();
    }

    public int GetPoint(float value)
    {
        foreach (FloatRecordPoint rp in lstPoint)
        {
            if (rp.IsRange(value))
            {
                return rp.point;
            }
        }

        return 0;
    }
}
