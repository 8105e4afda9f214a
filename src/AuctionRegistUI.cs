using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Auction page of the user's own registrations: it forwards its list clicks to the delegates set
/// by PlayerRecruitAuctionSceneUI and shows how many of the register slots are used, and lists the
/// cards that may be put up for sale (those in no roster); a tap on one registers it.
/// </summary>
public class AuctionRegistUI : UIBase
{
	[SerializeField]	UILabel		label_RegistCount;
	[SerializeField]	Unit.ScrollViewUI	uiRecordList;
	[SerializeField]	AuctionRegistListUI	uiRegistList;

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

	/// <summary>
	/// The user's listings, a row each; a row's fail button takes its card back.
	/// </summary>
	public void ApplyRecord(List<Auction.DefaultRegistInfo> lstInfo)
	{
		uiRecordList.RemoveAll();
		foreach (Auction.DefaultRegistInfo info in lstInfo)
		{
			AuctionRecruitRegistListItem item = uiRecordList.AddItem<AuctionRecruitRegistListItem>();
			if (item == null)
				continue;
			item.onClickFail = OnClickFail;
			item.Apply(info);
		}
		uiRecordList.Reposition();

		// The list's Init makes its pool and selection once; a row's tap registers its card.
		uiRegistList.Init();
		uiRegistList.onClickRegistItem = info => OnClickRegist(info.uID);
		uiRegistList.onClickDetail = uID => { if (onClickDetail != null) onClickDetail(uID); };
		uiRegistList.ClearList();
		uiRegistList.Apply(Singleton<CardManager>.Inst.GetNonRosterPlayers());
	}

	// The row has copied its listing into the manager's selection before this runs.
	void OnClickFail()
	{
		if (onClickRegistItem != null)
			onClickRegistItem(Singleton<AuctionManager>.Inst.registInfo.selectInfo);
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
