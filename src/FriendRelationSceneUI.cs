/*
 * Relation tab panel: three toggles pick a list, and SetFriendList rebuilds the pooled rows for
 * that list from FriendManager. Each row's callbacks are forwarded through this panel's public
 * callbacks to its owner. The refresh button raises onRefresh and then stays disabled for a
 * cooldown that Update counts down on a label each frame.
 */
using System;
using UnityEngine;

public class FriendRelationSceneUI : UIBase
{
    /// <summary>
    /// Values double as toggle indexes: Apply and GetType cast toggle position i to this enum, so
    /// toggle 0 is Recommend, 1 is Receive and 2 is Request.
    /// </summary>
    public enum Type
	{
		Recommend,
		Receive,
		Request
	}

	[SerializeField]
	private GameObjectPool pool;

	[SerializeField]
	private UIGrid Grid;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private UIToggleEx[] toggle = new UIToggleEx[3];

	[SerializeField]
	private Unit.StringUIs stringUIs;

	[SerializeField]
	private UILabel label_Timer;

	[SerializeField]
	private UISprite sprite_refresh;

	[SerializeField]
	private UIButton btn_Refresh;

	[SerializeField]
	private UILabel label_empty;

	public Action<FriendData> onCancel;

	public Action<FriendData> onAccept;

	public Action<FriendData> onDelete;

	public Action<FriendData> onRequest;

	public Action onRefresh;

	/// <summary>
	/// Cooldown for the refresh button, started in OnRefresh and polled in Update.
	/// </summary>
	private ExpireTimer refreshTimer = new ExpireTimer();

	public override void Init()
	{
		UIUtil.SetLabel(this.toggle[0].textLabel, 961031, null);
		UIUtil.SetLabel(this.toggle[1].textLabel, 961032, null);
		UIUtil.SetLabel(this.toggle[2].textLabel, 961033, null);
		Unit.StringUIs.SetLabel(this.stringUIs, 0, 961034);
		base.Init();
		this.label_Timer.gameObject.SetActive(false);
	}

	public override bool Shuts()
	{
		if (!base.Shuts())
		{
			return false;
		}
		return true;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		// Nothing is rebuilt while the panel is inactive; otherwise only the list of the first
		// toggle that is on is rebuilt.
		if (base.gameObject.activeSelf)
		{
			for (int i = 0; i < this.toggle.Length; i++)
			{
				if (this.toggle[i].value)
				{
					this.SetFriendList((FriendRelationSceneUI.Type)i);
					break;
				}
			}
		}
	}

	public FriendRelationSceneUI.Type GetType()
	{
		for (int i = 0; i < this.toggle.Length; i++)
		{
			if (this.toggle[i].value)
			{
				return (FriendRelationSceneUI.Type)i;
			}
		}
		// With no toggle on, Receive is reported as the default.
		return FriendRelationSceneUI.Type.Receive;
	}

	private void SetFriendList(FriendRelationSceneUI.Type type)
	{
		// The grid is cleared through the pool before rows are added for the new list.
		this.pool.Remove(this.Grid.gameObject);
		int i = 0;
		FriendList friendList;
		// Tab to FriendManager list: Recommend reads Recommend, Receive reads Respond, and Request
		// reads Request; each also sets its own empty-list text.
		if (type == FriendRelationSceneUI.Type.Recommend)
		{
			friendList = Singleton<FriendManager>.Inst.GetFriends(FriendType.Recommend);
			UIUtil.SetLabel(this.label_empty, 961042, null);
		}
		else if (type == FriendRelationSceneUI.Type.Receive)
		{
			friendList = Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond);
			UIUtil.SetLabel(this.label_empty, 961043, null);
		}
		else
		{
			friendList = Singleton<FriendManager>.Inst.GetFriends(FriendType.Request);
			UIUtil.SetLabel(this.label_empty, 961044, null);
		}
		// For example, a Receive list with three entries yields three rows that each show Accept
		// and Delete, and label_empty is then hidden.
		while (i < friendList.friendCount)
		{
			GameObject gameObject = this.pool.AddChild(this.Grid.gameObject);
			gameObject.GetComponent<FriendRelationListItem>().Apply(friendList[i], type);
			gameObject.GetComponent<FriendRelationListItem>().onCancel = new Action<FriendData>(this.OnCancel);
			gameObject.GetComponent<FriendRelationListItem>().onAccept = new Action<FriendData>(this.OnAccept);
			gameObject.GetComponent<FriendRelationListItem>().onDelete = new Action<FriendData>(this.OnDelete);
			gameObject.GetComponent<FriendRelationListItem>().onRequest = new Action<FriendData>(this.OnRequest);
			i++;
		}
		if (friendList.friendCount == 0)
		{
			this.label_empty.gameObject.SetActive(true);
		}
		else
		{
			this.label_empty.gameObject.SetActive(false);
		}
		// Scroll and grid layout are reset after the rows change so the new list is laid out from
		// its start.
		this.scroll.ResetPosition();
		this.Grid.Reposition();
	}

	public void OnToggleRecommand()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.SetFriendList(FriendRelationSceneUI.Type.Recommend);
	}

	public void OnToggleReceive()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.SetFriendList(FriendRelationSceneUI.Type.Receive);
	}

	public void OnToggleSend()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.SetFriendList(FriendRelationSceneUI.Type.Request);
	}

	private void OnCancel(FriendData data)
	{
		this.onCancel(data);
	}

	private void OnAccept(FriendData data)
	{
		this.onAccept(data);
	}

	private void OnDelete(FriendData data)
	{
		this.onDelete(data);
	}

	private void OnRequest(FriendData data)
	{
		this.onRequest(data);
	}

	public void OnRefresh()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onRefresh();
		// The disabled button doubles as the cooldown flag that Update checks, so it must be
		// disabled here for the countdown to run.
		this.btn_Refresh.isEnabled = false;
		this.refreshTimer.Active(GameCommonTBL.GetData(GameCommonData.FRIEND_REFRESH_TIME));
		this.label_Timer.gameObject.SetActive(true);
		this.sprite_refresh.gameObject.SetActive(false);
	}

	public void Update()
	{
		// While cooling down, each frame either re-enables the button and swaps the timer label
		// back for the refresh sprite once the timer expires, or shows the remaining seconds.
		if (!this.btn_Refresh.isEnabled)
		{
			if (this.refreshTimer.isExpire)
			{
				this.btn_Refresh.isEnabled = true;
				this.label_Timer.gameObject.SetActive(false);
				this.sprite_refresh.gameObject.SetActive(true);
			}
			else
			{
				UIUtil.SetLabel(this.label_Timer, this.refreshTimer.seconds.ToString(), null);
			}
		}
	}
}
