/// <summary>
/// Names of the sprites that the slot icon shows, by atlas.
/// </summary>
public partial class EquipGradeIconItemUI
{
	/// <summary>
	/// Each constant's value equals its name, so code refers to the sprites by symbol. EQUIP holds
	/// the equipment atlas sprites, and RANKING holds the one ranking sprite.
	/// </summary>
	static class Resources
	{
		public static class Sprite
		{
			public static class EQUIP
			{
				public const string EQUIP_BAT_CC58 = "EQUIP_BAT_CC58";
				public const string EQUIP_BATTERGLOVE_C177 = "EQUIP_BATTERGLOVE_C177";
				public const string EQUIP_BTSPIKES_CC65 = "EQUIP_BTSPIKES_CC65";
				public const string EQUIP_BTNECKLACE15F = "EQUIP_BTNECKLACE15F";
				public const string EQUIP_ELBOWGUARD_DB06 = "EQUIP_ELBOWGUARD_DB06";
				public const string EQUIP_BTGLASS_C043 = "EQUIP_BTGLASS_C043";
				public const string EQUIP_BTGLOVE_C17E = "EQUIP_BTGLOVE_C17E";
				public const string EQUIP_ROZINBAG_C51B = "EQUIP_ROZINBAG_C51B";
				public const string EQUIP_BUBBLEGUM_9E19 = "EQUIP_BUBBLEGUM_9E19";
			}

			public static class RANKING
			{
				public const string CA37_MARK_TP_V_7F07 = "CA37_MARK_TP_V_7F07";
			}
		}
	}
}
