/*
 * Fills one award result page from the SeasonManager singleton. ApplyResult stores the award type,
 * then sets the top bar, the rank-1 winner's card and the rank-1 rewards, all keyed by that type.
 * Init must run before ApplyResult, since Init creates the card under cardRoot and initialises the
 * reward slots. The Next button only plays a sound and raises onNextPage, leaving paging to the
 * subscriber.
 */
using Season;
using UnityEngine;
using Utility = Manage.Utility;

/// <summary>
/// Season result page of one single-winner award (best CP, best pitcher, best batter, season MVP,
/// series MVP): the winner's card, whether he is the user's, and the award's rewards for rank 1.
/// </summary>
public class SeasonResultMVPAwardPageUI : UIBase
{
    [SerializeField]
    SeasonResultTopbarInfoUI uiTopbarInfo;
    [SerializeField]
    UIBase cardPrefab;
    [SerializeField]
    GameObject cardRoot;
    [SerializeField]
    GameObject myTeamMark;
    [SerializeField]
    Unit.ItemUnitUX[] uxRewardItem;
    [SerializeField]
    UIButton button_Next;

    public dgOnUIEvent onNextPage;

    CardUI cardItem;
    PlayerAwardType awardType;

    SeasonManager seasonMgr => Singleton<SeasonManager>.Inst;

    public override void Init()
    {
        base.Init();

        UIUtil.SetButton(button_Next, true, Utility.GetString(911107));

        // The card is created only once, so repeated Init calls keep the existing card. Without a
        // prefab the card stays null and SetPlayerCardInfo skips it.
        if (cardItem == null && cardPrefab != null)
            cardItem = UIUtil.GetPrefab<CardUI>(cardRoot, cardPrefab.gameObject, false);

        // Slot 0 holds the item, slot 1 the game money.
        foreach (var ux in uxRewardItem)
            ux.Init(new UIResc(AppResc.uiItemUnit64R), (Unit.ItemUnitUI.ToolTip)Singleton<ItemToolTip>.Inst);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ApplyResult(PlayerAwardType type)
    {
        // The three setters below read awardType rather than taking a parameter, so it must be
        // stored first.
        awardType = type;

        SetTitlebarInfo();
        SetPlayerCardInfo();
        SetRewardInfo();
    }

    void SetTitlebarInfo()
    {
        string title = Season.Utility.GetStringPlayerAwardTitle(awardType);
        string info = Season.App.Utility.GetSeasonResultTitle(seasonMgr.seasonInfo.seriesType, seasonMgr.userTeamLeague);
        var sData = Season.Utility.GetSeasonDifficultData(seasonMgr.seasonSetInfo.seasonLevel);
        string subInfo = Utility.GetStringFormat(911036, Utility.GetString(sData.nameStringID));

        uiTopbarInfo.Apply(title, info, subInfo);
    }

    void SetPlayerCardInfo()
    {
        PlayerAwardInfo pInfo = seasonMgr.playerAwardMgr.GetPlayerAwardInfo(awardType, 1);
        // A missing or invalid rank-1 entry hides the card root and the team mark and leaves the
        // card's earlier content as it was.
        bool isValid = (pInfo != null && pInfo.isValid);

        if (cardRoot != null)
            cardRoot.SetActive(isValid);
        if (myTeamMark != null)
            myTeamMark.SetActive(isValid && seasonMgr.seasonInfo.IsUserTeam(pInfo.teamID));

        if (isValid && cardItem != null)
            cardItem.Apply(Season.Utility.GetPlayerBase(pInfo.record));
    }

    void SetRewardInfo()
    {
        // Both slots are indexed below, so with fewer than two slots configured the rewards stay
        // unset.
        if (uxRewardItem.Length < 2)
            return;

        uxRewardItem[0].Apply(Season.Utility.GetPlayerRewardItem(awardType, 1), true, false);

        // The point reward is scaled by the difficulty rate and floored, as on the other award pages.
        float rate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);
        // A base point of 1000 at a rate of 1.25 gives 1250. A base of 333 at 0.85 gives 283.05,
        // floored to 283.
        int point = Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(awardType, 1) * rate);
        ItemTBLData pointData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
        uxRewardItem[1].Apply(new ItemUnit(pointData.uID, point), true, false);
    }

    public void OnNextPage()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onNextPage != null)
            onNextPage();
    }
}
