/*
 * Shows a legend player's record next to the material panel used to manufacture that legend. The
 * nested LegendPlayerInfoUI fills fixed headings, award labels and a dual card view from the
 * LegendPlayerListTBL row for the UID. The outer UI plays the Ok sound and then forwards material
 * card, manufacture and complete clicks from ManufactureMaterialUI to the delegates the scene
 * sets. Init has to run before Apply, because it creates the dual card and initialises both
 * panels. When the card state is FinalComplete, the material panel is hidden and receives neither
 * data nor callbacks.
 */
using UnityEngine;
using DG.Tweening;

public class LegendManufactureSceneUI : UIBase
{
    [System.Serializable]
    public class LegendPlayerInfoUI
    {
        /// <summary>
        /// SetStaticUI writes the headings into slots 0 to 7 by index.
        /// </summary>
        [SerializeField] Unit.StringUIs stringUIs;

        [SerializeField] UILabel label_HallofFame;
        [SerializeField] UILabel label_MVP;
        [SerializeField] UILabel label_GoldGlove;
        [SerializeField] UILabel label_POM;
        [SerializeField] UILabel label_AllStar;
        [SerializeField] UILabel label_retiredNumber;

        [SerializeField] UILabel label_CyYoung;

        [SerializeField] UILabel label_PlayerDesc;

        [SerializeField] GameObject go_CyYoung;
        [SerializeField] GameObject go_DualCard;

        DualCardItem dualCard;

        public void Init()
        {
            SetStaticUI();

            // Built under go_DualCard from the AppResc.dualCardItem prefab; until this runs,
            // ApplyPlayerCard skips the card.
            dualCard = UIUtil.GetPrefab<DualCardItem>(go_DualCard, AppResc.dualCardItem);
        }

        public void SetStaticUI()
        {
            Unit.StringUIs.SetLabel(stringUIs, 0, Manage.Utility.GetString(940006));
            Unit.StringUIs.SetLabel(stringUIs, 1, Manage.Utility.GetString(940007));
            Unit.StringUIs.SetLabel(stringUIs, 2, Manage.Utility.GetString(940008));
            Unit.StringUIs.SetLabel(stringUIs, 3, Manage.Utility.GetString(940009));
            Unit.StringUIs.SetLabel(stringUIs, 4, Manage.Utility.GetString(940010));
            Unit.StringUIs.SetLabel(stringUIs, 5, Manage.Utility.GetString(940011));
            Unit.StringUIs.SetLabel(stringUIs, 6, Manage.Utility.GetString(940012));
            Unit.StringUIs.SetLabel(stringUIs, 7, Manage.Utility.GetString(940013));
        }

        public void Apply(int legendUID)
        {
            var data = LegendPlayerListTBL.GetData(legendUID);
            // If there is no table row, the labels and the card keep whatever the previous legend
            // left in them.
            if (data != null)
            {
                ApplyPlayerInfo(data);
                ApplyPlayerCard(data.playerID);
            }
        }

        void ApplyPlayerInfo(LegendPlayerTBLData data)
        {
            // Each stat uses -1 for no data and then shows a Let placeholder instead of a
            // formatted value, and the placeholder varies by field; for example, mvpCount 3 is
            // formatted through string 940015 with 3, while -1 shows Let.PlayerStatus_None.
            label_HallofFame.SetLabel(data.hallOfFameYear == -1 ? Let.NullData_Str : Manage.Utility.GetStringFormat(940014, data.hallOfFameYear, data.hallOfFameYearRate));
            label_MVP.SetLabel(data.mvpCount == -1 ? Let.PlayerStatus_None : Manage.Utility.GetStringFormat(940015, data.mvpCount));
            label_GoldGlove.SetLabel(data.goldGloveCount == -1 ? Let.PlayerStatus_None2 : Manage.Utility.GetStringFormat(940015, data.goldGloveCount));
            // retiredNumber is looked up as a string table ID, not printed as a number.
            label_retiredNumber.SetLabel(data.retiredNumber == -1 ? Let.NullData_Str2 : Manage.Utility.GetString(data.retiredNumber));
            
            // Only pitchers show the Cy Young row; for other positions it is hidden and its label
            // keeps its old text.
            if(data.position == LegendPlayerTBLData.Position.PITCHER)
            {
                go_CyYoung.SetActive(true);
                label_CyYoung.SetLabel(data.CyYoungCount == -1 ? Let.NullData_Str2 : Manage.Utility.GetStringFormat(940015, data.CyYoungCount));
            }
            else
            {
                go_CyYoung.SetActive(false);
            }
            
            label_POM.SetLabel(data.pomCount == -1 ? Let.PlayerStatus_None2 : Manage.Utility.GetStringFormat(940015, data.pomCount));
            label_AllStar.SetLabel(data.allStarCount == -1 ? Let.NullData_Str2 : Manage.Utility.GetStringFormat(940015, data.allStarCount));
            label_PlayerDesc.SetLabel(Manage.Utility.GetString(data.desc));
        }

