using System;
using UnityEngine;

/// <summary>
/// One button of a match control panel (swing, zone batting, bunts, pitch, catcher lead). The
/// owner sets what a press, a release and a click do; onActive decides on each state change
/// whether the button shows.
/// </summary>
public class MatchControlButtonItem : UIBase
{
    [SerializeField]
    private UILabel label_Name;

    [SerializeField]
    private UISprite sprite_Button;

    public Action onPress { get; set; }
    public Action onRelease { get; set; }
    public Action onClick { get; set; }
    public Action<MatchControlButtonItem, Match.StateType> onActive { get; set; }

    public bool isPressed { get; private set; }

    public void SetLabel(int stringID)
    {
        UIUtil.SetLabel(label_Name, stringID);
    }

    public void SetSprite(string spriteName)
    {
        UIUtil.SetSprite(sprite_Button, spriteName, false);
    }

    public void OnEnter(Match.StateType state)
    {
        if (onActive != null)
            onActive(this, state);
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// Runs the click as a tap on the button would.
    /// </summary>
    public void OnActionClick()
    {
        if (onClick != null)
            onClick();
    }

    // NGUI press message: a press and its release.
    private void OnPress(bool pressed)
    {
        isPressed = pressed;

        if (pressed)
        {
            if (onPress != null)
                onPress();
        }
        else
        {
            if (onRelease != null)
                onRelease();
        }
    }

    // NGUI click message.
    private void OnClick()
    {
        OnActionClick();
    }
}
