using UnityEngine;

/// <summary>
/// Auction recruit page's list of searched players, one row a player; a row click gives its player
/// id.
/// </summary>
public class AuctionPlayerValueListUI : UIBase
{
	[SerializeField]	Unit.ScrollViewUI	uiList;

	public Unit.ScrollViewUI	uiValueList		{ get { return uiList; } }

	public dgOnUIEventArg1		onClickValueListItem	{ get; set; }

	public override void Clear()
	{
		base.Clear();
		uiList.RemoveAll();
	}

	/// <summary>
	/// The players in the order the search gave them.
	/// </summary>
	public void ApplyDefaultList(Auction.RecruitInfo recruitInfo)
	{
		uiList.RemoveAll();
		foreach (int playerID in recruitInfo.lstPlayerID)
		{
			Auction.DefaultInfo info = recruitInfo.lstDefInfo.Find(x => x.playerID == playerID);
			AddItem(info != null ? info : new Auction.DefaultInfo { playerID = playerID });
		}
		uiList.ResetPosition();
	}

	/// <summary>
	/// The players sorted by price.
	/// </summary>
	public void Apply(Auction.RecruitInfo recruitInfo)
	{
		uiList.RemoveAll();
		foreach (Auction.DefaultInfo info in recruitInfo.lstSortByPrice)
			AddItem(info);
		uiList.ResetPosition();
	}

	void AddItem(Auction.DefaultInfo info)
	{
		AuctionListItemUI item = uiList.AddItem<AuctionListItemUI>();
		if (item == null)
			return;
		item.onClickValueListItem = OnClickValueListItem;
		item.ApplyValueListItem(info);
		uiList.Reposition();
	}

	void OnClickValueListItem(int playerID)
	{
		if (onClickValueListItem != null)
			onClickValueListItem(playerID);
	}
}
