/*
 * A selectable button in the equipment filter list, holding one EquipFilterType set in the
 * Inspector. A click plays the menu sound, runs the base click handling, then passes that type to
 * onClickFilter. Apply receives the current filter, marks this item selected or not, and refreshes
 * its label text and color.
 */
using Manage;
using TeamManage.Equip;
using UnityEngine;


public class EquipManageEquipmentFilterItem : FrameFilterSortItem
{
    
    
    /// <summary>
    /// Receives this item's filterType on click; if it is null, a click still plays the sound and
    /// runs the base handling but reports nothing.
    /// </summary>
    public EquipManageEquipmentFilterItem.dgOnClickEquipmnetFilterItem onClickFilter;
    /// <summary>
    /// Serialized so each button in the scene carries its own filter value; the shown code only
    /// reads it.
    /// </summary>
    [SerializeField]
    private EquipFilterType filterType;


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
        base.OnReleaseItem();
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        base.OnClickItem();
        if (this.onClickFilter != null)
        {
            this.onClickFilter(this.filterType);
        }
    }

    protected override void SetColors()
    {
        base.SetColors();
    }

    protected override UIColor GetColorByLabel(SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(SelectType selType)
    {
        return base.GetColorBySpriteBG(selType);
    }

    /// <summary>
    /// Selection is an exact match: an item holding Bat becomes Select for Apply(Bat) and Default
    /// for Apply(All) or any other value. The label color is read from the state just set, so
    /// currSelType must be assigned first.
    /// </summary>
    public void Apply(EquipFilterType selFilter)
    {
        if (selFilter == this.filterType)
        {
            this.currSelType = FrameFilterSortItem.SelectType.Select;
        }
        else
        {
            this.currSelType = FrameFilterSortItem.SelectType.Default;
        }
        UIUtil.SetLabel(this.label_Name, this.GetString(), null);
        UIUtil.SetColor(this.label_Name, this.GetColorByLabel(this.currSelType));
    }

    /// <summary>
    /// Maps the filter value to display text through Utility.GetString, with one id per case; a
    /// value with no case gives an empty label.
    /// </summary>
    private string GetString()
    {
        switch (this.filterType)
        {
            case EquipFilterType.All:
                return Utility.GetString(0xe2d05);

            case EquipFilterType.Pitcher:
                return Utility.GetString(0xe2d06);

            case EquipFilterType.Batter:
                return Utility.GetString(0xe2d07);

            case EquipFilterType.PitcherSpikes:
                return Utility.GetString(0xe2d45);

            case EquipFilterType.PitcherGlove:
                return Utility.GetString(0xe2d43);

            case EquipFilterType.PitcherNecklace:
                return Utility.GetString(0xe2d42);

            case EquipFilterType.PitcherBubblegum:
                return Utility.GetString(0xe2d41);

            case EquipFilterType.PitcherRosinbag:
                return Utility.GetString(0xe2d44);

            case EquipFilterType.PitcherGoggles:
                return Utility.GetString(0xe2d40);

            case EquipFilterType.BatterSpikes:
                return Utility.GetString(0xe2d4b);

            case EquipFilterType.BatterGlove:
                return Utility.GetString(0xe2d48);

            case EquipFilterType.BatterGuard:
                return Utility.GetString(0xe2d4a);

            case EquipFilterType.Bat:
                return Utility.GetString(0xe2d47);

            case EquipFilterType.BatterDefGlove:
                return Utility.GetString(0xe2d49);

            case EquipFilterType.BatterGoggles:
                return Utility.GetString(0xe2d46);
        }
        return string.Empty;
    }


    public delegate void dgOnClickEquipmnetFilterItem(EquipFilterType type);
}
