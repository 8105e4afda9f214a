/*
 * Two trade-screen panels. PlayerTradeSuggestUI builds a row of suggestion cards in a grid from
 * pooled prefabs and tracks the selected card index. It enables OK only once a card is selected
 * and passes OK and re-offer taps to callbacks supplied by Apply. PlayerTradeTargetListUI wraps a
 * PlayerTradeListUI of chosen players. It shows a clear button while that list has entries and
 * toggles auto-select buttons for 3, 6 and 9 by count. Its button presses play a sound and forward
 * to public delegates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerTradeSuggestUI : UIBase
{
    [SerializeField] private Unit.SceneUnitUI uiSceneUnit;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObject prefab;
    private GameObjectPool pool;

    [SerializeField] private UILabel label_Title;
    [SerializeField] private UILabel label_Guide1;
    [SerializeField] private UIButton btn_ReOffer;
    [SerializeField] private UIButton btn_OK;
    [SerializeField] private UILabel label_OK;
    [SerializeField] private UILabel label_ReOffer;

    public Action<int> onClickSuggestReOffer;
    public Action<int> onClickSuggestComplete;
    public dgOnUIEvent onClickSuggestShoAll;
    public Action<int, byte> onClickStaffReOffer;

    /// <summary>
    /// 0 means no card is selected; any other value is the idx of the chosen card, not its list
    /// position.
    /// </summary>
    private int selIdx;
    private List<TradeSuggestItemUI> lstSuggestUI = new List<TradeSuggestItemUI>();
    public override void            Init()
    {
        base.Init();

        if (uiSceneUnit != null)
            uiSceneUnit.Apply();

        Init_StaticText();
        if (pool == null)
            pool = GameObjectPool.MakeComponent(gameObject, prefab, 3, 1);
        selIdx = 0;
        Apply_BtnState();
    }

    public override void            Clear()
    {
        base.Clear();
        selIdx = 0;

        onClickSuggestReOffer = null; 
        onClickSuggestComplete = null;
        onClickSuggestShoAll = null;
        onClickStaffReOffer = null;
        // The wrapper list is emptied together with the pooled grid children so lstSuggestUI and
        // the grid stay in step.
        lstSuggestUI.Clear();
        pool.Remove(grid.gameObject);
    }

    private void                    Init_StaticText()
    {
        UIUtil.SetLabel(label_Title, TextManager.Type.message_left_battle_suggest_all);
        UIUtil.SetLabel(label_OK, TextManager.Type.message_complete);
        UIUtil.SetLabel(label_ReOffer, TextManager.Type.message_left_battle_suggest_all2);
    }

    public void                     Apply(List<TradeSuggestData> lstData, Action<int> dgselect, Action<int> dgreoffer = null, bool IsReOffer = false)
    {
        if(lstData == null)
            return;

        // Clear nulls every callback and resets selIdx, so it must run before the new callbacks
        // are stored. The reset also ensures SelectCard(1) below is not skipped as a repeat.
        Clear();
        onClickSuggestComplete = dgselect;
        onClickSuggestReOffer = dgreoffer;
        UIUtil.SetLabel(label_Guide1, TextManager.Type.message_left_battle_suggest);
        ApplyButton(IsReOffer);
        Apply_BtnState();
        Apply_PlayerPool(lstData);
        // With two or more entries, the card whose idx is 1 is preselected. With a single entry
        // selIdx stays 0 and OK remains disabled until a tap.
        if(lstData.Count > 1)
            SelectCard(1);
    }

    /// <summary>
    /// Staff variant of Apply. It stores the two-argument re-offer callback instead of the player
    /// one, so after either Apply only one re-offer callback is non-null.
    /// </summary>
    public void                     Apply(List<TradeStaffSuggestData> lstStaffSuggest, Action<int> onSelect, Action<int, byte> onReoffer, bool bReoffer)
    {
        if(lstStaffSuggest == null)
            return;

        Clear();
        onClickSuggestComplete = onSelect;
        onClickStaffReOffer = onReoffer;
        UIUtil.SetLabel(label_Guide1, TextManager.Type.message_right_battle_suggest);
        ApplyButton(bReoffer);
        Apply_BtnState();
        Apply_StaffPool(lstStaffSuggest);
        if(lstStaffSuggest.Count > 1)
            SelectCard(1);
    }

    private void                    ApplyButton(bool bReOffer)
    {
        // When bReOffer is true the re-offer button is disabled, tinted Color_02 and hidden; when
        // false it is enabled with Color_07 and shown.
        UIUtil.SetButton(btn_ReOffer, !bReOffer, TextManager.Type.message_left_battle_suggest_all2, bReOffer ? CustomColor.Color_02 : CustomColor.Color_07);
        UIUtil.SetActive(btn_ReOffer, !bReOffer);
    }

    private void                    Apply_BtnState()
    {
        // OK is enabled with Color_07 once any card is selected, and disabled with Color_02 while
        // selIdx is 0.
        UIUtil.SetButton(btn_OK, selIdx != 0, TextManager.Type.message_complete, selIdx == 0 ? CustomColor.Color_02 : CustomColor.Color_07);
    }

    private void                    Apply_PlayerPool(List<TradeSuggestData> lstData)
    {
        GameObject go = null;
        TradeSuggestItemUI suggestUI = null;
        
        for(int i = 0; i < lstData.Count; ++i)
        {
            if(lstData[i] == null)
                continue;
            go  =   pool.AddChild(grid.gameObject);
            // A missing object or component stops the loop and returns early, so the cards added
            // so far are left without a Reposition call.
            if(go == null)
                return;
            suggestUI   =   go.GetComponent<TradeSuggestItemUI>();
            if(suggestUI == null)
                return;

            // Each card reports its own idx back through OnClick_ListItem, which drives the
            // selection.
            suggestUI.onSelect  =   OnClick_ListItem;
            suggestUI.Apply(lstData[i]);

            lstSuggestUI.Add(suggestUI);
        }

        Reposition();
    }

    private void                    Apply_StaffPool(List<TradeStaffSuggestData> lstStaffSuggest)
    {
        GameObject go = null;
        TradeSuggestItemUI suggestUI= null;

        for(int i = 0; i < lstStaffSuggest.Count; ++i)
        {
            if(lstStaffSuggest[i] == null)
                continue;
            go  =   pool.AddChild(grid.gameObject);
            if(go == null)
                return;
            suggestUI   =   go.GetComponent<TradeSuggestItemUI>();
            if(suggestUI == null)
                return;

            suggestUI.onSelect  =   OnClick_ListItem;
            suggestUI.Apply(lstStaffSuggest[i]);

            lstSuggestUI.Add(suggestUI);
        }

        Reposition();
    }

    private void                    Reposition()
    {
        // For example, 3 cards get 244 per cell and 4 cards get 186.
        grid.cellWidth   =   lstSuggestUI.Count <= 3 ? 244 : 186;  // 슬롯 갯수에 따른 간격 조절
        grid.repositionNow = true;
    }

    private void                    Apply_SelectedCardState(int idx)
    {
        TradeSuggestItemUI ui   =   null;
        foreach(var it in lstSuggestUI)
        {
            ui  =   it;
            // Matches on each card's idx, so exactly the cards whose idx equals the new selection
            // are highlighted and all others cleared.
            ui.SetSelected(idx == ui.idx);
        }
    }

    private void                    SelectCard(int idx)
    {
        // Tapping the already-selected card changes nothing, and the highlights and button are not
        // refreshed.
        if (selIdx == idx)
            return;
        selIdx  =   idx;

        Apply_SelectedCardState(idx);
        Apply_BtnState();
    }

    private void                    OnClick_ListItem(int idx)
    {
        SelectCard(idx);
    }

    public void                     OnClick_ReqeustSuggest()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Reports the number of cards shown; the staff callback also receives a fixed 0 as its
        // byte argument.
        if (onClickSuggestReOffer != null)
            onClickSuggestReOffer(lstSuggestUI.Count);
        if (onClickStaffReOffer != null)
            onClickStaffReOffer(lstSuggestUI.Count, 0);
    }
    
    public void                     OnClick_OK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Without a selection, a prompt is shown through MessageUI and the completion callback is
        // not called.
        if (selIdx <= 0)
        {
            MessageUI.Active(TextManager.Type.message_work_select);
            return;
        }
        if (onClickSuggestComplete != null)
            onClickSuggestComplete(selIdx);
    }
}

public class PlayerTradeTargetListUI : UIBase
{
    [SerializeField] private PlayerTradeListUI lstUI;

    [SerializeField] private UIButton btnAutoSelect_Three;
    [SerializeField] private UIButton btnAutoSelect_Six;
    [SerializeField] private UIButton btnAutoSelect_Nine;
    [SerializeField] private UIButton btnClearSelectList;

    [SerializeField] private UILabel label_AutoSelect_Three;
    [SerializeField] private UILabel label_AutoSelect_Six;
    [SerializeField] private UILabel label_AutoSelect_Nine;

    public CardUI.dgOnClickCard     dgOnClickCard;
    public dgOnUIEventArg1          dgOnDetail;

    public delegate void            OnAutoSelect();
    public OnAutoSelect             onAutoSelect_Three;
    public OnAutoSelect             onAutoSelect_Six;
    public OnAutoSelect             onAutoSelect_Nine;

    public delegate void            OnClearSelelctList();
    public OnClearSelelctList       onClearSelelctList;

    /// <summary>
    /// Declared without override, so it hides UIBase.Init; a caller holding a UIBase reference runs
    /// the base version instead. dgOnDetail is copied at this moment, so it must be assigned before
    /// Init, and later reassignments do not reach lstUI.
    /// </summary>
    public void                     Init()
    {
        lstUI.onDetail      =   dgOnDetail;
        lstUI.Init(gameObject);
        lstUI.cardScale    =   new Vector3(0.92f, 0.96f, 1f);
    }

    public void                     Clear()
    {
        lstUI.Clear();

        ActiveClearBtn(false);
        SetActive_AutoSelectGroup(true);
    }

    /// <summary>
    /// Hides the panel and returns false, unlike MessageUI.Shuts, which returns true.
    /// </summary>
    public bool                     Shuts()
    {
        SetActive(false);
        return false;
    }

    /// <summary>
    /// Unlike Clear, this leaves lstUI untouched and also sets the button labels.
    /// </summary>
    public void                     Setup()
    {
        Init_StaticText();
        SetActive_AutoSelectGroup(true);
        ActiveClearBtn(false);
    }

    private void                    Init_StaticText()
    {
        UIUtil.SetLabel(label_AutoSelect_Three, TextManager.Type.message_target_list_select3);
        UIUtil.SetLabel(label_AutoSelect_Six, TextManager.Type.message_target_list_select6);
        UIUtil.SetLabel(label_AutoSelect_Nine, TextManager.Type.message_target_list_select9);
    }

    public void                     Apply(List<PlayerBase> pbLst)
    {
        lstUI.Apply(pbLst, null, dgOnClickCard);
        // The clear button follows the list: shown with one or more players, hidden when empty.
        ActiveClearBtn(0 < lstUI.count);
    }

    public void                     Add(PlayerBase pb)
    {
        lstUI.Add(pb, dgOnClickCard);
        ActiveClearBtn(0 < lstUI.count);
    }

    public void                     Remove(int uid)
    {
        lstUI.Remove(uid);
        ActiveClearBtn(0 < lstUI.count);
    }

    public void                     ActiveClearBtn(bool active)
    {
        UIUtil.SetActive(btnClearSelectList, active);
    }

    /// <summary>
    /// Each button is enabled only if the count reaches its size; for example, invenCount 5 enables
    /// Three and grays Six and Nine with Color_02.
    /// </summary>
    public void                     SetEnable_AutoSelectGroup(int invenCount)
    {
        if(btnAutoSelect_Three != null)
            UIUtil.SetButton(btnAutoSelect_Three, 3 <= invenCount, TextManager.Type.message_target_list_select3, 3 > invenCount ? CustomColor.Color_02 : CustomColor.Color_07);
        if (btnAutoSelect_Six != null)
            UIUtil.SetButton(btnAutoSelect_Six, 6 <= invenCount, TextManager.Type.message_target_list_select6, 6 > invenCount ? CustomColor.Color_02 : CustomColor.Color_07);
        if (btnAutoSelect_Nine != null)
            UIUtil.SetButton(btnAutoSelect_Nine, 9 <= invenCount, TextManager.Type.message_target_list_select9, 9 > invenCount ? CustomColor.Color_02 : CustomColor.Color_07);
    }

    public void                     SetEnable_AutoSelectGroup(bool enable)
    {
        if (btnAutoSelect_Three != null)
            UIUtil.SetButton(btnAutoSelect_Three, enable, TextManager.Type.message_target_list_select3, !enable ? CustomColor.Color_02 : CustomColor.Color_07);
        if (btnAutoSelect_Six != null)
            UIUtil.SetButton(btnAutoSelect_Six, enable, TextManager.Type.message_target_list_select6, !enable ? CustomColor.Color_02 : CustomColor.Color_07);
        if (btnAutoSelect_Nine != null)
            UIUtil.SetButton(btnAutoSelect_Nine, enable, TextManager.Type.message_target_list_select9, !enable ? CustomColor.Color_02 : CustomColor.Color_07);
    }

    /// <summary>
    /// Each button stays visible only while the selection is small enough: 0 shows all three, 3
    /// shows Six and Nine, 4 shows only Nine, and 7 hides all three.
    /// </summary>
    public void                     SetActive_AutoSelectGroup(int selectCount)
    {
        UIUtil.SetActive(btnAutoSelect_Three.gameObject, 0 >= selectCount);
        UIUtil.SetActive(btnAutoSelect_Six.gameObject, 3 >= selectCount);
        UIUtil.SetActive(btnAutoSelect_Nine.gameObject, 6 >= selectCount);
    }
    public void                     SetActive_AutoSelectGroup(bool active)
    {
        if (btnAutoSelect_Three != null)
            UIUtil.SetActive(btnAutoSelect_Three.gameObject, active);
        if (btnAutoSelect_Six != null)
            UIUtil.SetActive(btnAutoSelect_Six.gameObject, active);
        if (btnAutoSelect_Nine != null)
            UIUtil.SetActive(btnAutoSelect_Nine.gameObject, active);
    }

    public void                     AutoSelect_Three()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onAutoSelect_Three != null)
            onAutoSelect_Three();
    }

    public void                     AutoSelect_Six()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onAutoSelect_Six != null)
            onAutoSelect_Six();
    }

    public void                     AutoSelect_Nine()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onAutoSelect_Nine != null)
            onAutoSelect_Nine();
    }

    public void                     ClearSelectList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClearSelelctList != null)
            onClearSelelctList();

        // After the delegate runs, all three auto-select buttons are shown again regardless of
        // what it did.
        SetActive_AutoSelectGroup(true);
    }
}
