/*
 * Registers the four option subscenes with the generic TSceneManager and ties them to the owning
 * OptionScene; Change and Return come from the base class.
 */
using System;
using UnityEngine;
using Manage;
using Net;

public class OptionSceneManager : TSceneManager<OptionSubScene.Type>
{
  public OptionSceneManager()
    : base(null, 8)
  { }

  #region property プロパティ

  //! 親クラス.
  public OptionScene scene
  { get; set; }

  //! UIルート.
  public OptionSceneUI sceneUI
  {
    // Throws if read before Initialize sets scene.
    get { return scene.sceneUI; }
  }
  #endregion

  #region Public Method パブリックメソッド

  /// 初期化.
  public bool Initialize(OptionScene obj)
  {
    scene = obj;

    // A null obj returns false before the base is initialized, so no subscenes are registered.
    if (scene == null)
    {
      return false;
    }

    Initialize();

    // オプション.
    Add(OptionSubScene.Type.common, new OptionCommon(scene, false, true));

    // 環境.
    Add(OptionSubScene.Type.environment, new OptionEnvironment(scene, false, true));

    // スタッフロール.
    Add(OptionSubScene.Type.staffroll, new OptionStaffRoll(scene, false, true));

    Add(OptionSubScene.Type.tutorial, new OptionTutorial(scene, false, true));

    return true;
  }

  /// 破棄.
  public void Destroy()
  {
    // Guarded by scene, so calling Destroy before Initialize, or a second time, skips
    // base.Destroy.
    if (scene != null)
    {
      base.Destroy();
      scene = null;
    }
  }
  #endregion

  //────────────────────────────────────────
  // IScene member methods.
  //────────────────────────────────────────
  /// メインのUIに戻る
  public bool OnBack()
  {
    // メインUIに戻る.
    return Return();
  }
}
