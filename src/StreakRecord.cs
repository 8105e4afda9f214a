/*
 * Tracks per-player streaks as pairs of current run length and best run, one Value per Type entry
 * before RecordMax. Callers read a Value, extend it with Renew or end it with Break, and store it
 * back with SetRecord or the indexer, because Value is a struct and reads return copies. CopyTo
 * and Clone duplicate ids, enchant and streaks, optionally collapsing each best run to the current
 * one.
 */
using UnityEngine;
using System;

public class StreakRecord : IRecord
{
    public enum Type
    {
        Game_Hit,
        Game_Homerun,
        Game_RBI,
        Game_Runs,
        Game_Steal,
        Bat_Hit,
        Bat_Homerun,
        Game_QS,
        Bat_Strikeout,
        Bat_Out,
        /// <summary>
        /// Count of streak kinds, used to size and bound the array; kinds added before it extend
        /// the array.
        /// </summary>
        RecordMax
    }

    public StreakRecord(int _uID, int _pID, int _tID, int _enchant = 1, int _rank = 0, byte _playStyle = 0)
    {
        uID = _uID;
        subID = _pID;
        teamID = _tID;
        enchant = (byte)_enchant;
        rank = (byte)_rank;
        playStyle = _playStyle;
        // Every slot starts as a default Value, 0/0.
        record = new StreakRecord.Value[(int)StreakRecord.Type.RecordMax];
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

    public int uniqueID
    {
        get { return uID; }
    }
    public int playerUID
    {
        get { return subID; }
    }

    public RecordType recordType { get { return RecordType.Streak; } }
    #endregion IRecord implement

    #region Record properties
    public Value[] record
    {
        get; private set;
    }
    #endregion Record properties

    public void Reset()
    {
        for (int i = 0; i < (int)StreakRecord.Type.RecordMax; i++)
        {
            // Value(0) sets both the current and the best run to zero.
            record[i] = new Value(0);
        }
    }

    #region Base Functions
    public void SetRecord(Type type, Value value)
    {
        // LOG has an empty body, so this call only evaluates its arguments.
        LOG("player{0}'s {1} {2} => {3}", playerUID, type, GetRecord(type).ToString(), value.ToString());
        record[(int)type] = value;
    }

    public Value GetRecord(Type type)
    {
        // Returns a copy; changing it does not change the stored streak until it is passed back to
        // SetRecord.
        return record[(int)type];
    }

    public Value this[int index]
    {
        get
        {
            // Out-of-range reads give a 0/0 Value and out-of-range writes are ignored.
            return 0 <= index && index < (int)StreakRecord.Type.RecordMax ? record[index] : new Value(0);
        }

        set
        {
            if (0 <= index && index < (int)StreakRecord.Type.RecordMax)
            {
                record[index] = value;
            }
        }
    }
    #endregion Function

    #region Renew Function
    //called when need to synchonize
    public void CopyTo(StreakRecord objRecord, bool isLastValue = false)
    {
        objRecord.uID = uID;
        objRecord.subID = subID;
        objRecord.teamID = teamID;
        objRecord.enchant = enchant;

        for (int i = 0; i < (int)StreakRecord.Type.RecordMax; i++)
        {
            // With isLastValue each entry becomes Value(ongoing), so 3/7 turns into 3/3; otherwise
            // the pair is copied as is.
            objRecord.record[i] = isLastValue ? new Value((int)record[i].ongoing) : record[i];
        }
    }

    public StreakRecord Clone(bool isLastValue = false)
    {
        // Only enchant is passed along, so rank and playStyle take the constructor defaults of 0.
        StreakRecord objRecord = new StreakRecord(uniqueID, playerUID, teamID, enchant);
        CopyTo(objRecord, isLastValue);
        return objRecord;
    }
    #endregion Renew Function

    protected void LOG(string format, params object[] args)
    {
    }

    public struct Value
    {
        public ushort ongoing;
        public ushort maximum;

        public Value(int ongoing, int maximum)
        {
            // Casting to ushort keeps only the low 16 bits of negative or larger ints.
            this.ongoing = (ushort)ongoing;
            this.maximum = (ushort)maximum;
        }

        public Value(int value) : this(value, value) { }

        //true : rank on
        //false : rank fail
        public bool Renew(int value = 1)
        {
            // A zero or negative value leaves the pair unchanged and returns false; otherwise the
            // run grows by one, e.g. 3/3 becomes 4/4 and 2/5 becomes 3/5.
            if (0 < value)
            {
                ongoing++;
                if (maximum < ongoing)
                {
                    maximum = ongoing;
                }
                return true;
            }

            return false;
        }

        //true : break on
        //false : break fail
        public bool Break()
        {
            // Clears the current run but keeps the best, e.g. 4/6 becomes 0/6; returns false when
            // no run was active.
            if (0 < ongoing)
            {
                ongoing = 0;
                return true;
            }

            return false;
        }

        public string ToString()
        {
            // Formats as ongoing/maximum, e.g. 3/7.
            return string.Format("{0}/{1}", ongoing, maximum);
        }

        public static int CompareByOngoing(StreakRecord.Value left, StreakRecord.Value right)
        {
            // Returns -1, 0 or 1, so it fits a Comparison delegate such as List.Sort for ascending
            // order.
            return left.ongoing == right.ongoing ? 0 : (left.ongoing < right.ongoing ? -1 : 1);
        }
        public static int CompareByMaxinum(StreakRecord.Value left, StreakRecord.Value right)
        {
            return left.maximum == right.maximum ? 0 : (left.maximum < right.maximum ? -1 : 1);
        }
    }
}
