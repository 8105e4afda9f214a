/*
 * Shows a popup that lists reward items with a title, a message and one or two buttons, then
 * reports the player's choice through a callback. OpenDialog creates one shared instance on first
 * use, and each call refreshes it through Apply. Apply stores the callback and the list, and
 * SetItem lays the items out in one of two grids using pooled objects. Button clicks, OnBreak and
 * Shuts all end in OnMessage, which hides the popup and fires the stored callback at most once per
 * Apply.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessageItemBoxExtendUI : UIBase {

	// static -------------------------------------------------------------
	public static MessageItemBoxExtendUI uiBox { get; set; }

	public static MessageItemBoxExtendUI OpenDialog(List<ItemUnit> lstData, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification,
		string title = null, string msg = null, string ok = null, string cancel = null)
	{
		// The instance is cached in uiBox, so later calls reuse it and only refresh its contents.
		if (uiBox == null)
			uiBox = MainUI.ActiveUI<MessageItemBoxExtendUI>(UI.MessageItemBoxEx, new UIResc("UI/MessageItemBoxExtend"), exclusive: true);
		if (uiBox != null)
			uiBox.Apply(lstData, msgType, onMsg, notiType, title, msg, ok, cancel);
		return uiBox;
	}

	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_Message;
	[SerializeField] private GameObject OneBtn;
	[SerializeField] private GameObject TwoBtn;

	[Header("Group1")]
	[SerializeField] private UIGrid uiGrid1;
	[Header("Group2")]
	[SerializeField] private UIScrollView uiScrollView;
	[SerializeField] private UIGrid uiGrid2;

	[SerializeField] private GameObject goItem;

	private List<ItemUnit> lstData;

	private GameObjectPool goPool;

	private dgMsgInvoke onMessage { get; set; }

	// base method -------------------------------------------------------------
	public override void Init()
	{
		base.Init();
		// SetItem relies on goPool. If MakeComponent returns null, the list below is not created.
		goPool = GameObjectPool.MakeComponent(gameObject, goItem, 5, 1);
		if (goPool == null) return;
		lstData = new List<ItemUnit>();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnBreak();
		return true;
	}

	public void Apply(List<ItemUnit> lstData, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		UIUtil.SetActive(this, true);

		onMessage = onMsg;

		// Any MsgType other than Ok and OkCancel leaves both button groups and their labels as
		// they were.
		switch (msgType) {
		case MsgType.Ok:
			OneBtn.SetActive(true);
			TwoBtn.SetActive(false);
			if (string.IsNullOrEmpty(ok))		ok = Manage.Utility.GetString(900081);
			UIUtil.SetLabel(OneBtn, Module1.kh<string>(2610798569u), ok);
			break;
		case MsgType.OkCancel:
			OneBtn.SetActive(false);
			TwoBtn.SetActive(true);
			if (string.IsNullOrEmpty(ok))		ok = Manage.Utility.GetString(900081);
			UIUtil.SetLabel(TwoBtn, Module1.kf<string>(2679480557u), ok);
			if (string.IsNullOrEmpty(cancel))	cancel = Manage.Utility.GetString(900082);
			UIUtil.SetLabel(TwoBtn, Module1.kg<string>(3882348671u), cancel);
			break;
		}

		// The title is only replaced when it is empty. Notification and Question share one
		// fallback string id, and Alert uses another.
		switch (notiType) {
		case NotiType.Alert:
			if (string.IsNullOrEmpty(title))	title = Manage.Utility.GetString(900087);
			break;
		case NotiType.Notification:
			if (string.IsNullOrEmpty(title))	title = Manage.Utility.GetString(900088);
			break;
		case NotiType.Question:
			if (string.IsNullOrEmpty(title))	title = Manage.Utility.GetString(900088);
			break;
		}
		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_Message, msg);

		// The caller's list is kept by reference, not copied.
		this.lstData = lstData;
		SetItem();
	}

	private void SetItem()
	{
		// Returning both grids' pooled children first keeps items from an earlier Apply out of the
		// new layout.
		goPool.Remove(uiGrid1.gameObject);
		goPool.Remove(uiGrid2.gameObject);

		// More than five items go into the scrolling grid: 6 items fill uiGrid2 inside
		// uiScrollView, while 5 or fewer use the fixed uiGrid1.
		if (lstData.Count > 5) {
			UIUtil.SetActive(uiScrollView, true);
			UIUtil.SetActive(uiGrid1, false);

			foreach (var Data in lstData) {
				GameObject go = goPool.AddChild(uiGrid2.gameObject);
				// Entries whose pooled object or RewardItemBoxItem component is missing are
				// skipped, so the grid can show fewer entries than the list holds.
				if (go == null) continue;
				RewardItemBoxItem script = go.GetComponent<RewardItemBoxItem>();
				if (script == null) continue;
				script.Apply(Data);
			}
			uiScrollView.ResetPosition();
			uiGrid2.Reposition();
		} else {
			UIUtil.SetActive(uiScrollView, false);
			UIUtil.SetActive(uiGrid1, true);

			foreach (var Data in lstData) {
				GameObject go1 = goPool.AddChild(uiGrid1.gameObject);
				if (go1 == null) continue;
				RewardItemBoxItem script = go1.GetComponent<RewardItemBoxItem>();
				if (script == null) continue;
				script.Apply(Data);
			}
			uiGrid1.Reposition();
		}
	}

	/// <summary>
	/// Hides the popup first, then clears the callback and fires it once, so a later close or click
	/// cannot report a second choice for the same dialog.
	/// </summary>
	private void OnMessage(MsgID msgID)
	{
		SetActive(false);
		dgMsgInvoke invoke = onMessage;
		onMessage = null;
		if (invoke != null) invoke(msgID);
	}

	public void OnBreak()
	{
		// Closing from outside still reports a choice, based on which button group is showing.
		// OneBtn gives Ok and TwoBtn gives Cancel, and if neither is active nothing fires.
		if (OneBtn != null && OneBtn.activeSelf)
			OnMessage(MsgID.Ok);
		else if (TwoBtn != null && TwoBtn.activeSelf)
			OnMessage(MsgID.Cancel);
	}

	public void OnClick_Ok()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		UIUtil.SetActive(this, false);
		OnMessage(MsgID.Ok);
	}

	public void OnClick_Cancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnMessage(MsgID.Cancel);
	}

}
