/*
 * Holds the control menu entries for one member row, shows or hides each entry for the current
 * viewer and member, and relays a chosen entry upward with a confirmation sound. Apply always
 * leaves the menu hidden; OnOpen and OnClose toggle it, each with its own sound.
 */
using System;
using UnityEngine;

using Unit;

public class ClubMemberControllMenuUI : UIBase
{
    /// ↑ After unifying class names ↑ ///



    public System.Action<ClubMemberControllMenuType> onControll;



    /// ↑ Global Variable ↑ ///



    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private ClubMemberControllMenuItemUI[] controllMenuItems;



    /// ↑ Local Object ↑ ///



    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        if (controllMenuItems == null)
            return;

        for (int i = 0; i < controllMenuItems.Length; i++)
        {
            ClubMemberControllMenuItemUI menuItem = controllMenuItems[i];
            menuItem.Init();
            menuItem.onControll = OnControll;
        }
    }


    /// <summary>
    /// 활성화 아이템 세팅
    /// </summary>
    public void Apply(Club.User baseInfo, Club.User user)
    {
        if (controllMenuItems != null)
        {
            for (int i = 0; i < controllMenuItems.Length; i++)
            {
                ClubMemberControllMenuItemUI menuItem = controllMenuItems[i];
                menuItem.Apply(baseInfo, user);
                // The callback is reassigned on every Apply as well as in Init, so the entries
                // stay wired to this menu.
                menuItem.onControll = OnControll;
            }
        }

        // Hiding after every Apply means a row filled with a new member always starts with its
        // menu closed.
        SetActive(false);
    }


    /// <summary>
    /// 메뉴 팝업
    /// </summary>
    public void OnOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        SetActive(true);
        // The grid is laid out again after activation so the entries follow the visibility that
        // Apply set.
        uiGrid.Reposition();
    }


    /// <summary>
    /// 메뉴 숨기기
    /// </summary>
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }


    /// <summary>
    /// 메뉴 화살표 드래그 버튼
    /// </summary>
    public void OnClickOpenControllMenu()
    {
    }


    /// <summary>
    /// 메뉴 컨트롤
    /// </summary>
    private void OnControll(ClubMemberControllMenuType type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        
        if(onControll != null)
            onControll(type);
    }




}
