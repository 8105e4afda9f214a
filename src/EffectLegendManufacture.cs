/*
 * Shows a result panel for one player. The static Open activates the panel through MainUI, runs
 * Init to fill two fixed labels, then calls Apply. Apply hands the player to the nested
 * LegendCard, which fills a reused card item, shows legend and ability badges looked up by the
 * player's ID, and writes the price. The panel also writes the same price into its own label. The
 * close handler plays a sound, shows a message and hides the panel, and two animation handlers
 * only play sounds.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Manage;

public class EffectLegendManufacture : UIBase
{
    [SerializeField] LegendCard     legendCard;
    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] UILabel        label_ResultAuctionPrice;

    // =====================================================
    public override void Init()
    {
        base.Init();

        // Fills stringUIs slots 0 and 1 from fixed string IDs; Open calls Init before Apply each
        // time it runs.
        Unit.StringUIs.SetLabel(this.stringUIs, 0, 900081);
        Unit.StringUIs.SetLabel(this.stringUIs, 1, 925542);
    }

    public void Apply(PlayerBase player)
    {
        // A null player returns at once, so the card and labels keep what they last showed;
        // LegendCard.Apply reads player fields without its own null check.
        if (player == null) return;

        SetLegendCard(player);
        SetResultAuctionPrice(player.price);
    }

    private void SetLegendCard(PlayerBase player)
    {
        this.legendCard.Apply(player);
    }

    private void SetResultAuctionPrice(long price)
    {
        UIUtil.SetLabel(this.label_ResultAuctionPrice, Manage.Utility.GetMoneyText(price));
    }

    #region UI_Event
    // =====================================================
    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MessageUI.Active(940047, -1f, true);
        SetActive(false);
    }

    // =====================================================
    public void OnAniEvent_Legend()
    {
        AppSound.PlayUISound(UIEffectSound.Card_Draft_Legend);
    }

    // =====================================================
    public void OnAniEven_CardOpen()
    {
        AppSound.PlayUISound(UIEffectSound.Card_Draft_Open);
    }
    #endregion

    #region static
    public static void Open(PlayerBase player)
    {
        EffectLegendManufacture _ui = MainUI.ActiveUI<EffectLegendManufacture>(UI.LegendManufacture, new UIResc(AppPath.effect + "effect_Prefab/UI/EffectLegendManufacture"));
        // ActiveUI can return null, and then nothing is filled.
        if (_ui != null)
        {
            _ui.Init();
            _ui.Apply(player);
        }
    }
    #endregion

    [Serializable]
    public class LegendCard
    {
        [SerializeField] GameObject go_CardRoot;
        [SerializeField] UILabel    label_AuctionPrice;

        [SerializeField] UIGrid     grid_Material;

        [Header("Ability Group")]
        [SerializeField] GameObject abilityGroup;
        [SerializeField] UISprite   sprite_Ability;
        [SerializeField] UILabel    label_Ability;

        [Header("Legend Group")]
        [SerializeField] GameObject legendGroup;
        [SerializeField] UISprite   sprite_Legend;
        [SerializeField] UILabel    label_Legend;

        /// <summary>
        /// Created on the first Apply and reused afterwards; if GetPrefab returns null, the card
        /// item is skipped and creation is tried again on the next Apply.
        /// </summary>
        DualCardItem dualCard;

        // =====================================================
        public void Apply(PlayerBase player)
        {
            if (dualCard == null)
            {
                this.dualCard = UIUtil.GetPrefab<DualCardItem>(this.go_CardRoot, AppResc.dualCardItem);
            }

            if (dualCard != null)
            {
                this.dualCard.Apply(player);
            }

            SetMaterialInfo(player.playerID);
            SetAuctionPrice(player.price);
        }

        // =====================================================
        private void SetMaterialInfo(int playerID)
        {
            // A non-positive ID returns before any lookup, so both groups keep their earlier
            // visibility and the grid is not repositioned.
            if (playerID <= 0) return;

            LegendPlayerTBLData legendData = LegendPlayerListTBL.GetDataByPlayerMaterial(playerID);
            TeamAbilityData abilityData = TeamAbilityTBL.GetDataByPlayerMaterial(playerID);

            bool isLegend;
            if (legendData != null)
            {
                isLegend = true;
            }
            else
            {
                isLegend = false;
            }

            bool isAbility;
            if (abilityData != null)
            {
                isAbility = true;
            }
            else
            {
                isAbility = false;
            }

            // The two groups are set independently: an ID found in both tables shows both groups,
            // and an ID found in neither hides both.
            UIUtil.SetActive(this.legendGroup, isLegend);
            UIUtil.SetActive(this.abilityGroup, isAbility);

            if (isLegend == true)
            {
                this.sprite_Legend.atlas = Card.Utility.GetPlayerCardIconAtlas();
                UIUtil.SetLabel(this.label_Legend, Manage.Utility.GetPlayerYearNameText(playerID));
            }

            if (isAbility == true)
            {
                this.sprite_Ability.atlas = AppAtlas.Utility.GetUIAtlas(AppAtlas.effect_Card);
                // abilityData is non-null here because isAbility was derived from it.
                UIUtil.SetSprite(this.sprite_Ability, abilityData.icon);
                UIUtil.SetLabel(label_Ability, Manage.Utility.GetString(abilityData.name));
            }

            // Runs after both groups are toggled, so the grid lays out its children again with
            // their new visibility.
            this.grid_Material.Reposition();
        }

        // =====================================================
        private void SetAuctionPrice(long price)
        {
            // Uses the same GetMoneyText formatting as the panel's result price label.
            UIUtil.SetLabel(this.label_AuctionPrice, Manage.Utility.GetMoneyText(price));
        }
    }
}
