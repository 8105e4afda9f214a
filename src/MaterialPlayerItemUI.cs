/*
 * Shows one material slot for a player card. Apply takes a PlayerMaterial and hides the slot when
 * it is null or its card type is None. It then chooses between an inactive placeholder, a small
 * card preview and a condition panel, and paints a register-state label, color and notice. The
 * material is kept in playerMaterial, which Refresh and OnClickMaterialCard read later, so both
 * expect Apply to have run with a non-null material. The nested PlayerConditionUI fills the
 * condition panel from the material's data, treating -1 in a field as absent and hiding that row.
 */
using System;
using Manage;
using UnityEngine;

public class MaterialPlayerItemUI : UIBase
{
    /// <summary>
    /// Set by the owner; OnClickMaterialCard calls it with the stored material.
    /// </summary>
    public Action<PlayerMaterial> onClickMaterialCard;
    [SerializeField] GameObject go_SmallCardGroup;
    [SerializeField] SmallCardItem smallCardUI;
    [SerializeField] PlayerConditionUI conditionUI;
    [SerializeField] GameObject go_InactiveGroup;
    [SerializeField] GameObject go_RegisterStateGroup;
    [SerializeField] UISprite sprite_RegisterState;
    [SerializeField] UILabel label_RegisterState;
    [SerializeField] GameObject go_Notice;
    public PlayerMaterial playerMaterial = null;

    public override void Init()
    {
        base.Init();
        // Replaces whatever was serialized in smallCardUI with an instance created under
        // go_SmallCardGroup, so Init must run before Apply or SetUIState touch the card.
        smallCardUI = UIUtil.GetPrefab<SmallCardItem>(go_SmallCardGroup, AppResc.smallCardPrefab);
    }

    public void Apply(PlayerMaterial material)
    {
        SetActive(material != null);
        if (material == null)
            return;
        playerMaterial = material;
        // A None type hides the whole item, yet the setup below still runs and selects the
        // inactive placeholder.
        if (playerMaterial.cardType == CardType.None)
            SetActive(false);
        ApplyCardTypeUI(playerMaterial.cardType, playerMaterial.registerState);
        ApplyRegisterUI(playerMaterial.registerState);
    }

    /// <summary>
    /// None shows only the inactive group. Condition shows the requirement panel until registration
    /// is Complete, then the registered card. FixEnchant always shows a card. Any other type falls
    /// through the switch and leaves the groups as they were.
    /// </summary>
    void ApplyCardTypeUI(CardType type, RegisterState state)
    {
        if (type == CardType.None)
        {
            SetUIState(true, false, false);
        }
        else
        {
            switch(type)
            {                    
                case CardType.Condition:
                    if (state != RegisterState.Complete)
                    {
                        SetUIState(false, false, true);
                        conditionUI.Apply(playerMaterial);
                    }
                    else
                    {
                        SetUIState(false, true, false);
                        SetSmallCardUI(type, state);
                    }
                    break;
                case CardType.FixEnchant:
                    SetUIState(false, true, false);
                    SetSmallCardUI(type, state);
                    break;                
            }
        }
    }

    void SetSmallCardUI(CardType type, RegisterState state)
    {
        // Before completion the preview is built from the required player ID and fixed enchant in
        // the material data; once Complete it uses the registered player ID and the material's own
        // enchant. Enchant and rank are cast to byte for the factory call.
        var card = (state != RegisterState.Complete) ? 
            PlayerFactory.BuildNewCard(playerMaterial.data.playerID, (byte)playerMaterial.data.fixEnchant, (byte)playerMaterial.rank)
            : PlayerFactory.BuildNewCard(playerMaterial.registerPlayerID, (byte)playerMaterial.enchant, (byte)playerMaterial.rank);
        // When BuildNewCard returns null, the card that was shown before stays on screen.
        if (card != null)
            smallCardUI.Apply(card);
    }

    void ApplyRegisterUI(RegisterState state)
    {
        // Complete, Normal and every other state each get their own text and color; the notice
        // object is shown only for Possible.
        if(state == RegisterState.Complete)
        {
            UIUtil.SetLabel(label_RegisterState, Utility.GetString(940021));
            sprite_RegisterState.color = CustomColor.Color_20;
        }
        else
        {
            UIUtil.SetLabel(label_RegisterState, (state == RegisterState.Normal) ? Utility.GetString(940034) : Utility.GetString(940022));
            sprite_RegisterState.color = (state == RegisterState.Normal) ? CustomColor.Color_09 : CustomColor.Color_16;
        }
        go_Notice.SetActive(state == RegisterState.Possible);
    }

    void SetUIState(bool bInactiveUI, bool bSmallCardUI, bool bConditionUI)
    {
        go_InactiveGroup.SetActive(bInactiveUI);
        // The register-state group is always the inverse of the inactive group, so a placeholder
        // never shows a state badge.
        go_RegisterStateGroup.SetActive(!bInactiveUI);
        smallCardUI.SetActive(bSmallCardUI);
        conditionUI.SetActive(bConditionUI);
    }

