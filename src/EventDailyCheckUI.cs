/*
 * Shows the daily attendance event panel, with one pooled item per period event entry laid out in
 * a grid, and a bonus strip for finishing every day. Init must run before Apply, because it
 * creates the pools and the item list that SetList and Adjust use. Apply rebuilds the list, marks
 * attended days, scrolls to the current day and may send an attendance update request. Adjust then
 * refreshes the checks and effects for a new attendance count without rebuilding. When an item
 * reports its check animation has finished, a dialog lists the user's period rewards.
 */
using Manage;
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDailyCheckUI : UIBase
{
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_RemainTime;
    [SerializeField]
    private UILabel label_Guide;
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private UITexture texture_BG;

    [SerializeField]
    private BonusReward bonusReward;
    [SerializeField]
    private GameObject element_EventItem;

    private GameObjectPool goPool = null;
    private List<EventDailyItem> lstItem = null;

    /// <summary>
    /// Calls the table again on every access, so each use in this class reads the current period
    /// list.
    /// </summary>
    private List<EventGiftData> lstData { get { return EventGiftTBL.GetPeriodEventList(); } }
    private int dailyCnt { get { return Singleton<UserBase>.Inst.eventDailyData.periodData.attendanceCount; } }

    public override void Init()
    {
        base.Init();
       
        if (bonusReward != null)
        {
            bonusReward.Init(gameObject);

        }
        // The pool is made only once and reused across Init calls, while lstItem is replaced each
        // time.
        if (goPool == null)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, element_EventItem, 2, 1);
        }
        lstItem = new List<EventDailyItem>();

        UIUtil.SetTexture(texture_BG, Utility.GetEventDailyBGTexture());

        SetStatic();
    }

    void SetStatic()
    {
        UIUtil.SetLabel(label_Title,Singleton<EventGiftTBL>.Inst.periodStringID);
        UIUtil.SetLabel(label_Guide,AppEnum.Localization_Define.Event_Daily.Key());
    }

    public override void Clear()
    {
        base.Clear();
      
        if(bonusReward != null)
        {
            bonusReward.Clear();
        }
    }

    public void Apply()
    {
        if (bonusReward != null)
        {        
            bonusReward.Apply();

            // Full attendance means the count equals the number of entries, for example 14 of 14,
            // and only then are the bonus checks turned on here.
            if (dailyCnt == lstData.Count)
            {
                bonusReward.ActiveCheck(true);
            }
        }

        SetList();

        // The request is sent only while the period attendance notice is active.
        if (Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance_EventPeriod))
        {
            Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE_EVENT_14DAY();
        }
    }
    
    void SetList()
    {
        // Remove clears the previous children under the grid. If Init has not run there is no
        // pool, and the list is left untouched.
        if (goPool != null)
        {
            goPool.Remove(uiGrid.gameObject);
        }
        else
        {
            return;
        }

        lstItem.Clear();

        if (lstData != null)
        {
            if(lstData.Count > 0)
            {
                EventGiftData gift = null;
                GameObject go = null;
                EventDailyItem dailyitem = null;
                foreach(var data in lstData)
                {
                    gift = data;

                    if (gift != null)
                    {
                        go = goPool.AddChild(uiGrid.gameObject);

                        if (go != null)
                        {
                            dailyitem = go.GetComponent<EventDailyItem>();

                            if (dailyitem != null)
                            {
                                // The callback is set before Init and Apply, so the item can call
                                // EndCheckAnimation when its check animation ends.
                                dailyitem.endCheckAnimation = EndCheckAnimation;
                                dailyitem.Init();
                                dailyitem.Apply(gift.attendCount);
                                // An entry counts as attended when its attendCount is no more than
                                // dailyCnt, so a dailyCnt of 3 checks the entries for days 1 to 3.
                                dailyitem.ActiveCheck(gift.attendCount <= dailyCnt);
                                dailyitem.ActiveCheck_Effect(false);
                                lstItem.Add(dailyitem);
                            }
                        }
                    }
                }

                if(bonusReward != null)
                {
                    bonusReward.ActiveCheck(dailyCnt >= lstData.Count);
                }

                scrollView.ResetPosition();

                uiGrid.Reposition();

                SetScrollView(dailyCnt);
            }
        }
    }

    public void Adjust(int attendanceCount)
    {
        // This notice state is read but not used in the loop below.
        bool active = Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance_EventPeriod);
    
        foreach(var item in lstItem)
        {
            if (item != null)
            {
                // Strict comparison: the item whose day equals attendanceCount gets the effect
                // below instead of a static check. With a count of 5, days 1 to 4 are checked and
                // day 5 plays the effect.
                item.ActiveCheck(item.day < attendanceCount);
                item.ActiveCheck_Effect(item.day == attendanceCount);
                item.Adjust();
            }
        }

        scrollView.ResetPosition();
        uiGrid.Reposition();

        // The bonus effect plays only when the count exactly equals the number of entries.
        if (bonusReward != null)
        {
            bonusReward.ActiveCheck_Effect(attendanceCount == lstData.Count);
        }      

        SetScrollView(attendanceCount);
    }

    void SetScrollView(int attendanceCnt)
    {
        int cnt = attendanceCnt;

        // Clamped to 1 so the scroll offset below is never negative.
        if (cnt < 1)
        {
            cnt = 1;
        }

        if (scrollView != null && uiGrid != null)
        {
            scrollView.ResetPosition();

            // Moves down (cnt - 1) cell heights so the current day sits at the top. For the last
            // day it moves one row less, so with 14 entries and a count of 14 the offset is 12
            // cells, which keeps a row above it in view.
            if (cnt != lstData.Count)
            {
                scrollView.MoveRelative(new Vector3(0, uiGrid.cellHeight * (cnt - 1), 0));
            }
            else
            {
                scrollView.MoveRelative(new Vector3(0, uiGrid.cellHeight * (cnt - 2), 0));
            }
        }
    }

    /// <summary>
    /// Builds one ItemUnit from each non-null reward in the user's period data, then opens an OK
    /// dialog with the event gift title.
    /// </summary>
    void EndCheckAnimation()
    {
        int day = Singleton<UserBase>.Inst.eventDailyData.periodData.attendanceCount;

        List<ItemUnit> lstReward = new List<ItemUnit>();

        foreach (DailyReward data in Singleton<UserBase>.Inst.eventDailyData.periodData.lstReward)
        {
            if (data != null)
            {
                lstReward.Add(new ItemUnit(data.rewardItemID, data.rewardCnt));
            }
        }

        string title = Utility.GetString(AppEnum.Localization_Define.MSG_EventGift_Title);

        MessageItemBoxExtendUI.OpenDialog(lstReward, MsgType.Ok, null, NotiType.Notification, null, title);
    }


    /// <summary>
    /// Bonus section serialized in the inspector: it shows the bonus items attached to the last
    /// period entry, in its own pool.
    /// </summary>
    [System.Serializable]
    public class BonusReward
    {
        private int lastDay = -1;

        [SerializeField]
        private UIGrid uiGrid;
        [SerializeField]
        private UILabel label_Title;
        [SerializeField]
        private GameObject element_daily;

        private GameObjectPool goPool = null;
        private List<Element_Daily> lstDaily = null;
        private List<EventGiftData> lstData { get { return EventGiftTBL.GetPeriodEventList(); } }

        private List<EventGiftReward> lstDataItems = null;

        public Action onFinishedAnimaion = null;

        public void Init(GameObject goParent)
        {
            if (goPool == null)
            {
                goPool = GameObjectPool.MakeComponent(goParent, element_daily, 4, 1);
            }
            lstDaily = new List<Element_Daily>();

            // Runs only on the first Init. It requires at least one period entry, because index
            // lastDay - 1 would be -1 on an empty list.
            if (lstDataItems == null)
            {
                lastDay = lstData.Count;
                lstDataItems = lstData[lastDay - 1].lstBonusItem;
            }

            SetStatic();
        }

        void SetStatic()
        {
            // The title is formatted with the total number of days, for example "14".
            UIUtil.SetLabel(label_Title, Utility.GetStringFormat(AppEnum.Localization_Define.Daily_FullBonus, lastDay.ToString()));
        }

        public void Clear()
        {
            if(goPool != null)
            {
                goPool.Remove(uiGrid.gameObject);
            }
        }

        /// <summary>
        /// Clears the pooled children and then adds one element per bonus item, each with its day
        /// marker hidden. Checks are applied later through ActiveCheck.
        /// </summary>
        public void Apply()
        {            
            if(lstData != null)
            {
                if (goPool != null)
                {
                    Clear();
                }

                EventGiftReward data = null;
                GameObject go = null;
                Element_Daily elementDaily = null;

                foreach(var item in lstDataItems)
                {
                    data = item;

                    go = goPool.AddChild(uiGrid.gameObject);

                    if (go != null)
                    {
                        elementDaily = go.GetComponent<Element_Daily>();

                        if(elementDaily != null)
                        {
                            lstDaily.Add(elementDaily);
                            elementDaily.Init();
                            elementDaily.Apply(data.itemUID, data.value);
                            elementDaily.SetDayActive(false);
                        }
                    }
                }

                uiGrid.Reposition();
            }
        }

        /// <summary>
        /// Sets the same check state on every bonus element created by Apply.
        /// </summary>
        public void ActiveCheck(bool bActive)
        {
            foreach(var elemenItem in lstDaily)
            {
                elemenItem.ActiveCheck(bActive);
            }
        }

        /// <summary>
        /// Toggles the check effect on every bonus element, in the same way as ActiveCheck.
        /// </summary>
        public void ActiveCheck_Effect(bool bActive)
        {
            foreach(var elementItem in lstDaily)
            {
                elementItem.ActiveCheck_Effect(bActive);
            }
        }
    }
}
