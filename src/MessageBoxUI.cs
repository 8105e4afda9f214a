using UnityEngine;

/// <summary>
/// The app's message box: a title, a message, OK (and Cancel for MsgType.OkCancel) and the costs
/// the answer will spend. The answer closes the box, then the callback gets MsgID.Ok or
/// MsgID.Cancel. Back answers Cancel (OK on an OK-only box). One box is shown at a time; a new
/// Open replaces the one shown.
/// </summary>
public class MessageBoxUI : UIBase
{
	public enum MsgType
	{
		Ok = global::MsgType.Ok,
		OkCancel = global::MsgType.OkCancel,
	}

	[SerializeField] UILabel label_Title;
	[SerializeField] UILabel label_Message;
	[SerializeField] UILabel label_OK;
	[SerializeField] UILabel label_Cancel;
	[SerializeField] GameObject go_OneBtnGroup;
	[SerializeField] GameObject go_TwoBtnGroup;
	[SerializeField] UILabel label_Cash;
	[SerializeField] UILabel label_Money;
	[SerializeField] UILabel label_Point;
	[SerializeField] UISprite sprite_Icon;

	global::MsgType msgType;
	dgMsgInvoke onMsg;
	bool canBack = true;

	public NotiType notiType { get; private set; }

	public string title { get { return label_Title != null ? label_Title.text : null; } }
	public string message { get { return label_Message != null ? label_Message.text : null; } }

	//------------------------------------------------------------
	// Open.
	//------------------------------------------------------------
	/// <summary>
	/// Texts by string id (0 leaves one as it is); a cost below zero is not shown; icon_index names
	/// the icon's sprite by string id.
	/// </summary>
	public static MessageBoxUI Open(global::MsgType type, dgMsgInvoke onMsg, NotiType notiType, int title = 0, int msg = 0, int ok = 0, int cancel = 0,
		long cash = -1, long money = -1, long point = -1, int icon_index = 0)
	{
		MessageBoxUI ui = Open(type, onMsg, notiType, Text(title), Text(msg), Text(ok), Text(cancel), cash, money, point);
		if (ui != null && icon_index != 0)
			UIUtil.SetSprite(ui.sprite_Icon, Text(icon_index));
		return ui;
	}

	/// <summary>
	/// Texts as given (null leaves one as it is); a cost below zero is not shown.
	/// </summary>
	public static MessageBoxUI Open(global::MsgType type, dgMsgInvoke onMsg, NotiType notiType, string title, string msg, string ok = null, string cancel = null,
		long cash = -1, long money = -1, long point = -1)
	{
		MessageBoxUI ui = MainUI.ActiveUI<MessageBoxUI>(UI.MessageBox, new UIResc("MessageBoxUI"));
		if (ui == null)
			return null;
		ui.Apply(type, onMsg, notiType, title, msg, ok, cancel, cash, money, point);
		return ui;
	}

	public static MessageBoxUI Open(global::MsgType type, int msg, dgMsgInvoke onMsg = null, NotiType notiType = NotiType.Notification)
	{
		return Open(type, onMsg, notiType, 0, msg);
	}

	public static MessageBoxUI Open(MsgType type, int msg)
	{
		return Open((global::MsgType)type, msg);
	}

	public static MessageBoxUI Open(global::MsgType type, string msg, dgMsgInvoke onMsg = null)
	{
		return Open(type, onMsg, NotiType.Notification, null, msg);
	}

	/// <summary>
	/// canBack false: the back key leaves the box up, only its buttons answer.
	/// </summary>
	public static MessageBoxUI Open(global::MsgType type, string msg, bool canBack, dgMsgInvoke onMsg)
	{
		MessageBoxUI ui = Open(type, msg, onMsg);
		if (ui != null)
			ui.canBack = canBack;
		return ui;
	}

	/// <summary>
	/// Closes the box shown without an answer.
	/// </summary>
	public static void Close()
	{
		MainUI.InactiveUI<MessageBoxUI>(UI.MessageBox);
	}

	static string Text(int stringID)
	{
		return stringID == 0 ? null : Manage.Utility.GetString(stringID);
	}

	void Apply(global::MsgType type, dgMsgInvoke onMsg, NotiType notiType, string title, string msg, string ok, string cancel,
		long cash, long money, long point)
	{
		this.msgType = type;
		this.onMsg = onMsg;
		this.notiType = notiType;
		this.canBack = true;

		if (title != null)
			UIUtil.SetLabel(label_Title, title);
		if (msg != null)
			UIUtil.SetLabel(label_Message, msg);
		if (ok != null)
			UIUtil.SetLabel(label_OK, ok);
		if (cancel != null)
			UIUtil.SetLabel(label_Cancel, cancel);

		UIUtil.SetActive(go_OneBtnGroup, type != global::MsgType.OkCancel);
		UIUtil.SetActive(go_TwoBtnGroup, type == global::MsgType.OkCancel);

		SetCost(label_Cash, cash);
		SetCost(label_Money, money);
		SetCost(label_Point, point);
	}

	static void SetCost(UILabel label, long cost)
	{
		UIUtil.SetActive(label, 0 <= cost);
		if (0 <= cost)
			UIUtil.SetLabel(label, cost.ToString("N0"));
	}

	//------------------------------------------------------------
	// Answer.
	//------------------------------------------------------------
	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Answer(MsgID.Ok);
	}

	public void OnClickCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Answer(MsgID.Cancel);
	}

	public override bool Shuts()
	{
		if (canBack)
			Answer(msgType == global::MsgType.OkCancel ? MsgID.Cancel : MsgID.Ok);
		return true;
	}

	void Answer(MsgID id)
	{
		// The box closes first, so the callback may open the next one.
		dgMsgInvoke invoke = onMsg;
		onMsg = null;
		SetActive(false);
		if (invoke != null)
			invoke(id);
	}
}
