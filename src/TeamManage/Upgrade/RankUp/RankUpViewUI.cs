/*
 * Drives the rank-up screen: a target player card, one material player slot, one material staff
 * slot, a bonus panel, a success-rate panel and a pooled, scrolling material list. The owner calls
 * Initialize first, then feeds data through the Update and Set methods. The nested serializable
 * classes each own one panel and are reached only through this component. Each change to a
 * material slot ends in Update_RankUp_Enable, which enables the rank-up button only while both
 * slots show a card. The material list recycles nine pooled cards through UIWrapContent and hands
 * each one to the player or staff initializer callback that a toggle selects.
 */
using System;
using UnityEngine;
using Garlania.Helper;
using DG.Tweening;
using Manage;
using Net;
using Unit;

namespace TeamManage.Upgrade.RankUp
{
    public class RankUpViewUI : MonoBehaviour
    {
        /// <summary>
        /// Each panel is a plain serializable class filled in the inspector. The methods below
        /// check a panel for null before using it, so a panel left unassigned is skipped instead of
        /// throwing.
        /// </summary>
        [SerializeField] private TargetPlayerSlotUI     uiTargetPlayerSlot;
        [SerializeField] private MaterialPlayerSlotUI   uiMaterialPlayerSlot;
        [SerializeField] private MaterialStaffSlotUI    uiMaterialStaffSlot;
        [SerializeField] private RankUpBonusUI          uiRankUpBonus;
        [SerializeField] private SuccessRateUI          uiSuccessRate;
        [SerializeField] private MaterialList           uiMaterialList;

        [Header("NGUI")]
        [SerializeField] private UIButton   button_DoingRankUp;
        [SerializeField] private UILabel    label_BtnDoingRankUp;
        [SerializeField] private UISprite   sprite_BtnDisable;
        [SerializeField] private UILabel    label_NonMaterialPlayerDesc;
        [SerializeField] private UILabel    label_ShopOpen;

        [Header("Component")]
        [SerializeField] private GameObject go_Effect;
        /// <summary>
        /// Public as well as serialized; SetActive_BtnShopPopUp switches it, and Initialize starts
        /// it hidden.
        /// </summary>
        [SerializeField] public  UIButton   go_BtnShopOpen;

        // ==================================================================================================================================================================================
        #region < Initialize >
        public void Initialize()
        {
            // Any exception from a panel's setup is logged, and the steps after it, including the
            // button refresh, are skipped.
            try
            {
                if(uiTargetPlayerSlot != null)
                {
                    uiTargetPlayerSlot.Initialize();
                }

                if(uiMaterialPlayerSlot != null)
                {
                    uiMaterialPlayerSlot.Initialize();
                }

                if(uiMaterialStaffSlot != null)
                {
                    uiMaterialStaffSlot.Initialize();
                }

                if(uiRankUpBonus != null)
                {
                    uiRankUpBonus.Initialize();
                }

                if(uiSuccessRate != null)
                {
                    // The event rates are stored inside the panel before its Initialize, and each
                    // later UpdateRate applies them. If they are never set they stay 0, which
                    // leaves the rates unchanged.
                    uiSuccessRate.Set_Evt_Bonus(MANAGE_LOBBY_INFO.rankUpBonusEvtRate);
                    uiSuccessRate.Set_Evt_Base(MANAGE_LOBBY_INFO.rankUpBaseEvtRate);
                    uiSuccessRate.Initialize();
                }

                if(uiMaterialList != null)
                {
                    uiMaterialList.Initialize();
                }

                // Labels get their text from numeric text ids. The no-material description and the
                // shop button start hidden.
                SetActive_BtnShopPopUp(false);
                UIUtil.SetLabel(label_NonMaterialPlayerDesc , 925580);
                UIUtil.SetLabel(label_ShopOpen              , 925724);
                UIUtil.SetLabel(label_BtnDoingRankUp        , 925567);
                SetActive_NonMaterialPlayerDesc(false);

                // On a first run both material cards are created hidden, so this call leaves the
                // button disabled with its disabled sprite shown.
                Update_RankUp_Enable();
            }
            catch(Exception excep)
            {
                Debug.LogError(excep);
            }
        }
        public void Clear()
        {
            // Empties the three slots and the list. The bonus and success-rate panels keep their
            // last values, and the button state is not recomputed here.
            if(uiTargetPlayerSlot != null)
            {
                uiTargetPlayerSlot.Clear();
            }

            if(uiMaterialPlayerSlot != null)
            {
                uiMaterialPlayerSlot.Clear();
            }

            if(uiMaterialStaffSlot != null)
            {
                uiMaterialStaffSlot.Clear();
            }

            if(uiMaterialList != null)
            {
                uiMaterialList.Clear();
            }
        }
        #endregion

