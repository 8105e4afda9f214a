using System;

/// <summary>
/// Base for the friend scene's states; the Type value is also the tab index of FriendSceneUI and
/// the id passed to AppScene on Enter.
/// </summary>
public class FriendSubScene : IState
{
	public enum Type
	{
		List,
		Invite,
		relation,
		Max
	}

	public FriendScene scene
	{
		get;
		private set;
	}

	public FriendSceneUI sceneUI
	{
		get
		{
			return this.scene.sceneUI;
		}
	}

	public FriendSceneProtocol sceneProtocol
	{
		get
		{
			return this.scene.sceneProtocol;
		}
	}

	public FriendSubScene.Type sceneType
	{
		get;
		private set;
	}

	public FriendSubScene(FriendScene root, FriendSubScene.Type eType)
	{
		this.scene = root;
		this.sceneType = eType;
	}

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
