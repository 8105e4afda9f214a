/*
 * Runs a uniform equipment screen built from two roster panels and a uniform list. Init registers
 * the three child views, Apply loads them and subscribes to their events, and Refresh re-reads
 * each roster's validity. A roster click updates the selection on both panels and tells the list
 * which roster is active. Equip and delete events from the list are checked against the panels'
 * selection, lock and equipped item before the public actions are raised.
 */
using System;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class TeamUniformEquipmentSceneUI : UIManager {
    [SerializeField]
    private EquipmentUniformRosterUI	uiUniformRosterA;

    [SerializeField]
    private EquipmentUniformRosterUI	uiUniformRosterB;

    [SerializeField]
    private TeamUniformListInfoUI		uiList;

    public Action<int>					onClickRoster;
    public Action<Bit32Flag, int, bool>	onEquipUniform;
    public Action<int, int>				onUnEquipUniform;
    public Action<int>					onDeleteUniform;
    public Action<ItemData>				onExpireUniform;

    public override void Init() {
        // Three slots are reserved before base.Init, matching the indices 0 to 2 used by the Add
        // calls below.
        base.NewBases(3);
        base.Init();

        this.Add<EquipmentUniformRosterUI>(0,   uiUniformRosterA.gameObject,	this.gameObject,	true,	false);
        this.Add<EquipmentUniformRosterUI>(1,   uiUniformRosterB.gameObject,	this.gameObject,	true,	false);
        this.Add<TeamUniformListInfoUI>(2,      uiList.gameObject,				this.gameObject,	true,	false);
    }
    public override void Clear() {
        base.Clear();
    }

    public void Apply() {
        if (null != uiUniformRosterA) {
			// The second argument is true when RosterManager reports the roster as not valid;
			// panel A passes true as the last argument and panel B passes false.
			uiUniformRosterA.Apply(Roster.defRosterNo, false == Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo), true);
            uiUniformRosterA.onClickRoster  = OnClickRoster;
        }
        if (null != uiUniformRosterB) {
			uiUniformRosterB.Apply(Roster.maxRosterNo, false == Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo), false);
            uiUniformRosterB.onClickRoster  = OnClickRoster;
        }

        if (null != uiList) {
            uiList.Apply(1);
            uiList.onEquipUniform           = OnEquipUniform;
            uiList.onDeleteUniform          = OnDeleteUniform;
        }
    }

    public void Refresh() {
        if (null != uiUniformRosterA) {
			uiUniformRosterA.Refresh(false == Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo));
        }
        if (null != uiUniformRosterB) {
			uiUniformRosterB.Refresh(false == Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo));
        }
        if (null != uiList) {
            uiList.Refresh();
        }
    }

    /// <summary>
    /// Each panel is told whether it is the clicked one, so selecting one roster deselects the
    /// other.
    /// </summary>
    private void OnClickRoster(int rosterNo) {
        if (null != uiUniformRosterA) {
            uiUniformRosterA.RefreshRoster(Roster.defRosterNo == rosterNo);
        }
        if (null != uiUniformRosterB) {
            uiUniformRosterB.RefreshRoster(Roster.maxRosterNo == rosterNo);
        }
        if (null != uiList) {
            uiList.RefreshRosterNo(rosterNo);
        }
    }

    /// <summary>
    /// An itemUID of 0 means unequip. Otherwise each selected, unlocked panel holding a different
    /// item gets its rosterNo set in the flag, and isCenter becomes true if any such panel already
    /// holds an item. For example, with A selected and holding 5, equipping 7 activates A's
    /// rosterNo with isCenter true.
    /// </summary>
    private void OnEquipUniform(int itemUID) {
        Bit32Flag   roster  = new Bit32Flag();
        bool        isCenter= false;

        // A selected but locked panel with a different item matches neither branch and is left out
        // of the flag.
        if (uiUniformRosterA.isSelect && (false == uiUniformRosterA.isLock) && (uiUniformRosterA.invenID != itemUID)) {
            if (0 < uiUniformRosterA.invenID) {
                isCenter = true;
            }
            roster.Active(uiUniformRosterA.rosterNo);
        }
        else if (uiUniformRosterA.isSelect && (uiUniformRosterA.invenID == itemUID)) {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929001, 929143);
            return;
        }

        if (uiUniformRosterB.isSelect && (false == uiUniformRosterB.isLock) && (uiUniformRosterB.invenID != itemUID)) {
            if (0 < uiUniformRosterB.invenID) {
                isCenter = true;
            }
            roster.Active(uiUniformRosterB.rosterNo);
        }
        else if (uiUniformRosterB.isSelect && (uiUniformRosterB.invenID == itemUID)) {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929001, 929143);
            return;
        }

        if (0 != itemUID) {
            if (null != onEquipUniform) {
                onEquipUniform(roster, itemUID, isCenter);
                return;
            }
        }
        else {
            int         invenID = 0;
            int         rosterNo= 0;

            // Panel A takes precedence; with neither panel selected, 0 and 0 are passed on.
            if (uiUniformRosterA.isSelect) {
                invenID = uiUniformRosterA.invenID;
                rosterNo= uiUniformRosterA.rosterNo;
            }
            else if (uiUniformRosterB.isSelect) {
                invenID = uiUniformRosterB.invenID;
                rosterNo= uiUniformRosterB.rosterNo;
            }

            if (null != onUnEquipUniform) {
                onUnEquipUniform(rosterNo, invenID);
                return;
            }
        }
    }
    private void OnDeleteUniform(int itemUID) {
        // Zero is rejected with a notice before onDeleteUniform is raised.
        if (0 == itemUID) {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929132, 929144);
            return;
        }

        if (null != onDeleteUniform) {
            onDeleteUniform(itemUID);
        }
    }
    private void OnExpireUniform(ItemData data) {
        if (null != onExpireUniform) {
            onExpireUniform(data);
        }
    }

    public void OnCloseBoxs() {
        uiList.OnCloseBoxs();
    }
}
