/*
 * Roulette screen with a select panel in slot 0 and a gamble panel in slot 1. Each Active… method
 * hides every panel before showing and applying one of them. Picking a type in the select panel
 * opens the gamble panel for that type, and the protocol drives that panel through
 * OnRecvRoulettePlay and OnRecvRouletteBreak.
 */
using Manage;
using System;
using UnityEngine;

public class RouletteSceneUI : UIManager
{
  [SerializeField]
  private RouletteSelectUI uiSelect;
  [SerializeField]
  private RouletteGambleUI uiGamble;
  /// <summary>
  /// This is read on each ActiveGambleUI call, so assigning it later affects only gamble panels
  /// opened afterwards.
  /// </summary>
  public RouletteGambleUI.dgOnPlayRoulette onPlayRoulette;

  public override void Init()
  {
    // Two slots are reserved before base.Init and the Add calls, one for each panel index.
    this.NewBases(2);
    base.Init();
    this.Add<RouletteSelectUI>(0, this.uiSelect.gameObject, (GameObject) null, false, false);
    this.Add<RouletteGambleUI>(1, this.uiGamble.gameObject, (GameObject) null, false, false);
  }

  public override void Clear()
  {
    base.Clear();
  }

  public override bool Shuts()
  {
    // When the base does not handle the back action, an open gamble panel returns to selection and
    // counts as handled.
    bool flag = base.Shuts();
    if (!flag)
    {
      if ((UnityEngine.Object) this.uiGamble != (UnityEngine.Object) null && this.uiGamble.isActive)
      {
        this.ActiveSelectUI();
        flag = true;
      }
    }
    return flag;
  }

  public void ActiveSelectUI()
  {
    this.SetActiveAll(false);
    if ((UnityEngine.Object) null != (UnityEngine.Object) this.uiSelect)
    {
      this.uiSelect.SetActive(true);
      // The first callback opens the gamble panel for the chosen type, and the second opens its
      // item list dialog.
      this.uiSelect.Apply(new System.Action<Roulette.eType>(this.OnClickRouletteItem), new System.Action<Roulette.eType>(this.OnClickRouletteItemView));
    }
  }

  private void OnClickRouletteItem(Roulette.eType type)
  {
    this.ActiveGambleUI(type);
  }

  private void OnClickRouletteItemView(Roulette.eType type)
  {
    RouletteItemListBoxUI.OpenDialog(type);
  }

  public void ActiveGambleUI(Roulette.eType type)
  {
    this.SetActiveAll(false);
    if ((UnityEngine.Object) this.uiGamble != (UnityEngine.Object) null)
    {
      this.uiGamble.SetActive(true);
      this.uiGamble.Apply(type, this.onPlayRoulette);
    }
  }

  /// <summary>
  /// Both receive handlers do nothing if the gamble panel is missing or destroyed.
  /// </summary>
  public void OnRecvRoulettePlay(int slotIndex)
  {
    if ((UnityEngine.Object) this.uiGamble != (UnityEngine.Object) null)
      this.uiGamble.Action(slotIndex);
  }

  public void OnRecvRouletteBreak()
  {
    if ((UnityEngine.Object) this.uiGamble != (UnityEngine.Object) null)
      this.uiGamble.Break();
  }
}
