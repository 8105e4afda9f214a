/*
 * Draws one row of the exchange list. The row shows the first material and the reward item with
 * their names, compares the owned stack of that material with the required count, and enables the
 * exchange button only when enough is owned. Apply stores the data and draws the row, and Refresh
 * redraws it after inventory changes. The click handler opens the exchange box with the stored
 * data and the callback the list assigned to onExchangeAction.
 */
using Unit;
using UnityEngine;

public class ItemExchangeItemUI : UIDragScrollView
{
#pragma warning disable 649
    [SerializeField] ItemUnitUI uiSrcItem;
    [SerializeField] UILabel label_SrcItemName;
    [SerializeField] ItemUnitUI uiDstItem;
    [SerializeField] UILabel label_DstItemName;
    [SerializeField] UIButton button_Exchange;
    [SerializeField] UILabel label_ExchangeName;
    [SerializeField] UILabel label_OwnItemCount;
    [SerializeField] UILabel label_NeedItemCount;
    [SerializeField] GameObject go_EffExchangeBtn;
#pragma warning restore 649

    private ItemExchangeData data;


    /// <summary>
    /// The owning list sets this after Apply, and the click handler passes it on to the exchange
    /// box.
    /// </summary>
    public System.Action<ItemExchangeData, int> onExchangeAction;
    

	// Use this for initialization
	void Start () 
    {
        UIUtil.SetLabel(label_ExchangeName, 981043);
    }

    public void Apply(ItemExchangeData _data)
    {
        data = _data;
        // A null entry is stored but not drawn, so the row keeps whatever it showed before.
        if (data == null)
        {
            return;
        }
        Refresh();
    }

    public void Refresh()
    {
        SetItemInfo();
        SetExchangeCountInfo();
    }

    private void SetItemInfo()
    {        
        if (uiSrcItem != null)
        {
            // Only material slot 0 is shown. If its table entry is missing, the method returns
            // before the reward slot is filled as well.
            ItemTBLData itemData = ItemTBL.GetData(data.MaterialUID[0]);
            if (itemData == null)
            {
                return;
            }

            uiSrcItem.SetToolTip(null, false);
            uiSrcItem.SetViewer(new ItemUnitUI.Viewer(false, true));
            uiSrcItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
            uiSrcItem.Apply(new ItemUnit(data.MaterialUID[0], data.MaterailCount[0]), false);
            UIUtil.SetLabel(label_SrcItemName, itemData.itemName);
        }

        if(uiDstItem != null)
        {
            ItemTBLData itemData = ItemTBL.GetData(data.RewardItem);
            if(itemData == null)
            {
                return;
            }

            uiDstItem.SetToolTip(null, false);
            uiDstItem.SetViewer(new ItemUnitUI.Viewer(false, true));
            uiDstItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
            uiDstItem.Apply(new ItemUnit(data.RewardItem), false);
            UIUtil.SetLabel(label_DstItemName, itemData.itemName);
        }
    }

    private void SetExchangeCountInfo()
    {
        // A material ID of 0 or less means no material is set, and it falls through to a disabled
        // button.
        if (data.MaterialUID[0] > 0)
        {
            int id = data.MaterialUID[0];
            int needCount = data.MaterailCount[0];
            int ownCount = 0;

            // An item not found in the inventory counts as 0 owned. For example, owning 3 of a
            // needed 5 disables the button, while owning 5 or more enables it.
            ItemData itemData = Singleton<ItemManager>.Inst.GetItemByItemID(id);
            if (itemData != null)
            {
                ownCount = itemData.nStackCount;
            }

            // 소유 개수
            UIUtil.SetLabel(label_OwnItemCount, ownCount.ToString(),
                (ownCount < needCount) ? new UIColor(230, 230, 230) : new UIColor(255, 130, 153));

            // 필요 개수
            UIUtil.SetLabel(label_NeedItemCount, "/" + needCount.ToString());

            // 교환 버튼 활성화 여부
            SetExchangeBtnInfo((ownCount < needCount) ? false : true);

            return;
        }

        SetExchangeBtnInfo(false);      // default
    }

    /// <summary>
    /// The button state and its effect object always switch together.
    /// </summary>
    private void SetExchangeBtnInfo(bool isEnable)
    {
        UIUtil.SetButtonEnable(button_Exchange, isEnable);
        UIUtil.SetActive(go_EffExchangeBtn, isEnable);
    }

    public void OnClickExchangeBtn()
    {
        ItemExchangeBoxUI.Open(data, onExchangeAction);
    }

}