    /// <summary>
    /// Repaints only the register badge and notice from the stored material, for use after its
    /// registerState changes; the card and condition panels are not rebuilt.
    /// </summary>
    public void Refresh()
    {
        ApplyRegisterUI(playerMaterial.registerState);
    }

    public void OnClickMaterialCard()
    {
        // Completed slots and slots of type None ignore clicks; the OK sound plays only when a
        // handler is attached.
        if (playerMaterial.registerState == RegisterState.Complete)
            return;
        if (playerMaterial.cardType == CardType.None)
            return;
        if (onClickMaterialCard != null)
        {
            AppSound.PlayUISound(UIEffectSound.Ok);
            onClickMaterialCard(playerMaterial);
        }
    }

    /// <summary>
    /// Serializable so its references are assigned in the inspector as part of the outer item.
    /// </summary>
    [Serializable]
    public class PlayerConditionUI
    {
        [SerializeField] GameObject go_ConditionGroup;
        [SerializeField] UISprite sprite_PlayerKind;
        [SerializeField] UISprite sprite_palyer;
        [SerializeField] UILabel label_PlayerKind;
        [SerializeField] GameObject go_TeamName;
        [SerializeField] UILabel label_TeamName;
        [SerializeField] GameObject go_Position;
        [SerializeField] UILabel label_Position;
        [SerializeField] GameObject go_Enchant;
        [SerializeField] UILabel label_Enchant;
        [SerializeField] GameObject go_OverallGroup;
        [SerializeField] UILabel label_OverallTitle;
        [SerializeField] UILabel label_Overall;        
        [SerializeField] UILabel label_More;

        public void SetActive(bool bActive)
        {
            go_ConditionGroup.SetActive(bActive);
        }

        public void Apply(PlayerMaterial material)
        {
            SetPlayerKind(material.data.kind);
            SetEnchant(material.data.enchant);
            SetTeamName(material.data.team);
            SetOverall(material.data.overall);
            SetPosition(material.data.position);
        }

        /// <summary>
        /// A kind of -1, or one with no entry in PlayerDefineKindTBL, hides the kind label instead
        /// of leaving old text visible.
        /// </summary>
        void SetPlayerKind(int kind)
        {            
            bool bActive = false;            
            PlayerDefineKindData kindData = null;
            if (kind != -1)            
            {                
                kindData = PlayerDefineKindTBL.GetKindData(kind);                
                bActive = kindData != null;                
            }            
            UIUtil.SetActive(label_PlayerKind, bActive);        
            if (bActive)                
            {                    
                UIUtil.SetLabel(label_PlayerKind, kindData.stringID);                    
            }            
        }

        void SetEnchant(int enchant)
        {
            string strEnchant = string.Empty;
            // The enchant row is shown only when an enchant is given; -1 hides it and returns
            // early.
            UIUtil.SetActive(go_Enchant, enchant != -1);
            if(enchant == -1)
            {
                return;
            }
            label_Enchant.color = (enchant != -1) ? CustomColor.Color_07 : CustomColor.Color_11;
            strEnchant = string.Format(Utility.GetString(940039), enchant);
            strEnchant = string.Format("", Utility.GetString(880005), strEnchant);
            UIUtil.SetLabel(label_Enchant, strEnchant);
        }

        void SetTeamName(int team)
        {
            UIUtil.SetActive(go_TeamName, team != -1);
            if(team == -1)
            {
                return;
            }
            label_TeamName.color = (team != -1) ? CustomColor.Color_07 : CustomColor.Color_11;
            // If the team ID has no table entry, the row is still shown but its label keeps its
            // previous text.
            var teamData = TeamGroupTBL.GetData(team);            
            if(teamData != null)
            {
                UIUtil.SetLabel(label_TeamName, Utility.GetString(teamData.teamNameShortNo));
            }
        }

        void SetOverall(int overall)
        {
            UIUtil.SetActive(go_OverallGroup, overall != -1);
            if (overall != -1)
            {
                UIUtil.SetLabel(label_OverallTitle, Utility.GetString(940040));
                UIUtil.SetLabel(label_Overall, overall.ToString());
                UIUtil.SetLabel(label_More, 940050);
            }
        }

        void SetPosition(int position)
        {
            string strPosition = string.Empty;
            UIUtil.SetActive(go_Position, position != -1);
            if (position == -1)
            {
                return;
            }

            // Positions 200 and 100 get their own strings; any other value is cast to
            // PlayerPosition for its English name.
            if (position == 200)
            {
                strPosition = Utility.GetString(940054);                
            }
            else if (position == 100)
            {
                strPosition = Utility.GetString(940053);
            }
            else
            {
                strPosition = Utility.GetPositionNameENG((PlayerPosition)position);
            }
            label_Position.color = (position != -1) ? CustomColor.Color_07 : CustomColor.Color_11;
            UIUtil.SetLabel(label_Position, strPosition);
        }
    }    
}
