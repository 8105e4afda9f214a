/*
 * Sends and handles network messages for tutorial completion, team-name lookup, the shop's mission
 * and special lists, mission reward claims, a card-select event and in-app purchases. Most senders
 * either pass straight to GProtocol or take a Packet.Lock on the protocol type, show the waiting
 * UI, write the fields in order and send. Receivers parse the reply through GProtocol or the
 * reader and then update the UI. A purchase runs from OnSend_R_Init to OnRecv_A_Init, which is
 * reached through OnRecv_UnknownProtocol. OnRecv_A_Init passes the purchase string to
 * HiveManager.iap.PurchaseServer, and on success its callback OnPurchase sends OnSend_R_Verify.
 */
using Garlania;
using Net;
using Manage;
using Garlania.IAP;
using UnityEngine;

public partial class DataGlobalProtocol : Singleton<DataGlobalProtocol>
{
    /// <summary>
    /// Parses the completion reply through GProtocol and shows the restart message only when the
    /// result is not OK.
    /// </summary>
    public static void OnRecv_A_TUTORIAL_COMPLETE(PacketRead reader)
    {
        Net.Result result = GProtocol.OnRecv_A_TUTORIAL_COMPLETE(reader);

        if (!result.isOK)
        {
            MessageUI.Active(992003 /* $StrTableUI(992003, 튜토리얼 도중 오류가 발생했습니다. 처음부터 다시 시작해주세요.)$ */, -1f, true, false, null, true);
        }

        // This runs whatever the result was, so an open TutorialUI gets OnReceiveComplete even
        // after the error message.
        TutorialUI ui = MainUI.GetUI<TutorialUI>(UI.TutorialUI);
        if (ui != null)
        {
            ui.OnReceiveComplete();
        }
    }

    public bool OnSend_R_GET_TEAMNAME_BY_PID(string pid)
    {
        // If the lock can't be taken, the method returns false without showing the waiting UI or
        // sending anything.
        if (!Packet.Lock(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID))
            return false;

        WaitingUI.Active(true);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize(pid);

        return writer.SendPacketEx();
    }

    public void OnSend_R_SHOP_MISSION_LIST()
    {
        GProtocol.OnSend_R_SHOP_MISSION_LIST();
    }

    void OnRecv_A_SHOP_MISSION_LIST(PacketRead reader)
    {
        Net.Result result = GProtocol.OnRecv_A_SHOP_MISSION_LIST(reader);

        if(result.isOK)
        {
            // The list is reopened only when SpecialItemBoxUI is already active, which redraws it.
            // Otherwise nothing is opened.
            if(MainUI.IsActiveUI(UI.SpecialItemBoxUI))
            {
                SpecialItemBoxUI.Open();
            }
        }
    }

    public void OnSend_R_MISSION_PRODUCT_RECV(int missionProductUID, byte recvIndex)
    {
        GProtocol.OnSend_R_MISSION_PRODUCT_RECV(missionProductUID, recvIndex);
    }

