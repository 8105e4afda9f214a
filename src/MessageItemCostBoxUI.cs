/*
 * Shows a dialog with one item (icon, count and name), a title, a message, optional currency costs
 * and one or two buttons, then reports the user's choice to a single callback. Callers use
 * OpenDialog, which gets the instance from MainUI and fills it through Apply. Apply stores the
 * handler, and OnClick_Ok, OnClick_Cancel and OnBreak later reach it through OnMessage. The
 * handler is the only state kept between Apply and the answer, and Init and Clear both reset it.
 */
using UnityEngine;

public class MessageItemCostBoxUI : UIBase
{
	[SerializeField]
	private Unit.ItemUnitUX		uiItemUnit;

	[SerializeField]
	private UILabel				label_ItemName;

	[SerializeField]
	private UILabel				label_Title;

	[SerializeField]
	private UILabel				label_Message;

	[SerializeField]
	private GameObject			go_CostGroup;

	[SerializeField]
	private GameObject			OneBtn;

	[SerializeField]
	private GameObject			TwoBtn;

	private dgMsgInvoke			onMessage { get; set; }

	/// <summary>
	/// Returns null without applying anything when MainUI.ActiveUI gives no instance, so callers
	/// must check. Cost arguments default to -1, which SetCostInfo treats as leaving that currency
	/// untouched.
	/// </summary>
	public static MessageItemCostBoxUI OpenDialog(int itemId, int itemcount, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		MessageItemCostBoxUI messageItemCostBoxUI = MainUI.ActiveUI<MessageItemCostBoxUI>(UI.MessageItemCostBox, new UIResc(Module1.kh<string>(3826682215u)));
		if (messageItemCostBoxUI != null)
		{
			messageItemCostBoxUI.Apply(itemId, itemcount, msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, nMileage);
		}
		return messageItemCostBoxUI;
	}

	/// <summary>
	/// Only _eqBase.itemID is read and the count is fixed at 1. _eqBase is dereferenced only once
	/// an instance was obtained.
	/// </summary>
	public static MessageItemCostBoxUI OpenDialog(EquipBase _eqBase, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType = NotiType.Notification, string title = null, string msg = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		MessageItemCostBoxUI messageItemCostBoxUI = MainUI.ActiveUI<MessageItemCostBoxUI>(UI.MessageItemCostBox, new UIResc(Module1.kg<string>(3009452378u)));
		if (messageItemCostBoxUI != null)
		{
			messageItemCostBoxUI.Apply(_eqBase.itemID, 1, msgType, onMsg, notiType, title, msg, ok, cancel, nCash, nGold, nMileage);
		}
		return messageItemCostBoxUI;
	}

	public override void Init()
	{
		base.Init();
		onMessage = null;
		uiItemUnit.Init(new UIResc(AppResc.uiItemUnit128EQ));
	}

	public override void Clear()
	{
		onMessage = null;
		base.Clear();
	}

