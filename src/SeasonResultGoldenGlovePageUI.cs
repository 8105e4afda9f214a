/*
 * Fills the golden glove step of the season result screen: a title bar, one card per award slot,
 * and reward totals, all read from the SeasonManager singleton. Init must run first. It sets the
 * next button text, creates each slot's card from the prefab, and fills the fixed reward labels.
 * ApplyResult then fills the page from the current season data. The cards and the reward sum both
 * skip the Golden_DH award when Config.isCYVERA is set and the user's league is 2, so both views
 * count the same awards.
 */
using Season;
using System.Collections.Generic;
using UnityEngine;
using Utility = Manage.Utility;

public class SeasonResultGoldenGlovePageUI : UIBase
{
    [SerializeField]
    SeasonResultTopbarInfoUI uiTopbarInfo;
    [SerializeField]
    GoldenGloveCardInfoUI uiPlayerCardInfo;
    [SerializeField]
    RewardGroupUI uiRewardInfo;
    [SerializeField]
    UIButton button_Next;

    /// <summary>
    /// Set by whoever owns the page and invoked from OnNextPage; if it is left null, pressing next
    /// only plays the sound.
    /// </summary>
    public dgOnUIEvent onNextPage;

    /// <summary>
    /// Read on each access, so the page shows the manager's state at the moment ApplyResult runs.
    /// </summary>
    SeasonManager seasonMgr => Singleton<SeasonManager>.Inst;

