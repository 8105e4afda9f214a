/*
 * Draws a single row of the upgrade list in one of two modes. An equipment row shows the icon,
 * grade, main stat, upgrade progress and an item unit with a tooltip; a material row shows the
 * item name and stack count. Each Apply overload chooses which group is visible and stores the
 * data that the Set helpers read. Clicks go out through onClickItem only for equipment below the
 * transcend limit, and pressing or releasing the equipment shows or hides its tooltip.
 */
using System;
using UnityEngine;
using Manage;
using Unit;

// <summary>
/// 장비 강화 아이템 정보
/// </summary>
public class EquipUpgradeItemListUI : UIBase
{
    public Action<EquipBase> onClickItem;

    [SerializeField]
    private UITexture texture_EquipItem;
    [SerializeField]
    private GameObject goEquipGroup;
    [SerializeField]
    private UISprite sprite_EquipGrade;
    [SerializeField]
    private UILabel label_EquipStat;
    [SerializeField]
    private UILabel label_EquipExp;
    [SerializeField]
    private UISprite sprite_UpgradeState;
    [SerializeField]
    private UILabel label_UpgradeState;

    [SerializeField]
    private GameObject goUpgradeItemGroup;
    [SerializeField]
    private UILabel label_ItemName;
    [SerializeField]
    private UILabel label_ItemCount;
    [SerializeField]
    private GameObject goEffEnchantBtn;

    [SerializeField]
    private ItemUnitUI uiItemUnit;
    [SerializeField]
    private GameObject goRootTooltip;

    [SerializeField]
    private UIBase goPrefab;

    private EquipBase equipData;
    private ItemData itemData;
    private bool isPress;

    /// <summary>
    /// This is the progress percentage at which an item counts as fully upgraded in
    /// SetUpgradeState.
    /// </summary>
    private const int LIMIT_ENCHANT_COUNT = 100;

    /// <summary>
    /// 장비 정보 Apply
    /// </summary>
    /// <param name="equipData"></param>
    public void Apply(EquipBase equipData)
    {
        UIUtil.SetActive(goEquipGroup, true);
        UIUtil.SetActive(goUpgradeItemGroup, false);

        // With null data the equipment group is still shown, but none of its labels or sprites are
        // updated.
        if (equipData != null)
        {
            this.equipData = equipData;

            // Every helper below reads this.equipData, so it must be assigned before they run.
            SetTexture(equipData.itemID);
            SetEquipGrade();
            SetEquipStat();
            SetUpgradeState();

            if (null != uiItemUnit)
            {
                uiItemUnit.SetItemIconPrefab(new UIResc(goPrefab));
                uiItemUnit.SetViewer(new ItemUnitUI.Viewer(true, true, 0f));
                uiItemUnit.Apply(new ItemUnit(equipData.itemID));
                uiItemUnit.SetToolTip(Singleton<ItemToolTip>.Inst);
            }
        }
    }

    /// <summary>
    /// 아이템 정보 Apply
    /// </summary>
    /// <param name="itemData"></param>
    public void Apply(ItemData itemData)
    {
        UIUtil.SetActive(goEquipGroup, false);
        UIUtil.SetActive(goUpgradeItemGroup, true);

        if (itemData != null)
        {
            this.itemData = itemData;
            SetTexture(itemData.nItemID);
            SetItemInfo();
        }
    }

    /// <summary>
    /// 아이템 텍스쳐 출력
    /// </summary>
    /// <param name="itemID"></param>
    private void SetTexture(int itemID)
    {
        UIUtil.SetTexture(texture_EquipItem, Manage.Utility.GetItemIcon(itemID));
    }

    /// <summary>
    /// 장비 스텟 출력
    /// </summary>
    private void SetEquipStat()
    {
        // The stat comes from the equipment table row keyed by itemEffValue, and only the first
        // addStat entry of that row is shown.
        PlayerEquipData EquipData = EquipListTBL.GetData(equipData.itemEffValue);
        if (null != EquipData)
        {
            string StatName = string.Format(Module_UI.String(932132), Manage.Utility.GetAddStatName(EquipData.addStat[0].statType), EquipData.addStat[0].statValue);
            UIUtil.SetLabel(label_EquipStat, StatName);
        }
        else
        {
            // When the row is missing, an error is logged with the unique ID and the effect value,
            // and the stat label is left unchanged.
            Debug.LogErrorFormat(Module_UI.String(106408175), equipData.uniqueID, equipData.itemEffValue);
        }
    }

    /// <summary>
    /// 장비 등급 출력
    /// </summary>
    private void SetEquipGrade()
    {
        ItemTBLData itemData = Manage.Utility.GetItemData(equipData.itemID);

        if (itemData != null)
        {
            UIUtil.SetSprite(sprite_EquipGrade, itemData.equipGradeIamage);
        }
    }

    /// <summary>
    /// 강화 상태 및 강화 진행도 출력
    /// </summary>
    void SetUpgradeState()
    {
        int enchantPrecent = equipData.expPrecent;
        int textIndex;
        UIColor colorIndex;

        // Full progress is checked before the transcend flag, then transcend-max, and otherwise
        // the in-progress text with a fixed colour is used.
        if (enchantPrecent >= LIMIT_ENCHANT_COUNT)
        {
            textIndex = 929151;
            colorIndex = CustomColor.Color_19;
        }
        else if (equipData.isTranscendMax)
        {
            textIndex = 929194;
            colorIndex = CustomColor.Color_09;
        }
        else
        {
            textIndex = 929150;
            colorIndex = new UIColor(0f, 0.20392157f, 0.52156866f);
        }

        // The percentage text is blank once the item is transcend-max. For example, 75 is
        // formatted into the string, while a transcend-max item shows nothing.
        UIUtil.SetLabel(label_EquipExp, (false == equipData.isTranscendMax) ? string.Format(Module_UI.String(932153), enchantPrecent) : string.Empty);

        UIUtil.SetLabel(label_UpgradeState, Manage.Utility.GetString(textIndex));
        UIUtil.SetColor(sprite_UpgradeState, colorIndex);

        // The enchant effect appears only at exactly 100. Values above 100 still take the
        // full-progress branch but keep the effect hidden.
        UIUtil.SetActive(goEffEnchantBtn, enchantPrecent == LIMIT_ENCHANT_COUNT);
    }

    /// <summary>
    /// Item 정보 출력
    /// </summary>
    private void SetItemInfo()
    {
        UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(itemData.nItemID, 0, true));
        // The stack count is formatted into a localized string read through Module_UI.
        UIUtil.SetLabel(label_ItemCount, string.Format(Module_UI.String(4184532044), itemData.nStackCount));
    }

    public void OnClickItem()
    {
        // Transcend-max equipment ignores clicks, and nothing is sent when no listener is
        // attached.
        if (equipData.isTranscendMax != false || onClickItem == null)
            return;

        onClickItem(equipData);
    }

    public void OnPressEquipTooltip()
    {
        if (null != uiItemUnit)
        {
            uiItemUnit.OnShowToolTip(goRootTooltip);
            // isPress records whether the tooltip is currently held open by a press.
            isPress = true;
        }
    }

    public void OnReleaseEquipTooltip()
    {
        if (null != uiItemUnit)
        {
            uiItemUnit.OnHideToolTip();
            isPress = false;
        }
    }
}
