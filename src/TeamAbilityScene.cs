using UnityEngine;

/// <summary>
/// The team ability (badge) deck of roster A and roster B: shows each roster's registered
/// abilities and registers a changed deck with the server.
/// </summary>
public class TeamAbilityScene : TeamManageSubScene
{
	public TeamAbilityScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.Badge, bRootScene, bBackScene)
	{
	}

	public TeamAbilitySceneUI abilityUI { get; private set; }

	public override void Enter()
	{
		base.Enter();

		if (null == this.abilityUI)
		{
			this.abilityUI = this.sceneUI.ActiveTeamAbilitySceneUI();
			if (null != this.abilityUI)
			{
				this.abilityUI.onClickRosterAdd = this.OnClickRosterAdd;
				this.abilityUI.onClickTeamAbilityRegist = this.OnClickTeamAbilityRegist;
			}
		}

		this.Refresh();

		this.sceneProtocol.OnSend_R_TEAM_ABILITY_INFO();
	}

	public override void Exit()
	{
		if (null != this.abilityUI)
		{
			this.sceneUI.InactiveTeamAbilitySceneUI();
			this.abilityUI = null;
		}

		base.Exit();
	}

	public void Refresh()
	{
		if (null != this.abilityUI)
			this.abilityUI.Apply();
	}

	public void RefreshEffect()
	{
		if (null != this.abilityUI)
			this.abilityUI.RefreshEffect();
	}

	/// <summary>
	/// A second roster is bought only while one more may be added; otherwise a message says so.
	/// </summary>
	private void OnClickRosterAdd()
	{
		if (Roster.IsAddable())
			Net.GProtocol.OnSend_R_ROSTER_PURCHASE(this.rosterMgr.rosterCount + 1);
		else
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170, 0, 0, -1L, -1L, -1L);
	}

	private void OnClickTeamAbilityRegist(Roster roster)
	{
		if (null != roster)
			this.sceneProtocol.OnSend_R_TEAM_ABILITY_REGIST(roster);
	}
}
