/*
 * Scene-level UI manager for a match: Init gives one slot per UI enum value and creates the
 * GameStateUI collection. Each Active* method loads a panel from a resource path into its slot and
 * adds it to that collection; some also hook the panel to game interface or camera callbacks. The
 * IGameStateUI methods pass state enter, update and exit on to that collection. CreateModuleUI
 * maps a play module type to a module UI object that gets this manager. Init must run before any
 * Active* call, since they use gameStateUI without a null check.
 */
using UnityEngine;

public class GamePlaySceneUI : UIManager, Match.IGameStateUI
{
    // NOTE: UI와 각 Module들의 index에 맞추어 작성해줘야함
    public enum UI
    {
        /// <summary>
        /// Values are slot indices for At and Active, and Max sets the slot count in Init, so new
        /// entries go before Max. Only the first two are explicit; the rest count up from 1, giving
        /// SimulPlay = 2 through StadiumHR = 13 and Max = 14.
        /// </summary>
        GamePlay = 0,
        ActionPlay = 1,
        SimulPlay,
        VersusPlay,
        BatterControl,
        RunnerControl,
        PitcherControl,
        DefenderControl,
        TurnVersusPlay,
        HRModePlay,
        HRDerbyPlay,
        StadiumDisplay,
        StadiumTime,
        StadiumHR,
        Max,
    }

    /////////////////////////////////////////////////////////////
    // 멤버 변수
    /////////////////////////////////////////////////////////////
    public Match.GameStateUI gameStateUI
    {
        // Set only by Init (a new collection) and Clear (null); the OnEnter, OnUpdate and OnExit
        // forwarders check for null, but the Active* methods do not.
        get;
        private set;
    }

    /////////////////////////////////////////////////////////////
    // 프로퍼티
    /////////////////////////////////////////////////////////////
    public Match.GameManager gameMgr
    {
        // Read through Match.Instance on every access, not cached, so it follows whatever game
        // manager the singleton holds at the time.
        get { return Match.Instance.gameMgr; }
    }

    public Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    public Match.GameInterface gameInterface
    {
        // Goes through gameMgr, so it depends on Match.Instance.gameMgr being set.
        get { return gameMgr.gameInterface; }
    }

    public Match.Team defenseTeam
    {
        get { return gameMgr.defenseTeam; }
    }

    public Match.Team attackTeam
    {
        get { return gameMgr.attackTeam; }
    }

    public MatchGamePlayUI uiGamePlay
    {
        // Each typed accessor reads the slot filled by the matching Active* method, with the same
        // generic type that method passes to Active.
        get { return At<MatchGamePlayUI>((int)UI.GamePlay); }
    }

    public MatchActionPlayUI uiActionPlay
    {
        get { return At<MatchActionPlayUI>((int)UI.ActionPlay); }
    }

    public MatchPitcherUI uiPitcherCtrl
    {
        get { return At<MatchPitcherUI>((int)UI.PitcherControl); }
    }

    public MatchBatterUI uiBatterCtrl
    {
        get { return At<MatchBatterUI>((int)UI.BatterControl); }
    }
    
    public MatchDefenderUI uiDefenderCtrl
    {
        get { return At<MatchDefenderUI>((int)UI.DefenderControl); }
    }

    public MatchRunnerUI uiRunnerCtrl
    {
        get { return At<MatchRunnerUI>((int)UI.RunnerControl); }
    }

    public GameTurnVersusPlayUI uiTurnVersus
    {
        get { return At<GameTurnVersusPlayUI>((int)UI.TurnVersusPlay); }
    }

    public GameHRModePlayUI uiHRMode
    {
        get { return At<GameHRModePlayUI>((int)UI.HRModePlay); }
    }

    public GameHRDerbyPlayUI uiHRDerby
    {
        get { return At<GameHRDerbyPlayUI>((int)UI.HRDerbyPlay); }
    }


    /////////////////////////////////////////////////////////////
    // 함수
    /////////////////////////////////////////////////////////////
    public override void Init()
    {
        // Sized by UI.Max, which is 14 with the current enum, so indices 0 to 13 each have a slot;
        // this runs before base.Init.
        NewBases((int)UI.Max);
        base.Init();

        // A fresh collection each Init; GameUISetting.Initialize also resets isSimulLineup to
        // false.
        gameStateUI = new Match.GameStateUI();
        GameUISetting.Initialize();
    }

    public override void Clear()
    {
        // The guard lets Clear run before Init or twice without dereferencing null; the collection
        // is cleared before the reference is dropped.
        if (gameStateUI != null)
        {
            gameStateUI.Clear();
            gameStateUI = null;
        }

        base.Clear();
    }

