/*
 * Shows a month of daily attendance rewards as a grid of pooled day elements, plus two bonus slots
 * for day 14 and day 28. Apply stores the month's gift list, rebuilds the grid and, on a first
 * open, sends the attendance update, while a reopen marks days from each entry's isCheck flag. The
 * public AdjustCheck(int) then checks off days before the given day and plays the check effect on
 * that day. The effect's end callback, EndCheckEffect, opens the reward dialog. The effectCheck
 * flag is shared by these steps and keeps the window from closing while an effect runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyCheckUI : UIBase
{
	[SerializeField]
	private UIGrid uiGrid;
	[SerializeField]
	private GameObject element_Daily;
	[SerializeField]
	private UILabel label_Reward14;
	[SerializeField]
	private UILabel label_Reward28;
	[SerializeField]
	private UILabel label_AddAtendanceTitle;
	[SerializeField]
	private UILabel label_AddAtendanceCost;
	[SerializeField]
	private UILabel label_OKTitle;
	[SerializeField]
	private DailyCheckBonusItem bonusItem_14;
	[SerializeField]
	private DailyCheckBonusItem bonusItem_28;
	[SerializeField]
	private UILabel label_Guide1;
	[SerializeField]
	private UILabel label_Guide2;
	public dgOnUIEventArg1 onClickElement;
	public dgOnUIEventArg1 onClickAddAtendance;
	/// <summary>
	/// Pool of element_Daily copies; created once in Init and reused on every rebuild, so Init must
	/// run before Apply.
	/// </summary>
	private GameObjectPool goPool_Daily;
	private int m_LoginMonth;
	/// <summary>
	/// Current login day. Apply, AdjustCheck(int) and SetLoginCount set it; EndCheckEffect uses it
	/// to find the reward, and OnClick_OkAndEffPlay uses it to find the element.
	/// </summary>
	private int m_LoginCount;
	/// <summary>
	/// Grid elements keyed by the gift's nDay, filled in Apply_RewardList and read by both
	/// AdjustCheck methods and OnClick_OkAndEffPlay.
	/// </summary>
	private Dictionary<int, GameObject> dailyObjList;
	/// <summary>
	/// True from AdjustCheck(int) until EndCheckEffect runs. While it is true, Shuts and
	/// OnClick_Close leave the window open.
	/// </summary>
	private bool effectCheck;
	/// <summary>
	/// Days whose gifts fill the two bonus slots; each slot is also compared with the login count.
	/// </summary>
	private int bonusDay1 = 14;
	private int bonusDay2 = 28;

	public bool firstOpen
	{
		get;
		private set;
	}

	private DailyData daily
	{
		get
		{
			return Singleton<UserBase>.Inst.dailyData;
		}
	}

	private DailyGiftList m_dailyList
	{
		get;
		set;
	}

	/// <summary>
	/// Remaining login count from the user's daily data, or 0 when there is no daily data, so day
	/// limits then fall back to the login count alone.
	/// </summary>
	private int remainCnt
	{
		get
		{
			int result;
			if (this.daily != null)
			{
				result = this.daily.GetRemainLoginCount();
			}
			else
			{
				result = 0;
			}
			return result;
		}
	}

	public override void Init()
	{
		base.Init();
		// Created only when missing, because Clear sets the dictionary to null and a later Init
		// must rebuild it.
		if (this.dailyObjList == null)
		{
			this.dailyObjList = new Dictionary<int, GameObject>();
		}
		if (this.goPool_Daily == null)
		{
			this.goPool_Daily = GameObjectPool.MakeComponent(base.gameObject, this.element_Daily, 30, 1);
		}
		this.SetStatic();
	}

	private void SetStatic()
	{
		UIUtil.SetLabel(this.label_Reward14, 936040, null);
		UIUtil.SetLabel(this.label_Reward28, 936041, null);
		UIUtil.SetLabel(this.label_Guide1, 936042, null);
		UIUtil.SetLabel(this.label_Guide2, 936043, null);
	}

	private void SetToolTip()
	{
		if (this.bonusItem_14 != null)
		{
			this.bonusItem_14.SetToolTip(936050);
		}
		if (this.bonusItem_28 != null)
		{
			this.bonusItem_28.SetToolTip(936051);
		}
	}

	/// <summary>
	/// Leaves dailyObjList null, so Init has to run again before Apply or either AdjustCheck method
	/// is used.
	/// </summary>
	public override void Clear()
	{
		this.dailyObjList.Clear();
		this.dailyObjList = null;
		base.Clear();
	}

	/// <summary>
	/// Reports true in every case, but closes only when no check effect is playing.
	/// </summary>
	public override bool Shuts()
	{
		if (!this.effectCheck)
		{
			this.OnClick_Close();
		}
		return true;
	}

	/// <summary>
	/// Order matters: Apply_RewardList must fill dailyObjList before AdjustCheck reads it, and
	/// firstOpen is stored before EndCheckEffect picks its message.
	/// </summary>
	public void Apply(int loginMonth, int loginCount, DailyGiftList dailyList, bool firstOpen = true, bool isPlayCheckEffect = true)
	{
		this.m_dailyList = dailyList;
		this.m_LoginMonth = loginMonth;
		this.m_LoginCount = loginCount;
		this.effectCheck = false;
		this.firstOpen = firstOpen;
		this.Apply_RewardList();
		DailyGiftData data = this.m_dailyList.GetData((this.m_LoginCount + 1 <= 28) ? (this.m_LoginCount + 1) : 28);
		if (!firstOpen)
		{
			this.AdjustCheck();
		}
		// Sent on the first open (today's attendance is waiting) while the month has a day left.
		if (firstOpen && loginCount < dailyList.maxDay)
		{
			Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE();
		}
		this.Apply_BonusRewardItem(dailyList);
	}

	/// <summary>
	/// For each bonus slot, Normal shows once the login count reaches its day. Block shows when the
	/// day lies beyond login count plus remaining count. For example, a count of 10 with 3
	/// remaining gives 13, so both 14 and 28 are blocked.
	/// </summary>
	private void Apply_BonusRewardItem(DailyGiftList dailyList)
	{
		if (dailyList != null)
		{
			DailyGiftData data = dailyList.GetData(this.bonusDay1);
			DailyGiftData data2 = dailyList.GetData(this.bonusDay2);
			if (data != null && this.bonusItem_14 != null)
			{
				this.bonusItem_14.Apply(data);
				this.bonusItem_14.SetAnimation(false);
				this.bonusItem_14.SetNormal(Singleton<UserBase>.Inst.dailyData.GetLoginCount() >= this.bonusDay1);
				this.bonusItem_14.SetBlock(this.bonusDay1 > this.remainCnt + Singleton<UserBase>.Inst.dailyData.GetLoginCount());
			}
			if (data2 != null && this.bonusItem_28 != null)
			{
				this.bonusItem_28.Apply(data2);
				this.bonusItem_28.SetAnimation(false);
				this.bonusItem_28.SetNormal(Singleton<UserBase>.Inst.dailyData.GetLoginCount() >= this.bonusDay2);
				this.bonusItem_28.SetBlock(this.bonusDay2 > this.remainCnt + Singleton<UserBase>.Inst.dailyData.GetLoginCount());
			}
			this.SetToolTip();
		}
	}

	private void Apply_RewardList()
	{
		if (this.m_dailyList != null)
		{
			// Returns the grid's previous children to the pool and drops their keys before the
			// list is rebuilt.
			this.goPool_Daily.Remove(this.uiGrid.gameObject);
			this.dailyObjList.Clear();
			int num = 0;
			while (num < this.m_dailyList.lstData.Count)
			{
				DailyGiftData dailyGiftData = this.m_dailyList.lstData[num];
				GameObject gameObject = this.MakePoolElement(this.uiGrid.gameObject, dailyGiftData);
				if (gameObject != null)
				{
					Element_Daily component = gameObject.GetComponent<Element_Daily>();
					// Keyed by nDay, as the AdjustCheck methods look elements up by nDay.
					component.day = dailyGiftData.nDay;
					// Dictionary.Add throws if two gifts share the same nDay.
					this.dailyObjList.Add(component.day, gameObject);
				}
				num++;
			}
			// Lets the grid lay out the new children.
			this.uiGrid.repositionNow = true;
		}
	}

	/// <summary>
	/// Takes an element from the pool and fills it with the gift's item, with the check mark and
	/// effect hidden. Returns null when the pool yields no object. The element's end-of-check
	/// animation calls back EndCheckEffect.
	/// </summary>
	private GameObject MakePoolElement(GameObject grid, DailyGiftData data)
	{
		GameObject gameObject = this.goPool_Daily.AddChild(grid);
		if (gameObject == null)
		{
			return null;
		}
		Element_Daily component = gameObject.GetComponent<Element_Daily>();
		if (component != null)
		{
			component.Apply(data.nItemUID, data.nItemValue);
			component.ActiveCheck(false);
			component.ActiveCheck_Effect(false);
			component.endCheckAnimation = new dgOnUIEvent(this.EndCheckEffect);
			UIUtil.SetLabel(component.label, data.nDay.ToString(), null);
		}
		return gameObject;
	}

	private string GetItemIcon(int itemUID)
	{
		ItemTBLData data = ItemTBL.GetData(itemUID);
		return data.itemIcon;
	}

	/// <summary>
	/// Marks attendance as of day today. For example, with today 5 and 3 remaining, days 1 to 4 are
	/// checked, day 5 plays the check effect and days above 8 are blocked. It also sets
	/// effectCheck, which holds the window open until the effect ends.
	/// </summary>
	public void AdjustCheck(int today)
	{
		this.m_LoginCount = today;
		this.effectCheck = true;
		using (List<DailyGiftData>.Enumerator enumerator = this.m_dailyList.lstData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				DailyGiftData current = enumerator.Current;
				GameObject gameObject = null;
				this.dailyObjList.TryGetValue(current.nDay, out gameObject);
				if (gameObject != null)
				{
					Element_Daily component = gameObject.GetComponent<Element_Daily>();
					if (component != null)
					{
						component.ActiveCheck(component.day < today);
						component.ActiveCheck_Effect(false);
						component.ActiveBlock(component.day > this.remainCnt + today);
						if (component.day == today)
						{
							component.ActiveCheck_Effect(true);
						}
					}
				}
			}
		}
		// On the bonus day itself, the slot plays its animation and hides Normal, even though the
		// login count already reaches that day.
		if (this.bonusItem_14 != null)
		{
			this.bonusItem_14.SetNormal(Singleton<UserBase>.Inst.dailyData.GetLoginCount() >= this.bonusDay1);
			if (today == this.bonusDay1)
			{
				this.bonusItem_14.SetAnimation(true);
				this.bonusItem_14.SetNormal(false);
			}
		}
		if (this.bonusItem_28 != null)
		{
			this.bonusItem_28.SetNormal(Singleton<UserBase>.Inst.dailyData.GetLoginCount() >= this.bonusDay2);
			if (today == this.bonusDay2)
			{
				this.bonusItem_28.SetAnimation(true);
				this.bonusItem_28.SetNormal(false);
			}
		}
	}

	/// <summary>
	/// Reopen path: check marks come from each gift's stored isCheck flag, no effect is played and
	/// effectCheck is left unchanged.
	/// </summary>
	private void AdjustCheck()
	{
		using (List<DailyGiftData>.Enumerator enumerator = this.m_dailyList.lstData.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				DailyGiftData current = enumerator.Current;
				GameObject gameObject = null;
				this.dailyObjList.TryGetValue(current.nDay, out gameObject);
				if (gameObject != null)
				{
					Element_Daily component = gameObject.GetComponent<Element_Daily>();
					if (component != null)
					{
						component.ActiveCheck(current.isCheck);
						component.ActiveCheck_Effect(false);
						component.ActiveBlock(component.day > this.remainCnt + Singleton<UserBase>.Inst.dailyData.GetLoginCount());
					}
				}
			}
		}
		if (this.bonusItem_14 != null)
		{
			this.bonusItem_14.SetNormal(Singleton<UserBase>.Inst.dailyData.GetLoginCount() >= this.bonusDay1);
		}
		if (this.bonusItem_28 != null)
		{
			this.bonusItem_28.SetNormal(Singleton<UserBase>.Inst.dailyData.GetLoginCount() >= this.bonusDay2);
		}
	}

	/// <summary>
	/// Reads the gift for day m_LoginCount from the month's table rather than from m_dailyList. It
	/// adds the bonus item only when both its ID and value are positive. The message differs for a
	/// first open and a reopen, and both are formatted with the day number.
	/// </summary>
	private void EndCheckEffect()
	{
		this.effectCheck = false;
		DailyGiftList dataList = DailyGiftTBL.GetDataList(this.m_LoginMonth);
		if (dataList != null)
		{
			DailyGiftData data = dataList.GetData(this.m_LoginCount);
			if (data != null)
			{
				List<ItemUnit> list = new List<ItemUnit>();
				list.Add(new ItemUnit(data.nItemUID, data.nItemValue));
				if (data.nBonusItemUID > 0 && data.nBonusItemValue > 0)
				{
					list.Add(new ItemUnit(data.nBonusItemUID, data.nBonusItemValue));
				}
				ItemTBLData data2 = ItemTBL.GetData(data.nItemUID);
				if (data2 != null)
				{
					string message = null;
					if (this.firstOpen)
					{
						string @string = Manage.Utility.GetString(936018);
						message = string.Format(@string, this.m_LoginCount);
					}
					else
					{
						string string2 = Manage.Utility.GetString(936027);
						message = string.Format(string2, this.m_LoginCount);
					}
					MessageItemBoxExtendUI.OpenDialog(list, MsgType.Ok, null, NotiType.Notification, null, message, null, null);
					this.effectCheck = false;
				}
			}
		}
	}

	public bool ActiveEffectCheck()
	{
		return this.effectCheck;
	}

	/// <summary>
	/// Widens the byte to int, so the count ranges from 0 to 255.
	/// </summary>
	public void SetLoginCount(byte count)
	{
		this.m_LoginCount = (int)count;
	}

	/// <summary>
	/// Plays the sound even when a running check effect stops the close.
	/// </summary>
	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (!this.effectCheck)
		{
			this.SetActive(false);
		}
	}

	/// <summary>
	/// A login count of 0 does nothing. Otherwise the element is looked up in dailyObjList by the
	/// count as its key, and only when the count is no more than the number of elements.
	/// </summary>
	public void OnClick_OkAndEffPlay(MsgID id)
	{
		if (this.m_LoginCount != 0)
		{
			if (this.m_LoginCount <= this.dailyObjList.Count)
			{
				GameObject gameObject = GameObjectUtil.FindChildByName(this.dailyObjList[this.m_LoginCount], "EffectBelow");
				if (gameObject != null)
				{
					gameObject.SetActive(true);
				}
			}
		}
	}

	public void OnClickAddAttendance()
	{
	}

	[Serializable]
	public class DailyCheckBonusItem
	{
		[SerializeField]
		private Unit.ItemUnitUI itemUI;

		[SerializeField]
		private UISprite sprite_Block;

		[SerializeField]
		private GameObject go_Animaion;

		[SerializeField]
		private GameObject go_Normal;

		[Header("ToolTip")]
		[SerializeField]
		private ToolTip tooltip;

		/// <summary>
		/// Shows the gift's bonus item (nBonusItemUID and nBonusItemValue), not its daily item.
		/// </summary>
		public void Apply(DailyGiftData data)
		{
			if (data != null)
			{
				if (this.itemUI != null)
				{
					this.itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
					this.itemUI.Apply(new ItemUnit(data.nBonusItemUID, data.nBonusItemValue), false);
					this.itemUI.SetToolTip(null, false);
				}
			}
		}

		public void SetAnimation(bool bActive)
		{
			UIUtil.SetActive(this.go_Animaion, bActive);
		}

		public void SetNormal(bool bActive)
		{
			UIUtil.SetActive(this.go_Normal, bActive);
		}

		/// <summary>
		/// Shows the tooltip with the text for stringID when a tooltip is assigned.
		/// </summary>
		public void SetToolTip(int stringID)
		{
			if (this.tooltip != null)
			{
				UIUtil.SetActive(this.tooltip, true);
				this.tooltip.SetString(Manage.Utility.GetString(stringID));
			}
			else
			{
				UIUtil.SetActive(this.tooltip, false);
			}
		}

		public void SetBlock(bool bActive)
		{
			UIUtil.SetActive(this.sprite_Block, bActive);
		}
	}
}
