/*
 * Staff roll subscene: Enter shows its panel through sceneUI and refreshes it, and Exit hides the
 * panel and drops the reference.
 */
using System;
using UnityEngine;

/// @class  OptionStaffRoll
/// @brief  オプション.スタッフロール.
/// オプション.スタッフロール.
public class OptionStaffRoll : OptionSubScene
{
  // UIをセットする変数.
  OptionStaffRollUI ui = null;

  // コンストラクタ.
  public OptionStaffRoll
  (
  OptionScene root,
  bool bRootScene,
  bool bBackScene
  )

  : base(root, OptionSubScene.Type.staffroll, bRootScene, bBackScene)
  { }

  public override void Enter()
  {
    base.Enter();

    ui = sceneUI.ActiveUI(OptionSubScene.Type.staffroll) as OptionStaffRollUI;

    AppScene.Change((int)sceneType);
    
    ui.Refresh();
  }

  public override void Exit()
  {
    sceneUI.InActiveUI(OptionSubScene.Type.staffroll);
    ui = null;
    base.Exit();
  }

  public void Refresh()
  {
    // Needs ui set by Enter; after Exit it is null.
    ui.Refresh();
  }
}
