/*
 * Runs a two-entry roster picker in one of two modes. Apply(int) checks rosters through
 * RosterManager, and Apply(int, UserRosterInfo) checks them through the given info. Choosing a
 * valid roster raises onSelectRoster and hides the box. In the first mode, roster 2 or higher
 * opens a confirmation priced from entry 2 of ManageRosterAddTBL instead. Confirming checks point
 * and cash funds and then sends a purchase request for the next roster slot.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void dgOnSelectRoster(int roster);

public class RosterSelectBoxUI : UIBase
{ // 라인업 선택 창
    /// <summary>
    /// Receives the chosen roster number; while it is null, clicks neither select nor open the
    /// purchase dialog.
    /// </summary>
    public dgOnSelectRoster onSelectRoster = null;

    /// <summary>
    /// Set only by the two-argument Apply; until then it is null, and every user-mode click is
    /// rejected.
    /// </summary>
    public UserRosterInfo rosterInfo
    {
        get;
        private set;
    }

    [SerializeField]
    private UIGrid uiGrid = null;
    [SerializeField]
    private UIBase prefab_ListItem = null;

    private GameObjectPool pool_ListItem = null;

    /// <summary>
    /// Stores the costs shown in the dialog so that OnMsgRosterAdd checks the same amounts; a table
    /// value of 0 is stored as -1.
    /// </summary>
    private long rosterAddCashCost = 0;
    private long rosterAddMoneyCost = 0;

    public enum RosterType
    {
        /// <summary>
        /// These values match the rosterNo values 1 and 2 that the Apply loops give the items.
        /// </summary>
        Roster_A = 1,
        Roster_B = 2,
    }

    public override void Init()
    {
        base.Init();

        if(null == pool_ListItem) pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 2, 1);
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void ClearListItem()
    {
        if (pool_ListItem.Remove(uiGrid.gameObject))
        {
            uiGrid.Reposition();
        }
    }

    public void Apply(int playroaster)
    {
        ClearListItem();

        // Always adds exactly two items, numbered 1 and 2.
        for (int i = 0; i < 2; ++i)
        {
            AddItem(playroaster, i + 1);
        }

        RefreshUI();
    }

    public void Apply(int playroaster, UserRosterInfo _rosterInfo)
    {
        rosterInfo = _rosterInfo;

        ClearListItem();

        for (int i = 0; i < 2; ++i)
        {
            AddItem(playroaster, i + 1, _rosterInfo);
        }

        RefreshUI();
    }

    private void AddItem(int playroster, int rosterNo)
    {
        GameObject go = pool_ListItem.AddChild(this.uiGrid.gameObject);
        if (null == go)
        {
            return;
        }

        RosterSelectListItem rosterSelectListItem = go.GetComponent<RosterSelectListItem>();
        if (null != rosterSelectListItem)
        {
            rosterSelectListItem.Apply(playroster, rosterNo);
            rosterSelectListItem.onSelectRoster = OnClick_SelectRoster;
            // The bool is formatted into the name, so roster 1 gives "RosterListItem_$ True" and
            // roster 2 gives "RosterListItem_$ False".
            go.name = string.Format("RosterListItem_$ {0}", rosterNo == 1);
        }
    }

    private void AddItem(int playroster, int rosterNo, UserRosterInfo _rosterInfo)
    {
        GameObject go = pool_ListItem.AddChild(this.uiGrid.gameObject);
        if (null == go)
        {
            return;
        }

        RosterSelectListItem rosterSelectListItem = go.GetComponent<RosterSelectListItem>();
        if (null != rosterSelectListItem)
        {
            rosterSelectListItem.Apply(playroster, rosterNo, _rosterInfo);
            rosterSelectListItem.onSelectRoster = OnClick_SelectRosterUser;
            go.name = string.Format("RosterListItem_$ {0}", rosterNo == 1);
        }
    }


    private void RefreshUI()
    {
        if (null != uiGrid)
        {
            // Asks the grid to lay out its children on its next update rather than at once.
            uiGrid.repositionNow = true;
        }
    }


    public void OnClick_SelectRoster(int roster)
    {
        if (!CheckRosterValid(roster))
        {
            return;
        }


        // Always reads table entry 2, whichever roster was clicked.
        ManageRosterAddData rosterData = ManageRosterAddTBL.GetData(2);

        if (null == rosterData)
        {
            return;
        }

        if (onSelectRoster != null)
        {
            // Roster 1 is selected and the box closes; roster 2 or higher opens the purchase
            // confirmation, and the callback is not called on that path.
            if (2 <= roster)
            {
                // For example, rosterAddCash 0 and rosterAddMoney 500 give a cash cost of -1 and a
                // money cost of 500.
                rosterAddCashCost   = rosterData.rosterAddCash != 0 ? rosterData.rosterAddCash : -1;
                rosterAddMoneyCost  = rosterData.rosterAddMoney != 0 ? rosterData.rosterAddMoney : -1;

                MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd
                    , NotiType.Notification, 925001, 925237, 0, 0, rosterAddCashCost, rosterAddMoneyCost, -1);
            }
            else { onSelectRoster(roster); OnClose(); }
        }
    }

    public void OnClose()
    {
        SetActive(false);
    }

    /// <summary>
    /// User mode has no purchase step and only checks the roster against rosterInfo.
    /// </summary>
    private void OnClick_SelectRosterUser(int roster)
    {
        if (!CheckRosterInfoValid(roster))
        {
            return;
        }

        if (onSelectRoster != null)
        {
            { onSelectRoster(roster); OnClose(); }
        }
    }

    private bool CheckRosterValid(int roster)
    {
        return Singleton<RosterManager>.Inst.IsValidRoster(roster);
    }
    private bool CheckRosterInfoValid(int roster)
    {
        if (null != rosterInfo)
        {
            return rosterInfo.IsValidRoster(roster);
        }
        return false;
    }

    /// <summary>
    /// On Ok, reloads the costs from the same table entry and opens a question dialog that also
    /// leads to OnMsgRosterAdd.
    /// </summary>
    void OnMsgRosterPurchase(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            ManageRosterAddData rosterData = ManageRosterAddTBL.GetData(2);

            if (null == rosterData)
            {
                return;
            }

            rosterAddCashCost   = rosterData.rosterAddCash != 0 ? rosterData.rosterAddCash : -1;
            rosterAddMoneyCost  = rosterData.rosterAddMoney != 0 ? rosterData.rosterAddMoney : -1;

            MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd , NotiType.Question, 925001, 925249, 0, 0, rosterAddCashCost, rosterAddMoneyCost, -1);
        }
    }

    void OnMsgRosterAdd(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // Points are checked before cash, and the request is sent only if both checks pass.
            if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, rosterAddMoneyCost))
            {
                return;
            }

            if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, rosterAddCashCost))
            {
                return;
            }

            OnClickRosterAdd();
        }
    }

    void OnClickRosterAdd()
    {
        // If no more rosters can be added, an alert is shown and nothing is sent.
        if (!Roster.IsAddable())
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170);
            return;
        }

        // Requests the slot after the current count; for example, a count of 1 requests roster 2.
        Net.GProtocol.OnSend_R_ROSTER_PURCHASE(Singleton<RosterManager>.Inst.rosterCount + 1);
    }
}
