using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 클럽 버프 박스: the club's buff slots and the buffs it holds.
/// </summary>
public class ClubBuffBoxUI : UIBase
{
	public enum Tap
	{
		Buff = 0,		// 보유 버프
		Shop,			// 버프 상점
	}

	public enum FilterBuff
	{
		All = 0,
	}

	public enum Type
	{
		Show = 0,		// 보기
		Change,			// 장착 변경
	}

	[SerializeField] private Unit.ScrollViewUI	unit_SlotList;

	public Tap			curTap		{ get; private set; }
	public FilterBuff	curFilter	{ get; private set; }
	public int			slotIdx		{ get; private set; }
	public Type			curType		{ get; private set; }

	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public static ClubBuffBoxUI Open(Tap tap, FilterBuff filter, int slotIdx, Type type)
	{
		ClubBuffBoxUI ui = MainUI.ActiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI, new UIResc("Prefabs/UI/Club/ClubBuffBoxUI"), true, false);
		if (ui != null)
		{
			ui.curTap = tap;
			ui.curFilter = filter;
			ui.slotIdx = slotIdx;
			ui.curType = type;
			ui.Apply();
		}
		return ui;
	}

	public static void Refresh()
	{
		ClubBuffBoxUI ui = MainUI.GetUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI);
		if (ui != null)
			ui.Apply();
	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI);
	}

	public override void Init()
	{
		base.Init();
		if (unit_SlotList != null)
			unit_SlotList.Init();
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public void Apply()
	{
		if (unit_SlotList == null)
			return;

		unit_SlotList.RemoveAll();

		// The shop: the buffs of the club's level and below, one of which goes into the chosen slot.
		if (curTap == Tap.Shop)
		{
			for (int level = 1; clubMgr.clubBase != null && level <= clubMgr.clubBase.level; ++level)
			{
				List<ClubBuffData> lstBuff = ClubBuffTBL.GetLevelBuff(level);
				for (int i = 0; lstBuff != null && i < lstBuff.Count; ++i)
				{
					ClubBuffItemUI item = unit_SlotList.AddItem<ClubBuffItemUI>();
					if (item != null)
						item.Apply(lstBuff[i].uID);
				}
			}
			return;
		}

		Club.Buffs buffs = clubMgr.buffs;
		for (int i = 0; buffs != null && i < buffs.buffSlot.Count; ++i)
		{
			ClubBuffItemUI item = unit_SlotList.AddItem<ClubBuffItemUI>();
			if (item != null)
			{
				item.Apply(buffs.buffSlot[i], i + 1);
				item.onAction = OnSelectSlot;
			}
		}
	}

	// A slot tapped while buffs may be changed: the shop shows what may go in it.
	private void OnSelectSlot(Club.BuffSlot buffSlot)
	{
		if (curType != Type.Change)
			return;

		slotIdx = buffSlot.buffIdx;
		curTap = Tap.Shop;
		Apply();
	}

	/// <summary>
	/// 버프 장착: the tapped buff of the shop goes into the chosen slot; the slots are shown again
	/// when the answer comes.
	/// </summary>
	public void OnClickBuff(int buffID)
	{
		if (curTap != Tap.Shop)
			return;

		curTap = Tap.Buff;
		ClubInterface.OnClubBuffChange(slotIdx, buffID);
	}
}
