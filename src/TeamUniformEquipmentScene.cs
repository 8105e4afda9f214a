/*
 * Controls the team uniform equipment screen. Enter activates its UI, wires the equip, unequip,
 * expire and delete callbacks, and registers for a refresh event; Exit reverses both steps. Each
 * of equip, unequip and delete works in two stages: the first overload looks up the item, saves
 * its ids in the tmp fields and opens an OK/Cancel box; the MsgID overload then sends the server
 * request with those saved ids only when OK is pressed. Expiry is handled on the client: the item
 * count is set to zero and the UI is refreshed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamUniformEquipmentScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    TeamUniformEquipmentSceneUI uniformSceneUI;

    /// <summary>
    /// Saved between opening a confirmation box and its answer; a new request of the same kind
    /// overwrites them before the send.
    /// </summary>
    int tmpEquipInvenID;
    int tmpUnEquipRosterNo;
    int tmpUnEquipInvenID;
    int tmpDeleteInvenID;
    Bit32Flag tmpEquipSlot = new Bit32Flag();

    public TeamUniformEquipmentScene(TeamManageScene root, bool bRootScene, bool bBackScene) :
        base(root, Type.TeamUniform, bRootScene, bBackScene)
    {
    }

    private ItemManager itemMgr
    {
        get { return Singleton<ItemManager>.Inst; }
    }

    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        uniformSceneUI = sceneUI.ActiveTeamUniformEquipmentSceneUI();
        if (uniformSceneUI != null)
        {
            uniformSceneUI.onEquipUniform = OnEquipUniform;
            uniformSceneUI.onUnEquipUniform = UnEquipUniform;
            uniformSceneUI.onExpireUniform = OnExpireUniform;
            uniformSceneUI.onDeleteUniform = OnDeleteUniform;

            // Boxes are closed before Apply so the rebuilt screen starts with none open.
            uniformSceneUI.OnCloseBoxs();
            uniformSceneUI.Apply();
        }

        // Refreshes the screen when the uniformEquipRefresh event fires for a Shop_Close refresh.
        RefreshUI.Register(UICommonEvent.uniformEquipRefresh, RefreshType.Shop_Close, 
            OnRefreshUniformEquipment);
    }

    public override void Exit()
    {
        if (uniformSceneUI != null)
        {
            sceneUI.InactiveTeamUniformEquipmentSceneUI();

            uniformSceneUI = null;
        }

        // Dropped on exit so the event stops calling into this scene after its UI is released.
        RefreshUI.Remove(UICommonEvent.uniformEquipRefresh);

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public override void Adjust()
    {
    }

    public void Refresh()
    {
        if (uniformSceneUI != null)
        {
            uniformSceneUI.Refresh();
        }
    }

    void OnEquipUniform(Bit32Flag xEquipSlot, int invenID, bool change)
    {
        ItemData uniformItem = null;
        // When the id is not found, nothing happens: no box is shown and the tmp fields keep their
        // old values.
        if (itemMgr.GetItemByUniqueID(invenID, out uniformItem))
        {
            tmpEquipSlot = xEquipSlot;
            tmpEquipInvenID = invenID;
            var buffInfo = ManageUniformSpecTBL.GetBuffInfo(uniformItem.nItemEffValue);

            // change selects the "replace" text over the plain equip text; both are filled with
            // the buff name.
            MessageBoxUI.Open(MsgType.OkCancel, OnEquipUniform, NotiType.Question,
                Manage.Utility.GetString(StringTBL._929001),
                Manage.Utility.GetStringFormat(change ? StringTBL._929017 : StringTBL._929016, buffInfo.GetName()));
        }
    }

    void OnEquipUniform(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_EQUIP_UNIFORM(tmpEquipSlot, tmpEquipInvenID);
        }
    }

    void UnEquipUniform(int rosterNo, int invenID)
    {
        ItemData uniformItem = null;
        if (itemMgr.GetItemByUniqueID(invenID, out uniformItem))
        {
            var xEquipSlot = uniformItem.xEquipSlot;
            // The item's equip slot flags must already include this roster number.
            App.Utility.Assert(xEquipSlot[rosterNo]);

            tmpUnEquipRosterNo = rosterNo;
            tmpUnEquipInvenID = invenID;
            var buffInfo = ManageUniformSpecTBL.GetBuffInfo(uniformItem.nItemEffValue);

            MessageBoxUI.Open(MsgType.OkCancel, UnEquipUniform, NotiType.Question,
                Manage.Utility.GetString(StringTBL._929001),
                Manage.Utility.GetStringFormat(StringTBL._929016, Manage.Utility.GetString(StringTBL._929054)));
        }
    }

    void UnEquipUniform(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_UNEQUIP_UNIFORM(tmpUnEquipRosterNo, tmpUnEquipInvenID);
            return;
        }
    }

    void OnDeleteUniform(int invenID)
    {
        ItemData item;
        if (itemMgr.GetItemByUniqueID(invenID, out item))
        {
            var uniform = ItemTBL.GetData(item.nItemID);

            tmpDeleteInvenID = invenID;

            MessageBoxUI.Open(MsgType.OkCancel,  OnDeleteUniform, NotiType.Question,
                Manage.Utility.GetString(StringTBL._929001),
                Manage.Utility.GetStringFormat(StringTBL._929019, Manage.Utility.GetString(uniform.itemName) ));
        }
    }

    void OnDeleteUniform(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
        {
            // Deletes a quantity of 1 from the saved inventory id.
            sceneProtocol.OnSend_R_ITEM_DELETE(tmpDeleteInvenID, 1);
        }
    }


    void OnExpireUniform(ItemData data)
    {
        // Expiry is applied locally: the count goes to 0 in ItemManager before Refresh redraws, so
        // the expired item is not shown again.
        App.Utility.Assert(data.isExpire);
        itemMgr.ChangeItemCount(data.nUniqueID, 0);

        Refresh();
    }

    void OnRefreshUniformEquipment()
    {
        Refresh();
    }
}
