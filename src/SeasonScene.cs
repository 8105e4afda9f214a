/*
 * Runs the season-mode screen as a Unity component. On Start it registers with AppScene, then
 * builds the protocol object, the sub-scene manager and the UI, sets the game's maximum inning
 * from a table value, and picks the first sub-scene from SeasonManager.status. Each frame, Update
 * forwards to the sub-scene manager, and OnBack hands the back button to the current
 * SeasonSubScene. The public handlers move the shared SeasonManager singleton through its status,
 * series and round values. Each one then either switches the sub-scene state or loads
 * GamePlayScene.
 */
using UnityEngine;
using System;

public class SeasonScene : MonoBehaviour, IScene
{
    /// <summary>
    /// All three are set in Initialize and cleared back to null in Destroy, so they are null before
    /// Start and after destruction.
    /// </summary>
    public SeasonSceneProtocol sceneProtocol { get; private set; }
    public SeasonSceneUI       sceneUI       { get; private set; }
    public SeasonSceneManager  sceneMgr      { get; private set; }

    public UserBase userBase
    {
        get{ return UserBase.Inst; }
    }
    public SeasonManager seasonMgr
    {
        get{ return SeasonManager.Inst; }
    }
    public SeasonInfo seasonInfo
    {
        get{ return seasonMgr.seasonInfo; }
    }

