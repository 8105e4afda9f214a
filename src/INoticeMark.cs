/// <summary>
/// Implemented by anything that reports its NoticeMarkType, Main or Club.
/// </summary>
public interface INoticeMark
{
	NoticeMarkType markType
	{
		get;
	}
}
