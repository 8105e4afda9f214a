/*
 * Card view for a player in a list. Apply and Adjust first let the CardUI base take the player,
 * then SetUI fills the name, overall, roster mark and lock mark from playerBase. The info label
 * depends on infoGroup: TypeB shows the play style and any other group shows the main position.
 * SetInfoGroup can change the group later without redrawing the rest. Selection only toggles the
 * select sprite and isSelected, and a click reports the card's uniqueID through onClickUID.
 */
using UnityEngine;

/// <summary>
/// List card for one player in the inventory: name, overall and either positions (TypeA) or
/// play style (TypeB), with roster, lock and selection marks.
/// </summary>
public class ListTypePlayerCardUI : CardUI
{
	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Overall;
	[SerializeField] UILabel label_Info;
	[SerializeField] UILabel label_Roster;
	[SerializeField] UISprite sprite_Lock;
	[SerializeField] UISprite sprite_Select;

	/// <summary>
	/// Starts at TypeA, so the main position shows until SetInfoGroup is called.
	/// </summary>
	public TeamManage.PlayerInven.CardInfoGroup infoGroup { get; private set; } = TeamManage.PlayerInven.CardInfoGroup.TypeA;
	public bool isSelected { get; private set; }

	public override void Apply(PlayerBase player = null)
	{
		base.Apply(player);
		SetUI();
	}

	public override bool Adjust(PlayerBase player)
	{
		bool result = base.Adjust(player);
		SetUI();
		return result;
	}

	public void SetInfoGroup(TeamManage.PlayerInven.CardInfoGroup group)
	{
		infoGroup = group;
		// Redraws only the info label; with no player set it does nothing, and a later SetUI uses
		// the new group.
		SetInfoLabel();
	}

	/// <summary>
	/// The select type is ignored; only the on/off state matters for this card.
	/// </summary>
	public override void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
	{
		isSelected = isActive;
		UIUtil.SetActive(sprite_Select, isActive);
	}

	void SetUI()
	{
		// Nothing is drawn until a player is set, so the labels keep their earlier text.
		if (playerBase == null)
			return;

		UIUtil.SetLabel(label_Name, playerBase.name);
		UIUtil.SetLabel(label_Overall, playerBase.overall.ToString());
		UIUtil.SetActive(label_Roster, playerBase.IsIncludeToRoster());
		UIUtil.SetActive(sprite_Lock, playerBase.isLock);
		SetInfoLabel();
	}

	void SetInfoLabel()
	{
		if (playerBase == null)
			return;

		if (infoGroup == TeamManage.PlayerInven.CardInfoGroup.TypeB)
			UIUtil.SetLabel(label_Info, playerBase.playStyle.ToString());
		else
			UIUtil.SetLabel(label_Info, playerBase.mainPosition.ToString());
	}

	public void OnClickCard()
	{
		if (onClickUID != null)
			onClickUID(uniqueID);
	}
}
