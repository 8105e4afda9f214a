/*
 * Shows one club buff slot as a list entry. Apply switches between the locked, empty and equipped
 * groups, resets the toggle, and loads the buff's item icon and level label. While an equipped
 * slot is shown, Update then refreshes the remaining-time label every frame. Clicking the icon of
 * an unlocked slot checks the toggle and passes the slot to onAction. When an equipped slot's
 * timer runs out, onExpire is raised and refreshing stops.
 */
using UnityEngine;
using System;
using Manage;

/// <summary>
/// 클럽 부프 아이템
/// </summary>
public class ClubBuffItemUI : UIBase
{
    /// <summary>
    /// Null after Apply(int) and until an Apply with a non-null slot; the timer, toggle enabling
    /// and click handling all check it.
    /// </summary>
    public Club.BuffSlot buffSlot
    {
        get; private set;
    }

    public Action<Club.BuffSlot> onAction
    {
        get; set;
    }

    public Action onExpire
    {
        get; set;
    }

    /// <summary>
    /// Once OnExpire has set isExpire, SetTime is no longer called, so the time label stays on its
    /// last value.
    /// </summary>
    void Update()
    {
        if (!isExpire)
        {
            SetTime ();
        }
    }

    /// <summary>
    /// Preview form with no slot: it shows the buff group, enables the toggle and loads the icon.
    /// Because buffSlot is null, the timer and click action stay inactive and the level label is
    /// left as it was.
    /// </summary>
    public void Apply(int buffID)
    {
        buffSlot = null;

        SetActiveUIs (false, true);
        SetToggle ();
        SetIcon (buffID);
    }

    /// <summary>
    /// 적용
    /// </summary>
    /// <param name="buffSlot">The buff slot.</param>
    public void Apply(Club.BuffSlot buffSlot, int idx)
    {
        // A null slot is ignored and the item keeps whatever it showed before.
        if (buffSlot != null)
        {
            this.buffSlot = buffSlot;

            SetActiveUIs (buffSlot.isLock, buffSlot.isEqiup);
            SetToggle();
            SetIcon (buffSlot.buffID);
            SetLevel (idx);
        }
    }

    void SetActiveUIs(bool isLock, bool isEquip)
    {
        if (object_LockGroup != null)
        {
            UIUtil.SetActive (object_LockGroup, isLock);
        }

        if (object_BuffGroup != null)
        {
            UIUtil.SetActive (object_BuffGroup, isEquip);
        }

        if (object_EmptyGroup != null)
        {
            // The empty group appears only when the slot is neither locked nor equipped; a slot
            // flagged as both shows the lock and buff groups together.
            UIUtil.SetActive (object_EmptyGroup, !isLock && !isEquip);
        }
    }

    void SetLevel(int idx)
    {
        var maxLevel = Singleton<ClubLevelUpTBL>.Inst.maxLevel;
        var lv = 0;

        ClubLevelUpData curr = null;

        // Walks levels 1 to maxLevel for the first one whose buffSlotCount equals idx. Example: if
        // level 3 is the first with buffSlotCount 2, idx 2 stops at lv 2 and the label shows 3. If
        // no level matches, curr ends as the maxLevel entry and that level is shown.
        while (lv < maxLevel)
        {
            curr = ClubLevelUpTBL.GetData (lv + 1);

            if (idx == curr.buffSlotCount)
            {
                break;
            }

            ++lv;
        }

        // Null only when maxLevel is 0 or less, and then the label is left untouched.
        if (curr != null)
        {
            UIUtil.SetLabel (label_Level, Utility.GetStringFormat (970249, curr.level));
        }
    }

    void SetToggle()
    {
        if (toggle != null)
        {
            // Always starts unchecked; only OnClickAction checks it.
            toggle.Set (false, true);
            // Locked slots get a disabled toggle; a null slot (preview) stays enabled.
            UIUtil.SetEnable (toggle, buffSlot == null || !buffSlot.isLock);
        }
    }

