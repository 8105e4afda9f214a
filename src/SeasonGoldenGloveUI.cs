/*
 * Builds the golden glove panel of the season results, where each award slot is bound to one award
 * type and shows that award's winning player card. A reward area sums what the user's team earns
 * from its golden glove winners. Start fills the labels, prepares the item slot and creates a card
 * in every slot, then calls Apply, which refreshes the cards first and the reward second. Card
 * data comes from the season manager's award manager, and a mark flags winners from the user's
 * team.
 */
using System;
using System.Collections.Generic;
using Unit;
using Manage;
using UnityEngine;
public class SeasonGoldenGloveUI : UIBase
{
    #region
    [Serializable]
    class GoldenGloveCardInfoUI
    {
        /// <summary>
        /// Creates each slot's card from the shared prefab; a slot keeps its card, so calling this
        /// again adds no extra cards.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < awardSlots.Length;)
            {
                AwardSlotUI Item = awardSlots[i];
                Item.Init(cardPrefab); i++;
            }
        }
        public void ApplyCardInfo(SeasonInfo sInfo, Season.PlayerAwardManager aMgr, int league)
        {
            for (int i = 0; i < awardSlots.Length; i++)
            {
                AwardSlotUI slotUI = awardSlots[i];
                // Each slot looks up its own awardType; a null or invalid result hides the slot.
                var info = aMgr.GetPlayerAwardInfo(slotUI.awardType, 1);
                if (info != null && info.isValid)
                {
                    // DH winners are never shown for CYVERA when the user team is in league 2, even
                    // if the award info is valid.
                    if (info.type == Season.PlayerAwardType.Golden_DH && Config.isCYVERA && league == 2)
                    {
                        slotUI.SetActive(false); continue;
                    }
                    // SetActive(true) also turns the team mark on, so ApplyPlayer must follow it
                    // to set the mark to whether the winner belongs to the user's team.
                    bool isMyPlayer = sInfo.IsUserTeam(info.teamID);
                    slotUI.SetActive(true);
                    slotUI.ApplyPlayer(info, isMyPlayer); continue;
                }
                slotUI.SetActive(false);
            }
        }
        [SerializeField] UIBase cardPrefab;
        [SerializeField] AwardSlotUI[] awardSlots = new AwardSlotUI[10];
    }
    [Serializable]
    class AwardSlotUI
    {
        public void Init(UIBase cardPrefab)
        {
            // Guarded so the card is instantiated under slotRoot only once.
            if (cardItem == null)
                cardItem = UIUtil.GetPrefab<CardUI>(slotRoot, cardPrefab.gameObject, false);
        }
        public void SetActive(bool value)
        {
            // Only slotRoot is null-checked; the team mark is toggled together with it, so hiding
            // a slot hides its mark too.
            if (slotRoot != null)
            {
                slotRoot.SetActive(value);
                myTeamMark.SetActive(value);
            }
        }
        public void ApplyPlayer(Season.PlayerAwardInfo awardInfo, bool isMyPlayer)
        {
            // Nothing is drawn until Init has created the card; the award record is converted to a
            // player base for display.
            if (cardItem != null)
            {
                if (slotRoot != null)
                    slotRoot.SetActive(true);
                cardItem.Apply(Season.Utility.GetPlayerBase(awardInfo.record));
            }
            if (myTeamMark != null)
                myTeamMark.SetActive(isMyPlayer);
        }
        bool IsPitcher(Season.PlayerAwardType type)
        {
            return type == Season.PlayerAwardType.Golden_P;
        }
        public Season.PlayerAwardType awardType;
        public GameObject slotRoot, myTeamMark;
        CardUI cardItem = null;
    }
    #endregion
    /// <summary>
    /// Reads the singleton on every access rather than caching it.
    /// </summary>
    private SeasonManager seasonMgr
    { get { return Singleton<SeasonManager>.Inst; } }
    [SerializeField] GoldenGloveCardInfoUI uiPlayerCardInfo;
    [SerializeField]Unit.StringUIs stringUIs;
    private void Start()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, Manage.Utility.GetStringFormat(911104, new object[] { 1 }));
        Unit.StringUIs.SetLabel(stringUIs, 1, 911115);
        Unit.StringUIs.SetLabel(stringUIs, 2, 911633);
        Unit.StringUIs.SetLabel(stringUIs, 3, 911634);
        Unit.StringUIs.SetLabel(stringUIs, 4, 911146);
        uxItemslot.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
        uiPlayerCardInfo.Init();
        Apply();
    }
    public void Apply()
    {
        SetPlayerCardInfo();//골든글러브 출전선수카드 구성
        SetRewardInfo();//해당선수가 출전시 아이템보상
    }
    void SetPlayerCardInfo()
    {
        uiPlayerCardInfo.ApplyCardInfo(seasonMgr.seasonInfo, seasonMgr.playerAwardMgr, seasonMgr.userTeamLeague);
    }
    void SetRewardInfo()
    {
        float rewardRate = 0;
        List<Season.PlayerAwardInfo> prizeList = null;
        int i;
        long money = 0;
        ItemUnits items = new ItemUnits(10);
        SeasonSetInfo sInfo = Singleton<SeasonManager>.Inst.seasonSetInfo;
        // True means the user's team has golden glove winners, returned in prizeList; otherwise
        // the reward labels are cleared and the empty item state is shown.
        if (Singleton<SeasonManager>.Inst.playerAwardMgr.GatherGoldenGloveOfTeam(Singleton<SeasonManager>.Inst.userTeamID, out prizeList))
        {
            for (i = 0; i < prizeList.Count; i++)
            {
                // The rate depends only on the season level, so every pass yields the same value;
                // if prizeList is empty, the loop does not run and the rate stays 0.
                rewardRate = Season.Utility.GetSeasonDifficultRewardCostRate(sInfo.seasonLevel);
                money += Season.Utility.GetPlayerRewardPoint(prizeList[i].type, 1);
                items.Add(Season.Utility.GetPlayerRewardItem(prizeList[i].type, 1));
            }
            label_rewardcount.SetLabel($"{prizeList.Count}");
            // Points are summed first, then scaled and floored once: winners worth 100 and 150
            // points at a rate of 1.5 give 250 * 1.5 = 375.
            label_rewardvalue.SetLabel(Manage.Utility.GetMoneyText(Mathf.FloorToInt(money * rewardRate)));
            ApplyItemInfo(items);
        }
        else
        {
            ApplyItemInfo(null);
            label_rewardcount.SetLabel(string.Empty);
            label_rewardvalue.SetLabel(string.Empty);
        }
    }
    /*items
     * null: 아이템 없음
     * 아니면 골든글러브 출전선수 포인트 합(같은 종류의 아이템)으로 표시
     */
    public void ApplyItemInfo(ItemUnits itemUnits)
    {
        long total = 0;
        int id = 0;
        // A null or empty list shows the empty group instead of the item slot.
        if (itemUnits != null && itemUnits.items.Count != 0)
        {
            // All counts are summed into a single item that takes the ID of the last entry,
            // because the entries are expected to be the same item; counts of 2, 3 and 5 display
            // as one item of 10.
            for (int i = 0; i < itemUnits.items.Count; i++)
            {
                ItemUnit itemUnit = itemUnits.items[i];
                id = itemUnit.itemID;
                total += itemUnits.items[i].itemCount;
            }
            UIUtil.SetActive(uxItemslot.gcItemUnit, true);
            uxItemslot.Apply(new ItemUnit(id, total), true);
            UIUtil.SetActive(go_RewardEmptyGroup, false);
            return;
        }
        UIUtil.SetActive(uxItemslot.gcItemUnit, false);
        UIUtil.SetActive(go_RewardEmptyGroup, true);
    }
    [SerializeField]UILabel label_rewardcount, label_rewardvalue;
    [SerializeField] ItemUnitUX uxItemslot;
    [SerializeField]GameObject go_RewardEmptyGroup;
}
