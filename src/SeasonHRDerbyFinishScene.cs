/*
 * Settles the home run derby when the season enters its finish sub-scene. Enter simulates every
 * round entry that has no result yet, and sends the derby end request only if none of them fails;
 * otherwise it logs an error and pauses the editor. OnFinish walks round numbers from 1 to the
 * maximum and, inside each round, order indices from 1 until GetRound returns null. OnResult
 * simulates both players, stores the outcome on the round and writes the round back to the
 * manager.
 */
using Season;
using UnityEngine;
using Match;

public class SeasonHRDerbyFinishScene : SeasonSubScene
{
    public SeasonHRDerbyFinishScene(SeasonScene root) : base(root, Type.HRDerbyFinish) { }

    HRDerbyManager hrDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }

    // SeasonSubScene Override
    public override void Enter()
    {
        base.Enter();

        if (OnFinish())
            sceneProtocol.OnSend_R_SEASON_HRDERBY_END();
        else {
            Debug.LogErrorFormat("{0}", "로컬 결과 처리에 문제 발생.");
            Debug.Break();
        }
    }

    public override void Exit() { base.Exit(); }

    public override bool OnBack() { return true; }

    // Private Function
    bool OnFinish()
    {
        bool isSuccess = true;
        for (int resultRound = 0; resultRound < hrDerbyMgr.info.noMaxRound; resultRound++)
        {
            int tempForedr = 1;
            HRDerbyRound hrRound = null;
            do
            {
                hrRound = hrDerbyMgr.rounds.GetRound((resultRound + 1), tempForedr++);
                // OnResult returns false for user-controlled rounds even after settling them, so
                // the OR with isUserCtrl keeps those rounds from failing the finish; any other
                // false clears isSuccess for the rest of the loop.
                if (null != hrRound && !hrRound.isResult)
                    isSuccess &= OnResult(hrRound) || hrRound.isUserCtrl;
            } while (null != hrRound);
        }

        return isSuccess;
    }

    bool OnResult(HRDerbyRound hrRound)
    {
        if (!hrRound.isValid)
        {
            Debug.LogErrorFormat("{0}{1}{2}", "Invalid HR.Derby Round Data.", hrRound.noRound, hrRound.playIndex);
            Debug.Break();

            return false;
        }

        int aways = 0;
        float awayScore = 0f;
        // If the simulation returns false, the player's homerun values are left untouched.
        if (Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.awayPlayer.player, out aways, out awayScore))
            hrRound.awayPlayer.SetHomerun(aways, awayScore);

        int homes = 0;
        float homeScore = 0f;
        if (Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.homePlayer.player, out homes, out homeScore))
        {
            // Ties go to the home player, so 5 to 5 becomes 6 to 5; if the away simulation failed,
            // aways is still 0, so a home result of 0 becomes 1.
            if (homes == aways)
                homes++;

            hrRound.homePlayer.SetHomerun(homes, homeScore);
        }

        hrRound.OnResult();
        hrDerbyMgr.rounds.SetPlayer(hrRound);
        if (hrRound.isUserCtrl)
            return false;

        return true;
    }
}
