namespace ManageType
{
    /// <summary>
    /// 게임 재화.
    /// </summary>
    public class GameMoney
    {
        /// <summary>
        /// A point amount that remembers its value before the last change.
        /// </summary>
        public class Point
        {
            public long current { get; private set; }
            public long previous { get; private set; }

            public void SetPreviousValue()
            {
                previous = current;
            }

            public void SetValue(long value)
            {
                current = value;
            }
        }
    }
}
