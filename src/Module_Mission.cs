/// <summary>
/// Stand-in for the hiding tool's named string keys of the mission screens, like Module1: a key's
/// text is its own name; nothing is decoded.
/// </summary>
public static class Module_Mission
{
	public enum StringTable
	{
		PACKAGE_MISSION_PROGRESS,
	}
}

namespace Manage
{
	public static partial class Utility
	{
		public static string GetStringFormat(Module_Mission.StringTable key, params object[] args)
		{
			return string.Format(StringData.GetStringByStrKey(key.ToString()), args);
		}
	}
}
