/*
 * Searches the player table by name, kind, year, team and position and returns the IDs of matching
 * players. On the first Action call, or the first after Cleanup, Setting builds one PlayerInfo per
 * table entry. Filter lowercases the query name and stores its hash. Each PlayerInfo computes
 * hashes of its four name forms lazily and compares them before any string comparison. Refresh
 * drops those cached hashes, and Cleanup empties the list so the next search rebuilds it.
 */
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 선수 검색기
/// </summary>
public class PlayerSearch : Singleton<PlayerSearch>
{
    // 검색 조건
    public class Filter
    {
        public string name;
        public int nameNo;  // name 해쉬
        public int kind;
        public int year;

        public List<int> lstTeam;
        public List<int> lstPos;

        /// <summary>
        /// A null or empty name gives nameNo 0, which Filtering treats as no name condition.
        /// Otherwise the name is lowercased so it can match the lowercased player names.
        /// </summary>
        public Filter(string _name, int _kind, int _year, List<int> _lstTeam, List<int> _lstPos)
        {
            if (string.IsNullOrEmpty(_name))
            {
                name = string.Empty;
                nameNo = 0;
            }
            else
            {
                name = _name.ToLower();
                nameNo = name.GetHashCode();
            }

            kind = _kind;
            year = _year;

            lstTeam = _lstTeam;
            lstPos = _lstPos;
        }

        #region Func.
        public bool IsTeam(int teamNO)
        {
            // A null or empty team list accepts every team.
            if (null == lstTeam || 0 >= lstTeam.Count)
                return true;

            bool isTeam = false;
            foreach (var t in lstTeam)
            {
                if (t == teamNO)
                {
                    isTeam = true;
                    break;
                }
            }

            return isTeam;
        }

        public bool IsPosition(int pos)
        {
            // A null or empty position list accepts every position.
            if (null == lstPos || 0 >= lstPos.Count)
                return true;

            bool isPos = false;
            foreach (var p in lstPos)
            {
                if (p == pos)
                {
                    isPos = true;
                    break;
                }
            }

            return isPos;
        }
        #endregion
    }

    // 선수 정보
    public class PlayerInfo
    {
        private PlayerData _data;

        // etc
        private int _name;      // 각 선수 검색용
        private int _fullName;  // 각 선수 검색용
        private int _firstName; // 각 선수 검색용
        private int _lastName;  // 각 선수 검색용
        private int _team;      // 검색용

        public PlayerData player { get { return _data; } }
        public int playerID { get { return _data.playerID; } }
        /// <summary>
        /// Zero means the hash is not cached yet, so the first read stores it. A name whose hash
        /// really is 0 is hashed again on every read.
        /// </summary>
        public int nameNO { get { return 0 != _name ? _name : _name = _data.nameData.GetHashCode(); } }
        public int fullNameNO { get { return 0 != _fullName ? _fullName : _fullName = _data.fullNameData.GetHashCode(); } }
        public int firstNameNO { get { return 0 != _firstName ? _firstName : _firstName = _data.firstNameData.GetHashCode(); } }
        public int lastNameNO { get { return 0 != _lastName ? _lastName : _lastName = _data.lastNameData.GetHashCode(); } }
        public int year { get { return _data.year; } }
        public int kind { get { return _data.kind; } }
        public int team { get { return _team; } }
        public int position { get { return _data.mainPosition; } }
        /// <summary>
        /// A player is hidden when hideOff is 0.
        /// </summary>
        public bool hide { get { return 0 == _data.hideOff; } }

        public PlayerInfo(PlayerData data, int team)
        {
            _data = data;

            _name = 0;
            _fullName = 0;
            _firstName = 0;
            _lastName = 0;

            _team = team;
        }

        #region Func.
        public void Reset() { _name = 0; _fullName = 0; _firstName = 0; _lastName = 0; }

        public bool Filtering(Filter filter)
        {
            // Hidden players are dropped only when a name is searched. The query hash must equal
            // one of the four cached hashes. Then every form whose hash equals it must also match
            // the query as lowercase text.
            if (0 != filter.nameNo)
            {
                if (hide) return false;

                if (filter.nameNo != nameNO &&
                    filter.nameNo != fullNameNO &&
                    filter.nameNo != firstNameNO &&
                    filter.nameNo != lastNameNO)
                    return false;

                if (filter.nameNo == nameNO && filter.name != _data.name.ToLower()) return false;
                if (filter.nameNo == fullNameNO && filter.name != _data.fullName.ToLower()) return false;
                if (filter.nameNo == firstNameNO && filter.name != _data.firstName.ToLower()) return false;
                if (filter.nameNo == lastNameNO && filter.name != _data.lastName.ToLower()) return false;
            }

            // A year of 0 or less means any year.
            if (0 < filter.year)
            {
                if (year != filter.year)
                    return false;
            }

            // A kind of 0 means any kind.
            if (0 != filter.kind)
            {
                if (kind != filter.kind) return false;
            }

            // A player with team 0 skips the team check, so it passes any team list.
            if (0 < team)
            {
                if (!filter.IsTeam(team))
                    return false;
            }

            if (!filter.IsPosition(position)) return false;

            return true;
        }
        #endregion
    }

    /// <summary>
    /// The capacity comes from the table count, but the list stays empty until Setting fills it.
    /// </summary>
    private List<PlayerInfo> lstPlayer = new List<PlayerInfo>(PlayerTBL.GetCount());



    /// <summary>
    /// 선수 검색
    /// </summary>
    /// <param name="filter"></param>
    /// <param name="_res"></param>
    /// <returns> 결과가 0보다 클때 True </returns>
    public static bool Action(Filter filter, out IEnumerable<int> _res)
    {
        // isValid is false while the list is empty, so the list is built before filtering.
        if (!Inst.isValid) Inst.Setting();
        // Count() runs the whole query once. _res stays a deferred query, so each later
        // enumeration runs Filtering again. If nothing matches, the method returns false and _res
        // is an empty sequence.
        if (0 >= (_res = Inst.lstPlayer.Where(it => it.Filtering(filter)).Select(it => it.playerID)).Count())
            return false;

        return true;
    }

    public static void Refresh()
    {
        // Clears the cached name hashes so the next search computes them again from the player
        // data.
        foreach (var it in Inst.lstPlayer) it.Reset();
    }

    public static void Cleanup() { Inst.lstPlayer.Clear(); }

    #region etc
    private bool isValid { get { return null != lstPlayer && 0 < lstPlayer.Count; } }

    private void Setting()
    {
        PlayerDefineKindData kindData = null;
        foreach (var it in PlayerTBL.GetPlayerDataList())
        {
            var data = it.Value;
            int teamNo = data.teamNo;
            // kindData is reused while consecutive entries share a kind, so a run of same-kind
            // players needs only one lookup.
            if (null == kindData || kindData.kindID != data.kind)
                kindData = PlayerDefineKindTBL.GetKindData(data.kind);
            // Players whose kind is marked team joker are stored with team 0.
            if (null != kindData && kindData.isTeamJoker)
                teamNo = 0;
            lstPlayer.Add(new PlayerInfo(data, teamNo));
        }
    }
    #endregion
}
