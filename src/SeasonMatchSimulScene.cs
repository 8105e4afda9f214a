/*
 * Runs a season match as a simulation inside Enter rather than over frames. Enter sets up the
 * shared Match instance from the season's match data, runs the simulator, sends the game-end
 * message, and switches straight to the MatchFinish sub-scene. Exit hides the waiting indicator
 * and destroys the Match instance.
 */
using UnityEngine;

public class SeasonMatchSimulScene : SeasonSubScene
{
    public SeasonMatchSimulScene( SeasonScene root ) : base( root, SeasonSubScene.Type.MatchSimul )
    {

    }

    /// <summary>
    /// Reads Match.Instance each time, so it follows whatever instance Initialize set up.
    /// </summary>
    private Match.GameManager gameMgr
    {
        get
        {
            return Match.Instance.gameMgr;
        }
    }

	public override void Enter()
	{
		base.Enter();

		WaitingUI.Active(true);
		Match.Instance.Initialize( seasonMgr.matchDataMgr, null, true );
		Match.Instance.Loading();
		if (seasonMgr.matchDataMgr.gameLoader != null)
			seasonMgr.matchDataMgr.gameLoader.ApplyMatchGame(gameMgr, true);
		if (null != gameMgr.gameKeeper)
		{
			// The static callback is assigned before OnSend_INGAME_GAMEEND runs below, so the end
			// of the game can reach the season protocol; without a gameKeeper it is not assigned
			// here.
			Match.GameKeeper.onSendGameEnd = SeasonMatchProtocol.OnSend_N_SEASON_INGAME_TURNEND;
		}

		Match.Instance.matchSimulator.Start();
		if (null != gameMgr.gameKeeper)
			gameMgr.gameKeeper.ResetSimul();
		Match.GameKeeper.OnSend_INGAME_GAMEEND();
		seasonMgr.OnStatus( SeasonStatus.MatchFinish );
		// The state change is the last step of Enter, after the match status has already been set
		// to MatchFinish.
		sceneMgr.ChangeState( SeasonSubScene.Type.MatchFinish, true );
	}

	public override void Execute()
	{

	}

	public override void Exit()
	{
		WaitingUI.Active(false);
		Match.Instance.Destroy();

		base.Exit();
	}

	/// <summary>
	/// Returns true without taking any other action.
	/// </summary>
	public override bool OnBack()
	{
		return true;
	}
}
