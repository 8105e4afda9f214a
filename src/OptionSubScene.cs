/*
 * Base for the option subscenes: it stores the owning scene, its type and two flags, exposes the
 * scene's UI and protocol, and by default reports its type to AppScene on Enter.
 */
using System;
using UnityEngine;

/// オプション内の各サブシーンの基底.
public class OptionSubScene : TSceneManager<OptionSubScene.Type>.IScene, IState
{
  //! オプションのサブシーン種別.
  public enum Type
  {
    //! 共通.
    common = 0,

    //! 環境.
    environment,

    staffroll,

    tutorial,

    /// <summary>
    /// The values 0 to 3 index UI slots and tabs; Max is the count used to size them, not a real
    /// subscene.
    /// </summary>
    Max,
  }

  public OptionSubScene
  (
  OptionScene root,
  Type eType,
  bool bRootScene,
  bool bBackScene
  )
  {
    //====================================================================
    // インスタンスの生成.
    //====================================================================
    scene = root;

    sceneType = eType;

    isRootScene = bRootScene;
    isBackScene = bBackScene;
  }

  //────────────────────────────────────────
  // accessor.
  //────────────────────────────────────────
  /// シーン.
  public OptionScene scene
  {
    get;
    private set;
  }

  /// UIルート.
  public OptionSceneUI sceneUI
  {
    // Read through scene each time, so this and sceneProtocol reflect the scene's current objects,
    // including a null protocol before it is created.
    get { return scene.sceneUI; }
  }

  /// 通信プロトコル.
  public OptionSceneProtocol sceneProtocol
  {
    get { return scene.sceneProtocol; }
  }

  /// 種別.
  public Type sceneType
  {
    get;
    private set;
  }

  /// ルートからキューを初期化するかどうか.
  public bool isRootScene
  {
    get;
    private set;
  }

  /// 戻りフローに入ることが出来るかどうか.
  public bool isBackScene
  {
    get;
    private set;
  }


  //────────────────────────────────────────
  // IScene member methods.
  //────────────────────────────────────────
  /// 入ります.
  public virtual void Enter()
  {
    AppScene.Change((int)sceneType);
  }

  /// 出ます.
  public virtual void Exit()
  {

  }
  /// 実行します.
  public virtual void Execute()
  {

  }

  public virtual bool OnBack()
  {
    return true;
  }
}
