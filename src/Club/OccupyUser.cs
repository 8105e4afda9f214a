/*
 * Models a user taking part in club occupation: their stadium, field and slot, play count, status
 * bytes, points and a pending party-change request. The helper classes each reset with Clear and
 * pull values from another instance with CopyTo. OccupyUser.Copy chains these calls so that one
 * user's occupation state overwrites another's. Status flags are stored as bytes and read through
 * properties that treat only the value 1 as true.
 */
using System.Collections.Generic;

namespace Club
{
    public class OccupyUserRewardPoint
    {
        public int win;
        public int draw;
        public int lose;

        public OccupyUserRewardPoint()
        {
            Clear();
        }

        public void Clear()
        {
            win  = 0;
            draw = 0;
            lose = 0;
        }

        /// <summary>
        /// Copies from the argument into this instance; the argument itself is not changed.
        /// </summary>
        public void CopyTo(OccupyUserRewardPoint _point)
        {
            win = _point.win;
            draw = _point.draw;
            lose = _point.lose;
        }
    }

    public class OccupyPartyChange
    {
        public int              reqUserKey;
        public int              registSec;
        public ExpireTimer      cancelTimer;

        public OccupyPartyChange()
        {
            reqUserKey = 0;
            registSec = 0;
            cancelTime = 0;
        }

        /// <summary>
        /// The assigned value is ignored: the setter activates cancelTimer with registSec, so
        /// registSec must be set first. In the constructor and in Clear, registSec is 0 at that
        /// point.
        /// </summary>
        public int      cancelTime { set { cancelTimer.Active(registSec); } }

        public void Clear()
        {
            reqUserKey = 0;
            registSec = 0;
            cancelTime = 0;
        }

        public void CopyTo(OccupyPartyChange _change)
        {
            reqUserKey = _change.reqUserKey;
            registSec = _change.registSec;
            // Because registSec was copied on the line above, the timer is activated with the
            // source's registSec, not with the source timer's seconds.
            cancelTime = _change.cancelTimer.seconds;
        }

        /// <summary>
        /// Stores the request without touching cancelTimer.
        /// </summary>
        public void Set(int _reqUserKey, int _registSec)
        {
            reqUserKey = _reqUserKey;
            registSec = _registSec;
        }

        /// <summary>
        /// A key above zero marks a pending request; 0 or a negative key means there is none.
        /// </summary>
        public bool IsReqChange()
        {
            return 0 < reqUserKey;
        }
    }

    public class OccupyUser : User
    {
        public int                  stadiumID;
        public int                  fieldIdx;
        public int                  slotIdx;
        public long                 userPoint;
        public byte                 playCount;
        public int                  registSec;
        public byte                 btMatching;
        public byte                 btJoin;
        public byte                 btBlindInfo;
        public bool                 isMyUser;
        public ClubOccupyRateInfo   point;
        public OccupyPartyChange    changeInfo;
        public OccupyUserRewardPoint	rewardPoint;
        public ClubOccupyRateInfos  rateInfos;

        public int                  maxPlayCount    { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.PlayCount); } }
        public bool                 isJoin          { get { return (btJoin == 1) ? true : false; } }
        public bool                 isMatching      { get { return (btMatching == 1) ? true : false; } }
        /// <summary>
        /// Uses equality with the table value, so a play count above the maximum does not count as
        /// maxed. With a max of 5, playCount 5 is true, while 4 or 6 is false.
        /// </summary>
        public bool                 isMaxGame       { get { return (playCount == maxPlayCount) ? true : false; } }
        public bool                 isBlindInfo     { get { return (btBlindInfo == 1) ? true : false; } }

        public OccupyUser()
        {
            stadiumID = 0;
            fieldIdx = 0;
            slotIdx = 0;
            userPoint = 0;
            playCount = 0;
            registSec = 0;
            btMatching = 0;
            btJoin = 0;

            btBlindInfo = 0;

            // Built with fieldIdx, which is still 0 here.
            point = new ClubOccupyRateInfo( fieldIdx );
            rewardPoint = new OccupyUserRewardPoint();
            changeInfo = new OccupyPartyChange();
            rateInfos = new ClubOccupyRateInfos();
        }

        public OccupyUser( int fieldIdx, int slotIdx )
        {
            stadiumID = 0;
            this.fieldIdx = fieldIdx;
            this.slotIdx = slotIdx;

            userPoint = 0;
            playCount = 0;
            registSec = 0;
            btMatching = 0;
            btJoin = 0;

            btBlindInfo = 0;

            point = new ClubOccupyRateInfo(this.fieldIdx);
            rewardPoint = new OccupyUserRewardPoint();
            changeInfo = new OccupyPartyChange();
            rateInfos = new ClubOccupyRateInfos();
        }

        /// <summary>
        /// Resets the owned point, reward, change and rate objects in place rather than replacing
        /// them.
        /// </summary>
        public void Clear()
        {
            stadiumID   = 0;
            fieldIdx    = 0;
            slotIdx     = 0;
            userPoint   = 0;
            playCount   = 0;
            registSec   = 0;
            btMatching  = 0;
            btJoin      = 0;

            btBlindInfo = 0;

            point.Reset();
            rewardPoint.Clear();
            changeInfo.Clear();
            rateInfos.Reset();
        }

        public void Copy(OccupyUser _user)
        {
            if (_user == null)
                return;

            // Runs the inherited CopyTo with the source first, then overwrites the occupation
            // fields. rateInfos is not copied and keeps its own contents.
            CopyTo(_user);
            stadiumID   = _user.stadiumID;
            fieldIdx    = _user.fieldIdx;
            slotIdx     = _user.slotIdx;
            userPoint   = _user.userPoint;
            playCount   = _user.playCount;
            registSec   = _user.registSec;
            btMatching  = _user.btMatching;
            btJoin      = _user.btJoin;

            btBlindInfo = _user.btBlindInfo;

            point.CopyTo( _user.point );
            rewardPoint.CopyTo(_user.rewardPoint);
            changeInfo.CopyTo(_user.changeInfo);
        }

        /// <summary>
        /// True when either index is negative, for example fieldIdx -1 with slotIdx 2.
        /// </summary>
        public bool IsContainParty()
        {
            return (fieldIdx < 0 || slotIdx < 0);
        }

        public bool IsPlayer()                          { return (userKey == Singleton<UserBase>.Inst.nUserKey); }
        public bool IsReqChange()                       { return changeInfo.IsReqChange(); }
        /// <summary>
        /// Compares the requester's key, not this user's, with the local user's key from UserBase.
        /// </summary>
        public bool IsMyReqChange()                     { return (changeInfo.reqUserKey == Singleton<UserBase>.Inst.nUserKey); }
        public bool IsFindUser(int _userkey)            { return (userKey == _userkey) ? true : false; }
        public bool IsFindUser(int _fieldIdx, int _slotIdx) { return (fieldIdx == _fieldIdx && slotIdx == _slotIdx); }
    }
}
