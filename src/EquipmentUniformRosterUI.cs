/*
 * Draws one roster slot on the uniform screen. Apply stores the roster number, then looks up that
 * roster's uniform item unless the slot is locked, and sets the selection highlight. While an item
 * is present, Update rewrites the remaining time every frame. A tap on a locked slot shows a
 * notice. A tap on an open slot plays a sound and reports the roster number.
 */
using System;
using UnityEngine;

/// <summary>
/// One roster slot of the uniform screen: the roster's name, its uniform and the time left on it.
/// A locked roster has no uniform; tapping a roster selects it and tells onClickRoster.
/// </summary>
public class EquipmentUniformRosterUI : UIBase
{
	[SerializeField]
	private GameObject group_select;
	[SerializeField]
	private UILabel label_roster;
	[SerializeField]
	private UILabel label_time;
	[SerializeField]
	private UITexture texture_uniform;
	[SerializeField]
	private UILabel label_uniform;
	[SerializeField]
	private GameObject group_none;

	public Action<int> onClickRoster;

	public int rosterNo { get; private set; }
	public bool isLock { get; private set; }
	public bool isSelect { get; private set; }
	public ItemData itemData { get; private set; }

	public int invenID
	{
		// 0 stands for no uniform, which covers both a locked slot and an open slot with nothing
		// equipped.
		get { return (itemData != null) ? itemData.nUniqueID : 0; }
	}

	private ItemManager itemMgr
	{
		get { return Singleton<ItemManager>.Inst; }
	}

	public void Apply(int rosterNo, bool isLock, bool isSelect)
	{
		// The number is stored first because Refresh uses it to find the uniform.
		this.rosterNo = rosterNo;
		Refresh(isLock);
		RefreshRoster(isSelect);
	}

	public void Refresh(bool isLock)
	{
		this.isLock = isLock;
		// A locked slot never looks up an item, so it always shows the empty texts.
		itemData = isLock ? null : itemMgr.GetUniformItemByRosterNo(rosterNo);

		// The default roster number takes the team wording, and every other roster takes the
		// player wording.
		UIUtil.SetLabel(label_roster, Manage.Utility.GetStringFormat(StringTBL._929002, Module.GetLocaleValue(rosterNo == Roster.defRosterNo ? StringTBL._LocaleId.Team : StringTBL._LocaleId.Player)));
		UIUtil.SetActive(group_none, isLock);
		if (itemData != null)
		{
			UIUtil.SetLabel(label_uniform, ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue).GetName());
			UIUtil.SetTexture(texture_uniform, Manage.Utility.GetItemIcon(itemData.nItemID));
		}
		else
		{
			UIUtil.SetLabel(label_uniform, StringTBL._929054);
			// The time label is set once here because Update only writes it while an item exists.
			UIUtil.SetLabel(label_time, StringTBL._929003);
		}
	}

	public void RefreshRoster(bool isSelect)
	{
		this.isSelect = isSelect;
		UIUtil.SetActive(group_select, isSelect);
	}

	void Update()
	{
		if (itemData != null)
		{
			bool needExpire = false;
			// needExpire is filled but not used, so an expired uniform only changes what the label
			// shows.
			UIUtil.SetLabel(label_time, itemMgr.GetRemainString(itemData.nUniqueID, out needExpire));
		}
	}

	public void OnClickRoster()
	{
		if (isLock)
		{
			// A locked slot neither plays the sound nor calls onClickRoster.
			MessageBoxUI.Open(MsgType.Ok, StringTBL._929069);
			return;
		}

		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickRoster != null)
			onClickRoster(rosterNo);
	}
}