    void SetIcon(int buffID)
    {
        if (uiItem != null)
        {
            // An ID of 0 returns early, leaving the previous icon and click handler in place.
            if (buffID == 0)
            {
                return;
            }

            var data = ClubBuffTBL.GetData (buffID);
            var itemData = data != null ? ItemTBL.GetData (data.itemUID) : null;

            if (itemData != null)
            {
                uiItem.SetToolTip (Singleton<ItemToolTip>.Inst, false);
                uiItem.SetItemIconPrefab (new UIResc (AppResc.uiItemIcon42));
                uiItem.SetViewer (new Unit.ItemUnitUI.Viewer (true, true, 0));
                uiItem.Apply (new ItemUnit (data.itemUID, 0));
                // Routes icon clicks to OnClickAction, which is the only path to onAction.
                uiItem.onClick = OnClickAction;
            }
        }
    }

    void SetTime()
    {
        if (buffSlot != null)
        {
            // The buff group is active only for equipped slots, so empty or locked slots never run
            // the timer.
            if (object_BuffGroup.activeSelf == true)
            {
                OnTimer ();
                OnExpire ();
            }
        }
    }

    /// <summary>
    /// 타이머
    /// </summary>
    void OnTimer()
    {
        // Branch order decides the text. Days and hours both at least 1 shows days plus hours,
        // with minutes dropped. Otherwise it tries hours plus minutes, then hours alone, minutes
        // alone and days alone. With all three zero it shows string 970248. Example: 2 days, 0
        // hours, 30 minutes skips the first four branches and shows only the days.
        if (1 <= buffSlot.expireTimer.days && 1 <= buffSlot.expireTimer.hours)
        {
            UIUtil.SetLabel(label_Time, string.Format("{0} {1}", Utility.GetStringFormat(970085, buffSlot.expireTimer.days), Utility.GetStringFormat(970084, buffSlot.expireTimer.hours)));
        }
        else if (1 <= buffSlot.expireTimer.hours && 1 <= buffSlot.expireTimer.minutes)
        {
            UIUtil.SetLabel(label_Time, string.Format("{0} {1}", Utility.GetStringFormat(970084, buffSlot.expireTimer.hours), Utility.GetStringFormat(901021, buffSlot.expireTimer.minutes)));
        }
        else if (1 > buffSlot.expireTimer.days && 1 <= buffSlot.expireTimer.hours)
        {
            UIUtil.SetLabel(label_Time, Utility.GetStringFormat(970084, buffSlot.expireTimer.hours));
        }
        else if (1 > buffSlot.expireTimer.days && 1 > buffSlot.expireTimer.hours && 1 <= buffSlot.expireTimer.minutes)
        {
            UIUtil.SetLabel(label_Time, Utility.GetStringFormat(901021, buffSlot.expireTimer.minutes));
        }
        else if (1 <= buffSlot.expireTimer.days)
        {
            UIUtil.SetLabel (label_Time, Utility.GetStringFormat(970085, buffSlot.expireTimer.days));
        }
        else
        {
            UIUtil.SetLabel(label_Time, Utility.GetString(970248));
        }
    }

    /// <summary>
    /// 만료됨
    /// </summary>
    void OnExpire()
    {
        // isExpire is only ever set to true here, so onExpire fires at most once per component.
        if (buffSlot.isEqiup && buffSlot.expireTimer.isExpire)
        {
            isExpire = true;

            if (onExpire != null)
            {
                onExpire ();
            }
        }
    }

    public void OnClickAction()
    {
        if (buffSlot != null)
        {
            // Locked slots ignore clicks; unlocked ones check the toggle before the callback runs.
            if (!buffSlot.isLock)
            {
                if (toggle != null)
                {
                    toggle.Set(true, true);
                }

                if (onAction != null)
                {
                    onAction (buffSlot);
                }
            }
        }
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound (UIEffectSound.MenuSelect);
    }

    // UIs
    [SerializeField]
    GameObject object_LockGroup = null;
    [SerializeField]
    GameObject object_EmptyGroup = null;
    [SerializeField]
    GameObject object_BuffGroup = null;
    [SerializeField]
    UIToggle toggle = null;
    [SerializeField]
    UILabel label_Time = null;
    [SerializeField]
    UILabel label_Level = null;
    [SerializeField]
    Unit.ItemUnitUI uiItem = null;

    /// <summary>
    /// Set by OnExpire; once true, Update stops refreshing.
    /// </summary>
    bool isExpire = false;
}