    public override void Init()
    {
        base.Init();

        SetDefaultUI();

        uiPlayerCardInfo.Init();
        uiRewardInfo.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetDefaultUI()
    {
        UIUtil.SetButton(button_Next, true, Utility.GetString(911107));
    }

    /// <summary>
    /// Each part reads the manager on its own, so these three calls do not depend on each other's
    /// order; Init must already have run.
    /// </summary>
    public void ApplyResult()
    {
        SetTitlebarInfo();
        SetPlayerCardInfo();
        SetRewardInfo();
    }

    void SetTitlebarInfo()
    {
        string title = Utility.GetString(911109);
        string info = Season.App.Utility.GetSeasonResultTitle(seasonMgr.seasonInfo.seriesType, seasonMgr.userTeamLeague);
        string subInfo;

        var setInfo = seasonMgr.seasonSetInfo;
        // The season level selects the difficulty data, whose name string is inserted into format
        // 911036 for the sub line.
        var sData = Season.Utility.GetSeasonDifficultData(setInfo.seasonLevel);
        string level = Utility.GetString(sData.nameStringID);
        subInfo = Utility.GetStringFormat(911036, level);

        uiTopbarInfo.Apply(title, info, subInfo);
    }

    void SetPlayerCardInfo()
    {
        uiPlayerCardInfo.ApplyCardInfo(seasonMgr.seasonInfo, seasonMgr.playerAwardMgr, seasonMgr.userTeamLeague);
    }

    void SetRewardInfo()
    {
        long rewardValue = 0;
        ItemUnits itemUnits = new ItemUnits(10);

        // The difficulty rate scales each award's point value, and each scaled value is floored
        // before it is added. With a point of 333 and a rate of 0.75, one award adds 249, so two
        // such awards add 498, not 499.
        float rate = Season.Utility.GetSeasonDifficultRewardCostRate(seasonMgr.seasonSetInfo.seasonLevel);
        int playerCount = 0;
        List<PlayerAwardInfo> pAwardInfo;
        // When gathering fails, the rank row shows 0 and 0, the final total stays 0, and the item
        // list stays empty, so ApplyItemInfo shows the empty-reward group.
        if (!seasonMgr.playerAwardMgr.GatherGoldenGloveOfTeam(seasonMgr.userTeamID, out pAwardInfo))
        {
            uiRewardInfo.ApplyRank(0, 0);
        }
        else
        {
            for (int i = 0; i < pAwardInfo.Count; i++)
            {
                // Same exclusion as in ApplyCardInfo, so an award hidden from the cards adds no
                // points, no item and no count.
                if (pAwardInfo[i].type == Season.PlayerAwardType.Golden_DH && Config.isCYVERA && seasonMgr.userTeamLeague == 2)
                    continue;

                rewardValue += UnityEngine.Mathf.FloorToInt(Season.Utility.GetPlayerRewardPoint(pAwardInfo[i].type, 1) * rate);

                itemUnits.Add(Season.Utility.GetPlayerRewardItem(pAwardInfo[i].type, 1));
                playerCount++;
            }

            uiRewardInfo.ApplyRank(playerCount, rewardValue);
        }

        // The final total is the same rewardValue that the rank row shows, or 0 when gathering
        // failed.
        uiRewardInfo.ApplyFinal(rewardValue);
        uiRewardInfo.ApplyItemInfo(itemUnits);
    }

    /// <summary>
    /// The OK sound plays before the delegate is checked, so it plays even when no handler is set.
    /// </summary>
    public void OnNextPage()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onNextPage != null)
            onNextPage();
    }

    [System.Serializable]
    class GoldenGloveCardInfoUI
    {
        [SerializeField]
        UIBase cardPrefab;
        /// <summary>
        /// Each slot's awardType, set in the inspector, decides which award that slot displays.
        /// </summary>
        [SerializeField]
        AwardSlotUI[] awardSlots = new AwardSlotUI[10];

        public void Init()
        {
            foreach (var slot in awardSlots)
            {
                slot.Init(cardPrefab);
            }
        }
      
        public void ApplyCardInfo(SeasonInfo sInfo, PlayerAwardManager aMgr, int league)
        {
            AwardSlotUI slot;
            PlayerAwardInfo pInfo;
            bool isMyPlayer;
            for (int i = 0; i < awardSlots.Length; ++i)
            {
                slot = awardSlots[i];

                // A slot is hidden in any of three cases: no award info, info that is not valid,
                // or the excluded Golden_DH case. Otherwise it is shown with its player.
                pInfo = aMgr.GetPlayerAwardInfo(slot.awardType, 1);
                if (pInfo == null)
                {
                    slot.SetActive(false);
                    continue;
                }

                //다름팀일 경우 출력할 데이터 없도록..
                if (!pInfo.isValid)
                {
                    slot.SetActive(false);
                    continue;
                }

                if (pInfo.type == PlayerAwardType.Golden_DH && Config.isCYVERA && league == 2)
                {
                    slot.SetActive(false);
                    continue;
                }

                // Decides whether the slot's team mark is switched on for this player.
                isMyPlayer = sInfo.IsUserTeam(pInfo.teamID);

                slot.SetActive(true);
                slot.ApplyPlayer(pInfo, isMyPlayer);
            }
        }
    }

    [System.Serializable]
    class AwardSlotUI
    {
        public PlayerAwardType awardType;
        public GameObject slotRoot;

        public CardUI cardItem;

        public GameObject myTeamMark;

        public void Init(UIBase cardPrefab)
        {
            // The card is created only when none exists yet, so calling Init again reuses the card
            // already under slotRoot.
            if (cardItem == null)
                cardItem = UIUtil.GetPrefab<CardUI>(slotRoot, cardPrefab.gameObject, false);        
        }
     
        public void SetActive(bool value)
        {
            if (slotRoot != null)
                slotRoot.SetActive(value);
        }

        /// <summary>
        /// Each part is checked for null, so a slot missing its card, mark or root still updates
        /// whatever parts it has.
        /// </summary>
        public void ApplyPlayer(PlayerAwardInfo awardInfo, bool isMyPlayer)
        {
            if (cardItem != null)
            {                
                cardItem.Apply(Season.Utility.GetPlayerBase(awardInfo.record));
            }

            if(myTeamMark != null)
                myTeamMark.SetActive(isMyPlayer);

            if (slotRoot != null)
                slotRoot.SetActive(true);
        }

        bool IsPitcher(PlayerAwardType type)
        {
            return type == PlayerAwardType.Golden_P ? true : false;
        }
    }

    [System.Serializable]
    class RewardGroupUI
    {
        [SerializeField]
        UILabel label_MyAwardRankTitle;
        [SerializeField]
        UILabel label_MyAwardRankCount;
        [SerializeField]
        UILabel label_MyAwardRankPoint;

        [SerializeField]
        UILabel label_FinalMyAwardTitle;
        [SerializeField]
        UILabel label_FinalMyAwardPoint;

        [SerializeField]
        UILabel label_SpecialRewardTitle;

        [SerializeField]
        Unit.ItemUnitUX uxRewardItem;

        [SerializeField]
        GameObject go_RewardEmptyGroup;
        [SerializeField]
        UILabel label_RewardEmptyDesc;

        [SerializeField]
        UILabel label_RewardDesc;

        public void Init()
        {
            UIUtil.SetLabel(label_MyAwardRankTitle, Utility.GetString(911110));

            UIUtil.SetLabel(label_FinalMyAwardTitle, Utility.GetString(911105));

            UIUtil.SetLabel(label_SpecialRewardTitle, Utility.GetString(911115));

            UIUtil.SetLabel(label_RewardDesc, Utility.GetString(911106));
            // Must run before ApplyItemInfo, which applies items to and toggles uxRewardItem.
            uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);

            UIUtil.SetLabel(label_RewardEmptyDesc, Utility.GetString(911146));
        }

        public void ApplyRank(int playerCount, long rewardValue)
        {
            UIUtil.SetLabel(label_MyAwardRankCount, playerCount);
            UIUtil.SetLabel(label_MyAwardRankPoint, Utility.GetMoneyText(rewardValue));
        }

        public void ApplyFinal(long rewardValue)
        {
            UIUtil.SetLabel(label_FinalMyAwardPoint, Utility.GetMoneyText(rewardValue));
        }

        public void ApplyItemInfo(ItemUnits itemUnits)
        {
            // A null or empty list shows the empty group and hides the item unit.
            if (itemUnits != null && itemUnits.items.Count != 0)
            {
                int itemID = 0;
                long itemCount = 0;
                // The counts of all entries are summed and shown as one unit under the ID of the
                // last entry. For example, entries of 3 and 2 show a single unit with a count of
                // 5.
                for (int i = 0; i < itemUnits.items.Count; i++)
                {
                    var item = itemUnits.items[i];

                    itemID = item.itemID;
                    itemCount += item.itemCount;
                }


                ItemUnit itemUnit = new ItemUnit(itemID, itemCount);
                uxRewardItem.Apply(itemUnit, true, false);

                UIUtil.SetActive(go_RewardEmptyGroup, false);
            }
            else
            {
                UIUtil.SetActive(go_RewardEmptyGroup, true);
                UIUtil.SetActive(uxRewardItem.gcItemUnit, false);
            }
        }
    }
}
