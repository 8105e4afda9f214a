/*
 * One position button in the player filter popup, with its PlayerFilterType set in the Inspector.
 * A click plays the menu sound, runs the base handling, and passes that value to onClickFilter,
 * which the popup points at its own handler. Apply compares the active filter with this value to
 * choose Select or Default, then sets the label text and its color for that state.
 */
using Manage;
using TeamManage.Equip;
using UnityEngine;


public class EquipManagePlayerFilterItem : FrameFilterSortItem
{
    
    
    /// <summary>
    /// Assigned by EquipManagePlayerFilterBoxUI when it collects its items; if it is null, clicks
    /// report nothing.
    /// </summary>
    public EquipManagePlayerFilterItem.dgOnClickFilter onClickFilter;
    [SerializeField]
    private PlayerFilterType filterType;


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
    /// For example, the PosSS item given Apply(PosSS) becomes Select, while Apply(PosAll) makes it
    /// Default, since PosAll is matched only by the PosAll item itself.
    /// </summary>
    public void Apply(PlayerFilterType selFilter)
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
    /// Each position, plus PosAll, maps to its own Utility.GetString id; a value with no case gives
    /// an empty label.
    /// </summary>
    private string GetString()
    {
        switch (this.filterType)
        {
            case PlayerFilterType.Pos1B:
                return Utility.GetString(0xe2d50);

            case PlayerFilterType.Pos2B:
                return Utility.GetString(0xe2d51);

            case PlayerFilterType.Pos3B:
                return Utility.GetString(0xe2d52);

            case PlayerFilterType.PosSS:
                return Utility.GetString(0xe2d55);

            case PlayerFilterType.PosC:
                return Utility.GetString(0xe2d53);

            case PlayerFilterType.PosRF:
                return Utility.GetString(0xe2d56);

            case PlayerFilterType.PosCF:
                return Utility.GetString(0xe2d57);

            case PlayerFilterType.PosLF:
                return Utility.GetString(0xe2d58);

            case PlayerFilterType.PosDH:
                return Utility.GetString(0xe2d54);

            case PlayerFilterType.PosSP:
                return Utility.GetString(0xe2d4d);

            case PlayerFilterType.PosRP:
                return Utility.GetString(0xe2d4e);

            case PlayerFilterType.PosCP:
                return Utility.GetString(0xe2d4f);

            case PlayerFilterType.PosAll:
                return Utility.GetString(0xe2d4c);
        }
        return string.Empty;
    }


    public delegate void dgOnClickFilter(PlayerFilterType type);
}
