/// <summary>
/// Adds two read-only accessors to IState's Enter, Execute and Exit: a TStateManager over
/// LoginSceneSeq and a LoginScene.
/// </summary>
public interface ILoginState : IState
{
	TStateManager<LoginSceneSeq> stateMgr
	{
		get;
	}

	LoginScene sceneMgr
	{
		get;
	}
}
