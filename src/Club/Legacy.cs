/*
 * Holds the client-side state of a club occupation mode. OccupyParty keeps the users in one
 * field's position slots together with that party's occupation rate. OccupyClubInfo groups a
 * club's parties and fields with its stadium, streak and point values. Parties are keyed by field
 * number, and users by a field/slot pair or a user key, so adding a party or user first drops any
 * entry with the same key. Slot users are created by SetUsers and later replaced in place, which
 * keeps the list length fixed, while team size limits are read from ClubOccupyDefineTBL on each
 * access.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Club
{
    /// <summary>
    /// 파티.
    /// </summary>
    public class OccupyParty
    {
        public int                  matchIdx;       // 매치 번호.
        /// <summary>
        /// Acts as the party's key: IsFindParty and the OccupyClubInfo party lookups match on it,
        /// and SetUsers copies it into every slot user.
        /// </summary>
        public int                  fieldIdx;       // 필드 번호.
        /// <summary>
        /// Only assigned in the constructor, so the same list object is kept for the life of the
        /// party and only its contents change.
        /// </summary>
        public List<OccupyUser>     users { get; private set; }
        public ClubOccupyRateInfo  partyPoint;     // 파티 점령율.
        /// <summary>
        /// 생성자.
        /// </summary>
        public OccupyParty()
        {
            // Capacity comes from the table's team maximum so SetUsers can fill it without
            // resizing; the list itself starts empty.
            users = new List<OccupyUser>(maxUserCount);
            // fieldIdx still holds its default 0 here, since it can only be assigned after
            // construction, and the rate info is built with that value.
            partyPoint = new ClubOccupyRateInfo(fieldIdx);
        }
        /// <summary>
        /// Both limits are looked up in the table on every read rather than cached.
        /// </summary>
        public int minUserCount { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMin); } }
        public int maxUserCount { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMax); } }
        public bool isAbleSubmit { get { return IsAbleSubmit(); } }
        /// <summary>
        /// 클리어.
        /// </summary>
        public void Clear()
        {
            // Resets each user and the rate info but keeps the list entries, so slot count and
            // order survive a clear.
            for (int i = 0; i < users.Count; i++)
                users[i].Clear();
            partyPoint.Reset();
        }
        /// <summary>
        /// 포지션 슬롯별 유저 추가.
        /// </summary>
        public void SetUsers()
        {
            // Slot numbers are 1-based: with a maximum of 5, users for slots 1 through 5 are
            // appended with this party's fieldIdx. The list is not emptied first, so a second call
            // appends another set.
            for (int i = 0; i < maxUserCount; i++)
                users.Add(new OccupyUser(fieldIdx, i + 1));
        }
        /// <summary>
        /// 유저 추가.
        /// </summary>
        public void Add(OccupyUser _user)
        {
            if (_user == null) return;
            // An existing user in the same field/slot is removed before the new one is appended,
            // so the new user ends up at the end of the list, not at the old index.
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].IsFindUser(_user.fieldIdx, _user.slotIdx))
                    users.Remove(users[i]);
            }
            users.Add(_user);
        }
        /// <summary>
        /// 유저 제거.
        /// </summary>
        public void Remove(int _userKey)
        {
            // Matches on userKey and shrinks the list, unlike Reset_UserInfo, which keeps the slot
            // in place.
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].userKey == _userKey)
                    users.Remove(users[i]);
            }
        }
        /// <summary>
        /// 유저 찾기.
        /// </summary>
        public OccupyUser Get(OccupyUser _user)
        {
            if (_user == null) return null;
            // Compares by reference, so the result is either the passed instance or null; it works
            // as a membership test.
            foreach (OccupyUser user in users) if (user == _user) return user;
            return null;
        }
        /// <summary>
        /// 유저 찾기.
        /// </summary>
        public OccupyUser At(int _userKey)
        {
            // Zero or negative keys never reach the search and always yield null.
            if (_userKey < 1) return null;
            foreach (OccupyUser user in users) if (user.IsFindUser(_userKey)) return user;
            return null;
        }
        /// <summary>
        /// 슬롯 번호에 해당하는 유저 찾기.
        /// </summary>
        public OccupyUser At(int _fieldIdx, int _slotIdx)
        {
            // No range check here, unlike the key overload; the first match in list order wins.
            foreach (OccupyUser user in users) if (user.IsFindUser(_fieldIdx, _slotIdx)) return user;
            return null;
        }
        /// <summary>
        /// 선발 제출.
        /// </summary>
        public bool IsAbleSubmit()
        {
            if (users == null) return false;
            // Bounds are inclusive: with min 3 and max 5, counts 3, 4 and 5 pass. The count
            // includes every entry in the list, including slot entries created by SetUsers.
            if (minUserCount <= users.Count &&
                users.Count <= maxUserCount) return true;
            return false;
        }
        /// <summary>
        /// 필드번호가 일치한가.
        /// </summary>
		public bool IsFindParty(int _fieldIdx) { return fieldIdx == _fieldIdx; }
        /// <summary>
        /// 전술 정보 초기화.
        /// </summary>
        public void Reset_ChangeInfo(int _userKey)
        {
            OccupyUser user = At(_userKey);
            if (user == null) return;
            // Unknown keys are ignored; only the found user's change info is cleared.
            user.changeInfo.Clear();
        }
        /// <summary>
        /// 전술 정보 초기화.
        /// </summary>
        public void Reset_ChangeInfo(int _fieldIdx, int _slotIdx)
        {
            OccupyUser user = At(_fieldIdx, _slotIdx);
            if (user == null) return;
            user.changeInfo.Clear();
        }
        /// <summary>
        /// 전술 정보 갱신.
        /// </summary>
        public void Refresh_ChangeInfo(int _userKey, int _reqSec)
        {
            OccupyUser user = At(_userKey);
            if (user == null) return;
            // The change info is stamped with the local user's key from UserBase, not the _userKey
            // used for the lookup, together with the given seconds.
            user.changeInfo.Set(Singleton<UserBase>.Inst.nUserKey, _reqSec);
        }
        /// <summary>
        /// 유저키 초기화.
        /// </summary>
        public void Reset_UserInfo(int _userKey)
        {
            // The matching entry is replaced by a fresh OccupyUser that keeps only its field and
            // slot numbers, so the slot stays at the same index. Only the first match is reset.
            if (_userKey < 1) return;
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].IsFindUser(_userKey))
                {
                    users[i] = new OccupyUser(users[i].fieldIdx, users[i].slotIdx);
                    break;
                }
            }
        }
        /// <summary>
        /// 셀 정보 갱신.
        /// </summary>
        public void Refresh_UserInfo(int _fieldIdx, int _slotIdx, OccupyUser _user)
        {
            // Overwrites the entry at the matching field/slot index with _user as given, keeping
            // list order; if no slot matches, nothing is added.
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].IsFindUser(_fieldIdx, _slotIdx))
                {
                    users[i] = _user;
                    break;
                }
            }
        }
        /// <summary>
        /// 랭크별 정렬.
        /// </summary>
        public void Sort_Party()
        {
			// Reorders the users list in place, so indexes used by earlier lookups no longer hold.
			users.Sort(Utility.CompareByOccupyParty);
        }
    }
    /// <summary>
    /// 클럽 정보.
    /// </summary>
    public class OccupyClubInfo
    {
        public ClubBase         clubBase { get; private set; }
        public List<OccupyParty>    parties { get; private set; }
        public List<OccupyField>    fields { get; private set; }
        public int              stadiumID;
        /// <summary>
        /// True only for a positive stadiumID; 0, the value after construction and Clear, counts as
        /// not submitted.
        /// </summary>
        public bool             isSubmit { get { return (0 >= stadiumID ? false : true); } }
        public int              successive;
        /// <summary>
        /// Only changed through SetPoint, or reset to 0 by Clear.
        /// </summary>
        public int              clubPoint { get; private set; }
        public bool             isJoin;
        public bool             isPlayer;
        /// <summary>
        /// 생성자.
        /// </summary>
        public OccupyClubInfo()
        {
            clubBase = new ClubBase();
            parties = new List<OccupyParty>();
            fields = new List<OccupyField>();
            stadiumID = 0;
            successive = 0;
            clubPoint = 0;
            isJoin = false;
            isPlayer = false;
        }
        /// <summary>
        /// 클리어.
        /// </summary>
        public void Clear()
        {
            // Parties and fields are cleared in place and stay in their lists; only scalar state
            // goes back to defaults.
            clubBase.Clear();
            for (int i = 0; i < parties.Count; i++) parties[i].Clear();
            for (int i = 0; i < fields.Count; i++) fields[i].Clear();
            stadiumID = 0;
            successive = 0;
            clubPoint = 0;
            isJoin = false;
            isPlayer = false;
        }
        /// <summary>
        /// 필드 참여.
        /// </summary>
        public void SetJoinFields(bool isJoin)
        {
            // The parameter shadows the field of the same name, so only the field entries change
            // and the club's own isJoin is left as it was.
            for (int i = 0; i < fields.Count; i++) fields[i].isJoin = isJoin;
        }
        /// <summary>
        /// 필드 추가.
        /// </summary>
        public void Add(OccupyField _field)
        {
            if (_field == null) return;
            // Unlike adding a party, no check for an existing field number is made, so duplicates
            // can exist and At_Field returns the first.
            fields.Add(_field);
        }
        /// <summary>
        /// 필드 제거.
        /// </summary>
        public void Remove(OccupyField _field)
        {
            if (_field == null) return;
            for (int i = 0; i < fields.Count; i++)
            {
                // Matches by reference, and List.Remove drops the first occurrence of that
                // instance.
                if (fields[i] == _field)
                    fields.Remove(_field);
            }
        }
        /// <summary>
        /// 필드 찾기.
        /// </summary>
        public OccupyField Get(OccupyField _field)
        {
            if (_field == null) return null;
            foreach (OccupyField field in fields) if (field == _field) return field;
            return null;
        }
        /// <summary>
        /// 필드 번호에 해당하는 필드 찾기.
        /// </summary>
        public OccupyField At_Field(int _fieldIdx)
        {
            // Field numbers start at 1, so 0 or negative input returns null without searching.
            if (_fieldIdx < 1) return null;
            foreach (OccupyField field in fields) if (field.IsFindField(_fieldIdx)) return field;
            return null;
        }
        /// <summary>
        /// 팔티 추가.
        /// </summary>
        public void Add(OccupyParty _party)
        {
            if (_party == null) return;
            for (int i = 0; i < parties.Count; i++)
            {
                // Keeps at most one party per field number: any party with the same fieldIdx is
                // removed before the new one is appended.
                if (parties[i].IsFindParty(_party.fieldIdx))
                    parties.Remove(parties[i]);
            }
            parties.Add(_party);
        }
        /// <summary>
        /// 팔티 제거.
        /// </summary>
        public void Remove(OccupyParty _party)
        {
            if (_party == null) return;
            for (int i = 0; i < parties.Count; i++)
            {
                if (parties[i] == _party)
                    parties.Remove(_party);
            }
        }
        /// <summary>
        /// 팔티 찾기.
        /// </summary>
        public OccupyParty Get(OccupyParty _party)
        {
            if (_party == null) return null;
            foreach (OccupyParty party in parties) if (party == _party) return party;
            return null;
        }
        /// <summary>
        /// 필드 번호에 해당하는 팔티 찾기.
        /// </summary>
        public OccupyParty At_Party(int _fieldIdx)
        {
            // Same 1-based rule as At_Field; the first party with a matching fieldIdx is returned.
            if (_fieldIdx < 1) return null;
            foreach (OccupyParty party in parties) if (party.IsFindParty(_fieldIdx)) return party;
            return null;
        }
        /// <summary>
        /// 유저 정보 초기화.
        /// </summary>
        public void Reset_UserInfo()
        {
            // Clears the local user out of every party's slots, leaving empty slot entries, so
            // slot counts stay unchanged.
            for (int i = 0; i < parties.Count; i++)
                parties[i].Reset_UserInfo(Singleton<UserBase>.Inst.nUserKey);
        }
        /// <summary>
        /// 경기장 ID 설정.
        /// </summary>
        public void SetStadiumID(int _stadiumID) { stadiumID = _stadiumID; }
        /// <summary>
        /// 클럽 베이스 설정.
        /// </summary>
        public void SetClubBase(ClubBase _clubBase) { clubBase = _clubBase; }
        /// <summary>
        /// 클럽 점수 설정.
        /// </summary>
        public void SetPoint(int _clubPoint) { clubPoint = _clubPoint; }
        /// <summary>
        /// 클럽키가 일치한가.
        /// </summary>
        public bool IsFindClub(int clubKey) { return (clubBase.clubKey == clubKey ? true : false); }
        /// <summary>
        /// 랭크별 정렬.
        /// </summary>
        public void Sort_Field()
        {
			// Reorders fields in place using Utility.CompareByOccupyField; parties are not
			// reordered.
			fields.Sort(Utility.CompareByOccupyField);
        }
    }
}
