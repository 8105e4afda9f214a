/*
 * Records a club's occupation results per field as win, draw and lose counts plus a point total.
 * It also offers ascending comparers for sorting lists of these records by any one of those
 * values. ClubOccupyHistoryInfos groups rate collections under an integer key.
 */
using System.Collections.Generic;

using Club;

public class ClubOccupyHistoryInfo
{

}

public class ClubOccupyHistoryInfos
{
    /// <summary>
    /// Null until assigned, so readers must check it before lookups.
    /// </summary>
    public Dictionary<int, ClubOccupyRateInfos> dicHistoryInfos = null;
}

public class ClubOccupyRateInfo
{
    public int fieldID;

    public ClubOccupyField fieldType
    {
        get
        {
            // Converts between the stored integer ID and the ClubOccupyField enum without a range
            // check.
            return (ClubOccupyField)this.fieldID;
        }
        set
        {
            this.fieldID = (int)value;
        }
    }

    public int win;
    public int draw;
    public int lose;
    public long point;

    public ClubOccupyRateInfo(int _fieldID)
    {
        this.fieldID = _fieldID;
        // A new record starts with all counts and points at zero.
        this.Reset();
    }

    public void Reset()
    {
        this.win = 0;
        this.draw = 0;
        this.lose = 0;
        this.point = 0;
    }

    public void CopyTo(ClubOccupyRateInfo _info)
    {
        // Copies from the argument into this record, including its field ID.
        this.fieldID = _info.fieldID;
        this.win = _info.win;
        this.draw = _info.draw;
        this.lose = _info.lose;
        this.point = _info.point;
    }

    public static int CompareByFieldID(ClubOccupyRateInfo left, ClubOccupyRateInfo right)
    {
        // Returns -1, 0 or 1 for ascending order, so passing it to List.Sort puts the lowest ID
        // first; the other comparers follow the same pattern for their own value.
        if (left.fieldID > right.fieldID)
        {
            return 1;
        }
        else if (left.fieldID < right.fieldID)
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByWin(ClubOccupyRateInfo left, ClubOccupyRateInfo right)
    {
        if (left.win > right.win)
        {
            return 1;
        }
        else if (left.win < right.win)
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByDraw(ClubOccupyRateInfo left, ClubOccupyRateInfo right)
    {
        if (left.draw > right.draw)
        {
            return 1;
        }
        else if (left.draw < right.draw)
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByLose(ClubOccupyRateInfo left, ClubOccupyRateInfo right)
    {
        if (left.lose > right.lose)
        {
            return 1;
        }
        else if (left.lose < right.lose)
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByPoint(ClubOccupyRateInfo left, ClubOccupyRateInfo right)
    {
        if (left.point > right.point)
        {
            return 1;
        }
        else if (left.point < right.point)
        {
            return -1;
        }
        return 0;
    }
}