    void OnRecv_A_MISSION_PRODUCT_RECV(PacketRead reader)
    {
        // GProtocol fills recvData by ref from the reply, and the success branch reads the product
        // UID and current receive count from it.
        var recvData = new PackagePurchaseData();
        var result = GProtocol.OnRecv_A_MISSION_PRODUCT_RECV(reader, ref recvData);

        // result.server picks the branch. 0 is success, 1 to 3 each show their own failure text,
        // and any other value shows a generic failure and also logs an error.
        switch (result.server)
        {
            case 0:
                {
                    // The reward is looked up by product UID and receive count. If nothing
                    // matches, the success case shows no dialog, refreshes nothing and logs
                    // nothing.
                    var missionListData = Singleton<ShopDirectListTBL>.Inst.GetMissionListData(recvData.nMissionProductUID, recvData.btCurrentRecvCount);

                    if (missionListData != null)
                    {
                        MessageItemBoxExUI.OpenDialog(missionListData.missionRewardItemID, missionListData.missionRewardItemCount, MsgType.Ok, null, NotiType.Notification, null
                            , Utility.GetString(936413));

                        var findMissionPackageInfo = Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(recvData.nMissionProductUID);

                        if (recvData != null)
                        {
                            // An unfinished mission package is refreshed in place. A finished one
                            // instead requests the whole mission list again, and that reply
                            // reopens SpecialItemBoxUI if it is active.
                            if (findMissionPackageInfo.isCompletedMission == false)
                            {
                                SpecialItemBoxUI.Refresh_MissionPackageUI(recvData.nMissionProductUID, recvData.btCurrentRecvCount);
                            }
                            else
                            {
                                OnSend_R_SHOP_MISSION_LIST();
                            }

                            // 교환 가능한 정보 세팅
                            userBase.InitPrevExchange();
                            // 미션 보상 수령 통계.
                            Log.LogSystem.OnSend_MissionProduct_Log(recvData.nMissionProductUID, recvData.btCurrentRecvCount.ToString(), missionListData.missionRewardItemID, missionListData.missionRewardItemCount, userBase.TeamNo);
                        }
                    }
                }
                break;

            case 1:
                // result fills the {0} slot of the format string, so the error code appears in the
                // alert body under the shared 936403 title.
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(936403), Utility.GetStringFormat(936399 /* $StrTableUI(936399, 미션 보상 구매 실패!! Error:[{0}])$ */, result));
                break;

            case 2:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(936403), Utility.GetStringFormat(936400 /* $StrTableUI(936400, 존재하지 않는 미션 보상입니다. Error:[{0}])$ */, result));
                break;

