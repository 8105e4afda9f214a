/*
 * Dialog for exchanging an owned material for a reward item, using only the first material slot.
 * Open activates the shared window, sets the exchange callback and calls Apply, which fills the
 * item views, reads the owned material count and starts at the largest affordable count. Every
 * count change from the buttons or the input field goes through CalcExchangeItemInfo, which clamps
 * the count, writes it back to the input, then refreshes the cost label and the Max/Min buttons.
 * Exchange passes the data and chosen count to the callback and hides the window.
 */
using UnityEngine;

public class ItemExchangeBoxUI : UIBase
{
    /// <summary>
    /// Receives the exchange data and the number of exchanges chosen.
    /// </summary>
    public System.Action<ItemExchangeData, int> onExchangeAction;

    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private Unit.ItemUnitUI  uiSrcItem   = null;
    [SerializeField] private UILabel          label_SrcItemName = null;
    [SerializeField] private Unit.ItemUnitUI  uiDstItem   = null;
    [SerializeField] private UILabel          label_DstItemName = null;

    [SerializeField] private UIButton     button_Max   = null;
    [SerializeField] private UIButton     button_Plus  = null;
    [SerializeField] private UIButton     button_Minus = null;
    [SerializeField] private UIButton     button_Min   = null;
    [SerializeField] private UILabel      label_ExchangeRate    = null;
    [SerializeField] private UILabel      label_OwnItemCount    = null;
    [SerializeField] private UIInput      input_ExchangeItemCount = null;    
    [SerializeField] private UILabel      label_ExchangeCost    = null;

    private ItemExchangeData itemExchangeData = null;

    private int ownItemCount = 0;            //소유중인 재화량
    private int selectItemExchangeCount = 0; //선택한 교환 갯수

    public static ItemExchangeBoxUI Open(ItemExchangeData data, System.Action<ItemExchangeData, int> onExchange)
    {
        ItemExchangeBoxUI ui = MainUI.ActiveUI<ItemExchangeBoxUI>(UI.ItemExchangeBoxUI, new UIResc("UI/Window_ItemExchange"), false, false);
        if (ui != null)
        {
            ui.onExchangeAction = onExchange;
            ui.Apply(data);
        }
        ui.SetActive(true);

        return ui;
    }

    public static void Close()
    {
        MainUI.InactiveUI<ItemExchangeBoxUI>(UI.ItemExchangeBoxUI);
    }

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override bool Shuts()
    {
        // Plays the cancel sound, hides the window and reports true to the caller.
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }

