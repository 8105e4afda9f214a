/*
 * Manages the match-start screen. Init reserves one slot per UIType, locks the main bottom buttons
 * and hides the top-right group and the guide button. Clear unlocks the buttons and shows the
 * top-right group again. Apply activates the top, middle and bottom panels from named resources,
 * feeding each the current versus info. RefreshTime writes to the middle panel's timer, so Apply
 * must run before it.
 */
using Unit;
using UnityEngine;

public class VersusMatchStartSceneUI : UIManager
{
    /// <summary>
    /// Each value is a slot index; Max (3) is the slot count passed to NewBases.
    /// </summary>
    public enum UIType
    {
        VersusMatchTop = 0,
        VersusMatchMiddle,
        VersusMatchBottom,
        Max
    }

    private VersusMatchTop uiMatchTop;
    private VersusMatchMiddle uiMatchMiddle;
    private VersusMatchNormalBottom uiMatchBottom;


    /// <summary>
    /// The singleton is looked up on every access, not cached.
    /// </summary>
    private VersusManager versusMgr {get{return Singleton<VersusManager>.Inst;}}

    public override void Init()
    {
        // Slots are allocated before base.Init runs.
        NewBases((int)UIType.Max);

        base.Init();

        MainBottomUI.SetBtnLock(true);
        MainTopUI.SetTopRightGroup(false);
        MainTopUI.SetGuideButton(false);
    }

    public override void Clear()
    {
        MainBottomUI.SetBtnLock(false);
        MainTopUI.SetTopRightGroup(true);

        base.Clear();
    }

    public void Apply()
    {
        SetTopUI();
        SetMiddleUI();
        SetBottomUI();
    }

    private void SetTopUI()
    {
        uiMatchTop = Active<VersusMatchTop>((int)UIType.VersusMatchTop, new UIResc("BattleUI_Title"));

        if(uiMatchTop != null)
            uiMatchTop.Initalize(versusMgr.vsCurrent, true);
    }

    private void SetMiddleUI()
    {
        uiMatchMiddle = Active<VersusMatchMiddle>((int)UIType.VersusMatchMiddle, new UIResc("BattleUI_Top"));

        if(uiMatchMiddle != null)
            uiMatchMiddle.Apply(versusMgr.vsCurrent);
    }

    private void SetBottomUI()
    {
        uiMatchBottom = Active<VersusMatchNormalBottom>((int)UIType.VersusMatchBottom, new UIResc("BattleUI_Bottom"));

        if(uiMatchBottom != null)
            uiMatchBottom.Apply(versusMgr.vsCurrent);
    }

    public void RefreshTime(float time)
    {
        // No null check here: uiMatchMiddle must already have been set by Apply.
        uiMatchMiddle.uiTimer.Apply(time);
    }
}
