/*
 * Builds the versus lobby's two child panels, a top bar for season date and tickets and a mode
 * info panel. It relays the mode panel's clicks to public delegate fields that the owning scene
 * assigns. Each relay checks its delegate for null before calling it; most also play the OK sound
 * first, but the roster and rule relays do not. Apply fills the top bar from VersusManager's desc
 * info and then the mode panel, while Refresh redraws only the mode panel.
 */
using UnityEngine;
using Versus;

public delegate void dgOnClickModeType(Versus.eModeType eMode);

public class VersusMainSceneUI : UIManager
{
    public enum UI { TopbarBox, ModeInfo, Max }

    public dgOnClickPlayType onHistory;
    public dgOnClickRule onRule;
    public dgOnClickRoster onRosterChange;
    public dgOnClickButton onModeManage;
    public dgOnClickButton onMatchJoin;
    public dgOnClickButton onPrevResult;

    public dgOnUIEvent onClickRoomLock;
    public dgOnUIEvent onClickRoomCreate;
    public dgOnClickButton onClickQuickJoin;

    public VersusTopbarBoxUI uiTopBarBox { get; private set; }
    public VersusModeInfoUI uiVersusModeInfo { get; private set; }

    public override void Init()
    {
        // UI.Max is 2, so TopbarBox and ModeInfo each index one slot.
        NewBases((int)UI.Max);
        base.Init();

        uiTopBarBox = Active<VersusTopbarBoxUI>((int)UI.TopbarBox, new UIResc("UI/Anchor/@VersusTopbarBoxUI"), null, true);
        if( uiTopBarBox != null ) {
            uiTopBarBox.Init();
            uiTopBarBox.SetActive(true);
        }

        uiVersusModeInfo = Active<VersusModeInfoUI>((int)UI.ModeInfo, new UIResc("UI/Anchor/@VersusModeInfoUI"), null, true);
        if( uiVersusModeInfo != null ) {
            // Each panel event goes to a relay method here rather than straight to the scene, so
            // the scene can assign its delegates after Init.
            uiVersusModeInfo.onModeManage = OnClick_ModeManage;
            uiVersusModeInfo.onRotserChange = OnClick_RosterChange;
            uiVersusModeInfo.onHistory = OnClick_History;
            uiVersusModeInfo.onMatchJoin = OnClick_MatchJoin;
            uiVersusModeInfo.onRule = OnClick_RuleChange;
            uiVersusModeInfo.onPrevResult = OnClick_PrevResult;

            uiVersusModeInfo.Init();
            uiVersusModeInfo.SetActive(true);
        }
    }
    public override void Clear()
    {
        base.Clear();
    }
    public void Apply( VersusManager vsMgr )
    {
        uiTopBarBox.ApplyDateInfo( vsMgr.vsDescInfo );
        // True is passed here without a check. The scene's per-frame ticket update later passes
        // whether the count is below full.
        uiTopBarBox.ApplyTicketInfo( vsMgr.vsDescInfo, true );

        uiVersusModeInfo.Apply();
    }
    public void Refresh()
    {
        uiVersusModeInfo.Apply();
    }
    public void OnClick_Ticket()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        // Opens the same shop page, ShopPopUp.Open(3, 0), as the scene's out-of-tickets dialog.
        ShopPopUp.Open( 3, 0 );
    }

    void OnClick_RuleChange( eModeType eMode, Match.GameRule eRule, eInningType inningType )
    {
        if( onRule != null )
            onRule( eMode, eRule, inningType );
    }

    void OnClick_History( Match.PlayType ePlay )
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onHistory != null )
            onHistory( ePlay );
    }
    
    void OnClick_RosterChange( eModeType eMode, IVersusMode uiVsMode )
    {
        if( onRosterChange != null )
            onRosterChange( eMode, uiVsMode );
    }

    void OnClick_ModeManage( eModeType eMode )
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onModeManage != null )
            onModeManage( eMode );
    }

    void OnClick_MatchJoin( eModeType eMode )
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onMatchJoin != null )
            onMatchJoin( eMode );
    }

    void OnClick_PrevResult( eModeType eMode )
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onPrevResult != null )
            onPrevResult( eMode );
    }
}
