/// <summary>
/// Asked when requests come faster than a person taps (MacroBlocker): the request goes on only
/// once the player confirms the box.
/// </summary>
public static class MacroCheckBoxUI
{
	public static MessageBoxUI Open(System.Action onPass)
	{
		return MessageBoxUI.Open(MsgType.OkCancel, (MsgID msg) =>
		{
			if (msg == MsgID.Ok && onPass != null)
				onPass();
		}, NotiType.Question);
	}
}
