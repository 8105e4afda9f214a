/*
 * Root component of the option scene: on Start it registers itself with AppScene and builds the
 * subscene manager, the tab UI and the network protocol, and on destroy tears them down in a fixed
 * order. Tab clicks in OptionSceneUI reach StateChange, which switches the manager's active
 * subscene.
 */
using UnityEngine;
using System;
using Net;
using Manage;

/// @file OptionScene.cs
/// @brief オプションのコード.
/// オプションのコード. 


/// @class  OptionScene
/// @brief  オプションのシーンのクラス
/// オプションのシーンのクラス
public class OptionScene : MonoBehaviour, IScene
{
  //! UIルート.
  public OptionSceneUI sceneUI
  {
    get;
    private set;
  }
  
  //! プロトコル.
  public OptionSceneProtocol sceneProtocol
  {
    get;
    private set;
  }

  //! Option管理部.
  public OptionSceneManager sceneMgr
  {
    get;
    private set;
  }

  /// @fn void Start()
  /// @brief ゲームデータのセットアップ.
  /// 各マネージャの初期化.
  void Start()
  {
    AppScene.Push(this);
    Initialize();
  }

  void OnDestroy()
  {
    if (sceneProtocol != null)
    {
      // Destroying the protocol restores the global receive handler.
      sceneProtocol.Destroy();

      sceneProtocol = null;
    }

    if (sceneMgr != null)
    {
      sceneMgr.Destroy();
      sceneMgr = null;
    }

    if (sceneUI != null)
    {
      sceneUI = null;

      MainUI.CleanUIs();
    }
  }

  bool Initialize()
  {
    // The manager is created first but initialized only after sceneUI exists, because subscenes
    // reach the UI through this scene.
    sceneMgr = new OptionSceneManager();

    Singleton<TutorialManager>.Inst.init();

    sceneUI = MainUI.ActiveUI<OptionSceneUI>(UI.OptionScene, new UIResc(@"Prefabs/Option/OptionSceneUI"));
    sceneUI.SceneChangeAction = StateChange;

    sceneMgr.Initialize(this);

    // 最初の状態からスタート.
    StateChange((OptionSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

    // The subscene recorded in AppScene was entered just above; this marks its tab. The protocol
    // is created only below, so that first subscene sees a null sceneProtocol during Enter.
    sceneUI.OnChange((OptionSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

    MainBottomUI.Active(MainBottomUI.Type.Default);
    MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(991030));

    sceneProtocol = new OptionSceneProtocol();
    sceneProtocol.Initialize(this);

    return true;
  }

  //------------------------------------------------------------
  // オブザーバメソッド.
  //------------------------------------------------------------
  public bool OnBack()
  {
    return false;
  }

  /// @fn bool OnMove(int subScene)
  /// @brief 現在のシーンで遷移があった際に通知を受ける処理.
  /// @param subScene 遷移しようとしている仮想シーン.
  /// 現在のシーンで遷移があった際に通知を受ける処理をここに記述します.
  public bool OnMove(int subScene)
  {
    return true;
  }

  public void StateChange(OptionSubScene.Type type)
  {
    sceneMgr.Change(type);
  }

  //--------------------------------------------------
  // UI制御.
  //--------------------------------------------------
  /// @fn void Refresh()
  /// @brief UI制御.
  /// 各トグルなどのUIの状態を適切にしてく処理.
  public void Refresh()
  {
    // Called by the protocol when tutorial progress arrives; it only resets the tab labels.
    sceneUI.Refresh();
  }
}
