/// <summary>
/// Stand-in for the hiding tool's named string keys (AppEnum.Localization_Define), like Module1:
/// a key's text is its own name; nothing is decoded.
/// </summary>
public static class AppEnum
{
	public enum Localization_Define
	{
		Event_Daily,
		MSG_EventGift_Title,
		Daily_FullBonus,
	}

	public static string Key(this Localization_Define key)
	{
		return StringData.GetStringByStrKey(key.ToString());
	}
}

namespace Manage
{
	public static partial class Utility
	{
		public static string GetString(AppEnum.Localization_Define key)
		{
			return key.Key();
		}

		public static string GetStringFormat(AppEnum.Localization_Define key, params object[] args)
		{
			return string.Format(key.Key(), args);
		}
	}
}
