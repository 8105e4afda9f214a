/*
 * Friend-relation sub-scene that connects the relation tab UI to the server protocol: Enter wires
 * the UI's callbacks to handlers that send the matching request, cancel, confirm, deny or list
 * message, naming an entry by its division and index, or by its name for a new request.
 */
using System;

public class FriendRelationScene : FriendSubScene
{
    private FriendRelationSceneUI ui;

    public FriendRelationScene(FriendScene root)
		: base(root, FriendSubScene.Type.relation)
	{
	}

	public override void Enter()
	{
		base.Enter();
		this.ui = (this.sceneUI.ActiveUI(FriendSubScene.Type.relation) as FriendRelationSceneUI);
		this.ui.onCancel = new Action<FriendData>(this.OnCancel);
		this.ui.onAccept = new Action<FriendData>(this.OnAccept);
		this.ui.onDelete = new Action<FriendData>(this.OnDelete);
		this.ui.onRequest = new Action<FriendData>(this.OnRequest);
		this.ui.onRefresh = new Action(this.OnRefresh);
		this.Apply();
	}

	/// <summary>
	/// Reports the tab currently selected in the UI, read through the field that Enter sets.
	/// </summary>
	public FriendRelationSceneUI.Type GetType()
	{
		return this.ui.GetType();
	}

	public override void Exit()
	{
		this.sceneUI.InActiveUI(FriendSubScene.Type.relation);
		base.Exit();
	}

	public void Apply()
	{
		// Calls made before Enter has fetched the UI are ignored.
		if (this.ui != null)
		{
			this.ui.Apply();
		}
	}

    private void OnCancel(FriendData data)
	{
		this.sceneProtocol.OnSend_R_FRIEND_REQUEST_CANCEL(data.friendDivision, data.friendIndex);
	}

	private void OnAccept(FriendData data)
	{
		this.sceneProtocol.OnSend_R_FRIEND_CONFIRM(data.friendDivision, data.friendIndex);
	}

	private void OnDelete(FriendData data)
	{
		this.sceneProtocol.OnSend_R_FRIEND_REQUEST_DENY(data.friendDivision, data.friendIndex);
	}

	private void OnRequest(FriendData data)
	{
		this.sceneProtocol.OnSend_R_FRIEND_REQUEST(data.friendName);
	}

	private void OnRefresh()
	{
		this.sceneProtocol.OnSend_R_FRIEND_LIST();
	}
}