        #region < SetActive >
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
        #endregion

        #region < Update >
        public bool UpdateTargetPlayer(PlayerBase player , int baseOverall)
        {
            ManageRankUpStepData   data_Step;
            ManageRankUpStatUpData data_StatUp;

            // All three slot panels are checked before anything changes, so a false return from
            // these checks leaves the screen untouched.
            if(player == null)       return false;
            if(uiTargetPlayerSlot == null) return false;
            if(uiMaterialPlayerSlot == null) return false;
            if(uiMaterialStaffSlot == null) return false;

            uiTargetPlayerSlot.UpdatePlayer(player);

            // Both tables are read for the next rank: a player at rank 3 gets the step and stat-up
            // rows for rank 4. The stat-up table takes that rank as a byte.
            data_Step    = ManageRankUpStepTBL.GetDataByRank(player.rank + 1);
            data_StatUp  = ManageRankUpStatUpTBL.GetData((byte) (player.rank + 1));

            // With no step row, both condition texts keep whatever they showed before.
            if(data_Step != null)
            {
                // The material player condition shows the given overall together with the step's
                // minimum enchant.
                uiMaterialPlayerSlot.UpdateConditionDesc(baseOverall , data_Step.matEnchantMin);

                uiMaterialStaffSlot.UpdateConditionDesc(player.isPitcher, data_Step);
            }

            // The result reports only on the bonus panel. It is false when there is no stat-up row
            // or no bonus panel, even though the target card above was already updated.
            return UpdateRankUpBonus(data_StatUp);
        }
        private bool UpdateRankUpBonus(ManageRankUpStatUpData data)
        {
            if(data == null)        return false;
            if (uiRankUpBonus == null) return false;

            uiRankUpBonus.UpdateBonusDesc(data);

            return true;
        }

        public bool UpdateMaterialPlayer(PlayerBase player , float rate = 0f)
        {
            // A null player empties the slot instead of failing. Either way the button is
            // recomputed, and false comes back only when the slot panel is missing.
            if(uiMaterialPlayerSlot == null)    return false;

            if (player != null)
            {
                uiMaterialPlayerSlot.UpdatePlayer(player , rate);
            }
            else
            {
                uiMaterialPlayerSlot.ClearSlot();
            }

            Update_RankUp_Enable();

            return true;
        }
        public void ClearMaterialPlayerSlot()
        {
            if(uiMaterialPlayerSlot != null)
            {
                uiMaterialPlayerSlot.ClearSlot();
            }

            // Recomputed even when the slot panel is missing; Update_RankUp_Enable then returns
            // early on the same check.
            Update_RankUp_Enable();
        }



        public bool UpdateMaterialStaff(StaffBase staff, float rate = 0f)
        {
            // Unlike UpdateMaterialPlayer, a null staff is rejected and leaves the slot and the
            // button as they were. ClearMaterialStaffSlot is the way to empty the slot.
            if(staff == null)   return false;
            if(uiMaterialStaffSlot == null) return false;

            uiMaterialStaffSlot.UpdateStaff(staff , rate);

            Update_RankUp_Enable();

            return true;
        }
        public void ClearMaterialStaffSlot()
        {
            if (uiMaterialStaffSlot != null)
            {
                uiMaterialStaffSlot.ClearSlot();
            }

            // Recomputed after clearing so the button turns disabled as soon as the staff card is
            // hidden.
            Update_RankUp_Enable();
        }



        public bool UpdateRate(decimal baseRate , decimal bonusRate)
        {
            // Both rates go straight to the success-rate panel, which applies the stored event
            // percentages; SuccessRateUI.UpdateRate holds the arithmetic.
            if (uiSuccessRate == null) return false;

            uiSuccessRate.UpdateRate(baseRate , bonusRate);

            return true;
        }

