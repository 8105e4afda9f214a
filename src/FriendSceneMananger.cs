using System;

/// <summary>
/// The friend scene's state machine: list, invite and relation.
/// </summary>
public class FriendSceneMananger : TStateManager<FriendSubScene.Type>
{
	public FriendSceneMananger() : base(null)
	{
	}

	public FriendScene scene
	{
		get;
		private set;
	}

	public FriendSubScene currentScene
	{
		get
		{
			return this.currentObject as FriendSubScene;
		}
	}

	/// <summary>
	/// Returns false and registers no states when obj is not a FriendScene.
	/// </summary>
	public bool Initialize(IScene obj)
	{
		this.scene = (obj as FriendScene);
		if (null == this.scene)
		{
			return false;
		}
		base.Initialize();
		base.Add(FriendSubScene.Type.List, new FriendListScene(this.scene));
		base.Add(FriendSubScene.Type.Invite, new FriendInviteScene(this.scene));
		base.Add(FriendSubScene.Type.relation, new FriendRelationScene(this.scene));
		return true;
	}

	public void Destroy()
	{
		if (null != this.scene)
		{
			base.Destroy();
			this.scene = null;
		}
	}

	public bool OnBack()
	{
		if (this.currentScene == null)
		{
			return false;
		}
		return this.currentScene.OnBack();
	}
}
