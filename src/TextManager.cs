/// <summary>
/// Ids of the message screens' texts in the system string table (block 996200).
/// </summary>
public class TextManager
{
	public static class Type
	{
		public const int message_complete					= 996201;
		public const int message_left_battle_suggest		= 996202;
		public const int message_left_battle_suggest_all	= 996203;
		public const int message_left_battle_suggest_all2	= 996204;
		public const int message_right_battle_suggest		= 996205;
		public const int message_target_list_select3		= 996206;
		public const int message_target_list_select6		= 996207;
		public const int message_target_list_select9		= 996208;
		public const int message_work_select				= 996209;
	}
}