        void ApplyPlayerCard(int playerID)
        {
            if (dualCard == null)
                return;

            dualCard.Apply(playerID);
        }
    }

    /// <summary>
    /// Assigned by the scene; while one is null, the matching click only plays the sound.
    /// </summary>
    public System.Action<PlayerMaterial> onClickMaterialCard = null;
    public System.Action<Legend.MaterialInfo> onClickManufacture = null;
    public System.Action onClickComplete = null;

    [SerializeField] LegendPlayerInfoUI playerInfoUI;
    [SerializeField] ManufactureMaterialUI materialUI;
    [SerializeField] UIGrid grid_UI;

    public override void Init()
    {
        base.Init();

        playerInfoUI.Init();
        materialUI.Init();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Legend.MaterialInfo materialInfo, Legend.CardInfo cardInfo)
    {
        // If either record is null, nothing on the screen is updated.
        if (materialInfo != null && cardInfo != null)
        {
            // The player info is always refreshed; a true result means FinalComplete, so the
            // hidden material panel gets no callbacks or data.
            var isActiveCardContent = ApplyPlayerInfoUI(materialInfo.legendUID, cardInfo.cardState);
            if (isActiveCardContent)
                return;

            // These are reassigned on every Apply, always pointing at this class's forwarders,
            // which add the sound and then call the scene's delegates.
            materialUI.onClickMaterialCard = OnClickMaterialCard;
            materialUI.onClickManufacture = OnClickManufacture;
            materialUI.onClickComplete = OnClickComplete;

            materialUI.Apply(materialInfo, cardInfo);
        }
    }

    bool ApplyPlayerInfoUI(int legendUID, Legend.CardState state)
    {
        playerInfoUI.Apply(legendUID);

        // The material panel and the guide button are shown for every state except FinalComplete.
        materialUI.gameObject.SetActive(state != Legend.CardState.FinalComplete);
        // Repositioning runs after the active change so the grid lays out around the panel as it
        // is now shown or hidden.
        grid_UI.Reposition();

        MainTopUI.SetGuideButton(state != Legend.CardState.FinalComplete);

        return state == Legend.CardState.FinalComplete;
    }

    public void RefreshPlayer(int slotIndex)
    {
        materialUI.RefreshPlayer(slotIndex);
        // Refreshing a single slot also refreshes the manufacture button, which RefreshAll does
        // not do here.
        materialUI.RefreshManufactureButton();
    }
    public void RefreshAll()
    {
        materialUI.RefreshAll();
    }

    public void RefreshContractItem()
    {
        materialUI.RefreshContractItem();
    }
    public void OnClickMaterialCard(PlayerMaterial material)
    {
        // The sound plays even when no delegate is assigned.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickMaterialCard != null)
            onClickMaterialCard(material);
    }

    public void OnClickManufacture(Legend.MaterialInfo info)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickManufacture != null)
            onClickManufacture(info);
    }

    public void OnClickComplete()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickComplete != null)
            onClickComplete();
    }
}
