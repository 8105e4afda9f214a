using System.Collections.Generic;
using UnityEngine;
using TeamManage.PlayerInven;

/// <summary>
/// The player inventory: the players of roster A, roster B or outside both, where players are
/// picked to be released or locked.
/// </summary>
public class PlayerInvenScene : TeamManageSubScene
{
	public PlayerInvenScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.PlayerInven, bRootScene, bBackScene)
	{
	}

	public PlayerInvenSceneUI invenUI { get; private set; }

	public ListState listState { get; private set; } = ListState.NonRoster;

	// uniqueIDs of the players picked for release or lock.
	public List<int> lstSelect { get; private set; } = new List<int>();

	public override void Enter()
	{
		base.Enter();

		if (null == this.invenUI)
		{
			this.invenUI = this.sceneUI.ActivePlayerInventoryUI();
			if (null != this.invenUI)
			{
				this.invenUI.onClickCard = this.OnClickCard;
				this.invenUI.onChangeState = this.ChangeState;
				this.invenUI.onClickRelease = this.OnClickRelease;
				this.invenUI.onClickLock = this.OnClickLock;
			}
		}

		this.Apply();
	}

	public override void Exit()
	{
		if (null != this.invenUI)
		{
			this.sceneUI.InactivePlayerInventoryUI();
			this.invenUI = null;
		}

		this.lstSelect.Clear();
		base.Exit();
	}

	public List<PlayerBase> GetPlayerList(ListState state)
	{
		switch (state)
		{
		case ListState.RosterA:
			return this.cardMgr.GetRosterPlayers(1);
		case ListState.RosterB:
			return this.cardMgr.GetRosterPlayers(2);
		default:
			return this.cardMgr.GetNonRosterPlayers();
		}
	}

	/// <summary>
	/// Redraws the list from the model and drops the selection of players no longer held.
	/// </summary>
	public void Apply()
	{
		this.lstSelect.RemoveAll(uid => null == this.cardMgr.FindCard(uid));

		if (null == this.invenUI)
			return;

		this.invenUI.Apply(this.listState, this.GetPlayerList(this.listState), this.lstSelect, this.cardMgr.cardCount, this.cardMgr.invenCount);
	}

	public void ChangeState(ListState state)
	{
		this.listState = state;
		this.lstSelect.Clear();
		this.Apply();
	}

	public void OnClickCard(int uID)
	{
		if (null == this.cardMgr.FindCard(uID))
			return;

		bool select = !this.lstSelect.Contains(uID);
		if (select)
			this.lstSelect.Add(uID);
		else
			this.lstSelect.Remove(uID);

		if (null != this.invenUI)
			this.invenUI.SetSelected(uID, select);
	}

	public void OnClickDetail(int uID)
	{
		if (null != this.cardMgr.FindCard(uID))
			PlayerDetailBoxUI.Open(uID, true);
	}

	/// <summary>
	/// Releases the picked players. Nothing picked, a player in a roster or a locked player is
	/// refused with a message and nothing is sent.
	/// </summary>
	public void OnClickRelease()
	{
		if (0 == this.lstSelect.Count)
		{
			MessageUI.Active(925257);
			return;
		}

		foreach (int uid in this.lstSelect)
		{
			PlayerBase pb = this.cardMgr.FindCard(uid);
			if (null == pb)
				continue;

			if (pb.IsIncludeToRoster() || pb.isLock)
			{
				MessageUI.Active(941020);
				return;
			}
		}

		this.sceneProtocol.OnSend_R_TEAMCARD_RELEASE(new List<int>(this.lstSelect));
		this.lstSelect.Clear();
	}

	/// <summary>
	/// Locks the picked players, or unlocks them when the first picked one is locked already.
	/// </summary>
	public void OnClickLock()
	{
		if (0 == this.lstSelect.Count)
		{
			MessageUI.Active(925257);
			return;
		}

		PlayerBase first = this.cardMgr.FindCard(this.lstSelect[0]);
		bool isLock = (null == first) || !first.isLock;
		this.sceneProtocol.OnSend_R_TEAMCARD_LOCK(new List<int>(this.lstSelect), isLock);
		this.lstSelect.Clear();
	}
}
