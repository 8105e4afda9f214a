using System;
using System.Collections.Generic;

namespace Club
{
    /// <summary>
    /// 클럽 멤버 정보.
    /// </summary>
    public class User
    {
        public int userKey;                             // 유저 키
        public int clubKey;                             // 클럽 키
        public string userName;                         // 유저 이름
        public string introduce;                        // 가입 신청 소개말
        public int nationNO;                            // 국가 번호
        public byte teamNO;                             // 팀 번호
        public int divisionNo;                          // 디비전
        public int teamPower;                           // 팀파워
        public ClubMemberLevel authLevel = ClubMemberLevel.None;   // 클럽 계급
        public int rank;                                // 클럽 내 순위 (0 은 순위 없음)
        public long weekEXP;                            // 주간 경험치
        public long accExp;                             // 누적 경험치
        public byte btFriend;                           // 친구 여부
        public bool isLogin;                            // 접속중
        public ExpireTimer lastExpireTime = new ExpireTimer();     // 마지막 접속 이후 시간

        /// <summary>
        /// The server sends the friend flag as a byte; anything but 0 is a friend.
        /// </summary>
        public bool isFriend { get { return 0 != btFriend; } }

        /// <summary>
        /// Copies the member's fields from _user into this instance, as the Occupy classes' CopyTo
        /// do. The last-login timer is shared, not copied.
        /// </summary>
        public void CopyTo(User _user)
        {
            userKey = _user.userKey;
            clubKey = _user.clubKey;
            userName = _user.userName;
            introduce = _user.introduce;
            nationNO = _user.nationNO;
            teamNO = _user.teamNO;
            divisionNo = _user.divisionNo;
            teamPower = _user.teamPower;
            authLevel = _user.authLevel;
            rank = _user.rank;
            weekEXP = _user.weekEXP;
            accExp = _user.accExp;
            btFriend = _user.btFriend;
            isLogin = _user.isLogin;
            lastExpireTime = _user.lastExpireTime;
        }
    }

    /// <summary>
    /// List of User looked up by userKey. Add does not reject duplicate keys.
    /// </summary>
    public class Users
    {
        private List<User> lstUsers;

        public Users(int capacity = 0)
        {
            lstUsers = new List<User>(capacity);
        }

        /// <summary>
        /// An index at or past the end returns null instead of throwing.
        /// </summary>
        public User this[int i]
        {
            get { return (0 <= i && i < length) ? lstUsers[i] : null; }
        }

        public int length
        {
            get { return null != lstUsers ? lstUsers.Count : 0; }
        }

        public void Add(User user)
        {
            lstUsers.Add(user);
        }

        /// <summary>
        /// Linear scan that returns the first member with this key, or null.
        /// </summary>
        public User Find(int userKey)
        {
            for (int i = 0; i < length; ++i)
            {
                if (lstUsers[i].userKey == userKey)
                    return lstUsers[i];
            }
            return null;
        }

        /// <summary>
        /// A key that is not present does nothing.
        /// </summary>
        public void Remove(int userKey)
        {
            User user = Find(userKey);
            if (null != user)
                lstUsers.Remove(user);
        }

        public void Clear()
        {
            lstUsers.Clear();
        }

        /// <summary>
        /// Drops every member whose key is not in userKeys, so the list matches the server's.
        /// </summary>
        public void Clean(List<int> userKeys)
        {
            lstUsers.RemoveAll(user => !userKeys.Contains(user.userKey));
        }

        /// <summary>
        /// Average team power of the members, 0 with no members.
        /// </summary>
        public int CalcAvgTeamPower()
        {
            if (length <= 0)
                return 0;

            long sum = 0;
            for (int i = 0; i < length; ++i)
                sum += lstUsers[i].teamPower;

            return (int)(sum / length);
        }

        /// <summary>
        /// How many members hold this rank.
        /// </summary>
        public int GetAuthLevelCount(ClubMemberLevel authLevel)
        {
            int count = 0;
            for (int i = 0; i < length; ++i)
            {
                if (lstUsers[i].authLevel == authLevel)
                    ++count;
            }
            return count;
        }

        /// <summary>
        /// Sorts by club rank, first place first; members without a rank (0) go last.
        /// </summary>
        public void SortByRankAsc()
        {
            lstUsers.Sort((lhs, rhs) =>
            {
                int l = 0 < lhs.rank ? lhs.rank : int.MaxValue;
                int r = 0 < rhs.rank ? rhs.rank : int.MaxValue;
                return l.CompareTo(r);
            });
        }
    }
}
