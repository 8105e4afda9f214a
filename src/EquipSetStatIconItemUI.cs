/*
 * Shows one tier of a set bonus: the stat it adds with its value, and a background colour that
 * marks whether the player has reached that tier. Apply chooses the tier by slot index and hides
 * the slot when no tier exists at that index. It then formats the stat label and colours the
 * background by comparing the tier's required count with the player's current progress on the set.
 * GetAddStatName turns a stat type into its localized name for the label.
 */
using Manage;

/// <summary>
/// 세트 아이콘 처리
/// </summary>
public class EquipSetStatIconItemUI : UIBase
{
    public UILabel label_Stat;
    public UISprite sprite_StatBG;

    public EquipSetUnit setUnit { get; private set; }

    /// <summary>
    /// type is the tier index. With three tiers, slots 0 to 2 are shown, while slot 3 gets a null
    /// setUnit and stays hidden.
    /// </summary>
    public void Apply(PlayerBase player, EquipSetData _eqSet, int type)
    {
        bool isActive = type < _eqSet.setDatas.Count;
        SetActive(isActive);

        setUnit = isActive ? _eqSet.setDatas[type] : null;

        var setEquip = player.equipment.GetSetEquip(_eqSet.uID);
        // SetOption repeats the SetActive call with the same null test, so the slot's visibility
        // always matches setUnit.
        SetOption(label_Stat);
        SetOptionBG(sprite_StatBG, setEquip);
    }

    /// <summary>
    /// 장비조각 옵션
    /// </summary>
    private void SetOption(UILabel ui)
    {
        bool isActive = null != setUnit;
        SetActive(isActive);

        if (isActive)
        {
            UIUtil.SetLabel(ui, Utility.GetStringFormat(932132, GetAddStatName(setUnit.addStats.statType), setUnit.addStats.statValue));
        }
    }

    /// <summary>
    /// 장비조각 수집 상태
    /// </summary>
    private void SetOptionBG(UISprite ui, SetEquip setEquip)
    {
        if (setEquip != null && setUnit != null)
        {
            // A tier counts as reached when its required count is no higher than the setCount of
            // the player's current tier. For example, a player at 4 pieces sees the tier needing 6
            // in the unreached colour and the tier needing 4 in the reached colour.
            UIUtil.SetColor(ui, setUnit.setCount > setEquip.setUnitData.setCount ? ContentsColorTBL.GetColor((int)ContentsColor.Equip_SetStat_Unack) : ContentsColorTBL.GetColor((int)ContentsColor.Equip_SetStat_Ack));
            return;
        }

        // When there is no player progress on this set, or no tier for this slot, the unreached
        // colour is used.
        UIUtil.SetColor(ui, ContentsColorTBL.GetColor((int)ContentsColor.Equip_SetStat_Unack));
    }

    private string GetAddStatName(AddStatType statType)
    {
        switch (statType)
        {
            case AddStatType.B_Contact:
                return Utility.GetString(932117);
            case AddStatType.B_Power:
                return Utility.GetString(932118);
            case AddStatType.B_BattingEye:
                return Utility.GetString(932119);
            case AddStatType.C_Speed:
                return Utility.GetString(932120);
            case AddStatType.C_Throw:
                return Utility.GetString(932122);
            case AddStatType.C_Defense:
                return Utility.GetString(932121);
            case AddStatType.P_Speed:
                return Utility.GetString(932113);
            case AddStatType.P_Power:
                return Utility.GetString(932110);
            case AddStatType.P_Movement:
                return Utility.GetString(932112);
            case AddStatType.P_Control:
                return Utility.GetString(932111);
            case AddStatType.P_Recovery:
                return Utility.GetString(932116);
            case AddStatType.P_Stamina:
                return Utility.GetString(932114);
            case AddStatType.P_Spirits:
                return Utility.GetString(932115);
            case AddStatType.B_AllStat:
                return Utility.GetString(932123);
            case AddStatType.P_AllStat:
                return Utility.GetString(932124);
            // Stat types without a case return an empty name, and that empty name is still placed
            // into the label format.
            default:
                return string.Empty;
        }

    }
}
