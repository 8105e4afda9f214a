/// <summary>
/// Base state for the team-creation steps, giving access to the scene's UI and protocol. Enter
/// reports its Type number to AppScene, and OnBack returns false by default.
/// </summary>
public class TeamCreateSubScene : IState
{
	public enum Type
	{
		TeamSelect,
		TeamName,
		TeamNation,
		Final,
		/// <summary>
		/// Max marks the end of the list and is not registered as a state.
		/// </summary>
		Max,
	}

	public TeamCreateSubScene(TeamCreateScene root, Type eType)
	{
		this.scene = root;
		this.sceneType = eType;
	}

	public TeamCreateScene scene  { get; private set; }
	public TeamCreateSceneUI sceneUI
	{
		get { return scene.sceneUI;  }
	}
	public TeamCreateSceneProtocol sceneProtocol
	{
		get { return scene.sceneProtocol; }
	}
	
	public Type			sceneType { get; private set; }
	
	public virtual void Enter()
	{
		AppScene.Change((int)this.sceneType);
	}
	
	public virtual void Exit()
	{
	
	}
	
	public virtual void Execute()
	{	
	
	}
	
	public virtual bool OnBack()
	{
		return false;	
	}	
}
