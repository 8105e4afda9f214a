/*
 * Holds one field of a stadium: its next-match countdown, the user's rank and join flag, its point
 * total and a change counter, with the display name looked up from stadium and field index. The
 * constructor and Clear reset every value to zero or false in the same way, and writing
 * newMatchTime arms newMatchTimer.
 */
using Club;

namespace Club
{
    public class OccupyField
    {
        public ExpireTimer newMatchTimer;
        public int newMatchTime
        {
            get
            {
                // Reads the timer's seconds rather than a stored value.
                return this.newMatchTimer.seconds;
            }
            set
            {
                this.newMatchTimer.Active(value);
            }
        }
        public int joinCount;
        public int myRank;
        public int stadiumID;
        public int fieldIdx;
        public long fieldPoint;
        public int changeCount;
        public bool isChange
        {
            get
            {
                // Any positive changeCount, for example 1, reports a change.
                if(0 < changeCount)
                {
                    return true;
                }

                return false;
            }
        }
        public bool isJoin;

        public string fieldName
        {
            get
            {
                return this.GetFieldName();
            }
        }

        public OccupyField()
        {
            this.newMatchTime = 0;
            fieldPoint = 0;
            joinCount = 0;
            myRank = 0;
            stadiumID = 0;
            fieldIdx = 0;
            fieldPoint = 0;
            changeCount = 0;
            this.isJoin = false;
        }

        public void Clear()
        {
            this.newMatchTime = 0;
            fieldPoint = 0;
            joinCount = 0;
            myRank = 0;
            stadiumID = 0;
            fieldIdx = 0;
            fieldPoint = 0;
            changeCount = 0;
            this.isJoin = false;
        }

        public string GetFieldName()
        {
            // fieldIdx is taken as 1-based: field 1 becomes index 0 in the lookup.
            return Utility.GetFieldName(stadiumID, fieldIdx - 1);
        }

        public bool IsFindField(int _fieldIdx)
        {
            return (this.fieldIdx == _fieldIdx);
        }
    }
}
