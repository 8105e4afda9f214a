/*
 * Builds the versus-mode scene from three panels, wires each panel's click callbacks into this
 * class's public Action fields, and passes clicks outward to whoever subscribes. Init must run
 * first: it creates or initialises the top bar, detail panel, rank list and mode tab. Only after
 * that does Apply hand one SetInfo to the detail panel, the rank list and the tab. Every relay
 * method checks its Action for null, so a click with no listener does nothing beyond any sound it
 * plays. The nested ModeTabUI is a serialized plain class that forwards clicks from its select
 * buttons.
 */
using System;
using UnityEngine;

public class VersusModeSceneUI : UIManager {
    public VersusTopbarBoxUI uiTopBarBox { get; private set; }

    public VersusModeInfoUI uiVersusModeInfo { get; private set; }

    [UnityEngine.SerializeField] private VersusModeDetailInfoUI uiModeDetailInfo;

    [UnityEngine.SerializeField] private VersusModeRankListUI uiModeRankList;

    [UnityEngine.SerializeField] private ModeTabUI uiModeTab;

    public System.Action<VersusMode.ModeMoveType> onClickMode;

    public System.Action<Match.GameRule, Versus.eInningType> onInningRule;

    public System.Action<IVersusMode> onRosterChange;

    public System.Action onHistory;

    public System.Action onRankHistory;

    public System.Action onInGameStart;

    [UnityEngine.SerializeField] private UIButtonEx buttonEx_InGameStart;

    public enum UI {
        TopbarBox,

        ModeDetailInfo,

        ModeRankList,

        Max
    }

    public override void Init() {
        // The count passed here, 3, matches the three UI values declared before Max.
        base.NewBases( 3 );
        base.Init();

        // Only the top bar keeps the return value of Active; the detail and rank-list panels are
        // reached through their serialized fields, which the null checks below guard.
        this.uiTopBarBox = base.Active<VersusTopbarBoxUI>( (int)VersusModeSceneUI.UI.TopbarBox, new UIResc( "UI/Versus/VersusTopBarBox", false ), null, true, false );
        if ( this.uiTopBarBox != null ) {
            this.uiTopBarBox.Init();
            this.uiTopBarBox.SetActive( true );
        }

        this.Active<VersusModeDetailInfoUI>( (int)VersusModeSceneUI.UI.ModeDetailInfo, new UIResc( "UI/Versus/VersusModeDetailInfoUI", false ), null, true, false );
        if ( this.uiModeDetailInfo != null ) {
            this.uiModeDetailInfo.Init();
            this.uiModeDetailInfo.SetActive( true );

            // The panel's callbacks point at private relays, so outside code subscribes to this
            // class's Actions and never to the panel directly.
            this.uiModeDetailInfo.onInningRule = this.OnClickInningRule;
            this.uiModeDetailInfo.onRosterChange = this.OnClickRosterChange;
            this.uiModeDetailInfo.onHistory = this.OnClickRecordHistory;
        }

        this.Active<VersusModeRankListUI>( (int)VersusModeSceneUI.UI.ModeDetailInfo, new UIResc( "UI/Versus/VersusModeRankListUI", false ), null, true, false );
        if ( this.uiModeRankList != null ) {
            this.uiModeRankList.Init();
            this.uiModeRankList.SetActive( true );

            this.uiModeRankList.onRankHistory = this.OnClickRankHistory;
        }

        // The tab is not created through Active: it is a serialized plain object, so Init only
        // prepares its buttons and hooks its click relay.
        if ( this.uiModeTab != null ) {
            this.uiModeTab.Init();
            this.uiModeTab.onClickMode = this.OnClickMoveMode;
        }

        // Static labels are set last, once the panels above are in place.
        this.SetStaticUI();
    }

    private void SetStaticUI() {
        UIUtil.SetLabel( base.transform, Module1.ke<string>( 3366547110u ), 913054, null );
        UIUtil.SetLabel( base.transform, "LABEL_INGAME_START", 961046, null );

        UIUtil.SetButton( (UIButton)this.buttonEx_InGameStart, true, 912011, null );
    }

    /// <summary>
    /// Each setter skips a panel whose reference is null, so a scene without one of them still
    /// applies the rest. The tab also rebinds its buttons' callbacks on every call.
    /// </summary>
    public void Apply( VersusMode.SetInfo setInfo ) {
        this.SetModeDetailInfo( setInfo );
        this.SetModeRankList( setInfo );
        this.SetModeTab( setInfo );
    }

