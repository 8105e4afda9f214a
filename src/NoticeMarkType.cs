/// <summary>
/// Notice mark categories, Main and Club, which INoticeMark.markType returns.
/// </summary>
public enum NoticeMarkType
{
	Main = 0,
	Club = 1,
}
