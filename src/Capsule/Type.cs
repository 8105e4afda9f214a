namespace Capsule
{
    /// <summary>
    /// The capsule machine's prize grades (CapsuleData.type, CapsuleTriggerResult.type). The three
    /// best grades come first; a higher number is a plainer prize.
    /// </summary>
    public static class Type
    {
        public const byte Normal = 0;
        public const byte Medal = 1;
        public const byte SP = 2;
    }
}
