/*
 * Handles shop, daily-card, chain-goods, roster, daily-mission and tutorial packets for the shared
 * protocol singleton. Each OnRecv handler passes the reader to the matching Net.GProtocol parser
 * and branches on the returned server code (and, for the chain list, the client code). Depending
 * on the code, it shows messages, closes or refreshes UI, or sends follow-up requests. OnSend
 * methods forward their arguments straight to Net.GProtocol. Shared state is the userBase
 * balances, which RefreshMoney updates, and the lazily cached extendPlayerInvenCallback delegate.
 */
using Manage.App;

using System;
using System.Collections.Generic;
using UnityEngine;


using Log;

public partial class DataGlobalProtocol : Singleton<DataGlobalProtocol>
{
    public void OnRecv_A_SHOP_DAILY_CARD_UPDATE_BUY(PacketRead reader)
    {
        Net.Result iResult = Net.GProtocol.OnRecv_A_SHOP_DAILY_CARD_UPDATE_BUY(reader);

        // Set only on server code 0, when the shop is open and either main tab 0 is selected or
        // the scene is PlayerRecruitScene. The shop refresh action then runs once, after the
        // switch.
        bool bCheckTodayPlayerBox = false;

        switch (iResult.server)
        {
            case 0:
                if (MainUI.IsActiveUI(UI.TodayPlayerBoxUI))
                {
                    TodayPlayerBoxUI.Refresh(Singleton<GoodsManager>.Inst.todayPlayerList);
                }

                bCheckTodayPlayerBox = false;
                if (ShopPopUp.IsOpenShopBySceneType() == true)
                {
                    // A null ShopPopUp.Inst or a tab other than 0 falls through to the scene check
                    // instead of ending the test.
                    if (ShopPopUp.Inst != null && ShopPopUp.Inst.selectMainTabIdx == 0)
                    {
                        bCheckTodayPlayerBox = true;
                    }
                    else if (AppScene.sceneType == SceneType.PlayerRecruitScene)
                    {
                        bCheckTodayPlayerBox = true;
                    }
                }
                break;
            case 1:
                MessageUI.Active(936540, -1f);
                break;
            case 2:
                // Code 2 acts only while the daily box is open, showing a message and returning to
                // the main menu scene; otherwise it does nothing.
                if (MainUI.IsActiveUI(UI.TodayPlayerBoxUI))
                {
                    MessageUI.Active(936541, -1f);
                    AppScene.Load(SceneType.MainMenuScene, true);
                }
                break;
            default:
                Debug.LogError("[Recv][A_SHOP_DAILY_CARD_UPDATE_BUY] !!! Error !!! Server Fail." + iResult);
                break;
        }

        if (bCheckTodayPlayerBox)
        {
            RefreshUI.Action(RefreshType.Shop_TodayPlayerRefresh);
        }
    }

    public void OnSend_R_SHOP_DAILY_CARD_CHECK(List<TodayPlayerInfo> lstInfo)
    {
        Net.GProtocol.OnSend_R_SHOP_DAILY_CARD_CHECK(lstInfo);
    }

    public void OnRecv_A_SHOP_DAILY_CARD_CHECK(PacketRead reader)
    {
        Net.Result iResult = Net.GProtocol.OnRecv_A_SHOP_DAILY_CARD_CHECK(reader);
        switch (iResult.server)
        {
            case 0:
                if (MainUI.IsActiveUI(UI.TodayPlayerBoxUI))
                {
                    TodayPlayerBoxUI.SuccessPlayerListCheck();
                }
                break;
            case 1:
                // Code 1 shows a message, closes the box and sends a new list request. Code 2
                // below closes the box and logs an error but shows no message.
                MessageUI.Active(936551, -1f);
                if (MainUI.IsActiveUI(UI.TodayPlayerBoxUI) == true)
                {
                    TodayPlayerBoxUI.Close();
                }

                OnSend_R_SHOP_DAILY_CARD_LIST();
                break;
            case 2:
                Debug.LogError("[Recv][A_SHOP_DAILY_CARD_CHECK] !!! Error !!! Server Fail.");
                if (MainUI.IsActiveUI(UI.TodayPlayerBoxUI) == true)
                {
                    TodayPlayerBoxUI.Close();
                }
                break;
            default:
                Debug.LogError("[Recv][A_SHOP_DAILY_CARD_CHECK] !!! Error !!! Server Fail." + iResult);
                break;
        }
    }

