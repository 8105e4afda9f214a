/*
 * A lobby menu that turns each button press into a sub-scene type. Each public OnClick handler
 * passes a fixed TeamManageSubScene.Type to OnClickMenu, which plays the selection sound and
 * raises onClickMenu so the owner can act on it. Apply only writes the two count labels.
 */
using UnityEngine;

/// <summary>
/// Menu of the team management lobby. Each button reports the sub scene it leads to; the labels
/// show how full the player and staff inventories are.
/// </summary>
public class TeamManageLobbySceneUI : UIBase
{
	public delegate void dgOnClickMenu(TeamManageSubScene.Type type);
	public dgOnClickMenu onClickMenu;

	[SerializeField] UILabel label_PlayerCount;
	[SerializeField] UILabel label_StaffCount;

	public void Apply(int playerCount, int playerInvenCount, int staffCount, int staffInvenCount)
	{
		// Counts are shown as used/capacity exactly as given, with no clamping. For example, 37
		// players in a 50-slot inventory reads "37/50".
		UIUtil.SetLabel(label_PlayerCount, string.Format("{0}/{1}", playerCount, playerInvenCount));
		UIUtil.SetLabel(label_StaffCount, string.Format("{0}/{1}", staffCount, staffInvenCount));
	}

	void OnClickMenu(TeamManageSubScene.Type type)
	{
		// The sound plays even when no owner has subscribed.
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onClickMenu != null)
			onClickMenu(type);
	}

	/// <summary>
	/// Roster_A and Roster_B are separate types, so the two roster buttons report different sub
	/// scenes.
	/// </summary>
	public void OnClickRoster()			{ OnClickMenu(TeamManageSubScene.Type.Roster_A); }
	public void OnClickRosterB()		{ OnClickMenu(TeamManageSubScene.Type.Roster_B); }
	public void OnClickPlayerInven()	{ OnClickMenu(TeamManageSubScene.Type.PlayerInven); }
	public void OnClickTrade()			{ OnClickMenu(TeamManageSubScene.Type.PlayerTrade); }
	public void OnClickEnchant()		{ OnClickMenu(TeamManageSubScene.Type.PlayerEnchant); }
	public void OnClickTraining()		{ OnClickMenu(TeamManageSubScene.Type.PlayerTraining); }
	public void OnClickRankUp()			{ OnClickMenu(TeamManageSubScene.Type.PlayerRankUp); }
	public void OnClickEquip()			{ OnClickMenu(TeamManageSubScene.Type.EquipManage); }
	public void OnClickUniform()		{ OnClickMenu(TeamManageSubScene.Type.TeamUniform); }
	public void OnClickBadge()			{ OnClickMenu(TeamManageSubScene.Type.Badge); }
}