    public Match.ModuleUI CreateModuleUI(Match.PlayModuleType type)
    {
        // Every listed type gets a new object built with this manager; SingleAI maps to
        // RelayPlayModuleUI, and any type not listed returns null.
        switch (type)
        {
            case Match.PlayModuleType.Single:
                return new SinglePlayModuleUI(this);

            case Match.PlayModuleType.SingleAI:
                return new RelayPlayModuleUI(this);

            case Match.PlayModuleType.SingleView:
                return new SingleViewPlayModuleUI(this);

            case Match.PlayModuleType.Network:
                return new NetPlayModuleUI(this);

            case Match.PlayModuleType.NetworkAI:
                return new NetAIPlayModuleUI(this);

            case Match.PlayModuleType.NetworkView:
                return new NetViewPlayModuleUI(this);

            case Match.PlayModuleType.TurnVersus:
                return new TurnVersusPlayModuleUI(this);

            case Match.PlayModuleType.Tutorial:
                return new TutorialModeulUI(this);

            case Match.PlayModuleType.HomerunDerby:
                return new HomerunDerbyModuleUI(this);

            case Match.PlayModuleType.HomerunMode:
                return new HomerunModeModuleUI(this);
        }

        return null;
    }

    /////////////////////////////////////////////////////////////
    // RULE-BASED
    /////////////////////////////////////////////////////////////
    public void ActiveGamePlayUI()
    {
        // The panel is loaded from the game-play UI folder plus the panel name into its slot, and
        // only a non-null result joins gameStateUI.
        var ui = Active<MatchGamePlayUI>(
               (int)UI.GamePlay, new UIResc(UISetting.DIR.MATCH_UI_GAME_PLAY + "MatchGamePlayUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActiveActionPlayUI()
    {
        var ui = Active<MatchActionPlayUI>(
               (int)UI.ActionPlay, new UIResc(UISetting.DIR.MATCH_UI_GAME_PLAY + "MatchActionPlayUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActiveSimulPlayUI()
    {
        // The slot is typed as MatchRelayPlayUI while the resource name is MatchSimulPlayUI.
        var ui = Active<MatchRelayPlayUI>(
               (int)UI.SimulPlay, new UIResc(UISetting.DIR.MATCH_UI_GAME_PLAY + "MatchSimulPlayUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActiveVersusPlayUI()
    {
        var ui = Active<GameVersusPlayUI>(
            (int)UI.VersusPlay, new UIResc(UISetting.DIR.MATCH_UI_GAME_PLAY + "GameVersusPlayUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActiveBatterControl()
    {
        var ui = Active<MatchBatterUI>(
            (int)UI.BatterControl, new UIResc(UISetting.DIR.MATCH_UI_CONTROLERS + "MatchBatterUI"));

        if (ui != null)
        {
            gameStateUI.Add(ui);
            // The batter panel also gets camera changes: its OnCamChange is attached to the
            // CHANGE_CLIPCAM command.
            gameInterface.AttachDelegate(Match.CameraSystem.Command.CHANGE_CLIPCAM, ui.OnCamChange);
        }
    }

    public void ActiveRunnerControl()
    {
        var ui = Active<MatchRunnerUI>(
            (int)UI.RunnerControl, new UIResc(UISetting.DIR.MATCH_UI_CONTROLERS + "MatchRunnerUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActivePitcherControl()
    {
        var ui = Active<MatchPitcherUI>(
            (int)UI.PitcherControl, new UIResc(UISetting.DIR.MATCH_UI_CONTROLERS + "MatchPitcherUI"));

        if (ui != null)
        {
            gameStateUI.Add(ui);
            // The pitcher panel gets BallData through OnPitch as well as the CHANGE_CLIPCAM camera
            // change.
            gameInterface.AddDelegate(Match.InterfaceDataType.BallData, ui.OnPitch);
            gameInterface.AttachDelegate(Match.CameraSystem.Command.CHANGE_CLIPCAM, ui.OnCamChange);
        }
    }

    public void ActiveDefenderControl()
    {
        var ui = Active<MatchDefenderUI>(
            (int)UI.DefenderControl, new UIResc(UISetting.DIR.MATCH_UI_CONTROLERS + "MatchDefenderUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActiveTurnVersusPlayUI()
    {
        var ui = Active<GameTurnVersusPlayUI>(
            (int)UI.TurnVersusPlay, new UIResc(UISetting.DIR.MATCH_UI_GAME_PLAY + "GameTurnVersusPlayUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActiveHRModePlayUI()
    {
        var ui = Active<GameHRModePlayUI>(
            (int)UI.HRModePlay, new UIResc(UISetting.DIR.MATCH_UI_GAME_PLAY + "GameHRModePlayUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActiveHRDerbyPlayUI()
    {
        var ui = Active<GameHRDerbyPlayUI>(
            (int)UI.HRDerbyPlay, new UIResc(UISetting.DIR.MATCH_UI_GAME_PLAY + "GameHRDerbyPlayUI"));

        if (ui != null)
            gameStateUI.Add(ui);
    }

    public void ActiveStadiumDisplayUI()
    {
        // With no stadium manager nothing happens. It also returns early with no stadium data, an
        // empty displayPath, or Low graphics quality. The stadium object goes to Active as an
        // extra argument.
        if (gameMgr.stadiumMgr != null)
        {
            if (gameMgr.stadiumMgr.stadiumData == null)
                return;

            if (gameMgr.stadiumMgr.stadiumData.displayPath.Equals(""))
                return;

            if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
                return;

            var ui = Active<StadiumDisplayUI>(
                    (int)UI.StadiumDisplay, 
                    new UIResc(gameMgr.stadiumMgr.stadiumData.displayPath), 
                    Match.Instance.gameMgr.stadiumMgr.stadium);

            if (ui != null)
                gameStateUI.Add(ui);
        }
    }

    public void ActiveStadiumTimeUI()
    {
        if (gameMgr.stadiumMgr != null)
        {
            if (gameMgr.stadiumMgr.stadiumData == null)
                return;

            // It returns when timePath is exactly "Animation"; unlike the display UI, an empty
            // path is not checked.
            if (gameMgr.stadiumMgr.stadiumData.timePath.Equals("Animation"))
                return;

            if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
                return;

            var ui = Active<StadiumTimeUI>((int)UI.StadiumTime, 
                                            new UIResc(gameMgr.stadiumMgr.stadiumData.timePath), 
                                            Match.Instance.gameMgr.stadiumMgr.stadium);

            if (ui != null)
                gameStateUI.Add(ui);
        }
    }

    public void ActiveStadiumHRUI()
    {
        // No checks here: stadiumMgr and stadiumData must be non-null, and the resource comes from
        // displayPath, the same path the display UI uses. Incoming HR data then goes to the
        // panel's Set.
        var ui = Active<StadiumHRUI>((int)UI.StadiumHR,
                                     new UIResc(gameMgr.stadiumMgr.stadiumData.displayPath),
                                     Match.Instance.gameMgr.stadiumMgr.stadium);

        if (ui != null)
        {
            gameStateUI.Add(ui);
            gameInterface.AddDelegate(Match.InterfaceDataType.HR, ui.Set);
        }
    }

    public void DeActiveStadiumDisplayUI()
    {
        // Nothing happens when displayPath is exactly "/HR/". Otherwise Active is called again for
        // the display slot, with false in the UIResc and trailing true, false; the result is
        // dropped.
        if (gameMgr.stadiumMgr.stadiumData.displayPath.Equals("/HR/"))
            return;

        Active<StadiumDisplayUI>((int)UI.StadiumDisplay,
                                        new UIResc(gameMgr.stadiumMgr.stadiumData.displayPath, false),
                                        Match.Instance.gameMgr.stadiumMgr.stadium,
                                        true,
                                        false);
    }

    public void DeActiveStadiumTimeUI()
    {
        if (gameMgr.stadiumMgr.stadiumData.timePath.Equals("/HR/"))
            return;

        // Same call form as DeActiveStadiumDisplayUI, with an early return when timePath is
        // exactly "/HR/".
        var ui = Active<StadiumTimeUI>((int)UI.StadiumTime,
                                        new UIResc(gameMgr.stadiumMgr.stadiumData.timePath, false),
                                        Match.Instance.gameMgr.stadiumMgr.stadium,
                                        true,
                                        false);

        if (ui != null)
        {
            // The returned object is destroyed at once and then removed from gameStateUI, so the
            // collection drops the panel in the same call.
            GameObject.DestroyImmediate(ui.gameObject);
            gameStateUI.Del(ui);
        }
    }

    /////////////////////////////////////////////////////////////
    // Match.IGameStateUI Interface
    /////////////////////////////////////////////////////////////
    public void OnEnter(Match.StateType state)
    {
        // After Clear, gameStateUI is null, so these forwarders do nothing instead of throwing.
        if (gameStateUI != null)
            gameStateUI.OnEnter(state);
    }

    public void OnUpdate(Match.StateType state)
    {
        if (gameStateUI != null)
            gameStateUI.OnUpdate(state);
    }

    public void OnExit(Match.StateType state)
    {
        if (gameStateUI != null)
            gameStateUI.OnExit(state);
    }

	public void OnModuleChange(Match.PlayModuleType module)
	{
	}
}
