using System;
using UnityEngine;

/// <summary>
/// Auction page of the user's own registrations: it forwards its list clicks to the delegates set
/// by PlayerRecruitAuctionSceneUI and shows how many of the register slots are used.
/// </summary>
public class AuctionRegistUI : UIBase
{
	[SerializeField]	UILabel		label_RegistCount;

	public dgAuctionPageChange		onChange			{ get; set; }
	public dgAuctionFavorite		onClickFavorite		{ get; set; }
	public dgAuctionRegistPlayer	onClickRegistItem	{ get; set; }
	public dgOnUIEvent				onClickRegistRecord	{ get; set; }
	public dgOnUIEventArg1			onClickDetail		{ get; set; }
	public Action<int>				onClickRegist		{ get; set; }

	public void AdjustRegistCount(int currCount, int maxCount)
	{
		UIUtil.SetLabel(label_RegistCount, string.Format("{0}/{1}", currCount, maxCount));
	}

	public void OnClickRecruitTap()
	{
		if (onChange != null)
			onChange(PlayerRecruit.AuctionState.Main);
	}

	public void OnClickFavoriteTap()
	{
		if (onChange != null)
			onChange(PlayerRecruit.AuctionState.Favorite);
	}

	public void OnClickRegistRecord()
	{
		if (onClickRegistRecord != null)
			onClickRegistRecord();
	}

	public void OnClickRegist(int uID)
	{
		if (onClickRegist != null)
			onClickRegist(uID);
	}
}
