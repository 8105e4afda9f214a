/*
 * Shows one day of a period attendance event: a title with the day number, that day's reward slots
 * built from pooled Element_Daily objects, and a label whose visibility and text depend on how the
 * day compares with the user's attendance count. Init creates the pool, and it must run before
 * Apply can build slots; without it Apply only updates the two labels. The ActiveCheck methods
 * push a state to each slot. ActiveCheck_Effect arms a flag so that the slots' animation-end
 * reports reach endCheckAnimation once.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventDailyItem : UIBase
{
	[SerializeField]
	private UILabel label_Title;

	[SerializeField]
	private UILabel label_Left;

	[SerializeField]
	private UIGrid uiGrid;

	[SerializeField]
	private GameObject element_daily;

	private GameObjectPool goPool;

	public int day = -1;

	private List<Element_Daily> lstDaily;

	private List<EventGiftReward> lstData;

	private bool bEndAnimation;

	public dgOnUIEvent endCheckAnimation;

	/// <summary>
	/// Read on each use, so SetLeft compares against the current period data rather than a cached
	/// count.
	/// </summary>
	private int attendanceCount
	{
		get
		{
			return Singleton<UserBase>.Inst.eventDailyData.periodData.attendanceCount;
		}
	}

	public override void Init()
	{
		base.Init();
		if (this.goPool == null)
		{
			// The null check means the pool and the static title are created on the first Init
			// only; later calls keep both.
			this.goPool = GameObjectPool.MakeComponent(base.gameObject, this.element_daily, 5, 1);
			this.SetStatic();
		}
		// A fresh list on every Init drops references to any slots built before.
		this.lstDaily = new List<Element_Daily>();
	}

	private void SetStatic()
	{
		UIUtil.SetLabel(this.label_Title, Manage.Utility.GetStringFormat(936061, new object[]
		{
			this.day.ToString()
		}), null);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(int day)
	{
		this.day = day;
		UIUtil.SetLabel(this.label_Title, Manage.Utility.GetStringFormat(936061, new object[]
		{
			day.ToString()
		}), null);
		if (this.goPool == null)
		{
			this.SetLeft(day);
			return;
		}
		this.goPool.Remove(this.uiGrid.gameObject);
		EventGiftData data = EventGiftTBL.GetData(EventGiftData.AttendType.Period, day);
		this.lstData = data.lstItem;
		if (this.lstData != null)
		{
			this.lstDaily.Clear();
			using (List<EventGiftReward>.Enumerator enumerator = this.lstData.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					EventGiftReward eventGiftReward = enumerator.Current;
					GameObject gameObject = this.goPool.AddChild(this.uiGrid.gameObject);
					Element_Daily element_Daily;
					if (gameObject != null)
					{
						element_Daily = gameObject.GetComponent<Element_Daily>();
					}
					else
					{
						element_Daily = null;
					}
					if (element_Daily != null)
					{
						element_Daily.Init();
						element_Daily.Apply(eventGiftReward.itemUID, eventGiftReward.value);
						element_Daily.SetDayActive(false);
						// Every slot reports to EndCheckAnimation, which forwards only the first
						// report after ActiveCheck_Effect(true) arms the flag.
						element_Daily.endCheckAnimation = new dgOnUIEvent(this.EndCheckAnimation);
						this.lstDaily.Add(element_Daily);
					}
				}
			}
			this.uiGrid.Reposition();
		}
		this.SetLeft(day);
	}

	private void SetLeft(int day)
	{
		// With attendanceCount 3, day 2 hides the label, day 3 shows string 936063, and day 5
		// shows 936064.
		UIUtil.SetActive(this.label_Left, day >= this.attendanceCount);
		if (day == this.attendanceCount)
		{
			UIUtil.SetLabel(this.label_Left, 936063, null);
		}
		else
		{
			UIUtil.SetLabel(this.label_Left, 936064, null);
		}
	}

	public void Adjust()
	{
		this.SetLeft(this.day);
	}

	public void ActiveCheck(bool bActive)
	{
		using (List<Element_Daily>.Enumerator enumerator = this.lstDaily.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Element_Daily element_Daily = enumerator.Current;
				if (element_Daily != null)
				{
					element_Daily.ActiveCheck(bActive);
				}
			}
		}
	}

	public void ActiveCheck(int day, bool bFirstOpen)
	{
		// Slots are checked for earlier days, and for the given day unless this is the first open.
		// For example, this.day 3 against day 3 is checked only when bFirstOpen is false, and
		// this.day 4 against day 3 is never checked.
		bool bActive = this.day < day || (day == this.day && !bFirstOpen);
		using (List<Element_Daily>.Enumerator enumerator = this.lstDaily.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Element_Daily element_Daily = enumerator.Current;
				if (element_Daily != null)
				{
					element_Daily.ActiveCheck(bActive);
				}
			}
		}
	}

	public void ActiveCheck_Effect(bool active)
	{
		using (List<Element_Daily>.Enumerator enumerator = this.lstDaily.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Element_Daily element_Daily = enumerator.Current;
				if (element_Daily != null)
				{
					element_Daily.ActiveCheck_Effect(active);
				}
			}
		}
		this.bEndAnimation = active;
	}

	public void EndCheckAnimation()
	{
		if (!this.bEndAnimation)
		{
			return;
		}
		// Cleared before invoking, so with three slots reporting, only the first report reaches
		// endCheckAnimation.
		this.bEndAnimation = false;
		if (this.endCheckAnimation != null)
		{
			this.endCheckAnimation();
		}
	}
}
