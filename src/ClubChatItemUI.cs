/*
 * Fills one row of the club chat or news list. One Apply overload writes a board line's date,
 * writer and text. The other writes a news feed's date and colored text into the chat label and
 * leaves the name label as it was.
 */
using UnityEngine;
using Manage;

/// <summary>
/// 클럽 채팅 아이템
/// </summary>
public class ClubChatItemUI : UIBase
{
    public void Apply (Club.Board.Line chat)
    {
        // Null entries and unassigned labels are skipped, so the row keeps its earlier text.
        if (chat != null)
        {
            if (label_Date != null)
            {
                UIUtil.SetLabel (label_Date, chat.GetChattingDate ());
            }

            if (label_Name != null)
            {
                UIUtil.SetLabel (label_Name, chat.writer);
            }

            if (label_Chat != null)
            {
                UIUtil.SetLabel (label_Chat, chat.desc);
            }
        }
    }

    /// <summary>
    /// 뉴스 정보
    /// </summary>
    /// <param name="feed">The feed.</param>
    public void Apply(Club.NewsFeeds.Feed feed)
    {
        if (feed != null)
        {
            if (label_Date != null)
            {
                UIUtil.SetLabel (label_Date, feed.GetDateString());
            }

            if (label_Chat != null)
            {
                // The feed's colored string goes into the chat label, since a feed has no writer.
                UIUtil.SetLabel (label_Chat, feed.GetColorString());
            }
        }
    }

    /// <summary>
    /// 활성화 상태 설정
    /// </summary>
    /// <param name="bActive">If set to <c>true</c> b active.</param>
    public void SetActive(bool bActive)
    {
        if (gameObject != null)
        {
            UIUtil.SetActive (gameObject, bActive);
        }
    }

    // UIs
    [SerializeField]
    UILabel label_Date = null;
    [SerializeField]
    UILabel label_Name = null;
    [SerializeField]
    UILabel label_Chat = null;
}
