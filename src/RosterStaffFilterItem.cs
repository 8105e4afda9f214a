/// <summary>
/// A clickable button for one play-style filter value. Apply compares the chosen filter with this
/// item's own filterType and colours the label as selected or default. The press and release
/// handlers give short-lived feedback by changing the label and background colours. A click plays a
/// UI sound and reports this item's filterType through onClickItem, so the caller must call Apply
/// to change which item is selected.
/// </summary>
public class RosterStaffFilterItem : UIBase
{
    #region 상수
    /// <summary>
    /// Press is only a temporary look: currSelType is only ever set by Apply, to Select or Default.
    /// </summary>
    private enum SelectType
    {
        Default = 0,
        Press = 1,
        Select = 2,
    }
    #endregion
    
    [UnityEngine.SerializeField]
    private TeamManage.StyleFilterType filterType;

    [UnityEngine.SerializeField]
    private UILabel label_Name;

    [UnityEngine.SerializeField]
    private UISprite sprite_BG;

    public System.Action<TeamManage.StyleFilterType> onClickItem;
    
    private SelectType currSelType;


    #region U_Event

    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label_Name, GetFilterName(), GetLabelColor(SelectType.Default));
        
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion


    public void Apply(TeamManage.StyleFilterType filterType) 
    {
        // For example, an item whose filterType is RED becomes Select only after Apply(RED); any
        // other value puts it back to Default.
        currSelType = this.filterType == filterType ? SelectType.Select : SelectType.Default;

        SetLabel(currSelType);
    }

    
    #region 보유스타일 필터링 (Filter)
    
    // 라벨
    private void SetLabel(SelectType selType) 
    {
        UIUtil.SetLabel(label_Name, GetFilterName(), GetLabelColor(selType));
    }

    // 이름
    private string GetFilterName()
    {        
        // Any filter type not listed here falls back to the fixed text "PLAY STYLE".
        return filterType switch
        {
            TeamManage.StyleFilterType.All => Manage.Utility.GetString(941018), //모두
            TeamManage.StyleFilterType.RED => Manage.Utility.GetPlayStyle(PlayStyle.RED),
            TeamManage.StyleFilterType.BLUE => Manage.Utility.GetPlayStyle(PlayStyle.BLUE),
            TeamManage.StyleFilterType.GREEN => Manage.Utility.GetPlayStyle(PlayStyle.GREEN),
            TeamManage.StyleFilterType.YELLOW => Manage.Utility.GetPlayStyle(PlayStyle.YELLOW),
            _ => "PLAY STYLE",
        };
    }
    
    // 색상
    private UIColor GetLabelColor(SelectType selType)
    {
        return selType == SelectType.Press
                ? CustomColor.Color_12
                : selType == SelectType.Select
                    ? CustomColor.Color_07
                    : CustomColor.Color_10; // Default
    }
    
    // 배경
    private void SetSpriteBG(bool isSelect) 
    {
    }
    #endregion



    public void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        onClickItem?.Invoke(filterType);
    }

    public void OnPressItem()
    {
        // A selected item keeps its selected label colour while pressed; only its background
        // changes.
        if (currSelType == SelectType.Default)
            UIUtil.SetLabel(label_Name, GetFilterName(), GetLabelColor(SelectType.Press));

        UIUtil.SetColor(sprite_BG, CustomColor.Color_20);
    }

    public void OnReleaseItem()
    {
        // Restores the label colour for the state last set by Apply, which undoes the press
        // colour.
        UIUtil.SetLabel(label_Name, GetFilterName(), GetLabelColor(currSelType));
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

}
