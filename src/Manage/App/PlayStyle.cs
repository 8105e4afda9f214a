using System.Collections.Generic;

namespace Manage.App {

    internal static class PlayStyle {

        private static int selectPlayerUID;

        private static int useItemUID;

        private static int useItemInvenUID;

        private static int useItemCount;

        private static dgMsgInvoke fem;
        
        public static void OnPlayStyleChange(int uID) {
            // Non-positive IDs skip the lookup and count as a missing card.
            PlayerBase player = 0 < uID ? Singleton<CardManager>.Inst.FindCard(uID) : null;
            if (player == null) {
                MessageUI.Active(925721, -1f, true);
                return;
            }
            selectPlayerUID = uID;
            ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.PlayStyleChangeItem);
            if (data != null) {
                useItemUID = data.uID;
            }
            List<ItemData> itemDataList = null;
            useItemInvenUID = 0;
            useItemCount = 0;
            // An inventory item, when present, overrides the table entry, so the request names a
            // held item. These fields are static; the inventory fields are cleared above so that
            // values from an earlier call do not carry over.
            if (Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)ITEM_EFFECT_CATEGORY.PlayStyleChangeItem, out itemDataList) && 0 < itemDataList.Count) {
                useItemUID = itemDataList[0].nItemID;
                useItemInvenUID = itemDataList[0].nUniqueID;
                useItemCount = 1;
            }
            // The delegate is created once and the same instance is passed on every open.
            if (fem == null) {
                fem = new dgMsgInvoke(OnMsgPlayStyleChange);
            }
            MessageItemUseBoxUI.Open(fem, useItemUID, 1, Manage.Utility.GetString(925271), player.playStyle);
        }

        private static void OnMsgPlayStyleChange(MsgID id) {
            if (id == MsgID.Ok) {
                // The request uses the IDs captured when the box was opened.
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_TEAMCARD_PLAYSTYLE_REGRANT(selectPlayerUID, useItemInvenUID, useItemUID);
            }
            MessageItemUseBoxUI.Close();
        }
    }
}
