/*
 * Shows the accepted-friend rows and a refresh button with a cooldown. Apply rebuilds the grid
 * from pooled items and binds each row's callbacks to this class's methods. Those methods play a
 * click sound and forward to the public Action fields set by the owning scene. Refresh only
 * updates rows that already exist. OnRefresh starts a cooldown that Update counts down on the
 * label until the button is re-enabled.
 */
using System;
using UnityEngine;

public class FriendListSceneUI : UIBase
{
	[SerializeField]
	private GameObjectPool pool;

	[SerializeField]
	private UIGrid Grid;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private Unit.StringUIs stringUIs;

	[SerializeField]
	private UILabel label_Timer;

	[SerializeField]
	private UISprite sprite_refresh;

	[SerializeField]
	private UIButton btn_Refresh;

	/// <summary>
	/// Cooldown for the refresh button; it is only read while the button is disabled.
	/// </summary>
	private ExpireTimer refreshTimer = new ExpireTimer();

	public Action<int> match;

	public Action<FriendData> onSend;

	public Action<FriendData> onReceive;

	public Action<FriendData> onInvite;

	public Action onSendAll;

	public Action onReceiveAll;

	public Action onRefresh;

	public Action<int, byte, bool> onUserLineupView;

	public override void Init()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 961007);
		Unit.StringUIs.SetLabel(stringUIs, 1, 961008);
		base.Init();
		label_Timer.gameObject.SetActive(false);
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void OnMatch(int index)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		match(index);
	}

	public void OnSend(FriendData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onSend(data);
	}

	public void OnReceive(FriendData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onReceive(data);
	}

	public void OnInvite(FriendData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onInvite(data);
	}

	public void OnSendAll()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onSendAll();
	}

	public void OnReceiveAll()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onReceiveAll();
	}

	public void Apply()
	{
		FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
		// Returns all current rows to the pool first, so repeated Apply calls do not stack items.
		pool.Remove(Grid.gameObject);
		for (int i = 0; i < friends.friendCount; i++)
		{
			GameObject gameObject = pool.AddChild(Grid.gameObject);
			FriendListItem component = gameObject.GetComponent<FriendListItem>();
			component.match = OnMatch;
			component.onSend = OnSend;
			component.onReceive = OnReceive;
			component.onInvite = OnInvite;
			component.Apply(friends[i]);
			gameObject.GetComponent<FriendListItem>().onUserLineupView = OnUserLineupView;
		}
		// Layout and scroll position are reset once, after all rows exist.
		Grid.Reposition();
		scroll.ResetPosition();
	}

	public void Refresh()
	{
		for (int i = 0; i < Grid.transform.childCount; i++)
		{
			Grid.GetChild(i).GetComponent<FriendListItem>().Refresh();
		}
	}

	public void OnRefresh()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Disabling the button is what makes Update run the countdown; the timer length comes from
		// the FRIEND_REFRESH_TIME table entry.
		btn_Refresh.isEnabled = false;
		sprite_refresh.gameObject.SetActive(false);
		refreshTimer.Active(GameCommonTBL.GetData(GameCommonData.FRIEND_REFRESH_TIME));
		label_Timer.gameObject.SetActive(true);
		onRefresh();
	}

	public void Update()
	{
		if (btn_Refresh.isEnabled)
		{
			return;
		}
		UILabel uILabel = label_Timer;
		int seconds = refreshTimer.seconds;
		UIUtil.SetLabel(uILabel, seconds.ToString());
		// On expiry the button, refresh sprite and label return to their idle state, and Update
		// then returns early again.
		if (refreshTimer.isExpire)
		{
			btn_Refresh.isEnabled = true;
			label_Timer.gameObject.SetActive(false);
			sprite_refresh.gameObject.SetActive(true);
		}
	}

	private void OnUserLineupView(int userIndex, byte division, bool bFriend)
	{
		if (onUserLineupView != null)
		{
			onUserLineupView(userIndex, division, bFriend);
		}
	}
}
