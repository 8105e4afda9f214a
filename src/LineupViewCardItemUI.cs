using UnityEngine;

/// <summary>
/// One player's card in a lineup view list: the order name, the record and stamina of the line,
/// the selection mark and the lines that group the slots.
/// </summary>
public class LineupViewCardItemUI : UIBase
{
	[SerializeField] UILabel label_Order;
	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Record;
	[SerializeField] UISlider slider_Stamina;
	[SerializeField] UISprite sprite_Select;
	[SerializeField] GameObject goLine;
	[SerializeField] GameObject goEndLine;
	[SerializeField] BoxCollider boxCollider;

	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;

	public PlayerBase playerBase { get; private set; }
	public int uniqueID { get { return (playerBase == null) ? 0 : playerBase.uniqueID; } }
	public int playerID { get { return (playerBase == null) ? 0 : playerBase.playerID; } }

	public void Apply(LineupBoxSetInfo setInfo, LineupView.IPlayerInfo info, bool bSeason, bool bClickable)
	{
		playerBase = info.playerBase;

		UIUtil.SetLabel(label_Order, info.orderName);
		UIUtil.SetLabel(label_Name, (playerBase == null) ? string.Empty : playerBase.name);
		UIUtil.SetLabel(label_Record, info.record);
		// Stamina matters only across a season's games.
		UIUtil.SetActive(slider_Stamina, bSeason);
		if (slider_Stamina != null)
			slider_Stamina.value = info.stamina;
		if (boxCollider != null)
			boxCollider.enabled = bClickable;
	}

	/// <summary>
	/// Picks are kept by uniqueID, except in the auction view, which keeps them by playerID.
	/// </summary>
	public void SetSelected(LineupBoxSetInfo setInfo)
	{
		int id = (setInfo.contentsType == LineupView.ContentsType.Auction) ? playerID : uniqueID;
		UIUtil.SetActive(sprite_Select, setInfo.selPlayers.Contains(id));
	}

	public void SetLine(bool isActive)
	{
		UIUtil.SetActive(goLine, isActive);
	}

	public void SetEndLine(bool isActive)
	{
		UIUtil.SetActive(goEndLine, isActive);
	}

	public void OnClickCard()
	{
		if (onClickCard != null)
			onClickCard(uniqueID);
	}

	public void OnPressCard()
	{
		if (onPressCard != null)
			onPressCard(uniqueID);
	}
}
