/*
 * Holds the state of one occupation match: a home club and an away club, each with its base club
 * data, party of users and field, plus a result record. Setting swaps in both club objects after
 * resetting the current ones. Refresh_AwayUserInfo updates blind flags on the away party's users.
 * The club info compares its key with the ClubManager singleton to tell which side is the local
 * club.
 */
namespace Club
{
    public class OccupyMatchInfo
    {
        public OccupyMatchClubInfo homeClub;
        public OccupyMatchClubInfo awayClub;

        public OccupyMatchResultInfo resultInfo;

        public OccupyMatchInfo()
        {
            homeClub = new OccupyMatchClubInfo();
            awayClub = new OccupyMatchClubInfo();
            resultInfo = new OccupyMatchResultInfo();
        }

        public void Clear()
        {
            homeClub.Clear();
            awayClub.Clear();
            resultInfo.Clear();
        }

        /// <summary>
        /// Does nothing unless both clubs are non-null. Otherwise it clears the current club
        /// objects and the result, then stores the passed references themselves rather than copies.
        /// </summary>
        public void Setting(OccupyMatchClubInfo _homeClub, OccupyMatchClubInfo _awayClub)
        {
            if (_homeClub != null && _awayClub != null)
            {
                Clear();
                homeClub = _homeClub;
                awayClub = _awayClub;
            }
        }

        /// <summary>
        /// Sets the blind byte on every away user whose field and slot both match. The loop does
        /// not stop at the first hit, so all matching users change.
        /// </summary>
        public void Refresh_AwayUserInfo(int fieldIdx, int slotIdx, byte isBlind)
        {
            if (awayClub != null)
            {
                if (awayClub.party.users == null)
                    return;

                for (int i = 0; i < awayClub.party.users.Count; i++)
                {
                    OccupyUser user = awayClub.party.users[i];
                    if (user != null && user.IsFindUser(fieldIdx, slotIdx))
                        user.btBlindInfo = isBlind;
                }
            }
        }

        public bool IsHomeTeam()
        {
            return homeClub.isMyClub;
        }
    }

    public class OccupyMatchClubInfo
    {
        public ClubBase                 clubBase;
        public OccupyParty              party;
        public OccupyField              field;
        public byte                     blindOpenCtn;

        public bool                     isMyClub { get { return IsMyClub(); } }

        public OccupyMatchClubInfo()
        {
            clubBase = new ClubBase();
            party = new OccupyParty();
            field = new OccupyField();
            
            blindOpenCtn = 0;
        }

        public void Clear()
        {
            clubBase.Clear();
            party.Clear();
            blindOpenCtn = 0;
            field.Clear();
        }

        /// <summary>
        /// True only when the new-match timer has expired and every party user has reached the max
        /// play count. An empty party or an unexpired timer gives false. For example, play counts
        /// 5, 5 and 4 against a max of 5 return false at the third user.
        /// </summary>
        public bool IsNewMatch()
        {
            bool isNewMatch = false;
            if (field.newMatchTimer.isExpire == true)
            {
                for (int i = 0; i < party.users.Count; i++)
                {
                    isNewMatch = party.users[i].isMaxGame;

                    if (isNewMatch == false)
                        return false;
                }
            }

            return isNewMatch;
        }

        /// <summary>
        /// False when the ClubManager has no club loaded; otherwise true only if the two club keys
        /// are equal.
        /// </summary>
        bool IsMyClub()
        {
            if (Singleton<ClubManager>.Inst.clubBase != null)
            {
                int key = Singleton<ClubManager>.Inst.clubBase.clubKey;

                return clubBase.clubKey == key;
            }

            return false;
        }
    }
    public class OccupyMatchResultInfo
    {
        public int stadiumID;
        public int fieldIdx;
        public int rank;
        public int rewardGold;
        public int rewardPoint;
        public long remainPoint;
        public long remainPartyPoint;

        public OccupyMatchResultInfo()
        {
            Clear();
        }

        public void Clear()
        {
            stadiumID = 0;
            fieldIdx = 0;
            rank = 0;
            rewardGold = 0;
            rewardPoint = 0;
            remainPoint = 0;
            remainPartyPoint = 0;
        }
    }
}
