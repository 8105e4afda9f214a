/*
 * Renders the back face of a staff card. Apply first stores the staff through the base class, then
 * fills in the style title, the Unit.StaffBaseUI child, the team-effect text, the stat rows, the
 * background and lock icon and the name option, and finally clears the selection. Adjust refreshes
 * only the card body, and only once the base class accepts the staff as the same card. Long press
 * and release pass the unique ID to the base-class delegates and then reapply the current
 * selection. The nested serializable classes group the inspector labels for the team effect and
 * the stats.
 */
using UnityEngine;
using System;
using DG.Tweening;

[RequireComponent(typeof(Unit.StaffBaseUI))]
public class StaffBackCardUI : StaffCardUI
{
    [SerializeField] private UISprite sprite_CardBG;
    [SerializeField] private UISprite sprite_Lock;
    [SerializeField] private UISprite sprite_SelectBG;

    [SerializeField] private UILabel label_StyleTitle;

    [SerializeField] private StaffBackCardUI.TeamEffectUI uiTeamEffect;
    [SerializeField] private StaffBackCardUI.StaffStatUI uiStaffStat;

    #region -------------------------- Fetch


    public StaffCard.SelectType selectType { get; private set; }
    public bool isSelected { get { return selectType != StaffCard.SelectType.None; } }
    public bool isPress { get; private set; }
    /// <summary>
    /// Looked up through GameObjectUtil on every access and never cached, so each helper below
    /// repeats the lookup.
    /// </summary>
    public Unit.StaffBaseUI unit_StaffBase { get { return GameObjectUtil.FindChildInComponent<Unit.StaffBaseUI>(transform); } }
    #endregion

    #region -------------------------- Event

    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override void Apply(StaffBase staff)
    {
        base.Apply(staff);

        // base.Apply has already stored the null staff, so uniqueID and staffID read 0 afterwards
        // even though the visuals keep their old content.
        if(staff == null)
        {
            Debug.LogError("StaffBase is Null");
            return;
        }

        SetPlayStyleUI();
        SetCardUI(staff);
        SetNameOption(staff);

        // With isActive false, selectType becomes None and sprite_SelectBG is hidden; Dest only
        // decides the tint.
        SetSelected(false, StaffCard.SelectType.Dest);
    }
    public override bool Adjust(StaffBase staff)
    {
        if(base.Adjust(staff))
        {
            // Only the card body is refreshed; the style title, name option and selection stay as
            // Apply left them.
            SetCardUI(staff);

            return true;
        }

        return false;
    }

    private void SetPlayStyleUI()
    {
        if(label_StyleTitle != null)
        {
            UIUtil.SetLabel(label_StyleTitle, 941101);
        }
    }

    private void SetCardUI(StaffBase staff)
    {
        SetStaffBaseUI(staff);
        SetStaffTeamEffect(staff);
        SetStaffStat(staff);
        SetCardBG(staff);
        // staff is dereferenced here without a check; Apply reaches this only after its null
        // check, and base.Adjust returns false for null.
        SetLockActive(staff.isLock);
    }
    private void SetStaffBaseUI(StaffBase staff)
    {
        if (unit_StaffBase != null && staff != null)
        {
            unit_StaffBase.Apply(staff);
        }
    }
    private void SetStaffTeamEffect(StaffBase staff)
    {
        if(uiTeamEffect != null && staff != null)
        {
            uiTeamEffect.Apply(staff);
        }
    }
    private void SetStaffStat(StaffBase staff)
    {
        if (uiStaffStat != null && staff != null)
        {
            uiStaffStat.Apply(staff.addStatus);
        }
    }
    private UISprite SetCardBG(StaffBase staff)
    {
        if (staff == null)
        {
            return null;
        }

        return StaffCard.Utility.SetCardBackBG(sprite_CardBG, StaffCard.Utility.GetBackBGName(staff));
    }
    private void SetNameOption(StaffBase staff)
    {
        if (unit_StaffBase != null && staff != null)
        {
            // The staffPosition enum value, cast to int, is the key into StaffDefineKindTBL; when
            // no kind is found, the name option keeps its previous text.
            var kind = StaffDefineKindTBL.GetKindData((int)staff.staffPosition);

            if (kind != null)
            {
                unit_StaffBase.SetNameOption(kind.backLabel);
            }
        }
    }