    /// <summary>
    /// 창 닫기
    /// </summary>
    public void OnClose()
    {
        // Only hides this instance; the static Close deactivates it through MainUI instead.
        SetActive(false);
    }
    //------------------------------------- 초기셋팅관련 -------------------------------------//
    private void SetDefaultUI()
    {
        // Fixed string-table texts for slots 0 to 8, set from Init rather than Apply so they do
        // not depend on the exchange data.
        Unit.StringUIs.SetLabel(stringUIs, 0, 981058);
        Unit.StringUIs.SetLabel(stringUIs, 1, 981059);
        Unit.StringUIs.SetLabel(stringUIs, 2, 981060);
        Unit.StringUIs.SetLabel(stringUIs, 3, 981061);
        Unit.StringUIs.SetLabel(stringUIs, 4, 981062);
        Unit.StringUIs.SetLabel(stringUIs, 5, 981063);
        Unit.StringUIs.SetLabel(stringUIs, 6, 900415);
        Unit.StringUIs.SetLabel(stringUIs, 7, 900081);
        Unit.StringUIs.SetLabel(stringUIs, 8, 900082);
    }
    /// <summary>
    /// 창 셋팅
    /// </summary>
    public void Apply(ItemExchangeData data)
    {
        if (data == null)
            return;

        itemExchangeData = data;

        InitExchangeInfoSetting();
    }
    /// <summary>
    /// 정보창 초기 셋팅
    /// </summary>
    private void InitExchangeInfoSetting()
    {
        // Order matters: SetExchangeCountInfo must set ownItemCount before the count is clamped
        // against the maximum derived from it.
        SetItemInfo();
        SetExchangeCountInfo();

        CalcExchangeItemInfo(selectItemExchangeCount, isMax: true);
        CalcExchangeCost();
    }
    /// <summary>
    /// 아이템 정보 셋팅
    /// </summary>
    private void SetItemInfo()
    {
        ItemTBLData srcItemTBL = null;
        ItemTBLData dstItemTBL = null;

        if (uiSrcItem != null)
        {
            srcItemTBL = ItemTBL.GetData(itemExchangeData.MaterialUID[0]);
            // Returning here also skips the reward side, leaving it unfilled.
            if (srcItemTBL == null)
                return;

            uiSrcItem.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0));
            uiSrcItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            uiSrcItem.Apply(new ItemUnit(itemExchangeData.MaterialUID[0], itemExchangeData.MaterailCount[0]), false);
            UIUtil.SetLabel(label_SrcItemName, srcItemTBL.itemName);
            uiSrcItem.SetToolTip(null, false);
        }
        if (uiDstItem != null)
        {
            dstItemTBL = ItemTBL.GetData(itemExchangeData.RewardItem);
            if (dstItemTBL == null)
                return;

            uiDstItem.SetToolTip(null, false);
            uiDstItem.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0));
            uiDstItem.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            // Reward shown with count 0 because the amount depends on the chosen exchange count.
            uiDstItem.Apply(new ItemUnit(itemExchangeData.RewardItem, 0), false);
            UIUtil.SetLabel(label_DstItemName, dstItemTBL.itemName);
        }
    }
    /// <summary>
    /// 교환 정보창 셋팅
    /// </summary>
    private void SetExchangeCountInfo()
    {
        // When the first material ID is not positive, ownItemCount keeps its previous value, 0 on
        // a fresh instance.
        if (itemExchangeData.MaterialUID[0] > 0)
        {
            int itemID = itemExchangeData.MaterialUID[0];
            int itemCount = itemExchangeData.MaterailCount[0];

            var ownItemData = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
            // If the material is not owned, ownItemCount is 0.
            ownItemCount = ownItemData != null ? ownItemData.nStackCount : 0;

            UIUtil.SetLabel(label_OwnItemCount, ownItemCount.ToString());
            // Shows the material amount needed for one exchange.
            UIUtil.SetLabel(label_ExchangeRate, string.Format("{0}", itemCount));
        }
    }
    /// <summary>
    /// 정보창 최대/최소 갱신
    /// </summary>
    private void CalcExchangeItemInfo(int value, bool isMax = false, bool isMin = false)
    {
        SetExchangeItemCount(value, isMax, isMin);
        //갱신
        CalcExchangeCost();
        SetAdjustBtnState();
    }
    /// <summary>
    /// 교환 수량 최대/최소 체크 후 알맞는 수치 입력
    /// </summary>
    private void SetExchangeItemCount(int value, bool isMax, bool isMin)
    {
        // Both flags together log an error, pause the editor via Debug.Break and leave the count
        // unchanged.
        if (isMin == true && isMax == true)
        {
            Debug.LogError("SetExchangeItemCount : isMax and isMin can not be set together.");
            Debug.Break();
            return;
        }

        int exchangeRequireItemCount = itemExchangeData.MaterailCount[0];   //교환 필요 제료 기준
        // Integer division: owning 25 with 10 needed per exchange gives a maximum of 2; owning
        // fewer than one exchange needs gives 0.
        int exchangeMaxCount = ownItemCount / exchangeRequireItemCount;     //최대 입력값

        if (isMax == true || isMin == true)
        {
            // Max sets exactly the owned maximum, even 0; Min forces 1 without checking the
            // maximum.
            if (isMax == true)
                value = exchangeMaxCount;
            if (isMin == true)
                value = 1;
        }
        else if (value > exchangeMaxCount || value < 1)
        {
            // Out-of-range values keep the previous count, e.g. with maximum 2 and count 2, Plus
            // passes 3 and the count stays 2.
            value = selectItemExchangeCount;
        }

        //값 입력
        selectItemExchangeCount = value;
        // Written back so the input field always shows the accepted count, not what was typed.
        input_ExchangeItemCount.value = value.ToString();
    }

    /// <summary>
    /// 씽크만 갱신
    /// </summary>
    private void CalcExchangeCost()
    {
        // Total cost is the per-exchange Cost times the count, e.g. 500 times 3 gives 1500 before
        // money formatting.
        UIUtil.SetLabel(label_ExchangeCost, Manage.Utility.GetMoneyText(itemExchangeData.Cost * selectItemExchangeCount));
    }
    /// <summary>
    /// 선택한 교환 수량 체크 후 버튼 상태 체크.
    /// </summary>
    private void SetAdjustBtnState()
    {
        int exchangeRequireItemCount = itemExchangeData.MaterailCount[0];
        // Same formula as SetExchangeItemCount, so the Max button disables exactly when the count
        // sits at that maximum.
        int exchangeMaxCount         = ownItemCount / exchangeRequireItemCount;

        UIUtil.SetButton(button_Max, selectItemExchangeCount != exchangeMaxCount);
        // Only Max and Min are enabled or disabled here; Plus and Minus stay clickable and rely on
        // the clamp instead.
        UIUtil.SetButton(button_Min, selectItemExchangeCount != 1);
    }
    //------------------------------------ 버튼 이벤트 관련 ------------------------------------//
    public void OnClickMax()
    {
        CalcExchangeItemInfo(selectItemExchangeCount, isMax: true);
    }
    public void OnClickPlus()
    {
        CalcExchangeItemInfo(selectItemExchangeCount + 1);
    }
    public void OnClickMinus()
    {
        CalcExchangeItemInfo(selectItemExchangeCount - 1);
    }
    public void OnClickMin()
    {
        CalcExchangeItemInfo(selectItemExchangeCount, isMin: true);
    }
    public void OnSubmit()
    {
        // An empty field is treated as a request for one exchange.
        if (input_ExchangeItemCount.value.Length <= 0)
            input_ExchangeItemCount.value = "1";

        // Non-numeric text makes int.Parse throw before any clamping happens.
        CalcExchangeItemInfo(int.Parse(input_ExchangeItemCount.value));
    }
    public void OnClickExchange()
    {
        // The callback is optional; the window closes whether or not one is set.
        if (onExchangeAction != null)
            onExchangeAction(itemExchangeData, selectItemExchangeCount);

        OnClose();
    }
}
