namespace Capsule
{
    /// <summary>
    /// What one pull of the capsule machine gave: the slot's kind and the item with its count.
    /// </summary>
    public class CapsuleTriggerResult
    {
        public byte type;
        public int itemUID;
        public int itemQt;

        public CapsuleTriggerResult(byte type, int itemUID, int itemQt)
        {
            this.type = type;
            this.itemUID = itemUID;
            this.itemQt = itemQt;
        }
    }
}
