using System;
using System.Collections.Generic;

namespace Auction
{
    /// <summary>
    /// 주간 시세: a card's auction price today and on the days before it.
    /// </summary>
    public class WeeklyPrice
    {
        public class DayInfo
        {
            /// <summary> year * 10000 + month * 100 + day </summary>
            public int              date;
            public long             price;
            /// <summary> The unit the price is counted in; no reply carries it, so 1 leaves the price whole. </summary>
            public long             staticCost              = 1;

            public int              year                    { get { return date / 10000; } }
            public int              month                   { get { return (date % 10000) / 100; } }
            public int              day                     { get { return date % 100; } }

            public DayInfo(int date, long price)
            {
                this.date           = date;
                this.price          = price;
            }
        }

        public int                  playerID;
        public byte                 enchant;
        public byte                 rank;
        public int                  todayDayNo;
        public long                 todayPrice;
        public DayInfo              todayInfo               = new DayInfo(ToDate(DateTime.Now), 0);
        public List<DayInfo>        lst                     = new List<DayInfo>();

        public long todayStaticCost { get { return todayInfo.staticCost; } }

        /// <summary> The day before today, the last day the auction has closed. </summary>
        public DateTime dtPrevDate { get { return DateTime.Now.Date.AddDays(-1); } }

        /// <summary> True when no day before today is known: the graph then has only today's price. </summary>
        public bool isMatchDate
        {
            get
            {
                foreach (DayInfo info in lst)
                {
                    if (info.date < todayInfo.date)
                        return false;
                }
                return true;
            }
        }

        public void SetToday(int dayNo, long price)
        {
            todayDayNo              = dayNo;
            SetToday(price);
        }

        public void SetToday(long price)
        {
            todayPrice              = price;
            todayInfo               = new DayInfo(ToDate(DateTime.Now), price);
        }

        public void AddAuctionInfo(DayInfo info)
        {
            lst.Add(info);
        }

        /// <summary> The day of the highest price, null while no day is known. </summary>
        public DayInfo GetHighAuctionInfo()
        {
            DayInfo high            = null;
            foreach (DayInfo info in lst)
            {
                if (high == null || high.price < info.price)
                    high            = info;
            }
            return high;
        }

        /// <summary> Oldest day first. </summary>
        public void Sort()
        {
            lst.Sort((left, right) => left.date.CompareTo(right.date));
        }

        private static int ToDate(DateTime date)
        {
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }
    }
}
