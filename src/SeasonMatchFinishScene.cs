using UnityEngine;

/// <summary>
/// After the user's match (played or simulated): the round's other matches are simulated, the
/// round result is applied, and the match end is reported. The reply opens the match result.
/// </summary>
public class SeasonMatchFinishScene : SeasonSubScene
{
	public SeasonMatchFinishScene(SeasonScene root) : base(root, Type.MatchFinish) {}

	public override void Enter()
	{
		base.Enter();

		bool isAllStar = seasonMgr.isPlayAllStar;
		if (!seasonMgr.ApplyRoundFinish(true) || !seasonMgr.ApplyRoundResult()) {
			Debug.LogErrorFormat("Season round {0} finish failed", seasonMgr.roundNumber);
			Debug.Break();
			return;
		}

		if (isAllStar) {
			sceneProtocol.OnSend_R_SEASON_ALLSTAR_END();
		} else if (seasonMgr.isPennantRace) {
			sceneProtocol.OnSend_R_SEASON_MATCHEND();
		} else {
			sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND();
		}
	}

	public override bool OnBack()
	{
		return true;
	}
}