    public override void SetSelected(bool isActive, StaffCard.SelectType type = StaffCard.SelectType.Dest)
    {
        base.SetSelected(isActive, type);

        // For example, SetSelected(true, Src) stores Src, while SetSelected(false, Src) stores
        // None, so isSelected follows isActive.
        selectType = isActive ? type : StaffCard.SelectType.None;

        UIUtil.SetActive(sprite_SelectBG, isActive);

        // The tint is picked from type even when the sprite is being hidden; any other type leaves
        // the colour unchanged.
        if (type == StaffCard.SelectType.Src)
        {
            UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_13);
        }
        else if (type == StaffCard.SelectType.Dest)
        {
            UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_21);
        }
    }

    public override void SetLockActive(bool isLock)
    {
        if(sprite_Lock == null)
        {
            return;
        }

        // The lock flag only picks which icon name is set; a card without sprite_Lock skips this.
        StaffCard.Utility.SetCardIcon(sprite_Lock, StaffCard.Utility.GetLockIconName(isLock));
    }

    #endregion

    #region -------------------------- Button

    public void OnCardClick()
    {
        // onClick receives the staffID and onClickUID receives the uniqueID, though both share one
        // delegate type.
        if (onClick != null) { onClick(staffID); }
        if (onClickUID != null) { onClickUID(uniqueID); }
    }
    public void OnLongPress()
    {
        isPress = true;
        if(onPressEvent != null) { onPressEvent(uniqueID); }

        // Re-runs SetSelected with the stored state so the select sprite's visibility and tint
        // match selectType after the press callback.
        SetSelected(isSelected, selectType);
    }
    public void OnLongPressRelease()
    {
        if (onReleaseEvent != null) { onReleaseEvent(uniqueID); }

        SetSelected(isSelected, selectType);
    }
    #endregion


    #region -------------------------- inner

    [Serializable]
    public class TeamEffectUI
    {
        [SerializeField] private UILabel label_Title;
        [SerializeField] private UILabel label_Desc;

        public void Apply(StaffBase staff)
        {
            UIUtil.SetLabel(label_Title, Manage.Utility.GetString(941001));
            UIUtil.SetLabel(label_Desc, Staff.StaffUtility.GetTeamEffDesc(staff));
        }
    }
    
    [Serializable]
    public class StatUI
    {
        [SerializeField] private UILabel label_StatName;
        [SerializeField] private UILabel label_StatValue;
        
        public void Init()
        {
            UIUtil.SetLabel(label_StatName, string.Empty);
            UIUtil.SetLabel(label_StatValue, string.Empty);
        }
        public void Apply(PlayerAddStat type, int statValue)
        {
            string str_StatValue;
            if (statValue > 0)
            {
                // The label is the converted show-rate enum followed by the value; a zero or
                // negative value writes nothing, so the row keeps its previous text.
                str_StatValue = System.Convert.ToString(ePlayerAddStatShowRate.PlayerAddStatShowRate) + statValue.ToString();
                UIUtil.SetLabel(label_StatValue, str_StatValue);

                // Both contact stats share one name, which matches SetStat skipping B_RContact so
                // that contact is shown only once.
                if (type == PlayerAddStat.B_LContact || type == PlayerAddStat.B_RContact)
                {
                    UIUtil.SetLabel(label_StatName, Manage.Utility.GetString(929065));
                }
                else
                {
                    UIUtil.SetLabel(label_StatName, Manage.Utility.GetAddStatName(type));
                }
            }
        }
    }

    [Serializable]
    public class StaffStatUI
    {
        [SerializeField] private UILabel label_Title;
        [SerializeField] private StaffBackCardUI.StatUI[] uiStats;

        public void Apply(int[] datas)
        {
            UIUtil.SetLabel(label_Title, Manage.Utility.GetString(941002));

            SetStat(datas);
        }

        private void SetStat(int[] datas)
        {
            int idx_StaffStatArray = 0;

            // Each index i is read as a PlayerAddStat. Example: two rows and positive values at
            // indices 1, 3 and 5, none of them B_RContact, put stats 1 and 3 in rows 0 and 1; the
            // loop then breaks at index 5, and no row is cleared.
            for (int i = 0; i < datas.Length; ++i)
            {
                // B_RContact is Skip
                if ((PlayerAddStat)i != PlayerAddStat.B_RContact)
                {
                    // The check runs before the value test, so once every row is filled, all
                    // remaining stats are dropped.
                    if (uiStats.Length <= idx_StaffStatArray)
                    {
                        break;
                    }

                    if (datas[i] > 0)
                    {
                        uiStats[idx_StaffStatArray].Apply((PlayerAddStat)i, datas[i]);
                        idx_StaffStatArray++;
                    }
                }
            }

            // The count of filled rows is the first row to blank; with no positive stats, every
            // row is emptied.
            SetActiveStatUI(idx_StaffStatArray);
        }
        private void SetActiveStatUI(int startIdx)
        {
            // Blanks each row from startIdx to the end by emptying both of its labels.
            for (int i = startIdx; i < uiStats.Length; ++i)
            {
                uiStats[i].Init();
            }
        }
    }



    #endregion
}
