/*
 * Shows a list of events from an EventPopupList, one pooled item per event, plus a detail panel
 * for the selected event. Open activates the UI and calls Apply, which rebuilds the grid, selects
 * the first entry, and switches between the center panel and the "none" label. Item clicks go to
 * OnClickEventPopup, which stores the selection and fills in the title, remaining time,
 * description and link button state. The two toggle handlers send an info request with the current
 * language and index 0 or 1.
 */
using DG.Tweening;
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventPopupUI : UIBase
{
	/// <summary>
	/// Set by OnClickEventPopup and used by OnClickLink; Apply sets it to the first event whenever
	/// the list has any items.
	/// </summary>
	private EventPopupData mSelectEventData;

	private GameObjectPool mPool;

	public GameObject eventPopup_Item;

	public UIGrid eventGrid;

	public UIScrollView eventSV;

	public UILabel label_Title;

	public UILabel label_RemainTime;

	public UILabel label_Desc;

	public UILabel label_Toggle_1;

	public UILabel label_Toggle_2;

	public UIButton btn_Link;

	public UIToggle[] toggle_btn;

	public GameObject goCenter;

	public UILabel label_None;

	private ExpireTimer mTimer = new ExpireTimer();

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(this.label_Toggle_1, 900921, null);
		UIUtil.SetLabel(this.label_Toggle_2, 900922, null);
		// This guard keeps repeated Init calls from creating a second pool component.
		if (null == this.mPool)
		{
			this.mPool = GameObjectPool.MakeComponent(base.gameObject, this.eventPopup_Item, 10, 4);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		this.OnClose();
		return true;
	}

	public void OnClose()
	{
		UIUtil.SetActive(base.gameObject, false);
	}

	private void ClearEventPopup()
	{
		// Returns the grid's current children to the pool, so each Apply starts from an empty
		// grid.
		this.mPool.Remove(this.eventGrid.gameObject);
	}

	private void OnDataNone()
	{
		UIUtil.SetActive(this.goCenter, false);
		UIUtil.SetActive(this.label_None, true);
		UIUtil.SetLabel(this.label_None, 900920, null);
	}

	public void Apply(EventPopupList e)
	{
		this.ClearEventPopup();
		GameObject gameObject = null;
		// The null check is in the loop condition, so a null events list skips the loop and
		// reaches the "none" case below.
		for (int i = 0; e.events != null && i < e.events.Count; i++)
		{
			gameObject = this.mPool.AddChild(this.eventGrid.gameObject);
			if (null != gameObject)
			{
				EventPopupItemUI component = gameObject.GetComponent<EventPopupItemUI>();
				// Only index 0 is marked in Adjust and selected directly, so after a rebuild the
				// detail panel shows the first event.
				component.Adjust(e.events[i], i == 0);
				component.clickEvent = new EventPopupItemUI.dgOnClickEventPopup(this.OnClickEventPopup);
				if (i == 0)
				{
					this.OnClickEventPopup(e.events[i]);
				}
			}
		}
		// Scroll and grid positions are reset after all children are added.
		this.eventSV.ResetPosition();
		this.eventGrid.Reposition();
		// A null or empty list shows the "none" label. A list with items keeps the center panel
		// showing.
		if (null == e.events || e.events.Count == 0)
		{
			this.OnDataNone();
			return;
		}
		UIUtil.SetActive(this.goCenter, true);
		UIUtil.SetActive(this.label_None, false);
	}

	public void OnClickEventPopup(EventPopupData data)
	{
		this.mSelectEventData = data;
		string text = string.Empty;
		UIUtil.SetLabel(this.label_Title, this.mSelectEventData.title, null);
		this.mTimer.Active(this.mSelectEventData.expireSecond);
		// The largest unit is checked first. If totalHours is 30, the days-and-hours text is used.
		// If totalMinutes is 90 and totalHours is not above 24, the hours text is used. If
		// totalMinutes is 30, the minutes text is used. If totalSeconds is 60 or less, a fixed
		// string is used.
		if (this.mTimer.totalHours > 24.0)
		{
			text = string.Format(Manage.Utility.GetString(912006), (int)this.mTimer.totalDays, this.mTimer.hours);
			UIUtil.SetLabel(this.label_RemainTime, string.Format(Module1.kh<String>(1900646792u), Manage.Utility.GetString(931008), text), null);
		}
		else if (this.mTimer.totalMinutes > 60.0)
		{
			text = string.Format(Manage.Utility.GetString(912007), this.mTimer.hours);
			UIUtil.SetLabel(this.label_RemainTime, string.Format(Module1.kg<String>(591793639u), Manage.Utility.GetString(931008), text), null);
		}
		else if (this.mTimer.totalSeconds > 60.0)
		{
			text = string.Format(Manage.Utility.GetString(929008), (int)this.mTimer.totalMinutes);
			UIUtil.SetLabel(this.label_RemainTime, string.Format(Module1.kh<String>(1900646792u), Manage.Utility.GetString(931008), text), null);
		}
		else
		{
			text = Manage.Utility.GetString(900938);
			UIUtil.SetLabel(this.label_RemainTime, text, null);
		}
		// Upcoming events get a disabled link button; all other events enable it.
		if (data.isupcomming > 0)
		{
			UIUtil.SetButtonEnable(this.btn_Link.gameObject, false, null, null);
		}
		else
		{
			UIUtil.SetButtonEnable(this.btn_Link.gameObject, true, null, null);
		}
		UIUtil.SetLabel(this.label_Desc, this.mSelectEventData.desc, null);
	}

	public void OnClickLink()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.mSelectEventData.OnClickLink();
	}

	/// <summary>
	/// The second argument is 0 here and 1 in OnClickToggle2. This method only sends the request
	/// and does not rebuild the list itself.
	/// </summary>
	public void OnClickToggle1()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		Net.GProtocol.OnSend_R_EVENT_POPUP_INFO((byte)GameSetting.Language, 0);
	}

	public void OnClickToggle2()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		Net.GProtocol.OnSend_R_EVENT_POPUP_INFO((byte)GameSetting.Language, 1);
	}

	public static EventPopupUI Open(EventPopupList e)
	{
		// Apply runs only when ActiveUI returns an instance, and a null result is passed back to
		// the caller.
		EventPopupUI eventPopupUI = MainUI.ActiveUI<EventPopupUI>(UI.EventPopupUI, new UIResc(Module1.kf<String>(1854865391u)), true, false);
		if (null != eventPopupUI)
		{
			eventPopupUI.Apply(e);
		}
		return eventPopupUI;
	}
}
