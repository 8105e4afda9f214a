/*
 * Base class for a tappable filter or sort entry made of a name label over a background sprite.
 * Init wires the UIEventTrigger press, release and click lists to the virtual handlers, loads the
 * palette through SetColors and paints the default look. Press and release recolor the label and
 * background from currSelType, which subclasses set when an entry becomes selected. Click does
 * nothing here and is left to subclasses.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(UIEventTrigger))]
public class FrameFilterSortItem : UIBase
{
    /// <summary>
    /// Select changes only the label color, because GetColorBySpriteBG gives Select the default
    /// background.
    /// </summary>
    public enum SelectType
    {
        Default = 0,
        Press,
        Select,
    }

    public UILabel label_Name;
    public UISprite sprite_BG;

    public UIColor color_DefaultBG;
    public UIColor color_PressBG;
    public UIColor color_DefaultLabel;
    public UIColor color_PressLabel;
    public UIColor color_SelectLabel;

    /// <summary>
    /// Starts at Default (0). The press and release handlers read it, and subclasses write it.
    /// </summary>
    protected SelectType currSelType;

    protected UIEventTrigger eventTrigger
    {
        get
        {
            return transform.FindChildInComponent<UIEventTrigger>();
        }
    }

    public override void Init()
    {
        base.Init();

        // Each list is cleared before adding, so calling Init again leaves one handler per event
        // instead of stacking duplicates.
        eventTrigger.onPress.Clear();
        EventDelegate.Add(eventTrigger.onPress, new EventDelegate.Callback(this.OnPressItem));

        eventTrigger.onRelease.Clear();
        EventDelegate.Add(eventTrigger.onRelease, new EventDelegate.Callback(this.OnReleaseItem));

        eventTrigger.onClick.Clear();
        EventDelegate.Add(eventTrigger.onClick, new EventDelegate.Callback(this.OnClickItem));

        // This overwrites any colors set in the inspector, and it must run before the two lines
        // below read the fields.
        SetColors();

        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(SelectType.Default));
        UIUtil.SetColor(label_Name, GetColorByLabel(SelectType.Default));
    }

    virtual public void OnPressItem()
    {
        if (currSelType == SelectType.Default)
            UIUtil.SetColor(label_Name, GetColorByLabel(SelectType.Press));

        UIUtil.SetColor(sprite_BG, color_PressBG);
    }

    virtual public void OnReleaseItem()
    {
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        UIUtil.SetColor(sprite_BG, color_DefaultBG);
    }

    virtual public void OnClickItem()
    {

    }

    virtual protected UIColor GetColorByLabel(SelectType selType)
    {
        if (selType == SelectType.Select)
        {
            return color_SelectLabel;
        }
        else if (selType == SelectType.Press)
        {
            return color_PressLabel;
        }

        return color_DefaultLabel;
    }

    virtual protected UIColor GetColorBySpriteBG(SelectType selType)
    {
        if (selType == SelectType.Press)
        {
            return color_PressBG;
        }

        return color_DefaultBG;
    }

    virtual protected void SetColors()
    {
        color_DefaultBG = CustomColor.Color_08;
        color_PressBG = CustomColor.Color_20;

        color_DefaultLabel = CustomColor.Color_10;
        color_PressLabel = CustomColor.Color_07;
        color_SelectLabel = CustomColor.Color_12;
    }
}