        // RANK UP 가능 여부 업데이트
        private void Update_RankUp_Enable()
        {
            // The button is enabled only while both material cards are active in the hierarchy, so
            // a card hidden by an inactive parent also counts as empty.
            if (uiMaterialPlayerSlot == null) return;
            if (uiMaterialStaffSlot == null) return;
            if (button_DoingRankUp == null) return;

            button_DoingRankUp.isEnabled = uiMaterialPlayerSlot.isMounted && uiMaterialStaffSlot.isMounted;

            // The effect follows the enabled state, and the disabled sprite and label color show
            // the opposite, so all three agree after each call.
            UIUtil.SetActive(go_Effect, button_DoingRankUp.isEnabled);

            UIUtil.SetActive(sprite_BtnDisable, !button_DoingRankUp.isEnabled);
            UIUtil.SetColor(label_BtnDoingRankUp, !button_DoingRankUp.isEnabled ? CustomColor.Basic_Disable : CustomColor.Color_101);
        }
        #endregion

        #region < Set Click / Role >
        public void SetOnCardClick(   CardUI.dgOnClickCard onClickUID_Player
                                    , StaffCardUI.dgOnClickCard onClickUID_Staff)
        {
            // The same two handlers go to the two slot cards and to every pooled list card.
            if(uiMaterialPlayerSlot != null)
            {
                uiMaterialPlayerSlot.Set_CardClick(onClickUID_Player);
            }
            if (uiMaterialStaffSlot != null)
            {
                uiMaterialStaffSlot.Set_CardClick(onClickUID_Staff);
            }

            if (uiMaterialList != null)
            {
                uiMaterialList.SetOnCardClick(onClickUID_Player , onClickUID_Staff);
            }
        }

        public void SetWrapContent(int count)
        {
            // The index range is set before RefreshList, which then calls an initializer for every
            // pooled card. Both callbacks must already have been supplied through
            // SetOnInitializeItem.
            if (uiMaterialList != null)
            {
                uiMaterialList.SetWrapContents(count);
                uiMaterialList.RefreshList();
            }
        }

        public void SetOnInitializeItem(OnInitializeItem onInitPlayer , OnInitializeItem onInitStaff)
        {
            if(uiMaterialList != null)
            {
                // Stored for later. RefreshList and the wrap callback call whichever one the
                // toggle selects.
                uiMaterialList.SetOnInitialize_Player(onInitPlayer);
                uiMaterialList.SetOnInitialize_Staff(onInitStaff);
            }
        }
        // ------------------------------------------------------------------
        public void SetSelect_Player(int uniqueID, Card.SelectType type)
        {
            if (uiMaterialList != null)
            {
                // Marks every pooled card whose player id matches. An id that no pooled card holds
                // changes nothing.
                uiMaterialList.SetSelect_Player(uniqueID, type);

            }
        }
        public void SetSelect_Staff(int uniqueID , StaffCard.SelectType type)
        {
            if (uiMaterialList != null)
            {
                uiMaterialList.SetSelect_Staff(uniqueID, type);
            }
        }
        // ------------------------------------------------------------------
        public void SetToggle_Player(bool active)
        {
            if (uiMaterialList != null)
            {
                // Only the toggle value changes. The list is redrawn on the next RefreshList or
                // wrap callback, which read it to choose players or staff.
                uiMaterialList.SetToggle(active);
            }
        }
        // ------------------------------------------------------------------
        public void SetActive_NonMaterialPlayerDesc(bool active)
        {
            UIUtil.SetActive(label_NonMaterialPlayerDesc, active);
        }
        // ------------------------------------------------------------------
        public void SetActive_BtnShopPopUp(bool active)
        {
            UIUtil.SetActive(go_BtnShopOpen, active);
        }
        #endregion

        #region Class Data
        [Serializable]
        private class TargetPlayerSlotUI
        {
            /// <summary>
            /// Parent under which Initialize creates the dual card once.
            /// </summary>
            [SerializeField] private GameObject         cardRoot;

            private DualCardItem        dualCardItem;

