/*
 * Turns the different ways a reward can be described into one item-box dialog. Each OpenDialog
 * overload converts its input into ItemUnit entries and passes them, along with a message, to
 * MessageItemBoxExtendUI.OpenDialog. Player and staff cards are not shown as items; only their
 * total count is added to the message.
 */
using System.Collections.Generic;

/// <summary>
/// The message box of rewards taken (missions, mail): the items shown in the item box
/// (MessageItemBoxExtendUI). Cards and staff taken are counted in the message.
/// </summary>
public static class MessageItemBoxUI
{
	public enum TYPE
	{
		Item,
	}

	public static MessageItemBoxExtendUI OpenDialog(List<ItemUnitEx> items, List<PlayerBase> players, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title)
	{
		// Passes no staff and no message, so when players are present the text becomes just "+N".
		return OpenDialog(items, players, null, msgType, onMsg, notiType, title, null);
	}

	public static MessageItemBoxExtendUI OpenDialog(TYPE type, int itemID, long itemCount, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title)
	{
		List<ItemUnitEx> items = new List<ItemUnitEx>();
		// The single item becomes a one-entry list; the type argument plays no part in building
		// it.
		items.Add(new ItemUnitEx(itemID, itemCount));
		return OpenDialog(items, null, null, msgType, onMsg, notiType, title, null);
	}

	public static MessageItemBoxExtendUI OpenDialog(List<ItemUnitEx> items, List<PlayerBase> players, List<StaffBase> staffs, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title, string msg)
	{
		List<ItemUnit> lstData = new List<ItemUnit>();
		// A null item list gives an empty box instead of an error.
		if (items != null)
		{
			for (int i = 0; i < items.Count; i++)
				lstData.Add(new ItemUnit(items[i].itemID, items[i].itemCount));
		}

		// Example: 2 players and 1 staff give 3, so "Reward" becomes "Reward (+3)" and an empty
		// msg becomes "+3". With no cards, msg passes through unchanged, even when it is null.
		int cardCount = (players != null ? players.Count : 0) + (staffs != null ? staffs.Count : 0);
		if (0 < cardCount)
			msg = string.IsNullOrEmpty(msg) ? string.Format("+{0}", cardCount) : string.Format("{0} (+{1})", msg, cardCount);

		return MessageItemBoxExtendUI.OpenDialog(lstData, msgType, onMsg, notiType, title, msg);
	}
}