            case 3:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(936403), Utility.GetStringFormat(936401 /* $StrTableUI(936401, 재화가 부족합니다. Error:[{0}])$ */, result));
                break;

            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(936403), Utility.GetStringFormat(936402 /* $StrTableUI(936402, 미션 보상 발송 실패! Error:[{0}])$ */, result));
                Debug.LogError("OnRecv_A_MISSION_PRODUCT_RECV Error : " + result);
                break;
        }

    }

    public void OnSend_R_SHOP_SPECIAL_LIST()
    {
        GProtocol.OnSend_R_SHOP_SPECIAL_LIST();
    }

    /// <summary>
    /// Unlike the mission-list reply, this one always opens SpecialItemBoxUI after parsing, without
    /// checking a result.
    /// </summary>
    void OnRecv_A_SHOP_SPECIAL_LIST(PacketRead reader)
    {
        GProtocol.OnRecv_A_SHOP_SPECIAL_LIST(reader);

        SpecialItemBoxUI.Open();
    }

    /// <summary>
    /// 칸타 이벤트)
    /// 체험완료 카드 적립 수령
    /// </summary>
    /// <param name="reader"></param>
    public void OnRecv_E_CARD_SELECT(PacketRead reader)
    {
        Net.DraftSelectInfo eventData = null;
        PlayerBase player = null;
        var result = GProtocol.OnRecv_E_CARD_SELECT(reader, out eventData, out player);

        // On failure it logs and returns, so the card draft effect opens only for an OK result.
        if (result.isOK == false)
        {
            Debug.LogErrorFormat("칸타 이벤트 메세지 수령/수신 Error : {0}[{1}]", eventData.openItemID, eventData.openItemCount);
            return;
        }

        EffectCardDraft_SE.Open(eventData, player);
    }

    /// <summary>
    /// Handles protocol types that have no dedicated handler here. The purchase init and verify
    /// replies come through this switch. Any type not listed is only logged.
    /// </summary>
    void OnRecv_UnknownProtocol(PROTOCOL_TYPE type, PacketRead reader)
    {
        switch (type)
        {
            case PROTOCOL_TYPE.E_GOOGLE_ACHIEVEMENT:
                OnRecv_E_GOOGLE_ACHIEVEMENT(reader);
                break;
            case PROTOCOL_TYPE.A_IAP_INIT:
                OnRecv_A_Init(reader);
                break;
            case PROTOCOL_TYPE.A_IAP_VERIFY:
                OnRecv_A_Verify(reader);
                break;
            default:
                Debug.LogErrorFormat("Reg UnknownProtocol : {0}", type.ToString());
                break;
        }
    }

    // 초기화
    public bool OnSend_R_Init(string playerID, string productID, string itemID, string phoneNumber = "")
    {
        if (!Packet.Lock(PROTOCOL_TYPE.R_IAP_INIT))
            return false;

        WaitingUI.Active(true);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_IAP_INIT, PACKET_ENCRYPT_TYPE.pET_NONE);
        // The four strings are written in a fixed order with SerializeA. phoneNumber is written
        // even when it is left at its empty default.
        writer.SerializeA(playerID);            // PID
        writer.SerializeA(productID);           // 앱장터 상품 아이디
        writer.SerializeA(itemID);              // 상품 목록의 고유 아이디
        writer.SerializeA(phoneNumber);         // 결제 요청자 전화번호

        return writer.SendPacketEx();
    }

    public bool OnRecv_A_Init(PacketRead reader)
    {
        // The lock is released and the waiting UI hidden before the status is read, so every early
        // return below still leaves a new init request possible.
        Packet.Unlock(PROTOCOL_TYPE.R_IAP_INIT);
        WaitingUI.Active(false);


        byte result = reader.ReadByte();
        Debug.LogWarning("Unknown Purchase Result: " + result);

        // Status 1 and 2 show fixed messages. Any other non-zero status shows string 936389 with
        // the number appended, so status 5 gives that text followed by "5". Each of these returns
        // false and reads nothing more.
        if(result == 1)
        {
            MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke)null, NotiType.Notification, 0, 936386);
            return false;
        }
        else if(result == 2)
        {
            MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke)null, NotiType.Notification, 0, 936387);
            return false;
        }
        else if(result != 0)
        {
            MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke)null, NotiType.Notification, string.Empty, Utility.GetString(936389) + result);
            return false;
        }

        // The error code and message are read so the reader moves on to the purchases string that
        // follows them.
        int errorCode = reader.ReadInt32();
        string errorMessage = reader.ReadStringA();

        string purchases = reader.ReadStringA();

        // PurchaseServer reports its outcome through OnPurchase, which continues the flow.
        HiveManager.iap.PurchaseServer(purchases, OnPurchase);

        return true;
    }

    /// <summary>
    /// 유저가 구매한 결과
    /// </summary>
    public void OnPurchase(Garlania.Result result)
    {
        // 구매 결과 원인
        HiveManager.RESULT_CODE code = (HiveManager.RESULT_CODE)result.errorCode;


        // 성공
        if (result.IsSuccess())
        {
            // On success a verify request is sent with the service PID, a fixed string in the
            // purchases slot and isRemain set to false.
            OnSend_R_Verify(Singleton<ServiceModule>.Inst.GetPID(), "com.garlania.itunes.050.1", false);
        }
        // 실패
        else
        {
            // 사용자가 취소한 경우를 제외하고는 모두 실패 메시지 출력
            if (code != HiveManager.RESULT_CODE.USER_CANCELED)
            {
                // The message body is the result's own toString text, under an empty title.
                MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke)null, NotiType.Notification, string.Empty, result.toString());
            }
        }
    }

    public bool OnSend_R_Verify(string playerID, string purchases, bool isRemain, string phoneNumber = "")
    {
        if (!Packet.Lock(PROTOCOL_TYPE.R_IAP_VERIFY))
            return false;

        WaitingUI.Active(true);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_IAP_VERIFY, PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.SerializeA(playerID);
        writer.SerializeA(purchases);
        writer.SerializeA(phoneNumber);
        // isRemain goes out as a single byte, 1 or 0, after the three strings. The order must
        // match what the server reads.
        writer.Serialize(isRemain ? (byte)1 : (byte)0);

        return writer.SendPacketEx();
    }
}
