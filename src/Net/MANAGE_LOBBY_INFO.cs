
/*
 * Holds eight static integer event rates for enchant, training and rank-up work. Any code can read
 * them, but each one can only be written through its matching Set method.
 */
namespace Net
{
    public class MANAGE_LOBBY_INFO
	{
		/// <summary>
		/// These are static with private setters, so each starts at 0 and keeps the last value
		/// written for as long as the class is loaded. This class has no method that resets them.
		/// </summary>
		public static int enchantRestoreEvtRate { get; private set; }
		public static int enchantTrainerEvtRate { get; private set; }
		public static int enchantBaseEvtRate { get; private set; }
		public static int enchantMaterialEvtRate { get; private set; }
		public static int trainingPointEvtRate { get; private set; }
		public static int trainingResetEvtRate { get; private set; }
		public static int rankUpBaseEvtRate { get; private set; }
		public static int rankUpBonusEvtRate { get; private set; }

		/// <summary>
		/// Each setter stores its value as given, with no range check.
		/// </summary>
		public static void SetEnchantRestoreEvtRate(int value) { enchantRestoreEvtRate = value; }
        public static void SetEnchantTrainerEvtRate(int value) { enchantTrainerEvtRate = value; }
        public static void SetEnchantBaseEvtRate(int value) { enchantBaseEvtRate = value; }
        public static void SetEnchantMaterialEvtRate(int value) { enchantMaterialEvtRate = value; }
        public static void SetTrainingPointEvtRate(int value) { trainingPointEvtRate = value; }
        public static void SetTrainingResetEvtRate(int value) { trainingResetEvtRate = value; }
        public static void SetRankUpBaseEvtRate(int value) { rankUpBaseEvtRate = value; }
        public static void SetRankUpBonusEvtRate(int value) { rankUpBonusEvtRate = value; }
    }
}