	/// <summary>
	/// Closing from outside still counts as an answer: OnBreak picks the result from the visible
	/// button layout. True is returned whether or not a callback ran.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnBreak();
		return true;
	}

	/// <summary>
	/// Empty or null button texts and titles fall back to string-table entries. For a msgType other
	/// than Ok and OkCancel, both button groups keep their earlier visibility and text. For a
	/// notiType outside the three handled ones, title is passed through as given, possibly null.
	/// </summary>
	public void Apply(int itemId, int itemcount, MsgType msgType, dgMsgInvoke onMsg, NotiType notiType, string title = null, string msg = null, string ok = null, string cancel = null, long nCash = -1, long nGold = -1, long nMileage = -1)
	{
		if (onMessage != null)
		{
			onMessage = null;
		}

		// If the dialog is applied again before the user answers, the earlier caller's handler is
		// replaced and never invoked.
		onMessage = onMsg;

		if (msgType == MsgType.Ok)
		{
			OneBtn.SetActive(value: true);
			TwoBtn.SetActive(value: false);
			ok = string.IsNullOrEmpty(ok) ? Manage.Utility.GetString(900081) : ok;
			UIUtil.SetLabel(OneBtn, Module1.ki<string>(1656110944u), ok);
		}
		else if (msgType == MsgType.OkCancel)
		{
			OneBtn.SetActive(value: false);
			TwoBtn.SetActive(value: true);
			ok = string.IsNullOrEmpty(ok) ? Manage.Utility.GetString(900081) : ok;
			UIUtil.SetLabel(TwoBtn, Module1.kf<string>(2679480557u), ok);
			cancel = string.IsNullOrEmpty(cancel) ? Manage.Utility.GetString(900082) : cancel;
			UIUtil.SetLabel(TwoBtn, Module1.kh<string>(2366865328u), cancel);
		}

		if (notiType == NotiType.Alert)
		{
			title = string.IsNullOrEmpty(title) ? Manage.Utility.GetString(900087) : title;
		}
		else if (notiType == NotiType.Notification)
		{
			title = string.IsNullOrEmpty(title) ? Manage.Utility.GetString(900088) : title;
		}
		else if (notiType == NotiType.Question)
		{
			title = string.IsNullOrEmpty(title) ? Manage.Utility.GetString(900088) : title;
		}

		UIUtil.SetLabel(label_Title, title);
		UIUtil.SetLabel(label_Message, msg);
		SetItemInfo(itemId, itemcount);
		SetCostInfo(nCash, nGold, nMileage);
	}

	/// <summary>
	/// Hides the dialog and drops the handler before invoking it, so the callback fires at most
	/// once per Apply even if both a click and a close arrive.
	/// </summary>
	private void OnMessage(MsgID msgID)
	{
		SetActive(active: false);
		if (onMessage != null)
		{
			dgMsgInvoke handler = onMessage;
			onMessage = null;
			handler(msgID);
		}
	}

	/// <summary>
	/// The single-button layout reports Ok and the two-button layout reports Cancel. If neither
	/// group is active, no callback fires and the dialog stays visible.
	/// </summary>
	public void OnBreak()
	{
		if (OneBtn != null && OneBtn.activeSelf)
		{
			OnMessage(MsgID.Ok);
		}
		else if (TwoBtn != null && TwoBtn.activeSelf)
		{
			OnMessage(MsgID.Cancel);
		}
	}

	public void OnClick_Ok()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		OnMessage(MsgID.Ok);
	}

	public void OnClick_Cancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnMessage(MsgID.Cancel);
	}

	private void SetItemInfo(int itemID, int itemCount)
	{
		// The item unit is applied even when ItemTBL has no entry; in that case label_ItemName
		// keeps whatever text it had.
		uiItemUnit.Apply(new ItemUnit(itemID, itemCount));
		ItemTBLData data = ItemTBL.GetData(itemID);
		if (data != null)
		{
			UIUtil.SetLabel(label_ItemName, data.itemName);
		}
	}

	/// <summary>
	/// Each currency is drawn only when its amount is not -1. Nothing here hides or clears a
	/// currency, so -1 leaves its label and icon as an earlier Apply set them. Children of
	/// go_CostGroup are found by name, and a missing child is skipped. For example, cash 500 with
	/// the others -1 updates only the cash label, to GetMoneyText(500), its icon and string 900415.
	/// </summary>
	private void SetCostInfo(long cash, long gold, long mileage)
	{
		if (cash != -1)
		{
			UILabel cashLabel = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, Module1.kf<string>(1794520092u));
			if (cashLabel != null)
			{
				UIUtil.SetLabel(cashLabel, Manage.Utility.GetMoneyText(cash));
			}

			UISprite cashIcon = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, Module1.ki<string>(532957347u));
			if (cashIcon != null)
			{
				cashIcon.spriteName = Module1.kg<string>(2870722259u);
			}

			UIUtil.SetLabel(go_CostGroup, Module1.kf<string>(3559241637u), 900415);
		}

		if (gold != -1)
		{
			UILabel goldLabel = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, Module1.ke<string>(3320498770u));
			if (goldLabel != null)
			{
				UIUtil.SetLabel(goldLabel, Manage.Utility.GetMoneyText(gold));
			}

			UISprite goldIcon = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, Module1.kh<string>(2515159980u));
			if (goldIcon != null)
			{
				goldIcon.spriteName = Module1.kg<string>(2101720890u);
			}

			UIUtil.SetLabel(go_CostGroup, Module1.kh<string>(775486625u), 900415);
		}

		// Unlike cash and gold, this branch sets no label to string 900415.
		if (mileage != -1)
		{
			UILabel mileageLabel = GameObjectUtil.FindChildComponentByName<UILabel>(go_CostGroup.transform, Module1.kh<string>(2663454632u));
			if (mileageLabel != null)
			{
				UIUtil.SetLabel(mileageLabel, Manage.Utility.GetMoneyText(mileage));
			}

			UISprite mileageIcon = GameObjectUtil.FindChildComponentByName<UISprite>(go_CostGroup.transform, Module1.kh<string>(2515159980u));
			if (mileageIcon != null)
			{
				mileageIcon.spriteName = Module1.ki<string>(278363561u);
			}
		}
	}
}
