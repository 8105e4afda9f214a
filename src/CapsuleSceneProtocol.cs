/*
 * Holds the network receive callback while the capsule scene is open. Initialize installs
 * OnRecvMessage, and Destroy puts back GlobalProtocol.OnRecvMessage, so the two must be paired.
 * Three packet types are decoded through GProtocol and forwarded to the scene, and every other
 * type still reaches GlobalProtocol. The info reply subscribes to update notices for that machine.
 * Trigger replies and update notices both rewrite the remaining quantities.
 */
using System.Collections.Generic;
using Net;

/// <summary>
/// Routes the capsule machine's replies to its scene and passes every other packet type to
/// GlobalProtocol.
/// </summary>
public class CapsuleSceneProtocol : IProtocol
{
    CapsuleScene scene { get; set; }

    NetworkManager netMgr
    {
        get { return Singleton<NetworkManager>.Inst; }
    }

    public bool Initialize(IScene obj)
    {
        // The as cast gives null for any other IScene. In that case the callback is not installed
        // and false is returned.
        this.scene = obj as CapsuleScene;
        if (this.scene == null)
        {
            UnityEngine.Debug.LogError("[CapsuleSceneProtocol] scene is not a CapsuleScene");
            return false;
        }
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(OnRecvMessage));
        return true;
    }

    public void Destroy()
    {
        this.scene = null;
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage));
    }

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_CAPSULEGACHA_INFO:
                OnRecv_A_CAPSULEGACHA_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_CAPSULEGACHA_TRIGGER:
                OnRecv_A_CAPSULEGACHA_TRIGGER(reader);
                break;
            case PROTOCOL_TYPE.E_CAPSULEGACHA_UPDATE:
                OnRecv_E_CAPSULEGACHA_UPDATE(reader);
                break;
            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    public void OnSend_R_CAPSULEGACHA_INFO()
    {
        GProtocol.OnSend_R_CAPSULEGACHA_INFO();
    }

    void OnRecv_A_CAPSULEGACHA_INFO(PacketRead reader)
    {
        int capsuleListUID, totalQts, expireSec, remainCoin, eventCoin, eventCash;
        Capsule.CapsuleData[] datas;
        List<Capsule.CapsuleRanking> lstRanking;

        Result result = GProtocol.OnRecv_A_CAPSULEGACHA_INFO(reader, out capsuleListUID, out totalQts, out expireSec, out remainCoin, out datas, out lstRanking, out eventCoin, out eventCash);
        // On failure the server's code is shown, the scene state is left unchanged, and the screen
        // goes back.
        if (!result.isOK)
        {
            // No machine is open now.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936203), Manage.Utility.GetStringFormat(936132, result.code));
            AppScene.Back(true);
            return;
        }

        // The notice of other players' draws follows this machine from now on.
        GProtocol.OnSend_N_CAPSULEGACHA_UPDATE(capsuleListUID);
        scene.OnRecvInfo(capsuleListUID, expireSec, remainCoin, datas, lstRanking, eventCoin, eventCash);
    }

    public bool OnSend_R_CAPSULEGACHA_TRIGGER(int capsuleListUID, byte triggerCount, int coin, int cash)
    {
        // The return value tells only whether the request was sent. The draw's outcome arrives
        // later as A_CAPSULEGACHA_TRIGGER. triggerCount is narrowed to a byte.
        return GProtocol.OnSend_R_CAPSULEGACHA_TRIGGER(capsuleListUID, triggerCount, coin, cash).isOK;
    }

    void OnRecv_A_CAPSULEGACHA_TRIGGER(PacketRead reader)
    {
        Capsule.CapsuleTriggerResult triggerResult;
        int[] remainQts;
        int remainCoin;
        long remainCash;

        Result result = GProtocol.OnRecv_A_CAPSULEGACHA_TRIGGER(reader, out triggerResult, out remainQts, out remainCoin, out remainCash);
        // A reply that decodes as OK but carries no result is treated as an error, so the draw
        // series stops.
        if (!result.isOK || triggerResult == null)
        {
            // The series is stopped before the message box opens, so no further draw is sent while
            // it shows.
            scene.OnTriggerFail();
            // Not enough coin or cash, a sold-out machine or a closed one: the server's code is shown.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(936203), Manage.Utility.GetStringFormat(936132, result.code));
            return;
        }

        scene.OnRecvTrigger(triggerResult, remainQts, remainCoin, remainCash);
        // The top bar is refreshed after the scene has stored the server's cash.
        MainTopUI.RefreshMyMoney();
    }

    void OnRecv_E_CAPSULEGACHA_UPDATE(PacketRead reader)
    {
        int[] remainQts;
        // A notice that fails to decode is dropped. A good one redraws only the prize list, not
        // the ranking or the coin label.
        if (GProtocol.OnRecv_E_CAPSULEGACHA_UPDATE(reader, out remainQts).isOK)
        {
            scene.ApplyRemainQts(remainQts);
            if (scene.sceneUI != null)
                scene.sceneUI.capsuleListUI.Apply();
        }
    }
}
