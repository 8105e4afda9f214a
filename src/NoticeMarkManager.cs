/*
 * Keeps a count and a mark flag for each NoticeType, and separately for each ClubNoticeType.
 * CheckNoticeMark derives every counted type's flag from its count, while OnMarkState sets a
 * single flag directly. Types never set read as a count of 0 and an unmarked flag.
 */
using System.Collections.Generic;

/// <summary>
/// The red marks on lobby buttons: a count and an on/off state per notice type.
/// </summary>
public class NoticeMarkManager : Singleton<NoticeMarkManager>
{
	Dictionary<NoticeType, int> notiData = new Dictionary<NoticeType, int>();
	Dictionary<NoticeType, bool> markState = new Dictionary<NoticeType, bool>();
	Dictionary<ClubNoticeType, int> clubNotiData = new Dictionary<ClubNoticeType, int>();
	Dictionary<ClubNoticeType, bool> clubMarkState = new Dictionary<ClubNoticeType, bool>();

	public void InitNoticeMarkManager()
	{
		notiData.Clear();
		markState.Clear();
		clubNotiData.Clear();
		clubMarkState.Clear();
	}

	public void SetNotiData(NoticeType type, int count)
	{
		notiData[type] = count;
	}

	public int GetNotiData(NoticeType type)
	{
		int count;
		// A type with no stored count reads 0.
		return notiData.TryGetValue(type, out count) ? count : 0;
	}

	public void OnMarkState(NoticeType type, bool isActive)
	{
		markState[type] = isActive;
	}

	public void SetNotiData(ClubNoticeType type, int count)
	{
		clubNotiData[type] = count;
	}

	public int GetNotiData(ClubNoticeType type)
	{
		int count;
		return clubNotiData.TryGetValue(type, out count) ? count : 0;
	}

	public void OnMarkState(ClubNoticeType type, bool isActive)
	{
		clubMarkState[type] = isActive;
	}

	public bool GetActiveNoticeState(NoticeType type)
	{
		bool isActive;
		// A type never set, or set false, reads as unmarked.
		return markState.TryGetValue(type, out isActive) && isActive;
	}

	/// <summary>
	/// A type with a count above zero is marked.
	/// </summary>
	public void CheckNoticeMark()
	{
		foreach (KeyValuePair<NoticeType, int> pair in notiData)
			markState[pair.Key] = 0 < pair.Value;
		foreach (KeyValuePair<ClubNoticeType, int> pair in clubNotiData)
			clubMarkState[pair.Key] = 0 < pair.Value;
	}

	public void Destroy()
	{
		// Destroy only empties all four dictionaries.
		InitNoticeMarkManager();
	}
}
