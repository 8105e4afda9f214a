
/*
 * Caches one lobby snapshot of series type, level, round, win, lose and draw counts, event flag
 * and remaining time. SetLobbyInfo replaces every value at once and marks the cache initialized.
 * Clear zeroes it all and unmarks it. RefreshRemainTime updates only the time.
 */
namespace Season
{
    public class SeasonLobbyInfo
    {
        public byte btSeriesType { get; private set; }  // SeasonSeries
        public byte btLevel { get; private set; }       // SeasonLevel
        public byte btRound { get; private set; }
        public byte btWin { get; private set; }
        public byte btLose { get; private set; }
        public byte btDraw { get; private set; }
        public byte isEvent { get; private set; }
        public int remainTime { get; private set; }
        /// <summary>
        /// Public field, so code outside the class may also write it; inside, only SetLobbyInfo
        /// sets it to true.
        /// </summary>
        public bool isInitialzed;

        public SeasonLobbyInfo()
        {
        }

        public void Clear()
        {
            btSeriesType = 0;
            btLevel = 0;
            btRound = 0;
            btWin = 0;
            btLose = 0;
            btDraw = 0;
            isEvent = 0;
            remainTime = 0;
            isInitialzed = false;
        }

        public void SetLobbyInfo(byte btSeriesType, byte btLevel, byte btRound, byte btWin, byte btLose, byte btDraw, byte isEvent, int remainTime)
        {
            this.btSeriesType = btSeriesType;
            this.btLevel = btLevel;
            this.btRound = btRound;
            this.btWin = btWin;
            this.btLose = btLose;
            this.btDraw = btDraw;
            this.isEvent = isEvent;
            this.remainTime = remainTime;
            isInitialzed = true;
        }

        /// <summary>
        /// Leaves isInitialzed and every other value as they are.
        /// </summary>
        public void RefreshRemainTime(int remainTime)
        {
            this.remainTime = remainTime;
        }
    }
}
