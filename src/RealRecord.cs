/*
 * Holds one player's real game record: identifiers, base attributes such as enchant, rank, style
 * and position, and 19 float statistics indexed by PlayerBaseRecord. An instance is built from
 * explicit ids with all statistics at zero, or from a PlayerBase whose base info and baseRecord
 * array are copied in. Statistics are read and written through GetRecord/SetRecord or the
 * bounds-checked indexer, and Inning and InningString derive pitched innings from the OUT entry.
 * CopyTo and Clone duplicate ids, year and statistics into another instance.
 */
using UnityEngine;

public class RealRecord : IRecord
{
    public RealRecord(int _uID, int _pID, int _tID)
    {
        uID = _uID;
        subID = _pID;
        teamID = _tID;
        // Nineteen slots, one per PlayerBaseRecord index used by the loops below; a new float
        // array starts all zero.
        record = new float[19];
    }


    public RealRecord(PlayerBase playerBase)
    {
        subID = playerBase.playerID;
        teamID = playerBase.teamID;

        uID = playerBase.uniqueID;

        SetBaseInfo(playerBase.playerEnchant, playerBase.rank, (byte)playerBase.playStyle, (int)playerBase.mainPosition, playerBase.year);

        record = new float[19];

        // SetRecord skips zero or negative values, so those slots keep the 0 the new array holds.
        for (int i = 0; i < 19; i++)
        {
            SetRecord((PlayerBaseRecord)i, playerBase.playerData.baseRecord[i]);
        }
    }

    #region IRecord implement
    public int uID
    {
        get; private set;
    }

    public int subID
    {
        get; private set;
    }

    public int teamID
    {
        get; private set;
    }

    public int uniqueID
    {
        get { return uID; }
    }
    public int playerUID
    {
        get { return subID; }
    }

    public RecordType recordType { get { return RecordType.Real; } }
    #endregion IRecord implement

    #region Base properties
    public byte enchant
    {
        get; private set;
    }

    public byte rank
    {
        get; private set;
    }

    public byte playStyle
    {
        get; private set;
    }

    public byte position
    {
        get; private set;
    }

    public byte order
    {
        get; private set;
    }

    public int year
    {
        get; private set;
    }
    #endregion Base properties

    #region Play Status properties
    public bool isGamePlay
    {
        // The player counts as in the lineup only when order is above zero; order is stored as a
        // byte.
        get { return 0 < order; }
    }

    public bool isPitcher
    {
        get
        {
            return 10 <= position && position <= 12;
        }
    }
    #endregion Play Status properties

    #region Record properties
    public float[] record
    {
        get; private set;
    }

    public float Inning
    {
        get { return GetRecord(PlayerBaseRecord.OUT); }
    }

    public string InningString
    {
        get
        {
            // The stored value counts thirds of an inning: 2.3333 times 3 gives 6.9999, plus 0.01
            // truncates to 7 outs, so 2 innings and 1/3; the 0.01 keeps float error from dropping
            // an out.
            int outCount = (int)(Inning * 3.0f + 0.01);
            int inning = outCount / 3;
            int remain = outCount % 3;

            if (remain == 0)
            {
                return inning.ToString();
            }
            else if (0 < inning)
            {
                return string.Format("{0}\n{1}/3", inning, remain);
            }
            else
            {
                // Fewer than three outs shows only the fraction, e.g. 2 outs gives 2/3.
                return string.Format("{0}/3", remain);
            }
        }
    }
    #endregion Record properties

    public void Reset()
    {
        for (int i = 0; i < record.Length; i++)
        {
            record[i] = 0.0f;
        }
    }

    #region Base Functions
    /// <summary>
    /// Only positive values are stored, so this cannot lower a slot to zero; Reset or the indexer
    /// can.
    /// </summary>
    public void SetRecord(PlayerBaseRecord type, float value)
    {
        if (0.0f < value)
        {
            record[(int)type] = value;
        }
    }

    public float GetRecord(PlayerBaseRecord type)
    {
        // Unlike the indexer there is no bounds check, so type must map to 0..18.
        return record[(int)type];
    }

    public float this[int index]
    {
        get
        {
            // Out-of-range reads give 0 and out-of-range writes are ignored; in-range writes
            // accept values of any sign.
            return 0 <= index && index < 19 ? record[index] : 0.0f;
        }

        set
        {
            if (0 <= index && index < 19)
            {
                record[index] = value;
            }
        }
    }
    #endregion Function

    #region Renew Function
    //called when this created
    public void SetBaseInfo(int _enchant, int _rank, byte style, int _position, int _year)
    {
        enchant = (byte)_enchant;
        rank = (byte)_rank;
        playStyle = style;
        position = (byte)_position;
        year = _year;
    }

    public void SetGamePlay(int _order)
    {
        order = (byte)_order;
        LOG("gplayerUID: {0}, order: {1}", playerUID, _order);
    }


    //called when need to synchonize
    public void CopyTo(RealRecord objRecord)
    {
        // Copies ids, year and the 19 statistics into objRecord's existing array; its other base
        // fields are left as they were.
        objRecord.uID = uID;
        objRecord.subID = subID;
        objRecord.teamID = teamID;
        objRecord.year = year;

        for (int i = 0; i < 19; i++)
        {
            objRecord.record[i] = record[i];
        }
    }

    public RealRecord Clone()
    {
        RealRecord objRecord = new RealRecord(uniqueID, playerUID, teamID);
        CopyTo(objRecord);
        return objRecord;
    }
    #endregion Renew Function

    protected void LOG(string format, params object[] args)
    {
    }
}
