/*
 * Tab bar of the option screen. Init reserves one UI slot per subscene type and sets the three tab
 * labels. OnChange marks a tab, and ActiveUI and InActiveUI load or hide a subscene's panel in its
 * type's slot. Each tab callback plays a sound and forwards the chosen type to SceneChangeAction,
 * which OptionScene points at its StateChange.
 */
using UnityEngine;
using Manage;
using Net;

/// @file OptionSceneUI.cs
/// @brief オプションのコード
/// オプションのコード


/// @class  OptionSceneUI
/// @brief  オプション画面のUIをコントロールするクラス.
///　オプション画面のUIをコントロールするクラス.
public class OptionSceneUI : UIManager
{
  //====================================================================
  // 変数.
  //====================================================================
  [SerializeField]
  Unit.SceneUnitUI uiSceneUnit;

  //! 各UIベースのコンポーネント群
  [SerializeField]
  UIToggle[] Toggle_main = new UIToggle[(int)OptionSubScene.Type.Max];

  //! 各テキストのUILabel群
  [SerializeField]
  UILabel[] label = new UILabel[3];

  //====================================================================
  // アクション.
  //====================================================================
  public System.Action<OptionSubScene.Type> SceneChangeAction;

  //====================================================================
  // パブリック メソッド.
  //====================================================================
  //------------------------------------------------------------
  // 初期化.
  //------------------------------------------------------------
  /// UIの初期化だよ 引数は無いよ 戻り値は無いよ
  public override void Init()
  {
    // One slot per type below Max, matching the int casts used by ActiveUI and InActiveUI: common
    // 0, environment 1, staffroll 2, tutorial 3.
    NewBases((int)OptionSubScene.Type.Max);

    if (uiSceneUnit != null)
    {
      uiSceneUnit.Apply();
    }

    base.Init();

    // Labels are set after base.Init; Refresh can be called again later to reset them.
    Refresh();
  }

  public override bool Shuts()
  {
    return base.Shuts();
  }

  //------------------------------------------------------------
  // 破棄.
  //------------------------------------------------------------
  /// UIの破棄だよ 引数は無いよ 戻り値は無いよ
  public override void Clear()
  {
    base.Clear();
  }

  // テキストを設定
  public void Refresh()
  {
    // Assumes all three label entries exist; each gets the text for its numeric id.
    UIUtil.SetLabel(label[0], 991000);
    UIUtil.SetLabel(label[1], 991001);
    UIUtil.SetLabel(label[2], 991003);
  }

  //------------------------------------------------------------
  // 切り替え.
  //------------------------------------------------------------
  /// @fn    public void OnChange(OptionSubScene.Type type)
  /// @brief UIの切り替えメソッド
  /// @param type 切り替えたいUIの種別
  /// UIの切り替えメソッド
  public void OnChange(OptionSubScene.Type type)
  {
    // type must be a valid index into Toggle_main.
    Toggle_main[(int)type].value = true;
  }

  /// @fn    public UIBase ActiveUI(OptionSubScene.Type type)
  /// @brief UI起動メソッド
  /// @param type 起動したいUIの種別
  /// UIを起動するメソッド
  public UIBase ActiveUI(OptionSubScene.Type type)
  {
    // Each type loads its own prefab into the slot numbered by that type, passing this gameObject;
    // Max or any unlisted value returns null.
    switch (type)
    {
      case OptionSubScene.Type.common:
      {
        return Active<OptionCommonUI>((int)OptionSubScene.Type.common, new UIResc(@"Prefabs/Option/OptionCommonUI"), gameObject, false);
      }
      case OptionSubScene.Type.environment:
      {
        return Active<OptionEnvironmentUI>((int)OptionSubScene.Type.environment, new UIResc(@"Prefabs/Option/OptionEnvironmentUI"), gameObject, false);
      }
      case OptionSubScene.Type.staffroll:
      {
        return Active<OptionStaffRollUI>((int)OptionSubScene.Type.staffroll, new UIResc(@"Prefabs/Option/OptionStaffRollUI"), gameObject, false);
      }
      case OptionSubScene.Type.tutorial:
      {
        return Active<OptionTutorialUI>((int)OptionSubScene.Type.tutorial, new UIResc(@"Prefabs/Option/OptionTutorialUI"), gameObject, false);
      }
    }

    return null;
  }

  /// @fn    public void InActiveUI(OptionSubScene.Type type)
  /// @brief UI非アクティブメソッド
  /// @param type 非アクティブにしたいUIの種別
  /// UIを非アクティブにするメソッド
  public void InActiveUI(OptionSubScene.Type type)
  {
    // Unlisted types such as Max are ignored.
    switch (type)
    {
      case OptionSubScene.Type.common:
        {
          Inactive<OptionCommonUI>((int)OptionSubScene.Type.common);
          break;
        }
      case OptionSubScene.Type.environment:
        {
          Inactive<OptionEnvironmentUI>((int)OptionSubScene.Type.environment);
          break;
        }
      case OptionSubScene.Type.staffroll:
        {
          Inactive<OptionStaffRollUI>((int)OptionSubScene.Type.staffroll);
          break;
        }
      case OptionSubScene.Type.tutorial:
        {
          Inactive<OptionTutorialUI>((int)OptionSubScene.Type.tutorial);
          break;
        }
    }
  }

  //====================================================================
  // コールバック.
  //====================================================================
  public void OnChangeCommonTab()
  {
    // SceneChangeAction is invoked without a null check, so tabs must not fire before
    // OptionScene.Initialize assigns it.
    AppSound.PlayUISound(UIEffectSound.Ok);

    SceneChangeAction(OptionSubScene.Type.common);
  }

  public void OnChangeEnvironmentTab()
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    SceneChangeAction(OptionSubScene.Type.environment);
  }

  /// <summary>
  /// Opens the tutorial replay list (OptionTutorial).
  /// </summary>
  public void OnChangeTutorialTab()
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    SceneChangeAction(OptionSubScene.Type.tutorial);
  }

  public void OnChangeStaffrollTab()
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    SceneChangeAction(OptionSubScene.Type.staffroll);
  }
}
