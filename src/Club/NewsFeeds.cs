/*
 * Models a club news feed: each Feed records an event type, an actor name, two integer payloads
 * and a registration time, and turns them into display text by looking up localized strings and
 * game tables. NewsFeeds keeps the feeds in a public list that callers append to, trim from the
 * front, and sort newest-first by time or by index. GetString and GetColorString follow the same
 * case structure for each FeedType but request different string IDs, and several types yield null
 * or an empty string instead of text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Manage;

namespace Club
{
    public class NewsFeeds
    {
        /// <summary>
        /// Values run 0 to 11 in declaration order, and Max is the type of a default-constructed
        /// Feed, which matches no case in either text method and so turns into an empty string.
        /// </summary>
        public enum FeedType
        {
            ClubLevelUp,    // 0
            BuffGet,        // 1
            BuffChange,     // 2
            Donate,         // 3
            Member,         // 4
            Mission,        // 5
            Attendance,     // 6
            PlayerEnchant,  // 7
            PlayerGet,      // 8
            NewNotice,      // 9
            MemberLevel,    // 10
            Max,            // 11
        }
        public class Feed
        {
            public int idx;

            public FeedType feedType;
            public string who;
            /// <summary>
            /// Meaning depends on feedType: ClubLevelUp passes it straight into the format,
            /// BuffChange uses it as a ClubBuffTBL key, Donate as an amount, Member as a sub-case
            /// selector and Attendance as a ClubAddDailyGiftTBL key.
            /// </summary>
            public int value_1;
            /// <summary>
            /// Read only by Donate as a second amount and by MemberLevel, where it is cast to
            /// ClubMemberLevel.
            /// </summary>
            public int value_2;
            public DateTime regDate;

            UIColor boldColor   = new UIColor(32, 38, 64);
            UIColor normalColor = new UIColor(130, 135, 153);

            /// <summary>
            /// Defaults give an empty feed: type Max, empty name, zero payloads and the current
            /// local time.
            /// </summary>
            public Feed() {
                this.idx = 0;
                this.feedType = FeedType.Max;
                this.who = string.Empty;
                this.value_1 = 0;
                this.value_2 = 0;
                this.regDate = DateTime.Now;
            }

            public Feed(int idx, FeedType _type,
                string _who, int _val1, int _val2, int _spanSec)
            {
                this.idx = idx;
                this.feedType = _type;
                this.who = _who;
                this.value_1 = _val1;
                this.value_2 = _val2;
                // Unlike the parameterless constructor, the time comes from the seconds value
                // handed to Utility.GetLocalTime rather than from the clock.
                this.regDate = Utility.GetLocalTime(_spanSec);
            }

            /// <summary>
            /// Month is unpadded while day, hour and minute get two digits, so March 5 at 9:07
            /// becomes "3.05 09:07".
            /// </summary>
            public string GetDateString()
            {
                return string.Format("{0}.{1:D2} {2:D2}:{3:D2}",
                    regDate.Month,
                    regDate.Day,
                    regDate.Hour,
                    regDate.Minute);
            }

            /// <summary>
            /// Builds the plain text by switching on feedType and filling a localized format with
            /// the payloads; BuffGet, Mission, PlayerEnchant and PlayerGet return null, as does
            /// Attendance when a table lookup fails, and an unmatched type or Member sub-case falls
            /// through to an empty string.
            /// </summary>
            public string GetString()
            {
                string itemName = null;
                switch (feedType) {
                case FeedType.ClubLevelUp:
                    // 클럽이 XX 레벨이 되었습니다.
                    return Manage.Utility.GetStringFormat(971011, value_1);
                case FeedType.BuffGet:  return null;
                case FeedType.BuffChange:
                    itemName = null;
                    // Two lookups chain here: the buff row gives the item UID and the item row
                    // gives the name; if either is missing, itemName stays null and is still
                    // passed to the format.
                    ClubBuffData buff = ClubBuffTBL.GetData(value_1);
                    if (null != buff) {
                        ItemTBLData data = ItemTBL.GetData(buff.itemUID);
                        if (null != data) {
                            itemName = data.GetItemName();
                        }
                    }
                    // [XX] 님이 보유 버프 [YYY]을(를) 장착하였습니다.
                    // 님이 보유 버프 [YYY]을(를) 장착하였습니다.
                    return Manage.Utility.GetStringFormat(971013, itemName);
                case FeedType.Donate:
                    StringBuilder sb = new StringBuilder();
                    // [XXXX]만 [YYYY] 개를 클럽 상점에 기부하였습니다
                    // [XXXX]만 -> [CCFF00FF][text]만
                    // 만 [/c] 개
                    // 개 [/c]
                    // 호박 조각
                    if (0 < value_1) {
                        // Integer division truncates, so a value_1 of 25000 gives a count of 2,
                        // and anything from 1 to 9999 gives 0 while still adding this part.
                        int count = value_1 / 10000;
                        sb.Append(Manage.Utility.GetStringFormat(970220, count.ToString()))
                            .Append("호박 조각")
                            .Append(Manage.Utility.GetString(900083));
                        if (0 < value_2) {
                            sb.Append("");
                        }
                    }
                    // The second part is added only for a positive value_2, so with both payloads
                    // at zero the format receives an empty string.
                    if (0 < value_2) {
                        sb.Append(Manage.Utility.GetString(900084)).Append("");
                        sb.Append(Manage.Utility.GetStringFormat(970221, value_2));
                    }
                    return Manage.Utility.GetStringFormat(971014, who, sb.ToString());
                case FeedType.Member:
                    // value_1 picks the wording: 0 and 1 share one string, 2 and 3 each have their
                    // own, and any other value breaks out to the empty string at the end.
                    switch (value_1) {
                    case 0:
                    case 1:
                        // 클럽에 [XXXX]님이 가입하였습니다.
                        return Manage.Utility.GetStringFormat(971015, who);
                    case 2:
                        return Manage.Utility.GetStringFormat(971024, who);
                    case 3:
                        return Manage.Utility.GetStringFormat(971025, who);
                    }
                    break;
                case FeedType.Mission:  return null;
                case FeedType.Attendance:
                    ClubAddDailyGiftData dailyGift = ClubAddDailyGiftTBL.GetGiftData(value_1);
                    // The item lookup is skipped when the gift row is missing, and text is
                    // produced only when both rows exist.
                    ItemTBLData itemData = (null != dailyGift) ? ItemTBL.GetData(dailyGift.rewardItem) : null;
                    // 클럽클럽 [xx]일째 출석! 추가 보상으로 [xxxxx][/c] 아이템 xx개를 모두에게 보내줬어요!
                    if (null != dailyGift && null != itemData) {
                        return Manage.Utility.GetStringFormat(971017, value_1, itemData.GetItemName(), dailyGift.rewardItemCount);
                    }
                    else {
                        return null;
                    }
                case FeedType.PlayerEnchant:    return null;
                case FeedType.PlayerGet:        return null;
                case FeedType.NewNotice:
                    // 새로운 공지가 등록 되었습니다.
                    return Manage.Utility.GetString(971020);
                case FeedType.MemberLevel:
                    // 님의 클럽 등급이 XX최고관리자XX(으)로 변경되었습니다.
                    return Manage.Utility.GetStringFormat(971026, who, Club.Utility.GetAuthName((ClubMemberLevel)value_2));
                }
                return string.Empty;
            }

            /// <summary>
            /// Mirrors GetString case by case, including the null and empty results, but requests a
            /// different string ID for each text-producing case; its locals are declared up front
            /// and reused across cases.
            /// </summary>
            public string GetColorString()
            {
                string itemName = null;
                StringBuilder sb = null;
                ClubAddDailyGiftData dailyGift = null;
                ItemTBLData itemData = null;

                switch (feedType) {
                case FeedType.ClubLevelUp:
                    // 클럽이 XX 레벨이 되었습니다.
                    return Manage.Utility.GetStringFormat(971001, value_1);
                case FeedType.BuffGet:  return null;
                case FeedType.BuffChange:
                    itemName = null;
                    ClubBuffData buff = ClubBuffTBL.GetData(value_1);
                    if (null != buff) {
                        ItemTBLData data = ItemTBL.GetData(buff.itemUID);
                        if (null != data) {
                            itemName = data.GetItemName();
                        }
                    }
                    return Manage.Utility.GetStringFormat(971002, itemName);
                case FeedType.Donate:
                    // Donate text is assembled exactly as in GetString, with the same truncating
                    // division by 10000, before going into a different format string.
                    sb = new StringBuilder();
                    // [XXXX]만 [YYYY] 개를 클럽 상점에 기부하였습니다
                    // [XXXX]만 -> [CCFF00FF][text]만
                    // 만 [/c] 개
                    // 개 [/c]
                    // 호박 조각
                    if (0 < value_1) {
                        int count = value_1 / 10000;
                        sb.Append(Manage.Utility.GetStringFormat(970220, count.ToString()))
                            .Append("호박 조각")
                            .Append(Manage.Utility.GetString(900083));
                        if (0 < value_2) {
                            sb.Append("");
                        }
                    }
                    if (0 < value_2) {
                        sb.Append(Manage.Utility.GetString(900084)).Append("");
                        sb.Append(Manage.Utility.GetStringFormat(970221, value_2));
                    }
                    return Manage.Utility.GetStringFormat(971003, who, sb.ToString());
                case FeedType.Member:
                    // Same sub-case split as GetString: 0 and 1 together, 2 and 3 separately,
                    // others fall through to an empty string.
                    switch (value_1) {
                    case 0:
                    case 1:
                        // 클럽에 [XXXX]님이 가입하였습니다.
                        return Manage.Utility.GetStringFormat(971004, who);
                    case 2:
                        return Manage.Utility.GetStringFormat(971022, who);
                    case 3:
                        return Manage.Utility.GetStringFormat(971023, who);
                    }
                    break;
                case FeedType.Mission:  return null;
                case FeedType.Attendance:
                    dailyGift = ClubAddDailyGiftTBL.GetGiftData(value_1);
                    itemData = (null != dailyGift) ? ItemTBL.GetData(dailyGift.rewardItem) : null;
                    // 클럽클럽 [xx]일째 출석! 추가 보상으로 [c hidden bg=2890FFFF][xxxxx][/c] 아이템 xx개를 모두에게 보내줬어요!
                    if (null != dailyGift && null != itemData) {
                        return Manage.Utility.GetStringFormat(971006, value_1, itemData.GetItemName(), dailyGift.rewardItemCount);
                    }
                    else {
                        return null;
                    }
                case FeedType.PlayerEnchant:    return null;
                case FeedType.PlayerGet:        return null;
                case FeedType.NewNotice:
                    // 새로운 공지가 등록 되었습니다.
                    return Manage.Utility.GetStringFormat(971009);
                case FeedType.MemberLevel:
                    // 님의 클럽 등급이 XX최고관리자XX(으)로 변경되었습니다.
                    return Manage.Utility.GetStringFormat(971027, who, Club.Utility.GetAuthName((ClubMemberLevel)value_2));
                }
                return string.Empty;
            }
        }        

        /// <summary>
        /// Public and never replaced here, so the null check in Count only matters if a caller
        /// assigns null to it.
        /// </summary>
        public System.Collections.Generic.List<Feed> lstFeed = new System.Collections.Generic.List<Feed>();
        public int pageNo;

        public Feed this[int i]
        {
            get
            {
                // There is no range guard, so an index outside 0 to Count - 1 makes List throw
                // ArgumentOutOfRangeException.
                return this.lstFeed[i];
            }
        }

        public int Count
        {
            get
            {
                return (null != this.lstFeed) ? this.lstFeed.Count : 0;
            }
        }
        public bool isValid
        {
            get
            {
                return (0 < this.Count);
            }
        }

        public void Add(Feed feed)
        {
            this.lstFeed.Add(feed);
        }
        public void Clear()
        {
            this.lstFeed.Clear();
        }

        /// <summary>
        /// Each pass removes the element at index 0 and shifts the rest down; a cleanCount above
        /// Count makes RemoveAt throw once the list is empty, and zero or a negative value removes
        /// nothing.
        /// </summary>
        public void Clean(int cleanCount = 1)
        {
            for (int i = 0; i < cleanCount; ++i) {
                this.lstFeed.RemoveAt(0);
            }
        }


        /// <summary>
        /// Uses CompareByTime, so the latest regDate ends up first; List.Sort is unstable, so feeds
        /// with equal times may swap.
        /// </summary>
        public void SortByTime()
        {
            this.lstFeed.Sort(new System.Comparison<Feed>(this.CompareByTime));
        }
        /// <summary>
        /// Orders by idx descending, so a feed with idx 7 comes before one with idx 3; equal
        /// indexes compare as 0.
        /// </summary>
        public void SortByIndex()
        {
            this.lstFeed.Sort(
                (NewsFeeds.Feed lhs, NewsFeeds.Feed rhs) =>
                {
                    if (lhs.idx > rhs.idx)
                        return -1;
                    if (lhs.idx < rhs.idx)
                        return 1;
                    return 0;
                });
        }

        /// <summary>
        /// Returns -1 when left is newer, which is what puts newer feeds ahead when passed to Sort.
        /// </summary>
        public int CompareByTime(Feed left, Feed right)
        {
            if (left.regDate > right.regDate)
                return -1;
            if (left.regDate < right.regDate)
                return 1;
            return 0;
        }
    }
}
