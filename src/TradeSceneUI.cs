/*
 * Runs a trade screen with three tabs: one for players, and two that share a staff view. It passes
 * the child views' actions on to outside listeners through public delegates. Init connects the
 * player and staff child views to this class's relay methods and labels the three toggles, and
 * Apply then opens the player tab. Tab clicks go through SetState, which stores the new state and
 * rebuilds the tab only when the state changes, while Refresh rebuilds the current tab every time.
 * Player and staff offers share one suggestion popup, and each call that shows it replaces the
 * select and re-offer callbacks its clicks go to.
 */
using System.Collections.Generic;
using UnityEngine;

public class TradeSceneUI : UIBase 
{
	[SerializeField]
	private UIToggle[] toggle_Type = new UIToggle[3];

	[SerializeField]
	private PlayerTradeUI uiPlayerTrade;

	[SerializeField]
	private StaffTradeUI uiStaffTrade;

	[SerializeField]
	private PlayerTradeSuggestUI uiSuggest;

	/// <summary>
	/// Current tab; SetState compares against it so a repeated click on the active tab does
	/// nothing, and SetActive_StaffSuggestUI may overwrite it from a kind ID.
	/// </summary>
	private Trade.StateType stateType;

	// event
	public delegate void dgOnClickTrade(byte offerUp, byte overallUp, byte leagueOption, byte divisionOption, List<int> lstSlectInven = null);
	/// <summary>
	/// Raised by OnClick_Trade with the player view's trade settings; if no listener is assigned
	/// the click is dropped.
	/// </summary>
	public dgOnClickTrade onClickTrade;

	public delegate bool dgOnIsEvent();
	/// <summary>
	/// OnClick_Back returns this listener's result, or false when none is set.
	/// </summary>
	public dgOnIsEvent onBackScene = null;

	/// <summary>
	/// Replaced on every call to SetActive_PlayerSuggestUI or SetActive_StaffSuggestUI, so only the
	/// most recently shown suggestion list's handler receives selects.
	/// </summary>
	public System.Action<int> onClickTradeSelect;
	public System.Action<int> onClickTradeReOffer;

	public System.Action<int, byte> onClickStaffTradeReOffer;
	public System.Action<List<int>, byte[], long, byte> onClickStaffTrade;

    public override void Init()
    {
        base.Init();

        if (toggle_Type != null && toggle_Type.Length >= 3)
        {
            UIUtil.SetToggle(toggle_Type[0], true, Manage.Utility.GetString(941003));
            UIUtil.SetToggle(toggle_Type[1], true, Manage.Utility.GetString(941004));
            UIUtil.SetToggle(toggle_Type[2], true, Manage.Utility.GetString(941005));
        }

        if (uiPlayerTrade != null)
        {
            uiPlayerTrade.onBackScene = OnClick_Back;

            uiPlayerTrade.onClickTrade = OnClick_Trade;

            uiPlayerTrade.Init();
        }

        if (uiStaffTrade != null)
        {
            uiStaffTrade.onClickStaffTrade = OnClick_StaffTrade;

            uiStaffTrade.Init();
        }
    }

    public override void Clear()
    {
        base.Clear();

        if (uiPlayerTrade != null)
            uiPlayerTrade.Clear();

        if (uiStaffTrade != null)
            uiStaffTrade.Clear();
    }

    public void Apply()
	{
		// SetState returns without rebuilding when stateType already holds Player, so the explicit
		// SetPlayerUI call makes sure the player tab is built either way.
		SetState(Trade.StateType.Player);

        SetPlayerUI();
	}

    public void Refresh()
    {
        SetStateUI(stateType);
    }

    void SetState(Trade.StateType type)
    {
        if (type == stateType)
            return;

        // The field is assigned before SetStateUI runs, since SetStateUI chooses which tab to
        // build from the stored field.
        stateType = type;

        SetStateUI(stateType);
    }

    void SetStateUI(Trade.StateType type)
    {
        Trade.StateType prevType = stateType;

        switch (prevType)
        {
            case Trade.StateType.Player:
                SetPlayerUI();
                break;
            case Trade.StateType.Manager:
                SetManagerUI(stateType);
                break;
            case Trade.StateType.Coach:
                SetCoachUI(stateType);   
                break;
        }
    }

