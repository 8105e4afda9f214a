/*
 * Drives the game-play scene's loading phase as an IState. Enter takes the real match data from
 * GameData.matchDataMgr or, when that is null, builds a two-team test setup, then initializes
 * Match with a background loader. It queues the stage load and two match setup steps before
 * starting the load. Execute polls the shared loader on each call, updating the loading image
 * until isDone and then handing over to scene.OnLoadFinish. LoadMatch01 links the UI factory,
 * switches the play module, sets control types and mainClient, wires GameKeeper send callbacks for
 * the game mode and applies the match settings to gameMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Match;

///////////////////////////////////////////////////////////////////////////
public class GameLoadScene : IState
{
	/////////////////////////////////////////////////////////////////////
	public GameLoadScene(GamePlayScene _scene)
	{
        scene = _scene;
    }

    /////////////////////////////////////////////////////////////////////
    private GamePlayScene scene { get; set; }
    /// <summary>
    /// These accessors read through scene or Match.Instance on every access, so they always return
    /// the current objects and are never cached here.
    /// </summary>
    private GamePlaySceneUI sceneUI { get { return scene.sceneUI; } }
    private GamePlaySceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    private Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.RescLoader loader { get { return Match.Instance.rescLoader; } }
    /// <summary>
    /// Fixed to true, so Enter always asks OnApplyMatch for background loading through a
    /// RescAsyncLoader.
    /// </summary>
    private bool isAsyncLoad { get { return true; } }

    /////////////////////////////////////////////////////////////////////
    public void Enter()
	{
        RescLoader.LOG("S10: GameLoad enter");

        Match.DataManager gDataMgr = null;
        // Real match data set before this scene takes priority; only when it is null is a test
        // setup built.
        if (GameData.matchDataMgr != null) 
        { 
            // 실제 경기를 수행하기 위한 데이터 설정.
            gDataMgr = GameData.matchDataMgr; 
        }
        else
        {
            // 테스트 경기 데이터 설정.
            BuildTestMatchData(out gDataMgr);
        }

        // 백그라운드 로딩을 수행합니다.
        OnApplyMatch(gDataMgr, isAsyncLoad);
        // The loader comes from Match.Instance and is null-checked before the first progress ratio
        // is shown.
        if (loader != null)
        {
            // Game Loading Arrow.
            LoadingImageUI.Doing(loader.loadRatio);
        }
    }

    /////////////////////////////////////////////////////////////////////
    public void Execute()
	{
		// With no loader, this does nothing, so neither progress nor OnLoadFinish happens.
		if (loader != null)
		{
			// 로딩이 완료된 경우.
			if (loader.isDone == true)
			{
            	// 초기화가 완료된 경우 Wait 씬으로 이동.
            	scene.OnLoadFinish();
			}
			// 로딩을 수행하는 중인 경우.
			else
			{
				// Game Loading Arrow.
				LoadingImageUI.Doing(loader.loadRatio);
			}
		}
	}

    /////////////////////////////////////////////////////////////////////
    public void Exit()
	{
		// Closes the loading image opened in Enter, whether loading finished or was broken off.
		LoadingImageUI.Close();

        // Exit.
        RescLoader.LOG("S10: GameLoad exit");
	}

    /////////////////////////////////////////////////////////////////////
    public void Break()
    {
		// The loader is stopped first, then Exit closes the loading image and logs, the same as a
		// normal exit.
		if (loader != null)
		{
			// 로딩 중단.
			loader.Break();
		}

        // Exit.
        Exit();
    }

    /////////////////////////////////////////////////////////////////////
    private void OnApplyMatch(DataManager gDataMgr, bool isAsync)
    {
        RescAsyncLoader asyncLoader;

        // 백그라운드 로딩.
        if (true == isAsync)
        {
            // The scene is handed to the async loader.
            asyncLoader = new RescAsyncLoader(scene);
        }
        // Foreground 로딩.
        else
        {
            asyncLoader = null;
        }

        // Match Game 을 초기화하기 위한 정보 설정.
        if (Instance.Initialize(gDataMgr, asyncLoader, false) == false)
        {
            // If Initialize fails, no load steps are queued and Loading is never called.
            return;
        }

        // 경기장 (카메라, 수비 AI, 사운드).
        RescLoader.ADD(RescType.Match, scene.LoadStage);
        // 플레이 관련 내용 파일들.
        RescLoader.ADD(RescType.Match, LoadMatch01);
        // Steps are queued as stage, then LoadMatch01, then LoadMatch02, all under RescType.Match.
        RescLoader.ADD(RescType.Match, LoadMatch02);

        // Starts processing the queued steps; Execute then watches isDone and loadRatio.
        Instance.Loading();
    }

    /////////////////////////////////////////////////////////////////////
    private bool LoadMatch01()
    {
        // GameManager 에 유닛 생성 Callback 등록.
        gameMgr.gameModuleUI.onGetModuleUI = sceneUI.CreateModuleUI;
        // 게임을 위한 모듈 변경.
        gameMgr.ChangeModule(dataMgr.moduleType, true);

        // 각팀의 컨트롤 타입 설정.
        if ((gameMgr.curModuleType == PlayModuleType.Single) || (gameMgr.curModuleType == PlayModuleType.SingleView) ||
            (gameMgr.curModuleType == PlayModuleType.TurnVersus) || (gameMgr.isTutorial == true) || (gameMgr.isHomerun == true))
        {
            // In these locally run modes this client is the main client, and any team not marked
            // as the player's own is switched to AI control.
            gameMgr.gameInfo.mainClient = true;

            // Home Team.
            if (gameMgr.homeTeam.isMyTeam == false)
            {
                gameMgr.homeTeam.controlType = ControlType.AI;
            }
            // Away Team.
            if (gameMgr.awayTeam.isMyTeam == false)
            {
                gameMgr.awayTeam.controlType = ControlType.AI;
            }
        }
        else if ((gameMgr.curModuleType == PlayModuleType.SingleAI) || (gameMgr.curModuleType == PlayModuleType.NetworkAI))
        {
            // Both teams are AI-driven in these two modules, regardless of isMyTeam.
            gameMgr.gameInfo.mainClient = true;
            gameMgr.homeTeam.controlType = ControlType.AI;
            gameMgr.awayTeam.controlType = ControlType.AI;
        }
        else
        {
            // In any other module this client is not the main client and control types are left as
            // they were.
            gameMgr.gameInfo.mainClient = false;
        }

        // The callbacks are static fields on GameKeeper, set only when a gameKeeper exists; game
        // modes other than the three below leave them unchanged.
        if (gameMgr.gameKeeper != null)
        {
            var gMode = Instance.gameMode;

            // SeasonMode.
            if (gMode == GameMode.Season)
            {
                // GameKeeper Callback.
                GameKeeper.onSendInningChange = sceneProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE;
                GameKeeper.onSendPlayerChange = sceneProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE;
                GameKeeper.onSendTurnEnd = sceneProtocol.OnSend_N_SEASON_INGAME_TURNEND;
                // Game end reuses the turn-end handler in Season mode.
                GameKeeper.onSendGameEnd = sceneProtocol.OnSend_N_SEASON_INGAME_TURNEND;
                GameKeeper.onSendPlayType = sceneProtocol.OnSend_N_SEASON_PLAYTYPE;

                // HomerunDerby.
                GameKeeper.onSendHrDerbyMatchStart = sceneProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART;
                GameKeeper.onSendHrDerbyThrow = sceneProtocol.OnSend_N_SEASON_HRDERBY_THROW;
                GameKeeper.onSendHrDerbyHitResult = sceneProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT;
                GameKeeper.onSendHrDerbyMatchEnd = sceneProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND;
            }
            // TurnVersusMode.
            else if (gMode == GameMode.TurnVersus)
            {
                // GameKeeper Callback.
                GameKeeper.onSendInningChange = sceneProtocol.OnSend_R_TURNVERSUS_MATCH_INNING_END;
                GameKeeper.onSendPlayerChange = sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE;
                GameKeeper.onSendTurnEnd = sceneProtocol.OnSend_N_TURNVERSUS_MATCH_TURN_END;
                // Game end also reuses the turn-end handler in TurnVersus mode.
                GameKeeper.onSendGameEnd = sceneProtocol.OnSend_N_TURNVERSUS_MATCH_TURN_END;
            }
            // HRMode.
            else if (gMode == GameMode.HomerunMode)
            {
                // GameKeeper Callback.
                GameKeeper.onSendHrModeData = sceneProtocol.OnSend_N_HOMERUNMODE_DATA;
            }
        }

        // The second argument is true only for the SingleAI and NetworkAI modules, where both
        // teams were set to AI above.
        if (dataMgr.gameLoader != null)
        {
            // 경기 설정 정보를 Game 으로 Loadg 함.
            dataMgr.gameLoader.ApplyMatchGame(gameMgr, ((gameMgr.curModuleType == PlayModuleType.SingleAI) || (gameMgr.curModuleType == PlayModuleType.NetworkAI)));

            // The turn sequence is refreshed from gameSituation only after ApplyMatchGame has run.
            if (Instance.gameMode == GameMode.TurnVersus)
            {
                // Sequence 계산.
                TurnVersusManager.Inst.RefreshSequence(gameMgr.gameSituation);
            }
        }

        // 성공한 경우.
        return true;
    }

    /////////////////////////////////////////////////////////////////////
    private bool LoadMatch02()
    {
        // 파일 로딩 성공.
        return true;
    }
    
    /////////////////////////////////////////////////////////////////////
    private void BuildTestMatchData(out DataManager gameDataMgr)
    {
        // Reached only when GameData.matchDataMgr is null.
        Debug.LogWarning("Create Test Match Data!!!!");

        // 테스트 경기 정보 설정 객체.
        gameDataMgr = new Match.DataManager(Match.GameMode.Editor);
        gameDataMgr.Initialize();

        List<SeasonTeamLineupData> teams = SeasonTeamLineupTBL.GetDataList();
        // With fewer than two lineup entries, the DataManager is returned initialized but with no
        // stadium or teams set.
        if (2 > teams.Count)
            return;

        // 구장 설정 정보.
        if (Config.project == Config.ProjectType.SYVIZO)
        {
            // The stadium ID depends on the project type; any other project type leaves stadiumID
            // unset.
            gameDataMgr.setInfo.stadiumID = 210019;
        }
        else if (Config.project == Config.ProjectType.CPBL)
        {
            gameDataMgr.setInfo.stadiumID = 220001;
        }
        else if (Config.project == Config.ProjectType.CYVERA)
        {
            gameDataMgr.setInfo.stadiumID = 200001;
        }

        // 팀 정보 설정.
        int idx = 0;
        // Runs for idx 0 and 1 only: idx 0 builds FieldType 0 from teams[0] with the last argument
        // false, and idx 1 builds FieldType 1 from teams[1] with true.
        while (true)
        {
            if (1 < idx)
                break;

            // Test.
            TeamFactory.BuildSeasonAITeam(gameDataMgr, (FieldType)idx, teams[idx].teamID, 0, 1, 1, 
                                          0, teams[idx].teamPlayStyle, ((0 == idx) ? false : true));
            idx++;
        }
    }
}
