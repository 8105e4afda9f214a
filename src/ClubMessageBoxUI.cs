/*
 * A modal club message box that shows a description with a title and OK and cancel labels, and
 * reports the user's choice through a callback. Each static Open overload activates the shared box
 * through MainUI, fills it through one of the Apply overloads, then stores the callback. The
 * integer overloads first turn string IDs into text, and treat zero or negative IDs as none. A
 * missing title or button label falls back to a default string, while a missing description leaves
 * the label's text as it was. Both click handlers close the box before they pass Ok or Cancel to
 * onAction.
 */
using UnityEngine;
using Manage;

public class ClubMessageBoxUI : UIBase
{
    #region Variables

    #region Inspector

    [SerializeField]
    private UILabel label_Desc = null;

    [SerializeField]
    private ClubBoxBaseFrameUI uiFrame = null;

    #endregion

    /// <summary>
    /// Receives MsgID.Ok from OnClickAction or MsgID.Cancel from OnClickClose. Open assigns it
    /// after the content is applied.
    /// </summary>
    public System.Action<MsgID> onAction = null;

    #endregion

    #region Methods

    #region Init

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closes the box without invoking onAction, so a box shut this way reports no choice to the
    /// caller.
    /// </summary>
    public override bool Shuts()
    {
        Close();
        return true;
    }

    #endregion

    #region Interface

    /// <summary>
    /// An ID above zero is turned into text through Utility.GetString, and zero or a negative ID
    /// becomes null. The string overload then swaps a null title or button label for its default.
    /// For example, Apply(5) resolves the description and leaves title, ok and cancel null, so all
    /// three show their default strings.
    /// </summary>
    public void Apply(int _desc, int _title = 0, int _ok = 0, int _cancel = 0)
    {
        var title = _title > 0 ? Utility.GetString(_title) : null;
        var desc = _desc > 0 ? Utility.GetString(_desc) : null;
        var ok = _ok > 0 ? Utility.GetString(_ok) : null;
        var cancel = _cancel > 0 ? Utility.GetString(_cancel) : null;
        Apply(desc, title, ok, cancel);
    }

    public void Apply(string _desc, int _title = 0, int _ok = 0, int _cancel = 0)
    {
        var title = _title > 0 ? Utility.GetString(_title) : null;
        var ok = _ok > 0 ? Utility.GetString(_ok) : null;
        var cancel = _cancel > 0 ? Utility.GetString(_cancel) : null;
        Apply(_desc, title, ok, cancel);
    }

    /// <summary>
    /// Each setter handles null on its own, so any mix of given and omitted strings is accepted.
    /// </summary>
    public void Apply(string desc, string title = null, string ok = null, string cancel = null)
    {
        SetBoxTitle(title);
        SetDesc(desc);
        SetOk(ok);
        SetCancel(cancel);
    }

    public void SetBoxTitle(string _title)
    {
        string title = null;
        if (_title != null)
            title = _title;
        else
            title = Utility.GetString(970089);

        if (uiFrame != null)
            uiFrame.SetTitle(title);
    }

    public void SetDesc(string _desc)
    {
        // A null description skips the update, so a reused box keeps showing the previous message.
        if (_desc != null)
            UIUtil.SetLabel(label_Desc, _desc);
    }

    public void SetOk(string _ok)
    {
        string ok = null;
        if (_ok != null)
            ok = _ok;
        else
            ok = Utility.GetString(970096);

        if (uiFrame != null)
            uiFrame.SetOKButtonName(ok);
    }

    public void SetCancel(string _cancel)
    {
        string cancel = null;
        if (_cancel != null)
            cancel = _cancel;
        else
            cancel = Utility.GetString(970097);

        if (uiFrame != null)
            uiFrame.SetCancelButtonName(cancel);
    }

    public void OnClickAction()
    {
        // The box is inactivated before the callback runs, so the callback sees it already closed.
        Close();
        if (onAction != null)
            onAction(MsgID.Ok);
    }

    public void OnClickClose()
    {
        Close();
        if (onAction != null)
            onAction(MsgID.Cancel);
    }

    #region Static Interface

    public static ClubMessageBoxUI Open(System.Action<MsgID> msgID, int desc, int title, int ok = 0, int cancel = 0)
    {
        var ui = MainUI.ActiveUI<ClubMessageBoxUI>(UI.ClubMessageBoxUI, new UIResc(AppResc.uiClubMessageBox), true, false);
        // If activation returns null, nothing is applied, no callback is stored, and null is
        // returned to the caller.
        if (ui != null)
        {
            ui.Apply(desc, title, ok, cancel);
            ui.onAction = msgID;
        }

        return ui;
    }

    public static ClubMessageBoxUI Open(System.Action<MsgID> msgID, string desc, int title, int ok = 0, int cancel = 0)
    {
        var ui = MainUI.ActiveUI<ClubMessageBoxUI>(UI.ClubMessageBoxUI, new UIResc(AppResc.uiClubMessageBox), true, false);

        if (ui != null)
        {
            ui.Apply(desc, title, ok, cancel);
            ui.onAction = msgID;
        }

        return ui;
    }

    public static ClubMessageBoxUI Open(System.Action<MsgID> msgID, string desc, string title, string ok = null, string cancel = null)
    {
        var ui = MainUI.ActiveUI<ClubMessageBoxUI>(UI.ClubMessageBoxUI, new UIResc(AppResc.uiClubMessageBox), true, false);

        if (ui != null)
        {
            ui.Apply(desc, title, ok, cancel);
            ui.onAction = msgID;
        }

        return ui;
    }

    /// <summary>
    /// This is static and inactivates the box by its UI key rather than through this instance.
    /// </summary>
    private static void Close()
    {
        MainUI.InactiveUI<ClubMessageBoxUI>(UI.ClubMessageBoxUI);
    }
    #endregion

    #endregion

    #endregion
}
