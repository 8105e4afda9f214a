/*
 * Sub-scene that, on entry, sends the request matching the manager's load status: season info, own
 * record, AI record, or schedule. For the schedule step, post-season types and SeriesResult
 * request post-season info. Pennant-race types move straight to the next round with no request.
 * SeasonResult, SeasonEnd and unknown types only log an error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;


public class SeasonLoadScene : SeasonSubScene
{
    public SeasonLoadScene(SeasonScene root): base(root, SeasonSubScene.Type.SeasonLoad) {}

    public override void Enter()
    {
        base.Enter();

        switch (seasonMgr.status) {
        case SeasonStatus.Load_Info:		sceneProtocol.OnSend_R_SEASON_INFO();		break;
        case SeasonStatus.Load_MyRecord:	sceneProtocol.OnSend_R_SEASON_RECORD_I();	break;
        case SeasonStatus.Load_AIRecord:	sceneProtocol.OnSend_R_SEASON_RECORD_AI();	break;
        case SeasonStatus.Load_Schedule:
            switch (seasonMgr.seriesType) {
            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
            case SeasonSeries.SeriesResult:sceneProtocol.OnSend_R_SEASON_POSTSEASON_INFO();       break;
            case SeasonSeries.SeasonResult:
            case SeasonSeries.SeasonEnd:
            default:
                Debug.LogErrorFormat("Invalid load for '{0}'", seasonMgr.seriesType);
                break;
            case SeasonSeries.PennantRace:
            case SeasonSeries.PennantResult:
                scene.OnNextRound(false);
                break;
            }
            break;
        // Any unhandled status pauses the editor and sends nothing.
        default: Debug.Break(); break;
        }
    }

    public override void Exit()
    {
        base.Exit();
    }

    public override bool OnBack() { return true; }
}
