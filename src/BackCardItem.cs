/*
 * Fills the back of a player card from a PlayerBase. Apply and Adjust both go through SetCardUI,
 * which writes the name, the overall and the stat rows. Apply also hides the selection and
 * condition marks. Adjust redraws only when the base class reports true.
 */
using UnityEngine;

/// <summary>
/// The back of a player card: name, overall and the stat rows of the player's side (pitcher or
/// batter).
/// </summary>
public class BackCardItem : CardUI
{
	[SerializeField]
	private UILabel label_Name;
	[SerializeField]
	private UILabel label_Overall;
	[SerializeField]
	private UISprite sprite_SelectBG;
	[SerializeField]
	private GameObject go_Condition;
	[SerializeField]
	private TeamManagePlayerStatCompareUI uiStat;

	public override void Apply(PlayerBase player = null)
	{
		base.Apply(player);

		// base.Apply has already run with the null player. Here the labels keep their old values
		// after the error is logged.
		if (player == null)
		{
			Debug.LogError("CardUI Apply error player null");
			return;
		}

		SetCardUI(player);
		SetSelected(false);
		SetConditionActive(false);
	}

	public override bool Adjust(PlayerBase player)
	{
		if (base.Adjust(player) == true)
		{
			SetCardUI(player);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The select type is ignored, so every kind of selection shows the same background.
	/// </summary>
	public override void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
	{
		UIUtil.SetActive(sprite_SelectBG, isActive);
	}

	public override void SetConditionActive(bool isActive)
	{
		UIUtil.SetActive(go_Condition, isActive);
	}

	public override void SetOverall(int overall)
	{
		UIUtil.SetLabel(label_Overall, overall.ToString());
	}

	private void SetCardUI(PlayerBase player)
	{
		UIUtil.SetLabel(label_Name, player.name);
		SetOverall(player.overall);
		if (uiStat != null)
		{
			// No second player is passed. isPitcher chooses between the pitcher and batter stat
			// rows.
			uiStat.Apply(player, null, player.isPitcher);
		}
	}
}
