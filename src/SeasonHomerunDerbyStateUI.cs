/*
 * Shows the season panel for the home run derby. Init sets the fixed title and button text once.
 * On each Apply the panel shows the event emblem and the winner's reward for the current season
 * level, with a button that opens the derby reward box. Refresh is left empty, so the panel
 * changes only when Apply runs again.
 */
using UnityEngine;

public class SeasonHomerunDerbyStateUI : UIBase, SeasonStateInfoUI.IAction
{
  [SerializeField]
  private UILabel label_SeasonTitle;
  [SerializeField]
  private UILabel label_ButtonName;
  [SerializeField]
  private UISprite sprite_Emblem;
  [SerializeField]
  private MatchRewardViewFrameUI frame_Reward;

  private SeasonManager seasonMgr
  {
    get
    {
      return Singleton<SeasonManager>.Inst;
    }
  }

  public override void Init()
  {
    base.Init();
    UIUtil.SetLabel(this.label_SeasonTitle, 911703, (UIColor) null);
    UIUtil.SetLabel(this.label_ButtonName, 911704, (UIColor) null);
  }

  public override void Clear()
  {
    base.Clear();
  }

  public void Apply()
  {
    this.SetEventEmblem();
    this.SetRewardInfo();
  }

  /// <summary>
  /// Left empty to satisfy SeasonStateInfoUI.IAction; this panel is updated only through Apply.
  /// </summary>
  public void Refresh()
  {
  }

  private void SetEventEmblem()
  {
    // If the emblem atlas cannot be set, the sprite is hidden.
    if (AppAtlas.Utility.SetEventEmblemAtlas(this.sprite_Emblem, Module1.kh<string>(1989226082U)))
      return;
    UIUtil.SetActive((MonoBehaviour) this.sprite_Emblem, false);
  }

  private void SetRewardInfo()
  {
    SeasonHomerunResultRewards data = SeasonHomerunResultRewardTBL.GetData(this.seasonMgr.seasonLevel);
    ItemUnit itemUnit = default (ItemUnit);
    // With no table data for the season level, itemUnit keeps its default value, and the frame is
    // still filled with it.
    if (data != null)
      itemUnit = data.GetWinnerReward();
    if (!((UnityEngine.Object) null != (UnityEngine.Object) this.frame_Reward))
      return;
    this.frame_Reward.SetTitle(911705);
    this.frame_Reward.SetItemIcon(itemUnit, new UIResc((UIBase) AppResc.uiItemIcon64), (Unit.ItemUnitUI.ToolTip) null);
    this.frame_Reward.SetItemValue(itemUnit.itemID, itemUnit.itemCount);
    this.frame_Reward.SetActiveBtnInfo(true, new dgOnUIEvent(this.OnOpenHRDerbyRewardBox));
  }

  private void OnOpenHRDerbyRewardBox()
  {
    SeasonHRDerbyRewardBoxUI.Open();
  }
}
