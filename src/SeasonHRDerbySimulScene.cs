using UnityEngine;

/// <summary>
/// Quick home-run derby: no game scene is loaded; the finish scene simulates the rounds.
/// </summary>
public class SeasonHRDerbySimulScene : SeasonSubScene
{
	public SeasonHRDerbySimulScene(SeasonScene root) : base(root, Type.HRDerbySimul) {}

	public override void Enter()
	{
		base.Enter();

		seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
		sceneMgr.ChangeState(Type.HRDerbyFinish, true);
	}

	public override bool OnBack()
	{
		return true;
	}
}