    //---------------------------------------------------------------------
    // Unity Event
    //---------------------------------------------------------------------
    void Start()
    {
        AppScene.Push(this);
        Initialize();
    }
    void OnDestroy()
    {
        Destroy();
    }
    void Update()
    {
        // Frames before Initialize or after Destroy see a null manager and skip the update.
        if( sceneMgr != null ){
            sceneMgr.Update();
        }
    }
    public bool OnBack()
    {
        if( sceneMgr == null ){
            return false;
        }

        // サブシーンで戻るボタンが効くか
        var subScene = sceneMgr.currentObject as SeasonSubScene;
        // If the current object is not a SeasonSubScene, or it does not handle the press, the
        // scene reports the back press as unhandled.
        if( subScene != null ){
            if( subScene.OnBack() == true ){
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Every move request is accepted: subScene is ignored and true is returned.
    /// </summary>
    public bool OnMove( int subScene )
    {
        return true;
    }

    //---------------------------------------------------------------------
    // function
    //---------------------------------------------------------------------
    bool Initialize()
    {
        // Protocol クラス作成
        sceneProtocol = new SeasonSceneProtocol();

        // Protocol 初期化
        sceneProtocol.Initialize( this );

        // サブシーン管理
        sceneMgr = new SeasonSceneManager();
        // The manager must exist before AdjustScene runs, because AdjustScene calls ChangeState on
        // it. Both the protocol and the manager receive this scene as their owner.
        sceneMgr.Initialize( this );

        // シーンUI作成
        {
            // Sub-scenes reach the UI through scene.sceneUI, so it is created before AdjustScene
            // enters the first state.
            sceneUI = MainUI.ActiveUI<SeasonSceneUI>( UI.SeasonScene, new UIResc("Season/SeasonScene"), true, false );
            Debug.Assert( sceneUI != null );
        }

        // 最大イニング設定.
        Config.OnGameMaxInning( GameCommonTBL.GetData( GameCommonData.Season_GamePlay_MaxInning ) );

        // シーン状態確認
        AdjustScene();

        // Always true; Start discards the result.
        return true;
    }
    void Destroy()
    {
        // Each member is nulled after teardown, so a second call does nothing.
        if( sceneProtocol != null ){
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if( sceneMgr != null ){
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        if( sceneUI != null ){
            // The UI is released through MainUI.CleanUIs rather than through a call on sceneUI
            // itself.
            MainUI.CleanUIs();
            sceneUI = null;
        }
    }
    //---------------------------------------------------------------------
    // ハンドラ
    //---------------------------------------------------------------------
    /// <summary>
    /// シーン状態監視
    /// </summary>
    void AdjustScene()
    {
        // The persisted status decides where the scene resumes after being loaded, including on
        // return from GamePlayScene.
        switch( seasonMgr.status )
        {
        case SeasonStatus.None:
        case SeasonStatus.Create:
            // A fresh or just-created season with invalid data is marked Load_Info and sent to the
            // load sub-scene. Valid data goes straight to Playing and the main sub-scene.
            if( seasonMgr.isValid == false ){
                seasonMgr.OnStatus( SeasonStatus.Load_Info );
                sceneMgr.ChangeState( SeasonSubScene.Type.SeasonLoad, true );
            } else {
                seasonMgr.OnStatus( SeasonStatus.Playing );
                sceneMgr.ChangeState( SeasonSubScene.Type.SeasonMain, true );
            }
        break;

        case SeasonStatus.Load_Info:
        case SeasonStatus.Load_MyRecord:
        case SeasonStatus.Load_AIRecord:
        case SeasonStatus.Load_Schedule:
            // Any of the four load stages resumes in the same load sub-scene.
            sceneMgr.ChangeState( SeasonSubScene.Type.SeasonLoad, true );
        break;
 
        case SeasonStatus.Playing:
            sceneMgr.ChangeState( SeasonSubScene.Type.SeasonMain, true );
        break;

        case SeasonStatus.Result:
            sceneMgr.ChangeState( SeasonSubScene.Type.SeasonResult, true );
        break;

        case SeasonStatus.MatchResult:
        case SeasonStatus.MatchResultEx:
            sceneMgr.ChangeState( SeasonSubScene.Type.MatchResult, true );
        break;

        case SeasonStatus.MatchFinish:
            sceneMgr.ChangeState( SeasonSubScene.Type.MatchFinish, true );
        break;

        case SeasonStatus.HRDerbyPlaying:
            // A derby in progress resumes on the main sub-scene, not on a derby-specific one.
            sceneMgr.ChangeState( SeasonSubScene.Type.SeasonMain, true );
        break;

        case SeasonStatus.HRDerbyResult:
            sceneMgr.ChangeState( SeasonSubScene.Type.HRDerbyResult, true );
        break;

        case SeasonStatus.HRDerbyFinish:
            sceneMgr.ChangeState( SeasonSubScene.Type.HRDerbyFinish, true );
        break;
        default:
            Debug.LogErrorFormat("Unknown season status [{0}]", seasonMgr.status );
            // Debug.Break only pauses the editor; no state change is made for an unknown status.
            Debug.Break();
        break;
        }
    }

    /// <summary>
    /// 次のシリーズに進める
    /// </summary>
    public void OnNextRound( bool isReset = false )
    {
        // A finished series result ends the season at once, before missions or awards are
        // refreshed.
        if( seasonMgr.seriesType == SeasonSeries.SeriesResult ){
            sceneMgr.ChangeState( SeasonSubScene.Type.SeasonFinish, true );
            return;
        }
        // Values above 5 are logged and pause the editor, but processing continues.
        if( (int)seasonMgr.seriesType > 5 ){
            Debug.LogErrorFormat("Unknown series type[{0}]", seasonMgr.seriesType );
            Debug.Break();
        }

        seasonMgr.RefreshMissionInfo();
        seasonMgr.RefreshAwardPlayers(false);

        if( isReset == false ){
            // Without a reset, a pennant result just returns to the main sub-scene and the round
            // is not advanced.
            if( seasonInfo.seriesType == SeasonSeries.PennantResult ){
                sceneMgr.ChangeState( SeasonSubScene.Type.SeasonMain, true );
                return;
            }
        } else {
            // With a zero underlying series value and PennantResult next, the season is reset to
            // that pennant result. The mission clear count is zeroed, and the method stops on the
            // main sub-scene.
            if( (int)seasonInfo.seriesType == 0 ){
                if( seasonInfo.nextSeriesType == SeasonSeries.PennantResult ){
                    seasonMgr.Reset( seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting );
                    seasonMgr.missionMgr.NewMissionClear(0);
                    sceneMgr.ChangeState( SeasonSubScene.Type.SeasonMain, true );
                    return;
                }
            }

            // ペナント終了時
            if( seasonInfo.seriesType == SeasonSeries.PennantResult ){
                // The reset happens before the post-season check, so the post-season request is
                // sent with seriesType already advanced.
                seasonMgr.Reset( seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting );
                if( seasonInfo.isHasPostSeason == true ){
                    // ポストシーズンアラート 再計算
                    sceneProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
                    // Returns with no sub-scene change once the post-season info request has been
                    // sent.
                    return;
                }
                // With no post season, the reset is expected to have landed on SeasonResult.
                if( seasonInfo.seriesType != SeasonSeries.SeasonResult ){
                    Debug.LogErrorFormat("Invalid series type after pennant [{0}]", seasonInfo.seriesType );
                    Debug.Break();
                }
                sceneMgr.ChangeState( SeasonSubScene.Type.SeasonFinish, true );
                return;
            }

            if( seasonInfo.nextSeriesType == SeasonSeries.SeriesResult ){
                seasonMgr.Reset( seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting );
                sceneMgr.ChangeState( SeasonSubScene.Type.SeasonFinish, true );
                return;
            }

            // 次シーズンのシリーズ情報
            if( seasonInfo.seriesType == SeasonSeries.PostSeason_C && seasonInfo.nextSeriesType == SeasonSeries.PostSeason_B ){
                seasonMgr.Reset( seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting );
                if( seasonInfo.isHasPostSeason == false ){
                    Debug.LogError("post season is not available.");
                    Debug.Break();
                }
                seasonMgr.ApplyNextSeries( SeasonSeries.PostSeason_B );
            } else if( seasonInfo.seriesType == SeasonSeries.PostSeason_B && seasonInfo.nextSeriesType == SeasonSeries.PostSeason_A ){
                seasonMgr.Reset( seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting );
                if( seasonInfo.isHasPostSeason == false ){
                    Debug.LogError("post season info is missing.");
                    Debug.Break();
                }
                seasonMgr.ApplyNextSeries( SeasonSeries.PostSeason_A );
            } else if( seasonInfo.seriesType == SeasonSeries.PostSeason_A && seasonInfo.nextSeriesType == SeasonSeries.PostSeason_S ){
                seasonMgr.Reset( seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting );
                if( seasonInfo.isHasPostSeason == false ){
                    Debug.LogError("post season is not available.");
                    Debug.Break();
                }
                seasonMgr.ApplyNextSeries( SeasonSeries.PostSeason_S );
            } else {
                // Any other pairing simply resets to the next series and round without applying a
                // series.
                seasonMgr.Reset( seasonInfo.nextSeriesType, seasonInfo.nextRoundIndex, SeasonMatchStatus.Waiting );
            }
        }

        // Outside the pennant race, the post-season schedule decides whether the user still plays
        // in this series.
        if( seasonMgr.isPennantRace == false ){
            // 最終試合ユーザーかチェック
            Season.PostSeasonSchedule schedule = seasonMgr.postSeason.FindScheduleByUserMatch( seasonMgr.seriesType );
            // No schedule, or a schedule without the user, ends the series for the user here.
            if( schedule == null || schedule.isUserMatch == false ){
                sceneMgr.ChangeState( SeasonSubScene.Type.SeriesFinish, true );
                return;
            }
            // The schedule and the post-season state must agree that the series is ending before
            // play can continue; if they disagree, the series finish is shown.
            if( schedule.isSeriesEnding == true && seasonMgr.postSeason.IsSeriesEnding( seasonMgr.seriesType ) == false ){
                sceneMgr.ChangeState( SeasonSubScene.Type.SeriesFinish, true );
                return;
            }
        }

        // 次のシリーズに進める
        if( seasonMgr.ApplyNextRound() == false ){
            Debug.LogError("next round failed.");
            Debug.Break();
            return;
        }

        seasonMgr.OnStatus( SeasonStatus.Playing );

        sceneMgr.ChangeState( SeasonSubScene.Type.SeasonMain, true );
    }
    //=====================================================================
    // 試合決行!!
    //=====================================================================
    /// <summary>
    /// 通常試合.
    /// </summary>
    public void OnMatchStart()
    {
        // Both statuses are set before leaving the scene, so when the scene reloads, AdjustScene
        // maps Playing back to SeasonMain.
        seasonMgr.OnStatus( SeasonStatus.Playing );
        seasonMgr.OnMatchStatus( SeasonMatchStatus.Playing );

        GameData.OnMatchMode( Match.GameMode.Season );
        // The module type is derived from the match's play type through
        // Season.Utility.GetModuleType.
        seasonMgr.matchDataMgr.SetModuleType( Season.Utility.GetModuleType(seasonMgr.matchDataMgr.playType) );

        if( seasonMgr.isQuickPlay == true ){
            // Quick play shows a timed message whose callback, OnMatchQuick, simulates the match
            // inside this scene instead of loading the game scene.
            MessageUI.Active(911177, SystemDefine.SeasonAutoStartDelay, true, false, OnMatchQuick, true );
            return;
        }
        AppScene.Load( SceneType.GamePlayScene );
        AppSound.StopBGMSound();
    }
    /// <summary>
    /// 通常試合のクイック試合.
    /// </summary>
    public void OnMatchQuick()
    {
        // ローディング挟まないように.
        sceneMgr.ChangeState( SeasonSubScene.Type.MatchSimul, true );
    }

    //----------------------------------
    /// <summary>
    /// ホームランダービー開始確認を開く.
    /// </summary>
    public void OnHRDerbyOpen()
    {
        // The start box calls back into the MsgID overload of OnHRDerbyStart with the player's
        // choice.
        SeasonHRDerbyStartBoxUI.Open(OnHRDerbyStart);
    }
    /// <summary>
    /// [HRダービー開始 Yes/No]
    /// </summary>
    public void OnHRDerbyStart( MsgID id )
    {
        // Every choice except Ok is ignored.
        if( id != MsgID.Ok ){
            return;
        }

        // A waiting derby starts fresh, while one already in progress is reloaded through a
        // protocol request. Reaching the assert means the derby was neither waiting nor playing.
        if( seasonMgr.hrDerbyMgr.info.isWaiting == true ){
            OnHRDerbyStart();
            return;
        }
        if( seasonMgr.hrDerbyMgr.info.isPlaying == true ){
            sceneProtocol.OnSend_R_SEASON_HRDERBY_LOAD();
            return;
        }
        App.Utility.Assert( false );
    }
    /// <summary>
    /// [通常スタート]
    /// </summary>
    public void OnHRDerbyStart()
    {
        // HRDerbyPlaying makes AdjustScene resume on SeasonMain when the scene is loaded again.
        seasonMgr.OnStatus( SeasonStatus.HRDerbyPlaying );

        GameData.OnMatchMode( Match.GameMode.Season );
        seasonMgr.matchDataMgr.SetModuleType( Match.PlayModuleType.HomerunDerby );

        if( seasonMgr.isQuickHRDerby == true ){
            OnHRDerbyQuick();
            return;
        }
        // The derby manager prepares the match data from the season info before GamePlayScene is
        // loaded.
        seasonMgr.hrDerbyMgr.OnHRDerbyStart( seasonMgr.matchDataMgr, seasonMgr.seasonInfo );

        AppScene.Load( SceneType.GamePlayScene );
        AppSound.StopBGMSound();
    }
    /// <summary>
    /// [クイックスタート]
    /// </summary>
    public void OnHRDerbyQuick()
    {
        // The status is set again here because this method can also be called directly, not only
        // through OnHRDerbyStart.
        seasonMgr.OnStatus( SeasonStatus.HRDerbyPlaying );
        sceneMgr.ChangeState( SeasonSubScene.Type.HRDerbySimul, true );
    }

    //=====================================================================
    // オールスター
    //=====================================================================
    /// <summary>
    /// オールスターを飛ばす
    /// </summary>
    public void OnAllStarBreak()
    {
        MessageUI.Active( 911805, 3f, true, false );
        sceneProtocol.OnSend_N_SEASON_ALLSTAR_SKIP();
        // The all-star break is skipped by resetting to the pennant race one round past the
        // current roundIndex. For example, round 40 becomes round 41, and then that round is
        // applied.
        seasonMgr.Reset( SeasonSeries.PennantRace, seasonInfo.roundIndex + 1, SeasonMatchStatus.Waiting );
        seasonMgr.ApplyNextRound();
        sceneMgr.ChangeState( SeasonSubScene.Type.SeasonMain, true );
    }

    public void OnOpenMatchesResultBox()
    {
    }

    /// <summary>
    /// トップ
    /// </summary>
    public void OnMoveMain( MsgID id )
    {
        // Ok and Cancel both load the main menu; any other id leaves the scene as it is.
        if( id == MsgID.Ok ){
            AppScene.Load( SceneType.MainMenuScene );
            return;
        }
        if( id == MsgID.Cancel ){
            AppScene.Load( SceneType.MainMenuScene );
            return;
        }
    }
}
