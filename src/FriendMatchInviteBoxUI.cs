/*
 * A modal countdown shown while a match invite to a named friend is pending. Open activates the
 * popup through MainUI, resets it to 30 seconds and stores the cancel callback. Update lowers the
 * time each frame and cancels at zero. Shuts sends a close request through the same cancel path.
 */
using System;
using UnityEngine;

public class FriendMatchInviteBoxUI : UIBase
{
	[SerializeField]
	private UILabel label;

	[SerializeField]
	private UILabel label_timer;

	[SerializeField]
	private UILabel label_invite;

	[SerializeField]
	private UIProgressBar slier_timer;

	public Action onCancel;

	private float InviteTime = 30f;

	public static FriendMatchInviteBoxUI Open(string name, Action onCancel)
	{
		FriendMatchInviteBoxUI uI = MainUI.ActiveUI<FriendMatchInviteBoxUI>(global::UI.FriendMatchInviteBoxUI, new UIResc("UI/Scene/FriendMatchInviteBoxUI"));
		if (uI != null)
		{
			uI.Apply(name);
			uI.onCancel = onCancel;
		}
		return uI;
	}

	public static void Close()
	{
		FriendMatchInviteBoxUI uI = MainUI.GetUI<FriendMatchInviteBoxUI>(global::UI.FriendMatchInviteBoxUI);
		if (!(uI == null))
		{
			// Clearing the callback before hiding means Close never triggers onCancel.
			uI.onCancel = null;
			uI.SetActive(false);
		}
	}

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label, 912212);
	}

	public override void Clear()
	{
		onCancel = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		OnCancel();
		return true;
	}

	private void Apply(string name)
	{
		InviteTime = 30f;
		UIUtil.SetLabel(label_timer, ((int)InviteTime).ToString());
		UIUtil.SetLabel(label_invite, Manage.Utility.GetStringFormat(912213, name));
		slier_timer.value = 1f;
	}

	private void Update()
	{
		InviteTime -= Time.deltaTime;
		if (InviteTime <= 0f)
		{
			OnCancel();
			return;
		}
		UIUtil.SetLabel(label_timer, ((int)InviteTime).ToString());
		// The bar shows the remaining fraction; for example, 12 seconds left gives 0.4.
		slier_timer.value = InviteTime / 30f;
	}

	public void OnCancel()
	{
		// The callback and cancel sound fire at most once per Open, since the callback is cleared
		// after use.
		if (onCancel != null)
		{
			onCancel();
			onCancel = null;
			AppSound.PlayUISound(UIEffectSound.Cancel);
		}
		SetActive(false);
	}
}
