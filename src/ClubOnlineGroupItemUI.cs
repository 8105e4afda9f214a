/*
 * Holds a group of member slots. Init hides all of them, and Apply shows and fills the slot at
 * idx.
 */
using UnityEngine;
using Manage;
using Club;

/// <summary>
/// 클럽 온라인 정보 그룹
/// </summary>
public class ClubOnlineGroupItemUI : UIBase
{
    public override void Init ()
    {
        if (uiItems != null)
        {
            for (var i = 0; i < uiItems.Length; ++i)
            {
                uiItems [i].SetActive (false);
            }
        }
    }

    public void Apply (int idx, User user)
    {
        if (uiItems != null)
        {
            // An idx at or beyond the array length is ignored.
            if (uiItems.Length > idx)
            {
                uiItems [idx].SetActive (true);

                if (uiItems [idx] != null)
                {
                    uiItems [idx].Apply (user);
                }
            }
        }
    }

    // UIs
    [SerializeField]
    ClubSmallMemberItemUI[] uiItems = null;
}