            // ==========================================================================================================================================================================
            #region < Initialize >
            public void Initialize()
            {
                // The null check stops repeated Initialize calls from creating a second card.
                if(dualCardItem == null)
                {
                    dualCardItem = UIUtil.GetPrefab<DualCardItem>(cardRoot, AppResc.dualCardItem);
                }
            }
            public void Clear()
            {
                if(dualCardItem != null)
                {
                    dualCardItem.SetActive(false);
                }
            }
            #endregion

            #region < Update >
            /// <summary>
            /// Must follow Initialize, which creates dualCardItem. The card is shown and then
            /// filled with the player.
            /// </summary>
            public void UpdatePlayer(PlayerBase player)
            {
                dualCardItem.SetActive(true);
                dualCardItem.Apply(player);
            }
            #endregion
        }
        [Serializable]
        private class MaterialPlayerSlotUI
        {
            [SerializeField] private GameObject cardRoot;
            [SerializeField] private GameObject go_Desc;
            [SerializeField] private UILabel plsSelectDesc;
            [SerializeField] private UILabel conditionDesc;
            [SerializeField] private UISprite sprite_Slot;
            [SerializeField] private GameObject prefab_MaterialItem;

            private RankUpMaterialCardItem materialCardItem;


            /// <summary>
            /// Mounted only while the card exists and is active in the hierarchy. UpdatePlayer and
            /// ClearSlot switch that state, and Update_RankUp_Enable reads it.
            /// </summary>
            public bool isMounted
            {
                get
                {
                    if(materialCardItem != null && materialCardItem.gameObject.activeInHierarchy)
                    {
                        return true;
                    }
                    return false;
                }
            }
            // ==========================================================================================================================================================================
            #region < Initialize >
            public void Initialize()
            {
                if (materialCardItem == null)
                {
                    // Created hidden, so the slot starts empty and isMounted is false.
                    materialCardItem = UIUtil.GetPrefab<RankUpMaterialCardItem>(cardRoot, prefab_MaterialItem);
                    materialCardItem.SetActive(false);
                }

                UIUtil.SetLabel(plsSelectDesc, 925583);

                if (sprite_Slot != null)
                    UIUtil.SetColor(sprite_Slot, CustomColor.Basic_Disable);
            }
            public void Clear()
            {
                ClearSlot();
            }
            #endregion
            #region < Update >
            /// <summary>
            /// Shows the condition block; UpdatePlayer hides it again once a card is placed.
            /// </summary>
            public void UpdateConditionDesc(int condition_OVR , int condition_MinEnchant)
            {
                if (conditionDesc != null)
                {
                    // The condition text is formatted with the required overall and minimum enchant
                    // in that order.
                    UIUtil.SetLabel(conditionDesc, Manage.Utility.GetStringFormat(925584, condition_OVR.ToString(), condition_MinEnchant.ToString()));
                }

                if (go_Desc != null) go_Desc.SetActive(true);
            }
            public void UpdatePlayer(PlayerBase player , float rate)
            {
                // Requires the card that Initialize creates. Placing a card hides the description
                // and recolors the slot, and ClearSlot reverses all three changes.
                materialCardItem.SetActive(true);
                materialCardItem.ApplyPlayer(player);
                materialCardItem.SetAdditionalRate(rate);

                if(go_Desc != null)     go_Desc.SetActive(false);
                if (sprite_Slot != null) UIUtil.SetColor(sprite_Slot, CustomColor.Color_13);
            }
            public void ClearSlot()
            {
                if (materialCardItem != null)
                {
                    materialCardItem.SetActive(false);
                }

                // Restores the prompt and the disabled color, which is the same look Initialize
                // leaves.
                if (go_Desc != null) go_Desc.SetActive(true);
                if (sprite_Slot != null) UIUtil.SetColor(sprite_Slot, CustomColor.Basic_Disable);
            }
            // ------------------------------------------------------------------
            public void Set_CardClick(CardUI.dgOnClickCard onClick)
            {
                // Does nothing before Initialize, because the card does not exist yet.
                if (materialCardItem != null)
                {
                    materialCardItem.SetOnClickUID(onClick);
                }
            }
            #endregion
        }
        [Serializable]
        private class MaterialStaffSlotUI
        {
            [SerializeField] private GameObject cardRoot;
            [SerializeField] private GameObject go_Desc;
            [SerializeField] private UILabel plsSelectDesc;
            [SerializeField] private UILabel conditionDesc;
            [SerializeField] private UISprite sprite_Slot;
            [SerializeField] private GameObject prefab_MaterialItem;

