/*
 * Shows one staff member as a selectable list row. Apply fills the base card, the nested staff
 * view, the roster, stat and team-effect labels and the lock icon, then sets the selection. The
 * bSelect flag drives the label colors, a highlight sprite and the checkbox together. Tapping the
 * card flips that flag and passes the staff's unique ID to onClickUID.
 */
using UnityEngine;
using Staff;


public class ListTypeStaffCardUI : StaffCardUI
{
    // ROSTER
    [SerializeField]
    UILabel label_Roster;
    // 스텟
    [SerializeField]
    UILabel label_Stat;
    // 팀 효과
    [SerializeField]
    UILabel label_TeamEffect;
    // 스태프 락 이미지
    [SerializeField]
    UISprite sprite_Lock;
    // 체크박스
    [SerializeField]
    UIToggle toggle_Select;

    [SerializeField]
    UISprite sprite_Select;

    [SerializeField]
    Unit.StaffBaseUI staffUI;

    public bool bSelect { get; private set; }

    public override void Init()
    {
        base.Init();

        SetSelect(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(StaffBase staff = null, bool bSelect = false)
    {
        base.Apply(staff);
        // The staff is handed to the base card and the nested view before SetUI reads its roster,
        // stat and lock data.
        staffUI.Apply(staff);

        SetUI(staff);
        SetSelect(bSelect);
    }

    public void Adjust()
    {
        // Clears the selection and re-syncs the lock icon from the staff already applied, without
        // refilling the labels.
        SetSelect(false);

        SetLock(staffBase.isLock);
    }

    public void SetInfoGroup(bool bAGroup)
    {
        // Exactly one of the stat and team-effect labels is visible: true shows the stats, false
        // shows the team effect.
        UIUtil.SetActive(label_Stat, bAGroup);
        UIUtil.SetActive(label_TeamEffect, !bAGroup);
    }

    void SetUI(StaffBase staff)
    {
        // ROSTER
        bool bA = staff.IsIncludeToRoster(1);
        bool bB = staff.IsIncludeToRoster(2);        
        // In roster 1 and roster 2 the label gets text 1277, only roster 1 gets 1276, only roster
        // 2 gets 1278, and neither leaves the label empty.
        var rosterName = GetRosterName(bA, bB);
        UIUtil.SetLabel(label_Roster, rosterName);
        // 스텟
        UIUtil.SetLabel(label_Stat, Staff.StaffUtility.GetStatDesc(staff));
        // 팀 효과
        UIUtil.SetLabel(label_TeamEffect, Staff.StaffUtility.GetTeamEffDesc(staff));
        // 잠금 상태
        SetLock(staff.isLock);
    }

    public void SetLock(bool bLock)
    {
        string sprName = (bLock ? StringTable.Icon_Lock : StringTable.Icon_UnLock);        
        UIUtil.SetSprite(sprite_Lock, sprName);
        UIUtil.SetColor(sprite_Lock, bLock ? CustomColor.Color_07 : CustomColor.Color_01);
    }

    public void SetSelect(bool bSelect)
    {
        this.bSelect = bSelect;
        UIUtil.SetColor(label_Stat, (bSelect) ? CustomColor.Color_07 : CustomColor.Color_01);
        Color chgColor = (bSelect) ? CustomColor.Color_07 : CustomColor.Color_01;        
        UIUtil.SetColor(label_TeamEffect, chgColor);
        UIUtil.SetActive(sprite_Select, bSelect);
        // The checkbox is set here as well, so it matches even when the selection changes in code.
        toggle_Select.value = bSelect;
    }

    string GetRosterName(bool bARoster, bool bBRoster)
    {
        if (bARoster)
        {
            if (bBRoster)
                return StringTable.Get(eTextID.eTextID_1277);

            return StringTable.Get(eTextID.eTextID_1276);
        }
        else
        {
            if (bBRoster)
                return StringTable.Get(eTextID.eTextID_1278);
        }

        return string.Empty;
    }

    // 카드 눌렀을 때
    public void OnClickCard()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // The flag is flipped before the callback, so listeners read the new bSelect.
        bool bChg = !bSelect;        
        SetSelect(bChg);        

        if (onClickUID != null)
            onClickUID(staffBase.uniqueID);
    }

    public void OnClickDetailInfo()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (staffBase == null)
            return;

        StaffDetailBoxUI.OpenDetail(staffBase);
    }
}
