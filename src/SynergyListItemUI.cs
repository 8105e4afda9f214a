/*
 * Shows one synergy row: a mark colored by whether the synergy is usable, the skill name and
 * explanation looked up by the synergy's skill UID, and a player count line. Apply stores the data
 * and resets the row to unselected. SetSelected recolors the row and swaps the count text
 * template, and a click forwards the stored data to onClickSynergy.
 */
using UnityEngine;

public class SynergyListItemUI : UIBase {
    public SynergyData synergyData {
        get;
        private set;
    }

    public delegate void dgOnClickSynergy(SynergyData data);
    public dgOnClickSynergy onClickSynergy = null;

    [SerializeField]
    UISprite sprite_Mark = null;
    [SerializeField]
    UISprite sprite_BG = null;
    [SerializeField]
    UILabel label_Name = null;
    [SerializeField]
    UILabel label_Desc = null;
    [SerializeField]
    UILabel label_CurInfo = null;

    public override void Init() {
        base.Init();
    }

    public void Apply(SynergyData data) {
        // A null argument leaves the previous data and visuals in place.
        if (data == null) {
            return;
        }

        synergyData = data;
        SetSynergyMark(synergyData);
        SetSynergyName(synergyData);
        SetSynergyInfo(synergyData);
        SetSelected(false);
    }

    private void SetSynergyMark(SynergyData data) {
        if (data.usableSynergy) {
            UIUtil.SetColor(sprite_Mark, CustomColor.Color_13);
        } else {
            UIUtil.SetColor(sprite_Mark, CustomColor.Color_10);
        }
    }

    private void SetSynergyName(SynergyData data) {
        SkillData skillData = SkillListTBL.GetData(data.skillUID);
        // When the skill UID has no table entry, the name and description labels keep whatever
        // text they held before.
        if (skillData != null) {
            UIUtil.SetLabel(label_Name, Manage.Utility.GetString(skillData.nameID));
            UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(skillData.skillExplainID));
        }
    }

    private void SetSynergyInfo(SynergyData data, bool bActive = false) {
        string strInfo;
        // Both localized templates receive playerCount then lstCount; only the template differs
        // between selected and unselected rows.
        if(bActive) {
            strInfo = string.Format(Manage.Utility.GetString(925417), data.playerCount, data.lstCount);
        } else {
            strInfo = string.Format(Manage.Utility.GetString(925416), data.playerCount, data.lstCount);
        }
        UIUtil.SetLabel(label_CurInfo, strInfo);
    }

    public void SetSelected(bool bActive) {
        UIUtil.SetColor(sprite_BG, bActive ? CustomColor.Color_20 : CustomColor.Color_07);
        UIUtil.SetColor(label_Name, bActive ? CustomColor.Color_07 : CustomColor.Color_08);
        // Before any data has been applied, only the background and name colors change.
        if(synergyData != null) {
            UIUtil.SetColor(label_Desc, !bActive ? CustomColor.Color_10 : CustomColor.Color_07);
            SetSynergyInfo(synergyData, bActive);
        }
    }

    public void OnClickItem() {
        if(onClickSynergy != null && synergyData != null) {
            onClickSynergy(synergyData);
        }
    }
}
