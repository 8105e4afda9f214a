using System;
using System.Collections.Generic;

namespace Club
{
    /// <summary>
    /// 클럽 커뮤니티: 공지, 수다방, 소식.
    /// </summary>
    public class Community
    {
        public Board notice = new Board();
        public Board chatting = new Board();
        public NewsFeeds newsfeed = new NewsFeeds();
        public NewsFeeds.Feed mainfeed;

        public void Clear()
        {
            notice.Clear();
            chatting.Clear();
            newsfeed.Clear();
            mainfeed = null;
        }
    }

    /// <summary>
    /// 게시판 (공지, 수다방) 글 목록.
    /// </summary>
    public class Board
    {
        public class Line
        {
            public int idx;                 // 글 번호 (공지는 슬롯 번호)
            public string desc;             // 내용
            public string writer;           // 작성자
            public DateTime regDate;        // 작성 시간

            public Line()
            {
                idx = 0;
                desc = string.Empty;
                writer = string.Empty;
                regDate = DateTime.Now;
            }

            /// <summary>
            /// spanSec is the server's time of writing, turned into local time as the news feed does.
            /// </summary>
            public Line(int idx, string desc, string writer, int spanSec)
            {
                this.idx = idx;
                this.desc = desc;
                this.writer = writer;
                this.regDate = Manage.Utility.GetLocalTime(spanSec);
            }

            /// <summary>
            /// Month is not zero-padded but day, hour and minute are, like the news feed: "3.05 09:07".
            /// </summary>
            public string GetChattingDate()
            {
                return string.Format("{0}.{1:D2} {2:D2}:{3:D2}", regDate.Month, regDate.Day, regDate.Hour, regDate.Minute);
            }
        }

        private List<Line> lstLine = new List<Line>();

        public Line this[int i]
        {
            get { return lstLine[i]; }
        }

        public int Count
        {
            get { return null != lstLine ? lstLine.Count : 0; }
        }

        public void Add(Line line)
        {
            lstLine.Add(line);
        }

        public void Clear()
        {
            lstLine.Clear();
        }

        /// <summary>
        /// Drops the first line; with the list sorted by index that is the oldest.
        /// </summary>
        public void RemoveFirst()
        {
            if (0 < lstLine.Count)
                lstLine.RemoveAt(0);
        }

        /// <summary>
        /// Lowest index first, so the newest chat line is last.
        /// </summary>
        public void SortByIndex()
        {
            lstLine.Sort((lhs, rhs) => lhs.idx.CompareTo(rhs.idx));
        }

        /// <summary>
        /// Notices are shown in slot order.
        /// </summary>
        public void SortNotice()
        {
            SortByIndex();
        }
    }
}
