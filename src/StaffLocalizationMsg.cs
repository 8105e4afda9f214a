/// <summary>
/// Stand-in for the hiding tool's table of string constants, like Module1: each one gives its own
/// name as text; nothing is decoded.
/// </summary>
public static class StaffLocalizationMsg
{
	public static string StaffLocalizationMsg_00001 { get { return "StaffLocalizationMsg_00001"; } }
	public static string StaffLocalizationMsg_00002 { get { return "StaffLocalizationMsg_00002"; } }
	public static string StaffLocalizationMsg_00003 { get { return "StaffLocalizationMsg_00003"; } }
}
