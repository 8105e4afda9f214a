using System.Collections.Generic;

/// <summary>
/// The item message box for one item: the box of a list of items (MessageItemBoxExtendUI)
/// showing just that item.
/// </summary>
public static class MessageItemBoxExUI
{
	public static MessageItemBoxExtendUI OpenDialog(int itemID, long itemCount, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification,
		string title = null, string msg = null, string ok = null, string cancel = null)
	{
		List<ItemUnit> lstData = new List<ItemUnit>();
		lstData.Add(new ItemUnit(itemID, itemCount));
		return MessageItemBoxExtendUI.OpenDialog(lstData, msgType, onMsg, notiType, title, msg, ok, cancel);
	}
}
