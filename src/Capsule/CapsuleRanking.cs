namespace Capsule
{
    /// <summary>
    /// A team that drew from the capsule machine, shown with its country's flag.
    /// </summary>
    public class CapsuleRanking
    {
        public byte country;
        public string teamName;
        public byte rank;

        public CapsuleRanking(byte country, string teamName, byte rank)
        {
            this.country = country;
            this.teamName = teamName;
            this.rank = rank;
        }
    }
}
