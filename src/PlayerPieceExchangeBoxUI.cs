/*
 * Fills the piece exchange screen from the PlayerPieceManager singleton's playerPieceData: one
 * list item per offered player, today's piece counts and the time left. Item buttons call back
 * into this box, which forwards the slot number or player uid to its owner's delegates.
 * FindPlayerPieceItem finds an item again by slot, player and enchant.
 */
using UnityEngine;

/// <summary>
/// Player piece exchange screen: the user's pieces today, the time left, and one list item a
/// player that the pieces can be exchanged for.
/// </summary>
public class PlayerPieceExchangeBoxUI : UIBase
{
	[SerializeField]	Unit.ScrollViewUI	uiList;
	[SerializeField]	UILabel				label_CurPiece;
	[SerializeField]	UILabel				label_TodayMaxPiece;
	[SerializeField]	UILabel				label_ExpireTime;

	public dgOnClickExchange	onClickExchange;
	public dgOnUIEvent			onClickExpandPiece;
	public dgOnUIEventArg1		onPlayerDetail;

	PlayerPieceManager pieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }

	/// <summary>
	/// The list is emptied before the null check. With no piece data the list stays empty and the
	/// labels keep their old text.
	/// </summary>
	public void Apply()
	{
		uiList.RemoveAll();

		PlayerPiece.PlayerPieceData data = pieceMgr.playerPieceData;
		if (data == null)
			return;

		foreach (PlayerPiece.PiecePlayerInfo info in data.lstPiecePlayer)
		{
			PlayerPieceListItem item = uiList.AddItem<PlayerPieceListItem>();
			if (item == null)
				continue;
			// Callbacks are hooked up before Apply, so the item is live as soon as it shows.
			item.onClickExchange = OnClickExchange;
			item.onClickDetail = OnPlayerDetail;
			item.Apply(info, info.slotNo);
			uiList.Reposition();
		}
		uiList.ResetPosition();

		SetTodayPieceInfo();
		SetExpireTime(data.expireTime.remainTime);
	}

	/// <summary>
	/// An item matches only when slot, player uid and enchant all agree. When none does, the result
	/// is null.
	/// </summary>
	public PlayerPieceListItem FindPlayerPieceItem(byte slotNo, int playerUID, byte enchant)
	{
		for (int i = 0; i < uiList.Count; ++i)
		{
			PlayerPieceListItem item = uiList.FindItem<PlayerPieceListItem>(i);
			if (item != null && item.SLOT_NO == slotNo && item.playerUID == playerUID && item.enchant == enchant)
				return item;
		}
		return null;
	}

	/// <summary>
	/// The hours come from TotalHours, so they run past 24. For example, 1 day 2 h 3 m 4 s shows as
	/// "26:03:04".
	/// </summary>
	public void SetExpireTime(System.TimeSpan expireTime)
	{
		UIUtil.SetLabel(label_ExpireTime, string.Format("{0:00}:{1:00}:{2:00}", (int)expireTime.TotalHours, expireTime.Minutes, expireTime.Seconds));
	}

	public void SetTodayPieceInfo()
	{
		PlayerPiece.PlayerPieceData data = pieceMgr.playerPieceData;
		if (data == null)
			return;
		UIUtil.SetLabel(label_CurPiece, data.curPiece.ToString());
		UIUtil.SetLabel(label_TodayMaxPiece, data.todayMaxPiece.ToString());
	}

	void OnClickExchange(byte slotNo)
	{
		if (onClickExchange != null)
			onClickExchange(slotNo);
	}

	void OnPlayerDetail(int playerUID)
	{
		if (onPlayerDetail != null)
			onPlayerDetail(playerUID);
	}

	public void OnClickExpandPiece()
	{
		if (onClickExpandPiece != null)
			onClickExpandPiece();
	}
}
