namespace Capsule
{
    /// <summary>
    /// One slot of the capsule machine: its kind, its odds, how many are left and its prize.
    /// </summary>
    public class CapsuleData
    {
        public byte type;
        public int probability;
        public int remainQt;
        public int remainQtEx;
        public int itemUID;
        public int itemQt;

        public CapsuleData(byte type, int probability, int remainQt, int remainQtEx)
        {
            this.type = type;
            this.probability = probability;
            this.remainQt = remainQt;
            this.remainQtEx = remainQtEx;
        }
    }
}
