/*
 * Position filter entry that shows a localized position label and reports its configured
 * Roster.PositionFilterType through onClickPosition when clicked. It repeats FrameFilterSortItem's
 * Default/Press/Select scheme without inheriting from it, and uses fixed CustomColor values in
 * place of color fields. Apply sets the selection state from the filter in force, and the press
 * and release handlers restyle the label and background from that state. Every label update
 * rebuilds the text through GetPositionName, so the name and color are set together.
 */
using UnityEngine;


namespace TeamManage {

public class PositionFilterItem : UIBase
{
    public delegate void dgOnClickPosition(Roster.PositionFilterType type);

    [SerializeField]
    private UILabel label_PositionName;
    [SerializeField]
    private UISprite sprite_BG;

    /// <summary>
    /// The filter this entry stands for. It is set per instance in the inspector and defaults to
    /// PosPitcher.
    /// </summary>
    [SerializeField]
    private Roster.PositionFilterType filterType = Roster.PositionFilterType.PosPitcher;

    private enum SelectType
    {
        Default = 0,
        Press,
        Select,
    }

    /// <summary>
    /// Stays Default until Apply is called, and Apply is the only method that changes it.
    /// </summary>
    private SelectType currSelType;

    /// <summary>
    /// Assigned by the owner. If it is left null, a click still plays the sound but reports
    /// nothing.
    /// </summary>
    public dgOnClickPosition onClickPosition;

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Default));

        // Init leaves currSelType as it is and paints the label in the default color, so only a
        // later Apply shows the selected color.
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

    /// <summary>
    /// Only the entry whose filterType equals selFilter becomes Select, and every other entry drops
    /// back to Default. For example, Apply(PosC) gives the PosC entry the select label color and
    /// gives the PosSS entry the default one. The background is not touched.
    /// </summary>
    public void Apply(Roster.PositionFilterType selFilter)
    {
        if (selFilter != filterType)
        {
            currSelType = SelectType.Default;
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Default));

            return;
        }

        currSelType = SelectType.Select;

        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Select));
    }

    private string GetPositionName()
    {
        string posName = string.Empty;

        Roster.PositionFilterType type = filterType;

        // Fielding positions insert the localized and English position names into one of three
        // format strings from the string table. Usable, PosPitcher and PosBatter use a table
        // string on its own, and any other value returns the empty string.
        switch (type)
        {
            case Roster.PositionFilterType.PosDH:
                posName = string.Format(Manage.Utility.GetString(900044), Manage.Utility.GetPositionName(PlayerPosition.DH), Manage.Utility.GetPositionNameENG(PlayerPosition.DH));
                break;
            case Roster.PositionFilterType.PosC:
                posName = string.Format(Manage.Utility.GetString(900045), Manage.Utility.GetPositionName(PlayerPosition.C), Manage.Utility.GetPositionNameENG(PlayerPosition.C));
                break;
            case Roster.PositionFilterType.Pos1B:
                posName = string.Format(Manage.Utility.GetString(900045), Manage.Utility.GetPositionName(PlayerPosition.FB), Manage.Utility.GetPositionNameENG(PlayerPosition.FB));
                break;
            case Roster.PositionFilterType.Pos2B:
                posName = string.Format(Manage.Utility.GetString(900044), Manage.Utility.GetPositionName(PlayerPosition.SB), Manage.Utility.GetPositionNameENG(PlayerPosition.SB));
                break;
            case Roster.PositionFilterType.Pos3B:
                posName = string.Format(Manage.Utility.GetString(900045), Manage.Utility.GetPositionName(PlayerPosition.TB), Manage.Utility.GetPositionNameENG(PlayerPosition.TB));
                break;
            case Roster.PositionFilterType.PosSS:
                posName = string.Format(Manage.Utility.GetString(900045), Manage.Utility.GetPositionName(PlayerPosition.SS), Manage.Utility.GetPositionNameENG(PlayerPosition.SS));
                break;
            case Roster.PositionFilterType.PosLF:
                posName = string.Format(Manage.Utility.GetString(900046), Manage.Utility.GetPositionName(PlayerPosition.LF), Manage.Utility.GetPositionNameENG(PlayerPosition.LF));
                break;
            case Roster.PositionFilterType.PosCF:
                posName = string.Format(Manage.Utility.GetString(900046), Manage.Utility.GetPositionName(PlayerPosition.CF), Manage.Utility.GetPositionNameENG(PlayerPosition.CF));
                break;
            case Roster.PositionFilterType.PosRF:
                posName = string.Format(Manage.Utility.GetString(900044), Manage.Utility.GetPositionName(PlayerPosition.RF), Manage.Utility.GetPositionNameENG(PlayerPosition.RF));
                break;
            case Roster.PositionFilterType.PosSP:
                posName = string.Format(Manage.Utility.GetString(900045), Manage.Utility.GetPositionName(PlayerPosition.SP), Manage.Utility.GetPositionNameENG(PlayerPosition.SP));
                break;
            case Roster.PositionFilterType.PosRP:
                posName = string.Format(Manage.Utility.GetString(900045), Manage.Utility.GetPositionName(PlayerPosition.RP), Manage.Utility.GetPositionNameENG(PlayerPosition.RP));
                break;
            case Roster.PositionFilterType.PosCP:
                posName = string.Format(Manage.Utility.GetString(900044), Manage.Utility.GetPositionName(PlayerPosition.CP), Manage.Utility.GetPositionNameENG(PlayerPosition.CP));
                break;
            case Roster.PositionFilterType.Usable:
                posName = string.Format(Manage.Utility.GetString(925230));
                break;
            case Roster.PositionFilterType.PosPitcher:
                posName = string.Format(Manage.Utility.GetString(925216));
                break;
            case Roster.PositionFilterType.PosBatter:
                posName = string.Format(Manage.Utility.GetString(925217));
                break;
        }

        return posName;
    }

    /// <summary>
    /// Same mapping that FrameFilterSortItem.SetColors gives its label fields: Select and Press
    /// each get their own color, and anything else gets the default.
    /// </summary>
    private UIColor GetLabelColor(SelectType selType)
    {
        if (selType == SelectType.Select)
            return CustomColor.Color_12;
        else if (selType == SelectType.Press)
            return CustomColor.Color_07;

        return CustomColor.Color_10;
    }

    private void SetSpriteBG()
    {
    }

    public void OnPressItem()
    {
        // A selected entry keeps its select color while pressed, and only the background shows the
        // press.
        if (currSelType == SelectType.Default)
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Press));

        UIUtil.SetColor(sprite_BG, CustomColor.Color_20);
    }

    public void OnReleaseItem()
    {
        // The label goes back to the color for the current state, but the background always
        // returns to the default, since no selected background exists.
        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(currSelType));

        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

    public void OnClickPositionItem()
    {
        // The sound plays first, whether or not a callback is assigned.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickPosition != null)
        {
            onClickPosition(this.filterType);
        }
    }

}
}
