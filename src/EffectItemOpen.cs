/// <summary>
/// Opening a box item from the mailbox: what came out of it, shown in the item box under the
/// opened item's name (untitled when the open names no item, as a package's does not).
/// </summary>
public static class EffectItemOpen
{
	public static MessageItemBoxExtendUI Open(int openItemID, ItemUnitsEx obtainItems)
	{
		ItemTBLData itemData = (0 < openItemID) ? ItemTBL.GetData(openItemID) : null;
		string title = (itemData != null) ? Manage.Utility.GetString(itemData.itemName) : null;

		AppSound.PlayUISound(UIEffectSound.Card_Draft_Open);
		return MessageItemBoxUI.OpenDialog(obtainItems != null ? obtainItems.items : null, null, MsgType.Ok, null, NotiType.Notification, title);
	}
}