    void SetPlayerUI()
    {
        toggle_Type[0].value = true;

        SetActiveUI(true);

        ApplyPlayer();
    }
    
    void SetManagerUI(Trade.StateType type)
    {
        toggle_Type[1].value = true;

        SetActiveUI(false);

        ApplyStaff(type);
    }

    void SetCoachUI(Trade.StateType type)
    {
        toggle_Type[2].value = true;

        SetActiveUI(false);

        ApplyStaff(type);
    }


    /// <summary>
    /// The two child views are mutually exclusive: true shows the player view and hides the staff
    /// view, false does the reverse; both must be assigned here.
    /// </summary>
    void SetActiveUI(bool bPlayerActive)
    {
        uiPlayerTrade.SetActive(bPlayerActive);

        uiStaffTrade.SetActive(!bPlayerActive);
    }


    public void OnClick_Player()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        SetState(Trade.StateType.Player);		
        
    }

    public void OnClick_Manager()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        SetState(Trade.StateType.Manager);
    }

    public void OnClick_Coach()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        SetState(Trade.StateType.Coach);
    }

    public void ApplyPlayer()
    {
        uiPlayerTrade.Apply();
    }

    public void AdjustPlayer()
    {
        uiPlayerTrade.Adjust();
    }

    public void CheckPlayerEmpty()
    {
        uiPlayerTrade.CheckEmpty();
    }

    public void SetActive_PlayerSuggestUI(bool active, List<TradeSuggestData> lstData, System.Action<int> dgselect = null, System.Action<int> dgreoffer=null, bool reoffer = false)
    {
        onClickTradeSelect = dgselect;
        onClickTradeReOffer = dgreoffer;

        // The popup is reset only when it is being shown, while Apply runs with the given list in
        // both cases.
        if (active == true)
            uiSuggest.Init();

        uiSuggest.SetActive(active);

        uiSuggest.Apply(lstData, dgselect, dgreoffer, reoffer);
    }

    public void SetActive_StaffSuggestUI(bool active, byte kindID, List<TradeStaffSuggestData> lstStaff, System.Action<int> dgselect = null, System.Action<int, byte> dgreoffer = null, bool reoffer = false)
    {
        // A kindID of 0 keeps the current tab; any other value is cast to a state, so a kindID
        // equal to Manager's value sets stateType to Manager without rebuilding the tab UI.
        stateType = (kindID == 0) ? stateType : (Trade.StateType)kindID;

        onClickTradeSelect = dgselect;
        onClickStaffTradeReOffer = dgreoffer;

        uiSuggest.SetActive(active);

        // Unlike the player version, hiding stops here, so the staff list is applied only when the
        // popup is shown.
        if (active == false)
            return;

        uiSuggest.Init();

        // Re-offers go through OnClick_StaffTrade_ReOffer instead of straight to dgreoffer, so the
        // stored stateType is attached as the kind ID on the way out.
        uiSuggest.Apply(lstStaff, dgselect, OnClick_StaffTrade_ReOffer, reoffer);
    }


    public bool OnClick_Back()
    {
        if (onBackScene != null)
        {
            return onBackScene();
        }
        return false;
    }

     public void OnClick_Trade(byte offerUp, byte overallUp, byte leagueOption, byte divisionOption, List<int> lstSelectInven = null)
     {
        if (onClickTrade != null)
            onClickTrade(offerUp, overallUp, leagueOption, divisionOption, lstSelectInven);
     }

    public void OnClick_Trade_Select(int index)
    {
        if (onClickTradeSelect != null)
            onClickTradeSelect(index);
    }

    public void OnClick_Trade_ReOffer(int offerCnt)
    {
        if(onClickTradeReOffer != null)
            onClickTradeReOffer(offerCnt);
    }

    public void ApplyStaff(Trade.StateType type)
    {
        uiStaffTrade.Apply(type);
    }

    public void OnClick_StaffTrade(List<int> lstUID, byte[] lstProb, long costCash, byte kindID)
    {
        if(onClickStaffTrade != null)
            onClickStaffTrade(lstUID, lstProb, costCash, kindID);
    }

    public void OnClick_StaffTrade_ReOffer(int offerCnt, byte kindID)
    {
        if (onClickStaffTradeReOffer != null)
            onClickStaffTradeReOffer(offerCnt, (byte)stateType);
    }
    
}
