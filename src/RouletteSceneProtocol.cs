/*
 * Connects a roulette scene to the network layer. Initialize stores the scene and registers
 * OnRecvMessage as the receive callback, and Destroy clears the scene and points receiving back at
 * GlobalProtocol.OnRecvMessage. Only the two roulette answer types are handled here, and every
 * other packet goes to the global handler. Send methods forward requests to Net.GProtocol, and the
 * answers arrive later through OnRecvMessage to drive the scene and its UI. The answer handlers
 * read the scene without a null check, so Initialize must have succeeded before any answer
 * arrives.
 */
using Manage;
using Net;
using System;

public class RouletteSceneProtocol : IProtocol
{
  public RouletteSceneProtocol()
  {
  }

  private RouletteScene scene { get; set; }

  private NetworkManager netMgr
  {
    get
    {
      return Singleton<NetworkManager>.Inst;
    }
  }

  private UserBase userBase
  {
    get
    {
      return Singleton<UserBase>.Inst;
    }
  }

  public bool Initialize(IScene obj)
  {
    this.scene = obj as RouletteScene;
    // The cast yields null when obj is not a RouletteScene, and the UnityEngine.Object comparison
    // also treats a destroyed scene as null.
    if ((UnityEngine.Object) this.scene == (UnityEngine.Object) null)
    {
      UnityEngine.Debug.LogError((object) Module1.kf<string>(1127420143U));
      return false;
    }
    // The callback is registered only after the scene check passes, so a failed Initialize leaves
    // receiving as it was.
    this.netMgr.CallBackRecv((NetworkCallBack.OnRecvMessage) new NetworkCallBack.OnRecvMessage(this.OnRecvMessage));
    return true;
  }

  public void Destroy()
  {
    // After this, roulette answers reach GlobalProtocol instead of handlers that would read the
    // cleared scene.
    this.scene = (RouletteScene) null;
    this.netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage));
  }

  public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
  {
    switch (pType)
    {
      case PROTOCOL_TYPE.A_ROULETTE_INFO:
        this.OnRecv_A_ROULETTE_INFO(reader);
        break;
      case PROTOCOL_TYPE.A_ROULETTE_RECV:
        this.OnRecv_A_ROULETTE_RECV(reader);
        break;
      default:
        // Non-roulette packets still get their usual handling while this protocol holds the
        // callback.
        GlobalProtocol.OnRecvMessage(pType, reader);
        break;
    }
  }

  /// <summary>
  /// Nothing is returned here; the scene reacts only when the A_ROULETTE_INFO answer is received.
  /// </summary>
  public void OnSend_R_ROULETTE_INFO()
  {
    Net.GProtocol.OnSend_R_ROULETTE_INFO();
  }

  private void OnRecv_A_ROULETTE_INFO(PacketRead reader)
  {
    Net.Result result = Net.GProtocol.OnRecv_A_ROULETTE_INFO(reader);
    // Any failure shows an alert and leaves the scene. Server code 100 picks one message format
    // and every other code picks another.
    if (!result.isOK)
    {
      ushort server = result.server;
      if ((int) server == 100)
      {
        MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke) null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936131, (object) result), (string) null, (string) null, -1L, -1L, -1L);
        AppScene.Back(true);
      }
      else
      {
        MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke) null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936132, (object) result), (string) null, (string) null, -1L, -1L, -1L);
        AppScene.Back(true);
      }
    }
    else
    {
      this.scene.AdjustScene();
    }
  }

  public bool OnSend_R_ROULETTE_RECV(int rouletteIndex, byte btRouletteType, bool isFreeRoulette, int nItemUID)
  {
    // This reports only whether the request call succeeded. The spin outcome comes later in
    // OnRecv_A_ROULETTE_RECV.
    return Net.GProtocol.OnSend_R_ROULETTE_RECV(rouletteIndex, btRouletteType, isFreeRoulette, nItemUID).isOK;
  }

  private void OnRecv_A_ROULETTE_RECV(PacketRead reader)
  {
    Net.RouletteResultInfo info = (Net.RouletteResultInfo) null;
    Net.Result result = Net.GProtocol.OnRecv_A_ROULETTE_RECV(reader, ref info);
    if (!result.isOK)
    {
      // The gamble panel is stopped before any message box opens, whatever the error code is.
      if ((UnityEngine.Object) this.scene.sceneUI != (UnityEngine.Object) null)
        this.scene.sceneUI.OnRecvRouletteBreak();
      ushort server = result.server;
      // Code 1 shows an alert and stays in the scene. Codes 2, 3 and any other code also leave the
      // scene; for example, code 2 uses format 936134 and then calls AppScene.Back.
      switch (server)
      {
        case 1:
          MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke) null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936133, (object) result), (string) null, (string) null, -1L, -1L, -1L);
          break;
        case 2:
          MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke) null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936134, (object) result), (string) null, (string) null, -1L, -1L, -1L);
          AppScene.Back(true);
          break;
        case 3:
          MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke) null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936135, (object) result), (string) null, (string) null, -1L, -1L, -1L);
          AppScene.Back(true);
          break;
        default:
          MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke) null, NotiType.Alert, Manage.Utility.GetString(936128), Manage.Utility.GetStringFormat(936132, (object) result), (string) null, (string) null, -1L, -1L, -1L);
          AppScene.Back(true);
          break;
      }
    }
    else
    {
      // When usedItemID is 0, the roulette event is rebuilt from the manager's state. For example,
      // an eventType of 2 with freeRouletteCount 0 gives active true and free false. Any old entry
      // of that type is removed before the new one is added and refreshed.
      if (info.usedItemID == 0)
      {
        bool isEventActive = false;
        bool hasFreeRoulette = false;
        if ((int) Singleton<RouletteManager>.Inst.eventData.eventType > 0)
          isEventActive = true;
        if (Singleton<RouletteManager>.Inst.freeRouletteCount > 0)
          hasFreeRoulette = true;
        RouletteEvent rouletteEvent = new RouletteEvent(isEventActive, hasFreeRoulette);
        Singleton<DynamicEventManager>.Inst.RemoveEventData(rouletteEvent.type);
        Singleton<DynamicEventManager>.Inst.AddEvent(rouletteEvent.type, rouletteEvent);
        Singleton<DynamicEventManager>.Inst.UI_Refresh(rouletteEvent.type);
      }
      if ((UnityEngine.Object) this.scene.sceneUI != (UnityEngine.Object) null)
        this.scene.sceneUI.OnRecvRoulettePlay(info.rouletteSlotIndex);
      Manage.Utility.CheckNoticeMark_Roulette();
      Log.LogSystem.OnSend_Roulette_Log(info.rouletteIndex, info.usedItemID);
    }
  }
}
