using UnityEngine;

/// <summary>
/// Tells that a team ability is finished and its reward given: the ability's name and icon, and
/// Ok to close.
/// </summary>
public class TeamAbilityRewardMessageUI : UIBase
{
	[SerializeField] UILabel label_Name;
	[SerializeField] UISprite sprite_Icon;

	public override bool Shuts()
	{
		OnClickOK();
		return true;
	}

	public void Apply(TeamAbilityData data)
	{
		if (data == null)
			return;

		UIUtil.SetLabel(label_Name, Manage.Utility.GetString(data.name));
		UIUtil.SetSprite(sprite_Icon, data.icon, true);
	}

	public void OnClickOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetActive(false);
	}

	public static void Open(TeamAbilityData data)
	{
		TeamAbilityRewardMessageUI ui = MainUI.ActiveUI<TeamAbilityRewardMessageUI>(UI.TeamAbilityRewardMessageUI, new UIResc("TeamAbilityRewardMessageUI"));
		if (ui != null)
			ui.Apply(data);
	}
}