            private RankUpMaterialCardItem materialCardItem;

            public bool isMounted
            {
                get
                {
                    if (materialCardItem != null && materialCardItem.gameObject.activeInHierarchy)
                    {
                        return true;
                    }

                    return false;
                }
            }

            public Action onClickCard { get; set; }
            // ==========================================================================================================================================================================
            #region < Initialize >
            public void Initialize()
            {
                if (materialCardItem == null)
                {
                    materialCardItem = UIUtil.GetPrefab<RankUpMaterialCardItem>(cardRoot, prefab_MaterialItem);
                    materialCardItem.SetActive(false);
                }

                if (sprite_Slot != null) UIUtil.SetColor(sprite_Slot, CustomColor.Basic_Disable);
                UIUtil.SetLabel(plsSelectDesc, 925585);
            }
            public void Clear()
            {
                ClearSlot();
            }
            #endregion
            #region < Update >
            public void UpdateConditionDesc(bool isPitcher,ManageRankUpStepData data)
            {
                // Returns without touching the text when either the step row or the label is
                // missing. Unlike the player slot, it does not switch go_Desc.
                if (data == null)   return;
                if (conditionDesc == null) return;

                // The text is formatted with the step's minimum staff rank and one of two strings,
                // chosen by whether the target is a pitcher.
                UIUtil.SetLabel(conditionDesc, Manage.Utility.GetStringFormat(925586 , 
                                data.matStaffRankMin ,
                                (!isPitcher) ? Manage.Utility.GetString(910009) : Manage.Utility.GetString(910010)
                                ));
            }
            public void UpdateStaff(StaffBase staff, float rate)
            {
                // Requires the card that Initialize creates. It shows the card, tints the slot,
                // fills in the staff and its rate, and then hides the description.
                materialCardItem.SetActive(true);

                if(sprite_Slot != null) UIUtil.SetColor(sprite_Slot, CustomColor.Color_16);
                materialCardItem.ApplyStaff(staff);
                materialCardItem.SetAdditionalRate(rate);

                if (go_Desc != null) go_Desc.SetActive(false);
            }
            public void ClearSlot()
            {
                if (materialCardItem != null)
                {
                    materialCardItem.SetActive(false);
                }

                if (sprite_Slot != null) UIUtil.SetColor(sprite_Slot, CustomColor.Basic_Disable);

                if (go_Desc != null) go_Desc.SetActive(true);
            }
            // -----------------------------------------------------
            public void Set_CardClick(StaffCardUI.dgOnClickCard onClick)
            {
                if(materialCardItem != null)
                {
                    materialCardItem.SetOnClickUID_Staff(onClick);
                }
            }
            #endregion
        }
        [Serializable]
        private class RankUpBonusUI
        {
            [SerializeField] private UILabel titleDesc;
            [SerializeField] private UILabel label_Rank;
            [SerializeField] private UISprite sprite_RankStarBG;
            [SerializeField] private UIGrid grid;
            /// <summary>
            /// The inspector array replaces this default and must hold at least two labels, since
            /// UpdateBonusDesc indexes 0 and 1.
            /// </summary>
            [SerializeField] private UILabel[] rankUpBonus = new UILabel[2];

            // ==========================================================================================================================================================================
            #region < Initialize >
            public void Initialize()
            {
                // Title Desc
                UIUtil.SetLabel(titleDesc, 925565);

                // Rank Star BG
                if(sprite_RankStarBG != null)
                {
                    // An atlas is assigned when none is set. It is also assigned when the set
                    // atlas has lost its texture and has the card common atlas name. Any other
                    // atlas is kept as it is.
                    if(sprite_RankStarBG.atlas == null)
                    {
                        sprite_RankStarBG.atlas = AppAtlas.Utility.GetCardCommonAtlas();
                    }
                    else if(sprite_RankStarBG.atlas.texture == null)
                    {
                        if(sprite_RankStarBG.atlas.name == AppAtlas.cardCommonAtlas_New)
                        {
                            sprite_RankStarBG.atlas = AppAtlas.Utility.GetCardCommonAtlas();
                        }
                    }
                    UIUtil.SetSprite(sprite_RankStarBG, "STAR");
                }
            }
            #endregion
            #region < Update >
            public void UpdateBonusDesc(ManageRankUpStatUpData data)
            {
                if (data == null) return;

                // Rank
                UIUtil.SetLabel(label_Rank, data.rank.ToString());

                UIUtil.SetLabel(rankUpBonus[0], 925571);
                // The first label gets fixed text and the second gets the stat-up row's bonus
                // text.
                UIUtil.SetLabel(rankUpBonus[1], data.rankBonusStringNo);

                if(grid != null)
                {
                    // Repositioned after the labels change so the grid layout matches the new
                    // text.
                    grid.Reposition();
                }
            }
            #endregion
        }
        [Serializable]
        private class SuccessRateUI
        {
            /// <summary>
            /// These rates are private properties, not serialized fields. They start at 0 on each
            /// load and change only through Set_Evt_Base and Set_Evt_Bonus.
            /// </summary>
            private int baseEvtRate   { get; set; }
            private int bonusEvtRate  { get; set; }

