/*
 * Holds the state of a club search screen (name, level, join-type filter, sort order and page) and
 * sends it as a club search request through Net.GProtocol. Reset returns the criteria to defaults,
 * OnSearch sends them, and OnNextPage advances the page when the current results look full.
 * lstResult is set to null by Initialize and never assigned here, so it must be assigned before
 * OnNextPage runs.
 */
using System.Collections.Generic;
namespace Club
{
    public class SearchInfo
    {
        public enum SearchState
        {
            Normal,
            JoinSend,   // 단체 가입신청 하기 :: 체크된 클럽에 한해서 가입신청만 보낸다. 클럽장이 가입허가-관리 에서 처리
            Invite,     // 단체 스카우트     :: 체크된 클럽에 한해서 초대를 보낸다. 유저가 클럽가입-초대에서 처리
        }
        public enum FilterType
        {
            None,       // 전체
            JM_Sign,    // 가입방식 - 공개
            JM_Free,    // 가입방식 - 가입 신청 필요
            Max,
        }
        /// <summary>
        /// Values run 0 to 8 before Max at 9, and Default and Top100 are both aliases of
        /// ClubWarRank_Desc (8), the value Reset selects.
        /// </summary>
        public enum SortType
        {
            APoint_Desc,
            APoint_Asc,
            AccAPoint_Desc,
            AccAPoint_Asc,
            Member_Desc,
            Member_Asc,
            Overall_Desc,
            Overall_Asc,
            ClubWarRank_Desc,
            Max,

            Default = SortType.ClubWarRank_Desc,
            Top100  = SortType.ClubWarRank_Desc
        }

        public List<ClubSearch> lstResult;

        public SearchInfo.SearchState searchState;

        public string clubName;
        public byte clubLevel;
        public FilterType filterType;
        public SortType sortType;

        public byte pageNO;
        public int joinSendCount;   // 가입신청 하기 한 수
        public int inviteCount;     // 스카우트 한 수

        public bool isRefresh;
        public bool isLastPage;

        private int minCount
        {
            get
            {
                return 10;
            }
        }

        public byte filterNo
        {
            get
            {
                return GetFilterNO();
            }
        }

        public void Initialize()
        {
            this.lstResult = null;
            this.Reset();
        }
        public void Destroy()
        {
            this.Initialize();
        }

        /// <summary>
        /// Clears the criteria and flags but leaves lstResult, joinSendCount and inviteCount
        /// untouched.
        /// </summary>
        public void Reset()
        {
            this.searchState = SearchState.Normal;
            this.clubName = string.Empty;
            this.clubLevel = 0;
            this.filterType = FilterType.None;
            this.sortType = SortType.ClubWarRank_Desc;

            this.pageNO = 0;

            this.isLastPage = false;
            this.isRefresh = false;
        }

        /// <summary>
        /// None and any unmatched value such as Max map to 100, JM_Sign maps to 0 and JM_Free maps
        /// to 1.
        /// </summary>
        private byte GetFilterNO()
        {
            byte filterNo = 100;
            switch (this.filterType) {
            case FilterType.None:       filterNo = 100; break;
            case FilterType.JM_Sign:    filterNo = 0; break;
            case FilterType.JM_Free:    filterNo = 1; break;
            }
            return filterNo;
        }

        public void OnDefault()
        {
            Reset();
            OnSearch();
        }

        public void OnSearch(bool bRefresh = true)
        {
            this.isRefresh = bRefresh;
            // sortType is sent as its byte value, so the enum values must stay within 0 to 255.
            Net.GProtocol.OnSend_R_CLUB_SEARCH(
                this.clubName,
                this.clubLevel,
                this.filterNo,
                (byte)this.sortType,
                this.pageNO);
        }

        public void OnNextPage()
        {
            // Only a page holding at least minCount (10) results counts as full; a shorter page,
            // or a set isLastPage, stops paging, and otherwise the request goes out with isRefresh
            // false.
            if (this.lstResult.Count >= this.minCount) {
                if (!this.isLastPage) {
                    this.pageNO++;
                    this.OnSearch(false);
                }
            }
        }
    }
}
