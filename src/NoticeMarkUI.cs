using UnityEngine;

/// <summary>
/// The red mark on a button; NoticeMarkType says whether it follows the main or the club notices.
/// </summary>
public class NoticeMarkUI : MonoBehaviour, INoticeMark
{
	[SerializeField] NoticeMarkType m_markType = NoticeMarkType.Main;

	public NoticeMarkType markType { get { return m_markType; } }
}
