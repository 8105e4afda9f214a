/*
 * Sort-order entry built on FrameFilterSortItem. It keeps the base press/release coloring and
 * palette, and adds a click that plays a sound and reports its configured Roster.PlayerSortType
 * through onClickSort. Its Apply marks the entry selected when that type is the active sort. The
 * Init, handler and color overrides only call the base.
 */
using UnityEngine;
namespace TeamManage {

public class RosterPlayerSortItem : FrameFilterSortItem
{
    public delegate void dgOnClickSort(Roster.PlayerSortType type);

    [SerializeField]
    private Roster.PlayerSortType sortType = Roster.PlayerSortType.OldPlayer;

    public dgOnClickSort onClickSort;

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

        // The base click does nothing. If onClickSort is null, a click only plays the sound.
        base.OnClickItem();

        if (onClickSort != null)
        {
            onClickSort(this.sortType);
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
    /// Both branches write the same text and differ only in state, and the label color then follows
    /// the state. For example, the HighOverall entry given HighOverall takes color_SelectLabel, and
    /// given Power it returns to color_DefaultLabel.
    /// </summary>
    public void Apply(Roster.PlayerSortType selSort)
    {
        if (selSort != sortType)
        {
            currSelType = SelectType.Default;
            UIUtil.SetLabel(label_Name, GetSortName());
        }
        else
        {
            currSelType = SelectType.Select;
            UIUtil.SetLabel(label_Name, GetSortName());
        }

        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    private string GetSortName()
    {
        Roster.PlayerSortType type = sortType;

        switch (type)
        {
            case Roster.PlayerSortType.NewPlayer:
                return Manage.Utility.GetString(925233);
            case Roster.PlayerSortType.LowOverall:
                return Manage.Utility.GetString(925232);
            case Roster.PlayerSortType.HighOverall:
                return Manage.Utility.GetString(925231);
            case Roster.PlayerSortType.OldPlayer:
                return Manage.Utility.GetString(925234);
            case Roster.PlayerSortType.RContact:
                return Manage.Utility.GetString(900007);
            case Roster.PlayerSortType.LContact:
                return Manage.Utility.GetString(900008);
            case Roster.PlayerSortType.Power:
                return Manage.Utility.GetString(900009);
        }

        // Sort types not listed above get an empty label.
        return string.Empty;
    }
}
}
