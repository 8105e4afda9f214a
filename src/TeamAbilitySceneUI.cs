using UnityEngine;

/// <summary>
/// Screen of the team ability deck; the deck panel does the drawing and this passes its presses
/// on to the scene.
/// </summary>
public class TeamAbilitySceneUI : UIBase
{
	public System.Action onClickRosterAdd;
	public System.Action<Roster> onClickTeamAbilityRegist;

	[SerializeField] TeamAbilityDeckUI deckUI;

	public override void Init()
	{
		base.Init();
		if (deckUI != null)
		{
			deckUI.Init();
			deckUI.onClickRosterAdd = OnClickRosterAdd;
			deckUI.onClickTeamAbilityRegist = OnClickTeamAbilityRegist;
		}
	}

	public void Apply()
	{
		if (deckUI != null)
			deckUI.Apply();
	}

	public void RefreshEffect()
	{
		if (deckUI != null)
			deckUI.RefreshEffect();
	}

	void OnClickRosterAdd()
	{
		if (onClickRosterAdd != null)
			onClickRosterAdd();
	}

	void OnClickTeamAbilityRegist(Roster roster)
	{
		if (onClickTeamAbilityRegist != null)
			onClickTeamAbilityRegist(roster);
	}
}
