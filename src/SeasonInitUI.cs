/*
 * Shows the season initialisation dialog with the action-point rewards for a season. Open
 * activates the UI and applies the season info. Init sets the fixed labels and prepares the reward
 * slots, and Apply fills each slot from the reward table. OK and Cancel are passed on to the
 * onSeasonInit and onCancel delegates set by the caller. Only Cancel and the back action close the
 * dialog itself.
 */
using UnityEngine;

public class SeasonInitUI : UIBase
{
  [SerializeField]
  private UILabel[] label = new UILabel[6];
  [SerializeField]
  private Unit.ItemUnitUX[] uxRewardItems;
  public dgOnUIEvent onSeasonInit;
  public dgOnUIEvent onCancel;

  public static SeasonInitUI Open(SeasonInfo sInfo)
  {
    SeasonInitUI seasonInitUi = MainUI.ActiveUI<SeasonInitUI>(UI.SeasonInitUI, new UIResc(Module1.kf<string>(1243736771U)), true, false);
    // Apply is skipped if ActiveUI returns null, and that null is returned to the caller.
    if (seasonInitUi != null)
      seasonInitUi.Apply(sInfo);
    return seasonInitUi;
  }

  public override void Init()
  {
    base.Init();
    UIUtil.SetLabel(this.label[0], 911624, (UIColor) null);
    UIUtil.SetLabel(this.label[1], 911625, (UIColor) null);
    UIUtil.SetLabel(this.label[2], 911626, (UIColor) null);
    UIUtil.SetLabel(this.label[3], 900081, (UIColor) null);
    UIUtil.SetLabel(this.label[4], 900082, (UIColor) null);
    UIUtil.SetLabel(this.label[5], 911163, (UIColor) null);
    for (int index = 0; index < this.uxRewardItems.Length; ++index)
      this.uxRewardItems[index].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
  }

  public override void Clear()
  {
    base.Clear();
  }

  public override bool Shuts()
  {
    // Unlike OnCancel, this closes the dialog without invoking onCancel.
    AppSound.PlayUISound(UIEffectSound.Cancel, true, 0.0f, 0.0f);
    this.OnClose();
    return true;
  }

  public void Apply(SeasonInfo sInfo)
  {
    SeasonActionPointRewardData data = SeasonActionPointRewardTBL.GetData(sInfo.seasonLevel);
    // With no reward data for the level, every slot gets an empty default item and label[5] is
    // shown.
    if (data == null)
    {
      ItemUnit itemUnit = default (ItemUnit);
      UIUtil.SetActive((MonoBehaviour) this.label[5], true);
      for (int index = 0; index < this.uxRewardItems.Length; ++index)
        this.uxRewardItems[index].Apply(itemUnit, true, false);
      return;
    }
    int validCount = 0;
    for (int index = 0; index < this.uxRewardItems.Length; ++index)
    {
      // Slot index i takes reward step i for the current action points; label[5] is shown only if
      // no step has a valid item, so 0 valid items across 3 slots shows it.
      SeasonActionPointRewardData.Step rewardStep = data.GetRewardStep(index, sInfo.actionPoint);
      if (rewardStep.rewardItem.isValid)
        ++validCount;
      this.uxRewardItems[index].Apply(rewardStep.rewardItem, true, false);
    }
    UIUtil.SetActive((MonoBehaviour) this.label[5], validCount == 0);
  }

  public void OnClose()
  {
    this.SetActive(false);
  }

  public void OnOk()
  {
    AppSound.PlayUISound(UIEffectSound.Ok, true, 0.0f, 0.0f);
    // OK does not close the dialog here.
    if (this.onSeasonInit == null)
      return;
    this.onSeasonInit();
  }

  public void OnCancel()
  {
    AppSound.PlayUISound(UIEffectSound.Cancel, true, 0.0f, 0.0f);
    if (this.onCancel != null)
      this.onCancel();
    this.OnClose();
  }
}
