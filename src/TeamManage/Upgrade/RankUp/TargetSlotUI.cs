/*
 * Shows a rank-up target slot that holds either a description label or a card for one chosen
 * player, with its select button enabled only while a player is shown. Initialize must run first
 * to store the screen and create the card; Clear drops the screen and empties the slot.
 */
using UnityEngine;

namespace TeamManage.Upgrade.RankUp
{
  public class TargetSlotUI : MonoBehaviour
  {
    [SerializeField]
    private GameObject go_CardRoot;
    [SerializeField]
    private UIButton btn_Select;
    [SerializeField]
    private UILabel label_BtnSelect;
    [SerializeField]
    private UILabel label_SlotDesc;
    private DualCardItem dualCardItem;
    private PlayerRankUpUI sceneUI;

    public void Initialize(PlayerRankUpUI sceneUI)
    {
      this.sceneUI = sceneUI;
      UIUtil.SetLabel(this.label_SlotDesc, 925582, (UIColor) null);
      UIUtil.SetLabel(this.label_BtnSelect, 929162, (UIColor) null);
      // The card is created only once, so repeated Initialize calls reuse it and keep the current
      // selection.
      if ((UnityEngine.Object) this.dualCardItem == (UnityEngine.Object) null)
      {
        this.dualCardItem = UIUtil.GetPrefab<DualCardItem>(this.go_CardRoot, (UIBase) AppResc.dualCardItem, false);
        this.DeselectTarget();
      }
    }

    public void Clear()
    {
      this.sceneUI = (PlayerRankUpUI) null;
      this.DeselectTarget();
    }

    public void SetActive(bool active)
    {
      this.gameObject.SetActive(active);
    }

    public void SelectTarget(PlayerBase player)
    {
      // Before Initialize creates the card, no player is applied, yet the slot still switches to
      // its selected state below.
      if ((UnityEngine.Object) this.dualCardItem != (UnityEngine.Object) null)
        this.dualCardItem.Apply(player);
      UIUtil.SetActive((MonoBehaviour) this.dualCardItem, true);
      UIUtil.SetActive((MonoBehaviour) this.label_SlotDesc, false);
      this.btn_Select.isEnabled = true;
    }

    public void DeselectTarget()
    {
      UIUtil.SetActive((MonoBehaviour) this.dualCardItem, false);
      UIUtil.SetActive((MonoBehaviour) this.label_SlotDesc, true);
      this.btn_Select.isEnabled = false;
    }
  }
}
