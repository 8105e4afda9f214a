/*
 * Shows a confirmation box for spending an item. The static Open overloads activate the shared box
 * and pass their parameters to Apply. Apply stores them and redraws the owned/needed counts, the
 * descriptions and the optional play-style icon. Init hooks SetItemInfo to the shop-close refresh,
 * and Clear unhooks it. OnOk re-reads stock: if short, it hides the box and asks about moving to
 * the item shop; otherwise it forwards Ok to the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class MessageItemUseBoxUI : UIBase
{
	[SerializeField] private Unit.StringUIs uiStrings;
	[SerializeField] private UILabel		label_Desc1;
	[SerializeField] private UILabel		label_Desc2;
	[SerializeField] private UILabel		label_ItemUse;
	[SerializeField] private UILabel		label_ItemInfo;
	[SerializeField] private GameObject		go_PlayStyleGroup;
	[SerializeField] private UILabel		label_PlayStyleTitle;
	[SerializeField] private UISprite		sprite_PlayStyle;

	private int		itemID;
	private int		itemCount;
	private string	desc1String = string.Empty;
	private string	desc2String = string.Empty;

	private PlayStyle style;

	/// <summary>
	/// Static, so it is shared by every instance; it is set on the first shortage and always points
	/// at the handler that changes to the item shop scene.
	/// </summary>
	private static dgMsgInvoke EHMsgInvoke;

	public static MessageItemUseBoxUI Open(dgMsgInvoke onMsg, int useItemID, int itemCount, string desc1String = "", string desc2String = "")
	{
		// ActiveUI may return null, and then nothing is applied and null is returned to the
		// caller.
		var ui = MainUI.ActiveUI<MessageItemUseBoxUI>(UI.MessageItemUseBox, new UIResc(R.prefab_ui_box_2_sub_use_item));
		if(ui != null) ui.Apply(onMsg, useItemID, itemCount, desc1String, desc2String);
		return ui;
	}

	public static MessageItemUseBoxUI Open(dgMsgInvoke onMsg, int useItemID, int itemCount, string desc1String = "", PlayStyle style = PlayStyle.None)
	{
		var ui = MainUI.ActiveUI<MessageItemUseBoxUI>(UI.MessageItemUseBox, new UIResc(R.prefab_ui_box_2_sub_use_item));
		if(ui != null) ui.Apply(onMsg, useItemID, itemCount, desc1String, style);
		return ui;
	}
	
	public static void Close()
	{
		MainUI.InactiveUI<MessageItemUseBoxUI>(UI.MessageItemUseBox);
	}
	
	private dgMsgInvoke onMessage { get; set; }
	
	
	public override void Init()
	{
		base.Init();
		
		uiStrings.SetLabel(0, 911252);
		uiStrings.SetLabel(1, 900081);
		uiStrings.SetLabel(2, 900082);
		UIUtil.SetLabel(label_PlayStyleTitle, 925272);
		
		// Re-runs SetItemInfo when the shop closes, so the owned count reflects anything bought
		// from the shortage prompt.
		RefreshUI.Register("MessageItemUseBoxUI", RefreshType.Shop_Close, SetItemInfo, false);

		onMessage = null;
	}

	public override void Clear()
	{
		RefreshUI.Remove("MessageItemUseBoxUI");

		onMessage = null;
		base.Clear();
	}
	
	public override bool Shuts()
	{
		// Closing this way hides the box without calling onMessage.
		OnClose();
		return true;
	}
	
	public void Apply(dgMsgInvoke onMsg, int useItemID, int itemCount, string desc1String, string desc2String)
	{
		if(onMessage != null) onMessage = null;

		onMessage		= onMsg;
		this.itemID		= useItemID;
		this.itemCount	= itemCount;
		this.desc1String= desc1String;
		this.desc2String= desc2String;
		
		SetItemInfo();
		SetDescInfo();
		SetPlayStyle();
	}

	/// <summary>
	/// This overload leaves desc2String holding its last stored value, and the other overload
	/// leaves style holding its last stored value.
	/// </summary>
	public void Apply(dgMsgInvoke onMsg, int useItemID, int itemCount, string desc1String, PlayStyle style)
	{
		if (onMessage != null) onMessage = null;

		onMessage = onMsg;
		this.itemID = useItemID;
		this.itemCount = itemCount;
		this.desc1String = desc1String;
		this.style = style;

		SetItemInfo();
		SetDescInfo();
		SetPlayStyle();
	}

	void SetItemInfo()
	{
		int stackCount;

		int itemID = this.itemID;
		int count = this.itemCount;

		var data = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
		if(data != null) stackCount = data.nStackCount;
		else stackCount = 0;

		string name;
		if(stackCount < count) name = string.Format("{0}", stackCount);
		else name = stackCount.ToString();

		// A missing item counts as zero owned; for example, 3 owned and 5 needed shows 3/5.
		UIUtil.SetLabel(label_ItemInfo, string.Format("{0}/{1}", name, count));

		UIUtil.SetLabel(label_ItemUse, string.Format(Manage.Utility.GetString(925273), Utility.GetItemName(itemID)));
	}

	void SetDescInfo()
	{
		UIUtil.SetLabel(label_Desc1, this.desc1String);
		UIUtil.SetLabel(label_Desc2, this.desc2String);
	}

	void SetPlayStyle()
	{
		// 설정된 스타일에 따라서 UI Visible 여부를 결정
		if (style == PlayStyle.None)
		{
			UIUtil.SetActive(go_PlayStyleGroup, false);
			return;
		}

		UIUtil.SetActive(go_PlayStyleGroup, true);

		// Falls back to the common card atlas when the sprite has no atlas or the atlas has no
		// texture.
		if (sprite_PlayStyle.atlas == null || sprite_PlayStyle.atlas.texture == null) sprite_PlayStyle.atlas = AppAtlas.Utility.GetCardCommonAtlas();

		string iconBGName = Manage.Utility.GetPlayStyleBGName(style, UnitEnum.Size.Large);
		UIUtil.SetSprite(sprite_PlayStyle, iconBGName);
	}
	
	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetActive(false);
	}
	
	public void OnOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		int itemID = this.itemID;
		int itemCount = this.itemCount;

		int stackCount = 0;
		ItemData data = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
		if(data != null) stackCount = data.nStackCount;

		string name = Manage.Utility.GetItemName(itemID);

		// Stock is read again at press time rather than taken from the label.
		if(stackCount < itemCount)
		{
			if(EHMsgInvoke == null) EHMsgInvoke = Manage.App.CallBackMsg.OnChangeItemShopScene;
			MessageBoxUI.Open(MsgType.Ok, EHMsgInvoke, NotiType.Question, 0, 911253);

			this.SetActive(false);
		}
		else if(onMessage != null)
		{
			// Reached only with enough items; if no callback is set, pressing Ok just plays the
			// sound.
			onMessage(MsgID.Ok);
		}
	}
}
