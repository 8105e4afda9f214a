/*
 * Routes network messages while the option scene is active. Initialize installs OnRecvMessage as
 * the NetworkManager receive handler, and Destroy puts GlobalProtocol.OnRecvMessage back. Only the
 * tutorial progress answer is handled here, by refreshing the scene; every other message goes to
 * the global handler.
 */
using UnityEngine;

using Net;

/// @file OptionSceneProtocol.cs
/// @brief オプションのプロトコルクラスのソースファイル
/// オプションのプロトコルクラスのソースファイル

/// @class  OptionSceneProtocol
/// @brief  サーバーとの通信を管理するクラス
/// （サーバーとの通信を管理するクラス）
public class OptionSceneProtocol : IProtocol
{
  #region property プロパティ

  //! 親クラス.
  private OptionScene scene
  { get; set; }

  //! ネットワークマネージャ.
  private NetworkManager netMgr
  {
    get { return Singleton<NetworkManager>.Inst; }
  }

  //! ユーザーマネージャ.
  private UserBase userBase
  {
    get { return Singleton<UserBase>.Inst; }
  }

  #endregion

  #region Public Method パブリックメソッド

  /// オプションを初期化.
  public bool Initialize(IScene obj)
  {
    scene = (obj as OptionScene);

    // With an argument that is not an OptionScene it logs and returns before installing the
    // handler.
    if (scene == null)
    {
      Debug.LogError("scene error");
      return false;
    }

    // 受信時に使用する処理のイベント設定
    netMgr.CallBackRecv(OnRecvMessage);
    return true;
  }

  /// オプションを破棄.
  public void Destroy()
  {
    scene = null;

    // 受信時に使用する処理のイベント設定
    netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
  }
  #endregion

  #region recv 受信

  /// メッセージを受け取る処理
  public void OnRecvMessage (PROTOCOL_TYPE pType, PacketRead reader)
  {
    switch (pType)
    {
      case PROTOCOL_TYPE.A_TUTORIAL_USER_INFO: OnRecv_A_TUTORIAL_USER_INFO(reader); break;

      default: GlobalProtocol.OnRecvMessage(pType, reader); break;
    }
  }

  #endregion
  #region send 送信

  /// @brief ユーザーのチュートリアル進行状況を問い合わせ
  public void OnSend_R_TUTORIAL_USER_INFO()
  {
    GProtocol.OnSend_R_TUTORIAL_USER_INFO();
  }

  /// @brief ユーザーのチュートリアル進行状況を受信.
  private void OnRecv_A_TUTORIAL_USER_INFO (PacketRead reader)
  {
    Net.Result result = GProtocol.OnRecv_A_TUTORIAL_USER_INFO(reader);

    // scene is cleared in Destroy together with the swap back to the global handler.
    scene.Refresh();
  }

  /// サーバにプッシュ設定を送信.
  public void OnSend_N_UPDATE_USER_PUSH_OPTION()
  {
    // The cast to byte keeps only the low eight bits of IsPushGame; IsPushNight is passed as is.
    GProtocol.OnSend_N_UPDATE_USER_PUSH_OPTION((byte)(GameSetting.IsPushGame), GameSetting.IsPushNight);
  }

  #endregion

}
