using UnityEngine;

/// <summary>
/// The team management lobby: a menu of the other sub scenes with a short team summary. Asks the
/// server for the lobby's event rates on entering.
/// </summary>
public class TeamManageLobbyScene : TeamManageSubScene
{
	public TeamManageLobbyScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.Lobby, bRootScene, bBackScene)
	{
	}

	public TeamManageLobbySceneUI lobbyUI { get; private set; }

	public override void Enter()
	{
		base.Enter();

		this.sceneMgr.SetActiveLobby(true);

		if (null == this.lobbyUI)
		{
			this.lobbyUI = this.sceneUI.ActiveLobbySceneUI();
			if (null != this.lobbyUI)
				this.lobbyUI.onClickMenu = this.OnClickMenu;
		}

		this.Refresh();

		this.sceneProtocol.OnSend_R_MANAGE_LOBBY_INFO();
	}

	public override void Exit()
	{
		this.sceneMgr.SetActiveLobby(false);

		if (null != this.lobbyUI)
		{
			this.sceneUI.InactiveLobbySceneUI();
			this.lobbyUI = null;
		}

		base.Exit();
	}

	public void Refresh()
	{
		if (null == this.lobbyUI)
			return;

		this.lobbyUI.Apply(this.cardMgr.cardCount, this.cardMgr.invenCount, this.staffMgr.staffCount, this.staffMgr.invenCount);
	}

	/// <summary>
	/// A menu press moves to that sub scene.
	/// </summary>
	private void OnClickMenu(TeamManageSubScene.Type type)
	{
		this.sceneMgr.Change(type, false);
	}
}
