/*
 * Tracks one stadium's occupation contest: the club holding it, its fields, its table data, and
 * two countdowns that split time into a reception phase and a running phase. Callers set stadiumID
 * before SetStadium fills stadiumInfo from the table. They set userStadiumID so that isUserOccupy
 * can tell whether this is the stadium the user's club picked. Clear drops the holding club and
 * resets each field, after which isEmptyClub reports true.
 */
using System.Collections.Generic;
using System;

using Club;

namespace Club
{
    public class Occupy
    {
        public OccupyClubInfo occupiedClub;
        public List<OccupyField> fields;
        public ClubOccupyInfoData stadiumInfo;
        public int stadiumID;
        /// <summary>
        /// The constructor creates neither timer, so both must be assigned before startTime,
        /// ingTime or the phase checks are used.
        /// </summary>
        public ExpireTimer startTimer;
        public int startTime
        {
            set
            {
                this.startTimer.Active(value);
            }
        }
        public ExpireTimer ingTimer;
        public int ingTime
        {
            set
            {
                this.ingTimer.Active(value);
            }
        }

        public bool isVaildStadium
        {
            get
            {
                // Stays true until SetStadium runs, because the constructor sets a fresh object; a
                // stadiumID with no table row then makes it false.
                return (null != this.stadiumInfo);
            }
        }

        public bool isEmptyClub
        {
            get
            {
                return this.IsEmptyOccupied();
            }
        }
        public bool isVaild
        {
            get
            {
                return this.IsVaildOccupy();
            }
        }
        public bool isTodayOccupy
        {
            get
            {
                return this.IsTodayOccupy();
            }
        }
        public bool isUserOccupy
        {
            get
            {
                return this.IsUserSelectOccupy();
            }
        }
        public int joinCount;
        // 유저 선택한 구장
        public int userStadiumID;
        // 필드 총 점수
        private int occupyPoint;

        public Occupy()
        {
            this.occupiedClub = new OccupyClubInfo();
            this.stadiumInfo = new ClubOccupyInfoData();
            this.fields = new List<OccupyField>();
        }

        public void Clear()
        {
            this.occupiedClub = null;
            for (int idx = 0; idx < this.fields.Count; ++idx)
            {
                this.fields[idx].Clear();
            }
        }

        public void SetStadium()
        {
            this.stadiumInfo = ClubOccupyInfoTBL.GetData(this.stadiumID);
        }
        public void SetUserStadium(int userStadiumID)
        {
            this.userStadiumID = userStadiumID;
        }

        public void SetOccupiedClub(OccupyClubInfo _occupiedClub)
        {
            this.occupiedClub = _occupiedClub;
        }

        public void SetPoint(int _occupyPoint)
        {
            this.occupyPoint = _occupyPoint;
        }

        public bool IsIng()
        {
            // Running means the start countdown has ended but the in-progress one has not.
            return this.startTimer.isExpire && !this.ingTimer.isExpire;
        }

        public bool IsReceive()
        {
            // Both countdowns still running marks the phase before the contest starts.
            return !this.startTimer.isExpire && !this.ingTimer.isExpire;
        }

        private bool IsEmptyOccupied()
        {
            if (null != this.occupiedClub)
            {
                // A club key below 1, such as 0, counts as no holder, and so does a null
                // occupiedClub.
                return (1 > this.occupiedClub.clubBase.clubKey);
            }
            return true;
        }
        private bool IsTodayOccupy()
        {
            DateTime _nowTime = DateTime.Now;
            // Example: at 23:00 with 7200 seconds left before the start, the start lands at 01:00
            // the next day, so the days differ and the result is false.
            DateTime _ingTime = _nowTime.AddSeconds(this.startTimer.remainTime.TotalSeconds);
            DateTime _startTime = DateTime.Now;

            if (_ingTime.Day == _startTime.Day)
            {
                return true;
            }

            return false;
        }

        private bool IsVaildOccupy()
        {
            return true;
        }

        private bool IsUserSelectOccupy()
        {
            return (this.stadiumID == this.userStadiumID);
        }
    }
}