            [SerializeField] private UILabel label_BaseName;
            [SerializeField] private UILabel label_BonusName;
            [SerializeField] private UILabel label_TotalName;

            [SerializeField] private Evt evt_Base;
            [SerializeField] private Evt evt_Bonus;

            [SerializeField] private DecimalNumber baseRate;
            [SerializeField] private DecimalNumber bonusRate;
            [SerializeField] private DecimalNumber totalRate;

            // ==========================================================================================================================================================================
            #region < Initialize >
            public void Initialize()
            {
                // Base Rate Desc
                UIUtil.SetLabel(label_BaseName , 925548);

                // Bonus Rate Desc
                UIUtil.SetLabel(label_BonusName , 925549);

                // Total Rate Desc
                UIUtil.SetLabel(label_TotalName , 925550);

                // 기본확률 값
                if (baseRate != null)
                        baseRate.Set_Value(0, 0);

                // 보너스확률 값
                if (bonusRate != null)
                        bonusRate.Set_Value(0, 0);

                // 총확률 값
                if (totalRate != null)
                        totalRate.Set_Value(0, 0);
            }
            #endregion
            #region < Update >
            public void UpdateRate(decimal baseRate, decimal bonusRate)
            {
                // The base rate is raised by the base event percentage: 50 with an event rate of
                // 20 becomes 50 × 1.2 = 60.
                baseRate *= new decimal(1) + ((decimal)(baseEvtRate) / new decimal(100));

                if(this.baseRate != null)
                    this.baseRate.Set_Value(baseRate, 2);

                // The bonus rate is scaled by 100 and then raised by its event percentage: 0.05
                // with an event rate of 10 becomes 0.05 × 100 × 1.1 = 5.5.
                bonusRate = bonusRate * new decimal(100) * (new decimal(1) + ((decimal)(bonusEvtRate) / new decimal(100)));

                if(this.bonusRate != null)
                    this.bonusRate.Set_Value(bonusRate, 2);

                // The total is the sum of the two adjusted values, 60 + 5.5 = 65.5 in the example
                // above. All three numbers are passed 2 here, where Initialize passes 0.
                if(totalRate != null)
                    totalRate.Set_Value(baseRate + bonusRate, 2);
            }
            #endregion
            #region < Set Evt >
            public void Set_Evt_Base(int rate)
            {
                // The rate is stored first, so UpdateRate uses it even when evt_Base is missing.
                // The marker shows only for a positive rate, and N0 formats the number with digit
                // grouping and no decimals.
                baseEvtRate = rate;
                if (evt_Base != null)
                {
                    evt_Base.SetActive(rate > 0);
                    evt_Base.SetString(Manage.Utility.GetStringFormat(925563, rate.ToString("N0")));
                }
            }
            public void Set_Evt_Bonus(int rate)
            {
                // Works the same as Set_Evt_Base, for the bonus side.
                bonusEvtRate = rate;
                if (evt_Bonus != null)
                {
                    evt_Bonus.SetActive(rate > 0);
                    evt_Bonus.SetString(Manage.Utility.GetStringFormat(925564, rate.ToString("N0")));
                }
            }
            #endregion

            [Serializable]
            private class Evt
            {
                /// <summary>
                /// Evt is not a component, so this field is its own inspector-assigned marker
                /// object, not a built-in property.
                /// </summary>
                [SerializeField] private GameObject gameObject;
                [SerializeField] private UILabel label_Rate;