    /// <summary>
    /// Only setInfo.vsInfo is used here, and it goes straight to the detail panel's inning toggle.
    /// </summary>
    public void SetInningRule( VersusMode.SetInfo setInfo ) {
        uiModeDetailInfo.SetInningToggle( setInfo.vsInfo );
    }

    public void RefreshClubWarState() {
        if ( uiModeDetailInfo != null ) {
            uiModeDetailInfo.SetClubWarState();
        }
    }

    private void SetModeDetailInfo( VersusMode.SetInfo setInfo ) {
        if ( this.uiModeDetailInfo != null ) {
            this.uiModeDetailInfo.Apply( setInfo.vsInfo );
        }
    }

    private void SetModeRankList( VersusMode.SetInfo setInfo ) {
        if ( this.uiModeRankList != null ) {
            this.uiModeRankList.Apply( setInfo );
        }
    }

    private void SetModeTab( VersusMode.SetInfo setInfo ) {
        if ( this.uiModeTab != null ) {
            this.uiModeTab.Apply( setInfo );
        }
    }

    private void OnClickMoveMode( VersusMode.ModeMoveType type ) {
        if ( this.onClickMode != null ) {
            this.onClickMode.Invoke( type );
        }
    }

    private void OnClickInningRule( Match.GameRule rule, Versus.eInningType inning ) {
        if ( this.onInningRule != null ) {
            this.onInningRule.Invoke( rule, inning );
        }
    }

    private void OnClickRosterChange( IVersusMode iModes ) {
        if ( this.onRosterChange != null ) {
            this.onRosterChange.Invoke( iModes );
        }
    }

    /// <summary>
    /// Public, unlike the other relays, but it behaves the same: it invokes onHistory only when a
    /// listener is set.
    /// </summary>
    public void OnClickRecordHistory() {
        if ( this.onHistory != null ) {
            this.onHistory.Invoke();
        }
    }

    private void OnClickRankHistory() {
        if ( this.onRankHistory != null ) {
            this.onRankHistory.Invoke();
        }
    }

    /// <summary>
    /// Plays the OK sound, then reports Friendly through the same onClickMode Action the tab uses,
    /// so listeners handle it like any other mode switch.
    /// </summary>
    public void OnClickMoveFriendly() {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if ( this.onClickMode != null ) {
            this.onClickMode.Invoke( VersusMode.ModeMoveType.Friendly );
        }
    }

    public void OnClickInGameStart() {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if ( this.onInGameStart != null ) {
            this.onInGameStart.Invoke();
        }
    }

    /// <summary>
    /// Raises no Action: it opens the shop popup directly with arguments 3 and 0.
    /// </summary>
    public void OnClickVerusTicket() {
        AppSound.PlayUISound( UIEffectSound.Ok );
        ShopPopUp.Open( 3, 0 );
    }

    /// <summary>
    /// Holds the mode select buttons and gathers their clicks into a single onClickMode callback,
    /// which the scene sets to OnClickMoveMode.
    /// </summary>
    [Serializable]
    public class ModeTabUI {
        public System.Action<VersusMode.ModeMoveType> onClickMode;

        public VersusModeSelectButtonUI[] selectButton;

        public void Init() {
            if ( this.selectButton != null ) {
                VersusModeSelectButtonUI[] array = this.selectButton;
                for ( int i = 0; i < array.Length; i++ ) {
                    VersusModeSelectButtonUI versusModeSelectButtonUI = array[i];
                    versusModeSelectButtonUI.Init();
                }
            }
        }

        public void Apply( VersusMode.SetInfo setInfo ) {
            if ( this.selectButton != null ) {
                VersusModeSelectButtonUI[] array = this.selectButton;
                for ( int i = 0; i < array.Length; i++ ) {
                    VersusModeSelectButtonUI versusModeSelectButtonUI = array[i];
                    // Assigning with '=' replaces the previous handler, so repeated Apply calls
                    // never stack callbacks. Before the first Apply the buttons have no handler,
                    // and a click only plays its sound.
                    versusModeSelectButtonUI.onClickMode = new Action<VersusMode.ModeMoveType>(this.OnClickMode);
                    // Every button receives the same selected mode and compares it with its own to
                    // decide whether it shows as selected.
                    versusModeSelectButtonUI.Apply( setInfo.modeType );
                }
            }
        }

        private void OnClickMode( VersusMode.ModeMoveType type ) {
            if ( this.onClickMode != null ) {
                this.onClickMode.Invoke( type );
            }
        }
    }
}
