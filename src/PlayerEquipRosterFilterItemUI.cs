/*
 * Provides a filter button for one roster type, chosen in the inspector. Apply marks the button
 * selected when the given roster matches its own type, otherwise default, then sets its name label
 * and its colours. A click plays a sound, runs the base click handling and reports this button's
 * roster type through onClickFilter. Release restores the colours that follow from the current
 * selection state.
 */
using UnityEngine;

public class PlayerEquipRosterFilterItemUI : FrameFilterSortItem
{
    [SerializeField]
    private TeamManage.Equip.RosterType filterType = TeamManage.Equip.RosterType.RosterA;

    public dgOnClickFilter onClickFilter;

    public override void Init()
    {
        base.Init();        
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        // After release the background stays the press colour only while the item is selected.
        UIUtil.SetColor(sprite_BG, currSelType != FrameFilterSortItem.SelectType.Select ? color_DefaultBG : color_PressBG);
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0.0f, 0.0f);

        base.OnClickItem();

        if ( null != onClickFilter )
            onClickFilter(filterType);
    }

    protected override void SetColors()
    {
        // The press and select label colours are the same, so a pressed label and a selected label
        // look alike.
        color_DefaultBG     = CustomColor.Color_05;
        color_PressBG       = CustomColor.Color_07;
        color_DefaultLabel  = CustomColor.Color_10;
        color_PressLabel    = CustomColor.Color_20;
        color_SelectLabel   = CustomColor.Color_20;
    }

    protected override UIColor GetColorByLabel(SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(SelectType selType)
    {
        // Net effect: Press and Select return the press background, and every other state returns
        // the default one.
        if ( selType != FrameFilterSortItem.SelectType.Select )
        {
            switch (selType)
            {
                case FrameFilterSortItem.SelectType.Press:
                case FrameFilterSortItem.SelectType.Select:
                {
                    return color_PressBG;
                }
                default:
                {
                    return color_DefaultBG;
                }
            }
        }

        return color_PressBG;
    }

    public void Apply( TeamManage.Equip.RosterType selFilter)
    {
        if (selFilter != filterType)
        {
            // For example, Apply(RosterB) on a RosterA button gives Default, and Apply(RosterA)
            // gives Select.
            currSelType = FrameFilterSortItem.SelectType.Default;
        }
        else
        {
            currSelType = FrameFilterSortItem.SelectType.Select;
        }

        UIUtil.SetLabel(label_Name, GetSortName());
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));

        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(currSelType));
    }

    private string GetSortName()
    {
        // The name comes from the string table. A roster type outside A, B and C gives an empty
        // label.
        switch (filterType)
        {
            case TeamManage.Equip.RosterType.RosterA:   { return Manage.Utility.GetString(929139); }
            case TeamManage.Equip.RosterType.RosterB:   { return Manage.Utility.GetString(929140); }
            case TeamManage.Equip.RosterType.RosterC:   { return Manage.Utility.GetString(929141); }
        }

        return string.Empty;
    }

    //////////////////////////////////////////////////////////////////////////
    // Delegate
    //
    public delegate void dgOnClickFilter(TeamManage.Equip.RosterType type);

}
