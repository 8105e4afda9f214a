/*
 * A button for one equipment sort option in the sort popup. After the menu sound and base click
 * handling, its Inspector-set EquipSortType is sent through onClickSort. Apply marks it Select
 * only when the given sort equals its own, then redraws the label text and color.
 */
using Manage;
using TeamManage.Equip;
using UnityEngine;


public class EquipManageEquipmentSortItem : FrameFilterSortItem
{
    
    
    public EquipManageEquipmentSortItem.dgOnClickSort onClickSort;
    [SerializeField]
    private EquipSortType sortType;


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
        if (this.onClickSort != null)
        {
            this.onClickSort(this.sortType);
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
    /// For example, the Latest item given Apply(Latest) becomes Select, and given Apply(Normal)
    /// becomes Default; the color lookup reads the state just set.
    /// </summary>
    public void Apply(EquipSortType selSort)
    {
        if (selSort == this.sortType)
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
    /// Only Normal, Low and Latest have text here; any other value leaves the label empty.
    /// </summary>
    private string GetString()
    {
        switch (this.sortType)
        {
            case EquipSortType.Normal:
                return Utility.GetString(0xe2d03);

            case EquipSortType.Low:
                return Utility.GetString(0xe2d04);

            case EquipSortType.Latest:
                return Utility.GetString(0xe2d02);
        }
        return string.Empty;
    }


    public delegate void dgOnClickSort(EquipSortType type);
}