                public void SetActive(bool active)
                {
                    if (gameObject == null) return;
                    gameObject.SetActive(active);
                }

                public void SetString(string str)
                {
                    UIUtil.SetLabel(label_Rate, str);
                }
            }
        }
        [Serializable]
        private class MaterialList
        {
            /// <summary>
            /// Selects which callback fills the cards: on for players, off for staff.
            /// </summary>
            [SerializeField] private UIToggle toggle_PlayerOrCoach;
            [SerializeField] private UIScrollView uiScrollView;
            [SerializeField] private UIWrapContent uiWrapContent;
            [SerializeField] private UIGrid uiGrid;
            [SerializeField] private RankUpMaterialCardItem prefab_CardItem;     // the material card, as the prefab holds it
            private OnInitializeItem onInitPlayer;
            private OnInitializeItem onInitStaff;

            /// <summary>
            /// Nine cards form a fixed pool that UIWrapContent recycles as the list scrolls,
            /// however many entries there are.
            /// </summary>
            private CardItem[] arr_CardItem = new CardItem[9];

            /// <summary>
            /// Set only after the whole setup succeeds. A failed run leaves it false, so the next
            /// call runs the loop again.
            /// </summary>
            private bool isInitialize = false;

            // ==========================================================================================================================================================================
            #region < Initialize >
            public void Initialize()
            {
                RankUpMaterialCardItem card;
                Transform     trans;

                if(isInitialize)    return;

                try
                {
                    for (int i = 0; i < arr_CardItem.Length; i++)
                    {
                        arr_CardItem[i] = GameObject.Instantiate(prefab_CardItem);
                    
                        card = arr_CardItem[i] as RankUpMaterialCardItem;
                        if(card != null)
                        {
                            // The name carries the index so that SortAlphabetically below keeps
                            // pool order. The single digits 0 to 8 sort the same way as numbers.
                            card.name           = "Card_Item_" + i + "_";

                            trans               = card.transform;
                            // Parented to the grid with a reset local transform and the grid's
                            // layer, so the card lays out and draws like the grid's other
                            // children.
                            trans.parent        = uiGrid.transform;
                            trans.localPosition = Vector3.zero;
                            trans.localRotation = Quaternion.identity;
                            trans.localScale    = Vector3.one;
                          
                            trans.gameObject.layer = uiGrid.gameObject.layer;                          

                            card.Initialize();
                        }                    
                    }

                    // Sorting, repositioning and the scroll reset run in this order. The wrap
                    // content gets its children in order, then the grid places them, then the view
                    // returns to the start.
                    uiWrapContent.SortAlphabetically();
                    uiGrid.Reposition();
                    uiScrollView.ResetPosition();

                    // Hooked up last, once the pool is filled, so wrap callbacks read a populated
                    // array.
                    uiWrapContent.onInitializeItem = OnInitializeItem;
                    isInitialize = true;
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e);
                }
            }
            public void Clear()
            {
                if(arr_CardItem == null)    return;

                CardItem item;
                for (int i = 0; i < arr_CardItem.Length; i++)
                {
                    item = arr_CardItem[i];
                    if(item != null)
                    {
                        var t = item as RankUpMaterialCardItem;
                        if(t != null)
                        {
                            // Each pooled card is cleared and hidden, and then the layout is
                            // rebuilt the same way as in Initialize.
                            t.Clear();
                            t.SetActive(false);
                        }
                    }
                }

                uiWrapContent.SortAlphabetically();
                uiGrid.Reposition();
                uiScrollView.ResetPosition();
            }
            // ------------------------------------------------------------------
            public void RefreshList()
            {
                RankUpMaterialCardItem card;
                int idx = 0;
                CardItem[] items = arr_CardItem;

                // Each card that casts to RankUpMaterialCardItem goes to one callback with a
                // running index 0, 1, 2 in pool order. The index advances only for those cards,
                // and the toggle is read again for each card.
                foreach (CardItem item in items)
                {
                    card = item as RankUpMaterialCardItem;

                    if (card != null)
                    {
                        if (toggle_PlayerOrCoach.value)
                        {
                            onInitPlayer(card, idx++);
                        }
                        else
                        {
                            onInitStaff(card, idx++);
                        }
                    }
                }
                uiWrapContent.SortAlphabetically();
                uiGrid.Reposition();
                uiScrollView.ResetPosition();
            }
            #endregion