    /// <summary>
    /// option defaults to null and is forwarded unchanged with the goods ID and slot index.
    /// </summary>
    public void OnSend_R_SHOP_BUY(int goodsID, int slotIndex, byte[] option = null)
    {
        Net.GProtocol.OnSend_R_SHOP_BUY(goodsID, slotIndex, option);
    }

    private void OnRecv_A_SHOP_BUY(PacketRead reader)
    {
        // data is filled through the out parameter and is read even when the server code reports a
        // failure.
        Net.Result result = Net.GProtocol.OnRecv_A_SHOP_BUY(reader, out Net.GoodsBuyData data);

        // Runs before the switch, so the balances reported in the reply are applied for every
        // result code. RefreshMoney skips any value equal to -1.
        RefreshMoney(data.remainCash, data.remainPoint, data.remainMileage);

        switch (result.server)
        {
            case 0:    // 성공
                {
                        #region 성공적으로 구매한 경우

                        // Success splits into two branches: items found as mission packages by
                        // UID, and regular goods.
                        if (Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(data.itemUID) != null)
                        {
                            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936412, 0, 0, -1, -1, -1);
                            MissionPackagePurchaseBoxUI.Close();
                            Log.LogSystem.OnSend_ItemBuy_Log(997, data.itemUID.ToString(), 1, false);

                            // The mission list is requested again only when the common table value
                            // SHOPDIRECT_ON_OFF equals 1.
                            if (GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF) == 1)
                            {
                                OnSend_R_SHOP_MISSION_LIST();
                            }
                        }
                        else
                        {
                            Log.LogSystem.OnSendShopBuyLog(data.goodsID, data.itemCount);

                            ItemTBLData itemData = ItemTBL.GetData(data.itemUID);
                            // Returning here for an unknown item UID also skips the mileage,
                            // event, chain-goods and recruit refreshes after the region.
                            if (itemData == null)
                                return;

                            if (IsMessageDisplay(data.itemUID, data.itemInvenUID))
                            {
                                MessageUI.Active(Manage.Utility.GetString(936332) + Manage.Utility.GetString(itemData.itemName), 1.5f);
                            }

                            // GameMoney, Cash and Mileage items show the purchase message whatever
                            // IsMessageDisplay returned, so one purchase can show it twice.
                            if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney ||
                                itemData.effectCategory == ITEM_EFFECT_CATEGORY.Cash ||
                                itemData.effectCategory == ITEM_EFFECT_CATEGORY.Mileage)
                            {
                                MessageUI.Active(Manage.Utility.GetString(936332) + Manage.Utility.GetString(itemData.itemName), 1.5f);
                            }

                            ShopOptionProductBoxUI.Close();
                            GoodsData goods = Singleton<GoodsManager>.Inst.GetGoodsData(data.goodsID);
                            // BigSale goods get an extra OK box after the option product box
                            // closes.
                            if (goods != null && goods.category == GoodsCategory.BigSale)
                            {
                                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936525, 0, 0, -1, -1, -1);
                            }
                        }

                        #endregion 성공적으로 구매한 경우

                        // These refreshes run after either success branch, unless the unknown-item
                        // return above was taken.
                        ShopPopUp.Refresh_Mileage();
                        ShopPopUp.Check_EventGoods(data.goodsID);
                        ShopPopUp.Check_ChainGoods(data.goodsID);
                        RefreshUI.Action(RefreshType.PlayerRecruit_ShopBuy);
                        break;
                }
            case 1:
                MessageUI.Active(936344, 1.5f, false);
                break;
            case 2:
                MessageUI.Active(936345, 1.5f, false);
                break;
            case 3:
                ShopPopUp.Refresh_Mileage();
                // The message is deferred by 2 seconds by handing a delegate to MessagePlayerDelay
                // to NetworkManager. Code 15 does the same with MessageStaffDelay.
                Singleton<NetworkManager>.Inst.SendMessage(new dgMessage(MessagePlayerDelay), 2f);
                break;
            case 4:
                ShopPopUp.Refresh_Mileage();
                ShopPopUp.Check_EventGoods(data.goodsID);
                MessageUI.Active(936346, 1.5f, false);
                break;
            case 5:
                MessageUI.Active(936347, 2f);
                break;
            case 6:
                MessageUI.Active(936348, 2f);
                break;
            case 7:
                MessageUI.Active(970055, -1f);
                break;
            case 8:
                MessageUI.Active(970208, -1f);
                break;
            case 10:
                {
                    // The delegate is created on first need and then reused by every later code 10
                    // reply.
                    if (extendPlayerInvenCallback == null)
                        extendPlayerInvenCallback = new dgMsgInvoke(CallBackMsg.OnExtendPlayerInven);

                    MessageBoxUI.Open(
                        MsgType.OkCancel,
                        extendPlayerInvenCallback,
                        NotiType.Question,
                        null,
                        Manage.Utility.GetString(981025));
                    break;
                }
            case 13:
                MessageUI.Active(936457, -1f);
                break;
            case 14:
                ShopPopUp.Refresh_Mileage();
                ShopPopUp.Check_EventGoods(data.goodsID);
                MessageUI.Active(936552, 1.5f, false);
                break;
            case 15:
                ShopPopUp.Refresh_Mileage();
                Singleton<NetworkManager>.Inst.SendMessage(new dgMessage(MessageStaffDelay), 2f);
                break;
            // Codes 9, 11 and 12 only log. Any code not listed leaves the switch without action,
            // although balances were already refreshed above.
            case 9:
            case 11:
            case 12:
                Debug.LogError("[DataGlobalProtocol][OnRecv_A_SHOP_BUY] !!! Error !!! " + result);
                break;
        }
    }

    private void MessagePlayerDelay()
    {
        MessageUI.Active(936349, 1.5f);
    }

    private void MessageStaffDelay()
    {
        MessageUI.Active(936488, 1.5f);
    }

    /// <summary>
    /// Returns true for VersusTicket, CapsuleCoin and HomerunTicket items regardless of inventory
    /// UID. Other known items return true only when nItemInvenUID is non-zero, and unknown item
    /// UIDs return false. Example: a known item of another category with inventory UID 0 gives
    /// false.
    /// </summary>
    bool IsMessageDisplay(int nItemUID, int nItemInvenUID)
    {
        ItemTBLData item = ItemTBL.GetData(nItemUID);
        if (item != null)
        {
            switch (item.effectCategory)
            {
                case ITEM_EFFECT_CATEGORY.VersusTicket:
                case ITEM_EFFECT_CATEGORY.CapsuleCoin:
                case ITEM_EFFECT_CATEGORY.HomerunTicket:
                    return true;
            }

            if (nItemInvenUID == 0)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// -1 is the "leave unchanged" marker for each balance, so no balance can be set to -1 through
    /// this method. InitPrevExchange and both top-bar refreshes run on every call, even when all
    /// four arguments are -1. The shop caller passes three values, so the training point never
    /// changes from there.
    /// </summary>
    void RefreshMoney(long nRemainCash = -1, long nRemainPoint = -1, long nRemainMileage = -1, int nRemainTrainingPoint = -1)
    {
        userBase.InitPrevExchange();

        if (nRemainCash != -1)
        {
            userBase.Cash_Change(nRemainCash);
        }

        if (nRemainPoint != -1)
        {
            userBase.Point_Change(nRemainPoint);
        }

        if (nRemainMileage != -1)
        {
            userBase.Mileage_Change(nRemainMileage);
        }

        if (nRemainTrainingPoint != -1)
        {
            userBase.TrainingPoint_Change(nRemainTrainingPoint);
        }

        MainTopUI.RefreshMyMoney();
        MainTopUI.RefreshRecruitTicket();
    }

    private void OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_BROADCAST_MESSAGE(reader);
    }
    private void OnRecv_E_NOTICE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_NOTICE(reader);
    }

    public void OnSend_N_SHOP_CHAIN_LIST()
    {
        Net.GProtocol.OnSend_N_SHOP_CHAIN_LIST();
    }

    /// <summary>
    /// On server 0, client 0 opens the chain goods box, 1001 is treated as an empty list and 1002
    /// as everything purchased; other client codes do nothing. Server 1 is handled as an empty
    /// list, and other server codes are ignored.
    /// </summary>
    private void OnRecv_E_SHOP_CHAIN_LIST(PacketRead reader)
    {

        Net.Result iResult = Net.GProtocol.OnRecv_E_SHOP_CHAIN_LIST(reader);

        var server = iResult.server;
        var client = iResult.client;

        switch (server)
        {
            case 0:
                if (client == 0)
                    ChainGoodsBoxUI.Open();
                else
                {
                    if (client == 1001)
                    {
                        ChainGoodsListEmpty();
                    }
                    else if (client == 1002)
                    {
                        ChainGoodsAllPuchased();
                    }
                }
                break;
            case 1:
                ChainGoodsListEmpty();
                break;
        }
    }

    /// <summary>
    /// The empty-list message is shown only when the today-disable flag on ChainGoodsBoxUI is
    /// false.
    /// </summary>
    private void ChainGoodsListEmpty()
    {
        if (ChainGoodsBoxUI.isCheckTodayDisable == false)
            MessageUI.Active(Manage.Utility.GetString(936359), -1f);
    }

    /// <summary>
    /// With the flag false the box opens anyway. With it true, chain-category goods are removed
    /// from GoodsManager instead.
    /// </summary>
    private void ChainGoodsAllPuchased()
    {
        if (ChainGoodsBoxUI.isCheckTodayDisable == false)
        {
            ChainGoodsBoxUI.Open();
        }
        else
        {
            Singleton<GoodsManager>.Inst.RemoveGoods(GoodsCategory.Chain);
        }
    }
    private void OnRecv_A_ROSTER_PURCHASE(PacketRead reader)
    {
        byte bPurchaseType = 0;

        Net.Result iResult = Net.GProtocol.OnRecv_A_ROSTER_PURCHASE(reader, ref bPurchaseType);
        // Only server code 0 refreshes money, shows a message and logs; every other code leaves
        // the handler without effect.
        switch (iResult.server)
        {
            case 0:
                MainTopUI.RefreshMyMoney();
                MessageUI.Active(Manage.Utility.GetString(925250), 1.5f);

                //Log
                Log.LogSystem.OnSend_Roster_Add_Log(2);
                break;
        }
    }

    private void OnRecv_E_DAILY_MISSION_CHECK(PacketRead reader)
    {
        int iActMissionIdx = 0;

        Net.Result iResult = Net.GProtocol.OnRecv_E_DAILY_MISSION_CHECK(reader, ref iActMissionIdx);

        // A failed result returns without any notice or log.
        if (iResult.isOK == false)
        {

            return;
        }

        MissionDailyTBLData daily_table = MissionDailyTBL.GetData(iActMissionIdx);
        // An index missing from MissionDailyTBL stops before the notice, the exchange reset and
        // the completion log.
        if (daily_table == null)
            return;

        Singleton<MissionNoticeManager>.Inst.Add(Manage.Utility.GetString(daily_table.szMission_Name));
        userBase.InitPrevExchange();

        //Log
        Log.LogSystem.OnSend_MissionComplete_Log(iActMissionIdx, 1);//퀘스트 미션 완료
    }

    private void OnRecv_E_DAILY_UPDATE(PacketRead reader)
    {
        Net.Result iResult = Net.GProtocol.OnRecv_E_DAILY_UPDATE(reader);

        // All follow-up work happens only in the main menu scene; in other scenes the packet is
        // parsed and nothing else is done.
        if (AppScene.sceneType == SceneType.MainMenuScene)
        {
            // The direct-charge popup opens only when CheckNewDailyPopup returns false and the
            // tutorial is neither created nor forced.
            if (Singleton<UserBase>.Inst.newDailyData.CheckNewDailyPopup() == false &&
                Singleton<TutorialManager>.Inst.bCreate == false &&
                Singleton<TutorialManager>.Inst.bForceTutorialTry == false)
            {
                DirectChargeEventBoxUI.Open(SceneType.MainMenuScene, 0);
            }

            // The guide opens only for userCase 1 when CheckGuideScene returns false for the
            // current scene and sub-scene.
            if (Singleton<UserBase>.Inst.newDailyData.userCase == 1 &&
                Singleton<UserBase>.Inst.CheckGuideScene((int)AppScene.sceneType, AppScene.Inst.subSceneType) == false)
            {
                GuideViewUI.Open();
            }

            // Starts as null and is passed to ApplySpacialShop in whatever state
            // GetSpacialBannerData leaves it.
            BannerSpacialData iScialBanData = null;

            Singleton<BannerManager>.Inst.GetSpacialBannerData(
                BannerSpacialData.E_BANNER_TYPE.E_BIG_SALE,
                out iScialBanData
              );
            MainBottomUI.ApplySpacialShop(iScialBanData);
        }
    }

    public static void OnSend_R_TUTORIAL_COMPLETE(int index)
    {
        // The int index is cast to byte. In an unchecked context, values outside 0–255 keep only
        // their low 8 bits, so 256 is sent as 0.
        Net.GProtocol.OnSend_R_TUTORIAL_COMPLETE((byte)index);
    }
}
