/*
 * Runs the auction recruit screen. It connects its child panels (player info, value list, price
 * list and search suggestions) to private handlers, and those handlers pass each user action on
 * through the public delegate properties. Init must run first; it initialises the children and
 * sets the static labels. Apply and Refresh then rebind the child callbacks and fill the value
 * list. Name search keeps the typed text in searchName, shows suggestions once a per-language
 * length is reached, and sends a search only after validation and, where a macro is suspected,
 * after MacroCheckBoxUI.Open receives the continuation. The search-name and clear buttons are
 * always shown opposite each other.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class AuctionRecruitUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs = default(Unit.StringUIs);

    [SerializeField]
    private AuctionPlayerInfoUI uiPlayerInfo = default(AuctionPlayerInfoUI);

    [SerializeField]
    private AuctionPlayerValueListUI uiPlayerValueList = default(AuctionPlayerValueListUI);

    [SerializeField]
    private AuctionPlayerPriceListUI uiPlayerPriceList = default(AuctionPlayerPriceListUI);

    [SerializeField]
    private AuctionPlayerSearchListUI uiPlayerSearchList = default(AuctionPlayerSearchListUI);

    [SerializeField]
    private UIButton button_SearchName = default(UIButton);

    [SerializeField]
    private UIButton button_SearchClear = default(UIButton);

    [SerializeField]
    private UIButton button_SearchDetail = default(UIButton);

    private string searchName = string.Empty;

    /// <summary>
    /// Holds a copy of the entry being recruited, so a recruit continued later through the macro
    /// check box still sends the data that was clicked. The same instance is cleared and reused on
    /// every recruit.
    /// </summary>
    private Auction.DefaultInfo recruitInfo = new Auction.DefaultInfo();

    public dgOnUIEventArg1 onClickValueListItem { get; set; }

    public dgAuctionRecruitPlayer onClickPriceListItem { get; set; }

    public dgAuctionFavorite onClickFavorite { get; set; }

    public dgAuctionSearchName onClickSearchName { get; set; }

    public dgOnUIEvent onClickSearchClear { get; set; }

    public dgAuctionSearchInfo onClickSearchDetail { get; set; }

    public dgAuctionSearchList onSelectSearchList { get; set; }

    public dgAuctionPageChange onChange { get; set; }

    public dgOnUIEvent onClickRecruitRecord { get; set; }

    public Action<int, byte, byte> onClickRecruitDetail { get; set; }

    public dgAuctionTicketBoxEvent onClickRecruitTicketItem { get; set; }

    public dgAuctionRecruitPlayer onClickRecruit { get; set; }

    public override void Init()
    {
        base.Init();
        uiPlayerInfo.Init();
        uiPlayerSearchList.Init();
        uiPlayerPriceList.Init();
        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 933001);
        Unit.StringUIs.SetLabel(stringUIs, 1, 933002);
        Unit.StringUIs.SetLabel(stringUIs, 2, 933003);
        Unit.StringUIs.SetLabel(stringUIs, 3, 933004);
        Unit.StringUIs.SetLabel(stringUIs, 4, 933005);
        Unit.StringUIs.SetLabel(stringUIs, 5, 933006);
        // Label 6 uses a different string when Config.isCYVERA is set.
        Unit.StringUIs.SetLabel(stringUIs, 6, (!Config.isCYVERA) ? 933007 : 933134);
        Unit.StringUIs.SetLabel(stringUIs, 7, 933008);
        Unit.StringUIs.SetLabel(stringUIs, 8, 933009);
        Unit.StringUIs.SetLabel(stringUIs, 9, 933010);
        Unit.StringUIs.SetLabel(stringUIs, 10, 933011);
        Unit.StringUIs.SetLabel(stringUIs, 11, 933012);
        Unit.StringUIs.SetLabel(stringUIs, 12, 933013);
        Unit.StringUIs.SetLabel(stringUIs, 13, 933056);
        Unit.StringUIs.SetLabel(stringUIs, 14, 933015);
        Unit.StringUIs.SetLabel(stringUIs, 15, 933015);
    }

    public void Apply(Auction.RecruitInfo recruitInfo)
    {
        // Apply binds the same child callbacks as Refresh, then also resets the search buttons and
        // the search input before loading the default list.
        uiPlayerInfo.onSelectFavorite = OnClickFavorite;
        uiPlayerValueList.onClickValueListItem = OnClickValueListItem;
        uiPlayerPriceList.onClickPriceListItem = OnClickPriceListItem;
        uiPlayerInfo.onClickRecruitRecord = OnClickRecruitRecord;
        uiPlayerInfo.onClickRecruit = OnClickRecruit;
        uiPlayerPriceList.onClickRecruitDetail = OnClickRecruitDetail;
        uiPlayerPriceList.onClickRecruitTicketItem = OnClickRecruitTicketItem;
        uiPlayerSearchList.onClickPlayer = OnSelectSearchListName;
        SetActiveSearchButton(true);
        RefreshSearchName();
        ApplyDefaultValueList(recruitInfo);
    }

    public void Refresh(Auction.RecruitInfo recruitInfo)
    {
        uiPlayerInfo.onSelectFavorite = OnClickFavorite;
        uiPlayerValueList.onClickValueListItem = OnClickValueListItem;
        uiPlayerPriceList.onClickPriceListItem = OnClickPriceListItem;
        uiPlayerInfo.onClickRecruitRecord = OnClickRecruitRecord;
        uiPlayerInfo.onClickRecruit = OnClickRecruit;
        uiPlayerPriceList.onClickRecruitDetail = OnClickRecruitDetail;
        uiPlayerPriceList.onClickRecruitTicketItem = OnClickRecruitTicketItem;
        uiPlayerSearchList.onClickPlayer = OnSelectSearchListName;
        ApplyValueList(recruitInfo);
    }

    public void ApplyDefaultValueList(Auction.RecruitInfo recruitInfo)
    {
        // With no player IDs, every panel is emptied and the search button comes back, so the user
        // can start a new search.
        if (recruitInfo.lstPlayerID.Count <= 0)
        {
            uiPlayerValueList.Clear();
            uiPlayerPriceList.Clear();
            uiPlayerInfo.Reset();
            SetActiveSearchButton(true);
        }
        else
        {
            uiPlayerValueList.ApplyDefaultList(recruitInfo);
            // Needs at least one item in the list. Clicking the first item from code raises
            // OnClickValueListItem and sends its player ID through onClickValueListItem, as a real
            // click would. The toggle line after it only shows the item as selected.
            uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
            uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
        }
    }

    public void ApplyValueList(Auction.RecruitInfo recruitInfo)
    {
        // Checks lstSortByPrice, not lstPlayerID. When it is empty, every panel keeps what it
        // showed before.
        if (recruitInfo.lstSortByPrice.Count > 0)
        {
            uiPlayerValueList.Apply(recruitInfo);
            uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
            uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
        }
    }

    public void ApplyGoodsList(List<Auction.DefaultInfo> lstInfo)
    {
        uiPlayerPriceList.Apply(lstInfo);
        // Expects lstInfo to give at least one entry, whose toggle is turned on as the default
        // selection.
        uiPlayerPriceList.uiEnchantList.list[0].GetComponent<UIToggle>().value = true;
    }

    public void ApplyPlayerInfo(bool isFavorite, Auction.DefaultInfo info, Auction.WeeklyPrice weeklyPrice)
    {
        // A count of zero turns the recruit button off. This happens before the card is built, so
        // the button state changes even when the panel is not updated.
        bool isEnableRecruit = info.count != 0;
        uiPlayerInfo.SetEnableRecruitButton(isEnableRecruit);
        PlayerBase playerForCheckingGradeData = PlayerFactory.BuildNewCard(info.playerID, info.enchant, info.rank);
        // BuildNewCard can return null for this ID, enchant and rank. In that case the player info
        // panel keeps its previous contents.
        if (playerForCheckingGradeData != null)
        {
            uiPlayerInfo.Apply(isFavorite, info.price, playerForCheckingGradeData, weeklyPrice);
        }
    }

    public void RefreshTicketUI(Auction.DefaultInfo info)
    {
        if (uiPlayerPriceList != null)
        {
            uiPlayerPriceList.SetRecruitTicketUI(info);
        }
    }

    private void OnClickFavorite(int playerNo, bool isFavorite)
    {
        if (onClickFavorite != null)
        {
            onClickFavorite(playerNo, isFavorite);
        }
    }

    private void OnClickValueListItem(int playerID)
    {
        if (onClickValueListItem != null)
        {
            onClickValueListItem(playerID);
        }
    }

    private void OnClickPriceListItem(Auction.DefaultInfo info)
    {
        if (onClickPriceListItem != null)
        {
            onClickPriceListItem(info);
        }
    }

    public void OnClickRegistTap()
    {
        if (onChange != null)
        {
            onChange(PlayerRecruit.AuctionState.Regist);
        }
    }

    public void OnClickFavoriteTap()
    {
        if (onChange != null)
        {
            onChange(PlayerRecruit.AuctionState.Favorite);
        }
    }

    public void OnInputName(UIInput input)
    {
        searchName = input.value;
        CheckPlayerSearchList();
    }

    /// <summary>
    /// Checks run in order: empty, then shorter than two characters (both show message 933061),
    /// then the character pattern (message 933062). The pattern allows only Hangul syllables,
    /// Hangul jamo and Latin letters. For example, "a" fails on length and "ab1" fails on the
    /// pattern.
    /// </summary>
    private bool IsVaildName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            MessageUI.Active(933061, 2f);
            return false;
        }
        if (name.Length < 2)
        {
            MessageUI.Active(933061, 2f);
            return false;
        }
        if (!Regex.IsMatch(name, "^[가-힣ㄱ-ㅎㅏ-ㅣa-zA-Z]{1,}$", RegexOptions.IgnoreCase))
        {
            MessageUI.Active(933062, 2f);
            return false;
        }
        return true;
    }

    public void OnClickSearchName()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // When a macro is suspected, the search continues only through the callback given to
        // MacroCheckBoxUI.Open. Otherwise it continues at once.
        if (MacroBlocker.IsMacro())
        {
            MacroCheckBoxUI.Open(OnPassMacroNameSearch);
        }
        else
        {
            OnPassMacroNameSearch();
        }
    }

    private void OnPassMacroNameSearch()
    {
        if (IsVaildName(searchName))
        {
            // The buttons switch to the clear state only for a valid name, so a rejected name
            // leaves the search button visible.
            SetActiveSearchButton(false);
            if (onClickSearchName != null)
            {
                onClickSearchName(searchName);
            }
        }
    }

    public void OnClickDetailSearch()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (MacroBlocker.IsMacro())
        {
            MacroCheckBoxUI.Open(OnPassMacroDetailSearch);
        }
        else
        {
            OnPassMacroDetailSearch();
        }
    }

    private void OnPassMacroDetailSearch()
    {
        AuctionDetailSearchBoxUI.Open(SearchDetail);
    }

    private void SearchDetail(Auction.SearchInfo info)
    {
        // A detail search also closes the name suggestion list, so old suggestions don't stay over
        // the results.
        SetActiveSearchButton(false);
        if (uiPlayerSearchList != null)
        {
            uiPlayerSearchList.Apply(false, string.Empty);
        }
        if (onClickSearchDetail != null)
        {
            onClickSearchDetail(info);
        }
    }

    public void OnClickSearchClear()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActiveSearchButton(true);
        if (onClickSearchClear != null)
        {
            onClickSearchClear();
        }
    }

    /// <summary>
    /// true shows the search-name button and hides the clear button; false does the opposite.
    /// </summary>
    public void SetActiveSearchButton(bool isActive)
    {
        UIUtil.SetActive(button_SearchName, isActive);
        UIUtil.SetActive(button_SearchClear, !isActive);
    }

    public void RefreshSearchName()
    {
        // Empties the input widget and the stored searchName together, so the two can't disagree.
        UIInput t = GameObjectUtil.FindChildComponentByName<UIInput>(base.transform, "search_text");
        t.value = string.Empty;
        searchName = string.Empty;
    }

    public void SetSearchName(string name)
    {
        // Changes only the widget; callers set searchName themselves, as OnSelectSearchListName
        // does.
        UIInput t = GameObjectUtil.FindChildComponentByName<UIInput>(base.transform, "search_text");
        t.Set(name, false);
    }

    public void OnClickLineupView()
    {
    }

    public void OnClickRecruitRecord()
    {
        if (onClickRecruitRecord != null)
        {
            onClickRecruitRecord();
        }
    }

    private void OnClickRecruit(Auction.DefaultInfo info)
    {
        // The copy is taken before the macro check, so the deferred OnPassMacro sends this entry
        // even if the source object changes afterwards.
        recruitInfo.Clear();
        recruitInfo.Copy(info);
        if (MacroBlocker.IsMacro())
        {
            MacroCheckBoxUI.Open(OnPassMacro);
        }
        else
        {
            OnPassMacro();
        }
    }

    private void OnPassMacro()
    {
        if (onClickRecruit != null)
        {
            onClickRecruit(recruitInfo);
        }
    }

    private void OnClickRecruitDetail(int playerID, byte enchant, byte rank)
    {
        // Removing the key before registering keeps one registration under "refresh_curFavorite".
        // An Auction_Favorite refresh then updates the favourite button for this player ID.
        RefreshUI.Remove("refresh_curFavorite");
        RefreshUI.Register("refresh_curFavorite", RefreshType.Auction_Favorite, RefreshFavorite, playerID, true);
        if (onClickRecruitDetail != null)
        {
            onClickRecruitDetail(playerID, enchant, rank);
        }
    }

    private void RefreshFavorite(int playerID)
    {
        // Reads the favourite state again from Auction.App.Utility, not from the click, so the
        // button matches the stored state.
        uiPlayerInfo.SetFavoriteButton(Auction.App.Utility.IsFavorite(playerID));
    }

    private void OnClickRecruitTicketItem(int playerID, int ticketCount, byte enchant, byte rank)
    {
        if (onClickRecruitTicketItem != null)
        {
            onClickRecruitTicketItem(playerID, ticketCount, enchant, rank);
        }
    }

    private void CheckPlayerSearchList()
    {
        int wordCount = 0;
        // Returns before the language check when the suggestion list is missing. searchName is
        // still updated by OnInputName.
        if (uiPlayerSearchList == null)
        {
            return;
        }
        // Sets the minimum length before suggestions appear: 2 for Korean and Japanese, 3 for
        // English. Any other language keeps 0, so even an empty input shows the list. For example,
        // in English "Ki" (2 characters) hides the list and "Kim" (3) shows it.
        switch (GameSetting.Name_Language)
        {
            case GameSetting.LANGUAGE.KOR:
            case GameSetting.LANGUAGE.JPN:
                wordCount = 2;
                break;
            case GameSetting.LANGUAGE.ENG:
                wordCount = 3;
                break;
        }
        if (wordCount <= searchName.Length)
        {
            uiPlayerSearchList.Apply(true, searchName);
        }
        else
        {
            uiPlayerSearchList.Apply(false, string.Empty);
        }
    }

    private void OnSelectSearchListName(string name)
    {
        // Picking a suggestion sets both the stored name and the input text. It then switches to
        // the clear button, sends the player IDs whose full name matches, and closes the
        // suggestion list.
        searchName = name;
        SetSearchName(name);
        SetActiveSearchButton(false);
        // Looks up every player ID with this exact full name, which can be more than one, so the
        // receiver gets a list, not one ID.
        List<int> checkList = Manage.Utility.GetPlayerListByFullName(name);
        if (onSelectSearchList != null)
        {
            onSelectSearchList(checkList);
        }
        if (uiPlayerSearchList != null)
        {
            uiPlayerSearchList.Apply(false, string.Empty);
        }
    }
}