            #region < Set Click / Role >
            public void SetOnCardClick(CardUI.dgOnClickCard onClickUID_Player, StaffCardUI.dgOnClickCard onClickUID_Staff)
            {
                RankUpMaterialCardItem item;
                foreach (CardItem items in arr_CardItem)
                {
                    item = items as RankUpMaterialCardItem;

                    if (item != null)
                    {
                        item.SetOnClickUID(onClickUID_Player);
                        item.SetOnClickUID_Staff(onClickUID_Staff);
                    }
                }
            }

            public void SetWrapContents(int count)
            {
                if(uiWrapContent == null)   return;

                // For a count of 5, dist is 4: a horizontal grid gets indices 0 to 4 and a
                // vertical one gets -4 to 0. A count of 0 or less gives 0 to 0, and any other
                // arrangement leaves the range unchanged.
                var dist = Mathf.Max(0, count - 1);

                var multiGridInfo = uiGrid.arrangement;

                if (multiGridInfo == UIGrid.Arrangement.Horizontal)
                {
                    uiWrapContent.minIndex = 0;
                    uiWrapContent.maxIndex = dist;
                }
                else if (multiGridInfo == UIGrid.Arrangement.Vertical)
                {
                    uiWrapContent.minIndex = -dist;
                    uiWrapContent.maxIndex = 0;
                }
            }

            public void SetOnInitialize_Player(OnInitializeItem onInitItem)
            {
                onInitPlayer = onInitItem;
            }
            public void SetOnInitialize_Staff(OnInitializeItem onInitItem)
            {
                onInitStaff = onInitItem;
            }

            public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
            {
                // wrapIndex selects the pooled card and realIndex the data entry. Vertical ranges
                // are negative, so Mathf.Abs turns a realIndex of -3 into entry 3 for the
                // callback.
                CardItem item = arr_CardItem[wrapIndex];

                if (item != null)
                {
                    if (toggle_PlayerOrCoach.value)
                    {
                        onInitPlayer(item as RankUpMaterialCardItem, Mathf.Abs(realIndex));


                    }
                    else
                    {
                        onInitStaff(item as RankUpMaterialCardItem, Mathf.Abs(realIndex));
                    }
                }
            }
            // ------------------------------------------------------------------
            public void SetSelect_Player(int uniqueID, Card.SelectType type)
            {
                RankUpMaterialCardItem card;
                int uID;
                CardItem item;
                CardItem[] items = arr_CardItem;
                int count = 0;

                // Scans the whole pool and marks every card whose player uniqueID matches. Cards
                // with other ids are left as they are.
                while (true)
                {
                    if (count >= items.Length) { break; }

                    item = items[count];
                    card = item as RankUpMaterialCardItem;
                    if (card != null)
                    {
                        uID = card.uniqueID;

                        if (uID.Equals(uniqueID))   {   card.SetSelect(type);   }
                    }

                    count++;
                }
            }
            public void SetSelect_Staff(int uniqueID , StaffCard.SelectType type)
            {
                CardItem item;
                RankUpMaterialCardItem card;
                int uID;
                CardItem[] items = arr_CardItem;

                int count = 0;

                while (true)
                {
                    if (count >= items.Length) { break; }

                    item = items[count];
                    card = item as RankUpMaterialCardItem;
                    if (card != null)
                    {
                        // Staff cards are matched on staffUID instead of uniqueID.
                        uID = card.staffUID;

                        if (uID.Equals(uniqueID))   {   card.SetSelect_Staff(type); }
                    }

                    count++;
                }
            }
            // ------------------------------------------------------------------
            public void SetToggle(bool showPlayers)
            {
                if (toggle_PlayerOrCoach != null)
                {
                    toggle_PlayerOrCoach.value = showPlayers;
                }
            }
            #endregion
        }
        /// <summary>
        /// Receives a pooled card and a non-negative data index, which is either RefreshList's
        /// running count or the absolute wrap index.
        /// </summary>
        public delegate void OnInitializeItem(RankUpMaterialCardItem item , int realIdx);
        #endregion
    }
}
