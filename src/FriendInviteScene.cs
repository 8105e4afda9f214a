/*
 * Runs the friend invite sub-scene. Enter activates its UI and draws it. Exit deactivates the UI
 * and drops the reference, so a later Apply does nothing.
 */
using System;

/// <summary>
/// Friend invite sub-scene: shows the invite page.
/// </summary>
public class FriendInviteScene : FriendSubScene
{
	private FriendInviteSceneUI ui;

	public FriendInviteScene(FriendScene root)
		: base(root, FriendSubScene.Type.Invite)
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.ui = (this.sceneUI.ActiveUI(FriendSubScene.Type.Invite) as FriendInviteSceneUI);
		this.Apply();
	}

	public override void Exit()
	{
		this.sceneUI.InActiveUI(FriendSubScene.Type.Invite);
		this.ui = null;
		base.Exit();
	}

	public void Apply()
	{
		if (this.ui != null)
		{
			this.ui.Apply();
		}
	}
}
